/*
 * Only holds a public prefab Transform field, with no behaviour.
 */
using UnityEngine;

public class sc_particula : MonoBehaviour {
	public Transform prefab;


}
