/*
 * Hides this object's mesh by disabling its renderer at start.
 */
using UnityEngine;

public class sc_hidemeshonstart : MonoBehaviour
{
	void Start()
	{
		renderer.enabled = false;
	}
	
	void Update ()
	{
	
	}
}
