/*
 * Slows the "standing" animation on animadorleg to 0.2 speed at start; the object must have that
 * clip.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_manequim : MonoBehaviour
{
	public GameObject animadorleg;

	public GameObject animadorarm;

	public Transform[] skinpart;

	public Transform[] shirtpart;

	public Transform bearpos;

	public virtual void Start()
	{
		animadorleg.animation["standing"].speed = 0.2f;
	}
}
