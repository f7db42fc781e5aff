/*
 * Tracks collision contact for a wheel; sc_vehicle reads touching before it applies drive force.
 */
using UnityEngine;

public class sc_roda : MonoBehaviour
{

	void OnCollisionEnter(Collision collision)
	{
		touching= true;
	}

	void OnCollisionExit(Collision collision)
	{
		touching = false;
	}
	
	public bool touching = false;

}
