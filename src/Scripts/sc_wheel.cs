/*
 * Per-wheel settings read by sc_vehicle: the contact object, whether the wheel is driven, and its
 * force.
 */
using UnityEngine;

public class sc_wheel : MonoBehaviour
{
	public Transform thewheel;
	public bool motorized = true;
	public float motorforce = 100;
}
