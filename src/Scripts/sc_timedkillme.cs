/*
 * On the owning peer, removes this object on all peers once lifetime seconds have passed.
 */
using UnityEngine;

public class sc_timedkillme : MonoBehaviour
{
	public float lifetime = 2;
	public float conter;
	
	void Start()
	{
		if(!networkView.isMine)
			enabled = false;
	}
	
	void Update ()
	{
		// The guard stops counting once the limit is reached, so the RPC is sent only once.
		if(conter < lifetime)
		{
			conter = conter + 1*Time.deltaTime;
			if(conter >= lifetime)
			networkView.RPC("killmebuffered",RPCMode.AllBuffered);
		}
	}
}
