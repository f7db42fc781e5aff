/*
 * On the owning peer, gives an ammo crate to the player whose myid matches, then removes the crate
 * on the other peers with a buffered RPC and locally. OnGUI draws a faint "Ammo Box" label over
 * the crate that fades with camera distance.
 */
using UnityEngine;

public class sc_ammocrate : MonoBehaviour
{
	public GUISkin guiskin;
	public Transform gamecontrol;
	
	[RPC]
	public void grabammocrate(int playerid)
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
					i = go.Length;
				}
			}
			
			if(chosen >= 0)
				go[chosen].networkView.RPC("receiveammocrate",RPCMode.All);
			
			networkView.RPC("killmebuffered",RPCMode.OthersBuffered);
			Destroy(gameObject);
		}
	}
	
	void Start()
	{
		gamecontrol = GameObject.Find("gamecontroler").transform;
	}
	
	void Update ()
	{
	}
	
	void OnGUI()
	{
		GUI.skin = guiskin;
		
		Vector3 posoncam = new Vector3();
		
		float dist = 0;
		
		dist = Vector3.Distance(transform.position,((sc_gamecontrol)gamecontrol.GetComponent(typeof(sc_gamecontrol))).cam.position);
		
		posoncam = ((sc_gamecontrol)gamecontrol.GetComponent(typeof(sc_gamecontrol))).cam.camera.WorldToScreenPoint(transform.position);
		
		// Screen coordinates count y up from the bottom while GUI rects count from the top, so y
		// is flipped.
		posoncam.y = Screen.height - posoncam.y;
		
		// A positive z means the crate is in front of the camera.
		if(posoncam.z > 0)
		{
			if(dist > 2.7f)
			{
				// Alpha falls linearly from 0.3 to 0 over 25 units, and the label is hidden within
				// 2.7 units; at distance 12.5, alpha is 0.3 * 12.5/25 = 0.15.
				dist = 25 - dist;
				if(dist < 0)
					dist = 0;
				
				float alfa = 0.3f * (dist/25);
				
				Color newc = GUI.color;
				newc.a = alfa;
				GUI.color = newc;
				
				GUI.Label(new Rect(posoncam.x - 200, posoncam.y - 20,400,40),"Ammo Box");
			}
		}
	}
}
