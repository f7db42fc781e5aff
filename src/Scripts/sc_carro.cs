/*
 * Drives a rigidbody car from player input. Start gives the car a one-time impulse, both in its
 * local frame and in world space. While controled, each wheel whose sc_suspension reports contact
 * and traction pushes the car along that wheel's forward axis. The steering suspensions turn
 * toward preset left, right or center rotations.
 */
using UnityEngine;

public class sc_carro : MonoBehaviour
{
	public Transform[] leftright;
	public Transform[] wheel;
	public Transform[] suspension;
	public bool controled = true;

	public Vector3 startimpulse = Vector3.zero;
	public Vector3 startimpulseglobal = Vector3.zero;

	public float speedcoef;

	public float maxvel = 100;
	public float fricperwheel = 0.2f;

	public PhysicMaterial Fmaterial;

	void Start ()
	{
		rigidbody.AddForce(transform.TransformDirection(startimpulse),ForceMode.Impulse);
		rigidbody.AddForce(startimpulseglobal,ForceMode.Impulse);

	}
	
	
	void Update ()
	{
		int i = 0;


		if(controled)
		{
			i = 0;

			for(;i < wheel.Length ;i ++)
			{
				// The push scales with wheelforce, the Vertical axis and frame time, so negative
				// input pushes backward and zero input adds nothing.
				if(wheel[i].GetComponent<sc_suspension>().touching && wheel[i].GetComponent<sc_suspension>().trassao)
				rigidbody.AddForce(wheel[i].forward*wheel[i].GetComponent<sc_suspension>().wheelforce*Input.GetAxis("Vertical")*Time.deltaTime,ForceMode.Impulse);
			}

			i = 0;

			for(;i < suspension.Length ;i ++)
			{
				// leftright must hold three poses (index 0 left, 1 right, 2 center); each frame
				// moves a fraction 3*deltaTime of the remaining gap toward the chosen pose.
				if(Input.GetAxis("Horizontal") < 0)
				suspension[i].rotation = Quaternion.Lerp(suspension[i].rotation,leftright[0].rotation,3*Time.deltaTime);

				if(Input.GetAxis("Horizontal") > 0)
				suspension[i].rotation = Quaternion.Lerp(suspension[i].rotation,leftright[1].rotation,3*Time.deltaTime);

				if(Input.GetAxis("Horizontal") == 0)
				suspension[i].rotation = Quaternion.Lerp(suspension[i].rotation,leftright[2].rotation,3*Time.deltaTime);
			}

		}




	}
}
