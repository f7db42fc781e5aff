/*
 * Runs on the server or offline. When the sc_life health reaches 0, it drops loot, spawns a
 * networked sound, and leaves debris on every peer. It then removes the object on all peers.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_lootdroper : MonoBehaviour
{
	public Transform destrosso;

	public int lootid = -1;

	public int lootquant;

	public int lootammo = 1;

	public Transform soundef;

	public virtual void Start()
	{
		if (Network.isClient)
		{
			base.enabled = false;
		}
	}

	public virtual void Update()
	{
		if (((sc_life)GetComponent(typeof(sc_life))).quantia <= 0f)
		{
			if (lootid >= 0)
			{
				// The controller is found by its name as a clone; if it is not there, no loot
				// spawns and the rest still runs.
				GameObject matchcontroller = GameObject.Find("matchcontroller(Clone)");
				if (matchcontroller != null)
				{
					((sc_matchcontroller)matchcontroller.GetComponent(typeof(sc_matchcontroller))).spawnitem(lootid, transform.position, transform.rotation, lootquant, lootammo, true);
				}
			}
			if (soundef != null)
			{
				Network.Instantiate(soundef, transform.position, transform.rotation, 11);
			}
			// This call is not buffered, so peers that join later never get the debris, while the
			// removal below is buffered.
			networkView.RPC("destroy_droploot", RPCMode.Others);
			networkView.RPC("killmebuffered", RPCMode.OthersBuffered);
			// Calling these directly does the same work on this peer, because RPCMode.Others
			// leaves out the sender.
			destroy_droploot();
			((sc_killmebuffered)GetComponent(typeof(sc_killmebuffered))).killmebuffered();
		}
	}

	[RPC]
	public virtual void destroy_droploot()
	{
		if (destrosso != null)
		{
			// This uses a local Instantiate, so each peer creates its own debris copy instead of
			// one shared networked object.
			UnityEngine.Object.Instantiate(destrosso, transform.position, transform.rotation);
		}
	}
}
