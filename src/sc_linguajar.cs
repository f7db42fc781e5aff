/*
 * Holds a flag texture and a phrase array; its methods do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_linguajar : MonoBehaviour
{
	public Texture flag;

	public string[] frase;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
