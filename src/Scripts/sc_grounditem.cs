/*
 * Stores the prefab Transform linked to an item lying on the ground.
 */
using UnityEngine;

public class sc_grounditem : MonoBehaviour
{
	public Transform prefab;
	

}
