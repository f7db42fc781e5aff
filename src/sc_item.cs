/*
 * Data-only item description with empty Start and Update; it has no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_item : MonoBehaviour
{
	public string nome;

	public Transform prefab;

	public int tipo;

	public Texture sprite;

	public int holdpos = -1;

	public int itemnum;

	public int price;

	public int sellprice;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
