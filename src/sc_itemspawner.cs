/*
 * Has one bool field and no methods, so it does nothing by itself.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_itemspawner : MonoBehaviour
{
	public bool nada;
}
