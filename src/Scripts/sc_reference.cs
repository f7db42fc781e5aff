/*
 * Holds one GameObject reference for other components to look up.
 */
using UnityEngine;

public class sc_reference : MonoBehaviour
{
	public GameObject refer;
}
