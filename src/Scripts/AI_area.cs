/*
 * Navigation area with its list of doors and a visited flag that the path search sets and clears.
 */
using UnityEngine;

public class AI_area : MonoBehaviour
{
	public Transform[] porta;
	public bool jahpassei = false;
	
}
