using UnityEngine;

public class sc_bufferonkill : MonoBehaviour
{
	void OnDestroy()
	{
		networkView.RPC("killmebuffered",RPCMode.AllBuffered);
	}
}
