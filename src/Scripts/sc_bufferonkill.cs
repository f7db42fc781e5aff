/*
 * When the owner destroys this object, a buffered killmebuffered RPC removes it on every peer,
 * including players who join later.
 */
using UnityEngine;

public class sc_bufferonkill : MonoBehaviour
{
	void OnDestroy()
	{
		if(networkView.isMine)
			networkView.RPC("killmebuffered",RPCMode.AllBuffered);
	}
}
