/*
 * Runs on the server or offline. When any collider enters its trigger, it explodes on the "Player"
 * and "zumbi" tags through sc_explosao. The owner id passed in comes from sc_haveowner. It then
 * spawns a networked particle, tells the other peers to remove it, and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_landmine : MonoBehaviour
{
	public float conter = -1f;

	public int ownerid = -1;

	public bool activated;

	public float exp_range = 5f;

	public float dano = 5f;

	public float push = 5f;

	public float shooter = 5f;

	public Transform std_particle;

	public virtual void Start()
	{
		// Clients turn the script off. The base.enabled check in OnTriggerEnter then stops them
		// from setting off their own explosions.
		if (Network.isClient)
		{
			base.enabled = false;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (base.enabled && !activated)
		{
			((sc_explosao)GetComponent(typeof(sc_explosao))).blow_up("Player", exp_range, ((sc_haveowner)GetComponent(typeof(sc_haveowner))).id, (int)dano, push);
			((sc_explosao)GetComponent(typeof(sc_explosao))).blow_up("zumbi", exp_range, ((sc_haveowner)GetComponent(typeof(sc_haveowner))).id, (int)dano, push);
			Network.Instantiate(std_particle, transform.position, transform.rotation, 3);
			// Setting activated stops a second trigger from exploding the mine again before
			// Destroy runs at the end of the frame.
			activated = true;
			networkView.RPC("killmebuffered", RPCMode.OthersBuffered);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Update()
	{
	}
}
