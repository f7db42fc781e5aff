/*
 * Handles an ammo pickup on the owning peer. It finds the Player whose myid matches and sends it
 * receiveammo with gunid and the amount from sc_canbetaken, then removes the item on every peer.
 */
using UnityEngine;

public class sc_ammo : MonoBehaviour
{
	public int gunid = 0;
	
	[RPC]
	public void grabammo(int playerid)
	{
		if(networkView.isMine)
		{
			GameObject[] go = null;
			
			go = GameObject.FindGameObjectsWithTag("Player");

			int i = 0;
			int chosen = -1;
			
			for(i = 0;i < go.Length;i ++)
			{
				if(go[i].GetComponent<sc_player>().myid == playerid)
				{
					chosen = i;
					// Setting i to go.Length ends the loop at the first match.
					i = go.Length;
				}
			}
			
			if(chosen >= 0)
				go[chosen].networkView.RPC("receiveammo",RPCMode.All,gunid,GetComponent<sc_canbetaken>().ammo);
			
			networkView.RPC("destroymeitem",RPCMode.OthersBuffered);
			Destroy(gameObject);
		}
	}
}
