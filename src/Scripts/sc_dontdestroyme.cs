/*
 * Keeps this object alive across scene loads by marking it in Start.
 */
using UnityEngine;

public class sc_dontdestroyme : MonoBehaviour
{
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
}
