/*
 * Keeps a reference to an owner Transform on a body part.
 */
using UnityEngine;

public class sc_deadbodyparts : MonoBehaviour {
	
	public Transform owner;
	
	
}
