/*
 * Flies a rigidbody from the inputs of sc_veicle_control, which Start caches. Each frame the
 * throttle builds up from comp.engine and stays between 0 and 1. Yaw, pitch and roll torques and
 * an upward lift force are scaled by that throttle and frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_helicopter : MonoBehaviour
{
	public Transform helice;

	public Transform backpos;

	public float engine;

	public sc_veicle_control comp;

	public float eng_force = 100f;

	public virtual void Start()
	{
		comp = (sc_veicle_control)GetComponent(typeof(sc_veicle_control));
	}

	public virtual void Update()
	{
		// The input raises or lowers the throttle a little each frame; it does not set it
		// directly.
		engine += comp.engine * Time.deltaTime;
		if (!(engine <= 1f))
		{
			engine = 1f;
		}
		if (!(engine >= 0f))
		{
			engine = 0f;
		}
		rigidbody.AddRelativeTorque(Vector3.up * comp.horizontal * 2000f * Time.deltaTime);
		rigidbody.AddRelativeTorque(Vector3.forward * (0f - comp.vertical) * 800f * Time.deltaTime);
		rigidbody.AddRelativeTorque(Vector3.right * (0f - comp.roll) * 200f * Time.deltaTime);
		// Lift follows the craft's own up axis, so tilting the craft turns some of its lift into
		// sideways movement.
		rigidbody.AddForce(transform.up * engine * eng_force * Time.deltaTime);
	}
}
