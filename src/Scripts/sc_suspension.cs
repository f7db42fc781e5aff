/*
 * Reports whether this wheel's trigger overlaps anything, and holds the wheel force and traction
 * flag that sc_carro reads.
 */
using UnityEngine;

public class sc_suspension : MonoBehaviour
{
	public Rigidbody rootcar;
	public float wheelforce = 5;

	public bool touching = false;
	public bool trassao = true;
	void OnTriggerStay(Collider other)
	{
		touching = true;
	}

	/// <summary>
	/// When any one collider leaves, touching is cleared, but the next stay message sets it again.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		touching= false;
	}

	
	
	
	void Update ()
	{
	
	}
}
