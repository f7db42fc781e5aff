/*
 * Stores health in quantia. The hurtme RPC takes off damage, with different rules when a sc_zumbi
 * is on the same object.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_life : MonoBehaviour
{
	public float quantia;

	public virtual void Start()
	{
	}

	[RPC]
	public virtual void hurtme(float dmg)
	{
		if ((sc_zumbi)GetComponent(typeof(sc_zumbi)) != null)
		{
			if (((sc_zumbi)GetComponent(typeof(sc_zumbi))).state != -1)
			{
				quantia -= dmg;
			}
			// This check is separate from the state check, so a zumbi with no alvo and a state
			// other than -1 takes triple damage: 10 dmg takes 30 off quantia.
			if (((sc_zumbi)GetComponent(typeof(sc_zumbi))).alvo == null)
			{
				quantia -= dmg * 2f;
			}
		}
		else
		{
			quantia -= dmg;
		}
	}
}
