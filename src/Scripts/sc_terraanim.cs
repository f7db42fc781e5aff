/*
 * Plays the rise2 animation at 0.8 speed on every peer, and the owner removes the object
 * everywhere after timetokill seconds.
 */
using UnityEngine;

public class sc_terraanim : MonoBehaviour
{
	public float conter;
	public float timetokill = 4.5f;
	void Start ()
	{
		((Animation)GetComponent(typeof(Animation))).animation["rise2"].speed = 0.8f;
		
		if(!networkView.isMine)
			enabled = false;
	}
	
	void Update ()
	{
		if(networkView.isMine)
		{
			conter = conter + 100*Time.deltaTime;
			// conter grows by 100 per second and is compared with timetokill*100, so the default
			// of 4.5 fires after 4.5 seconds.
			if(conter > timetokill*100)
			{
				networkView.RPC("killmebuffered",RPCMode.AllBuffered);
			}
		}
	}

}
