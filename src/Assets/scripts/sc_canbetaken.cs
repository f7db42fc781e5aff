/*
 * A pickup lying in the world. When a player asks for it by id, the owning copy finds that player,
 * hands over the item's id, quantity and ammo, and removes the pickup on every machine. If decay
 * is set, the owner also removes it once its timer runs out. Every copy draws the item's name over
 * it, fading out with distance from the camera.
 */
using UnityEngine;

public class sc_canbetaken : MonoBehaviour {
	
	public int itemid;
	public int quant;
	public int ammo;
	public Transform gamecontrol;
	public GUISkin guiskin;
	public float decaytime = 15000;
	public bool decay;
	[RPC]
	public void grabitem(int playerid){
		if(networkView.isMine){
			GameObject[] traveler = null;
			traveler = GameObject.FindGameObjectsWithTag ("Player");
			int cont = 0;
			int orderium = -1;
			while(cont < traveler.Length){
				if(traveler[cont].GetComponent<sc_player>().myid == playerid){
					orderium = cont;
					// Setting cont to the array length ends the loop after the increment, so the
					// first match is kept.
					cont = traveler.Length;
				}
				cont++;
			}
			if(orderium >= 0){
				traveler[orderium].networkView.RPC("receiveitem", RPCMode.All, itemid, quant, ammo);
				// The call is buffered so players who join later also drop their copy. The owner
				// destroys its own copy directly on the next line.
				networkView.RPC("destroymeitem",RPCMode.OthersBuffered);
				Destroy (this.gameObject);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		gamecontrol = GameObject.Find("gamecontroler").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(networkView.isMine && decay){
			// decaytime counts down 1000 per second, so the default 15000 lasts about 15 seconds.
			decaytime -= 1000*Time.deltaTime;
			if(decaytime <= 0){
				networkView.RPC("destroymeitem",RPCMode.OthersBuffered);
				Destroy (this.gameObject);
			}
		}
	}
	
	void OnGUI(){
		GUI.skin = guiskin;
		var pos = Vector3.zero;
		float dist = 0;
		dist = Vector3.Distance(this.transform.position,gamecontrol.GetComponent<sc_gamecontrol>().cam.position);
		pos = gamecontrol.GetComponent<sc_gamecontrol>().cam.camera.WorldToScreenPoint(this.transform.position);
		// WorldToScreenPoint measures y from the bottom of the screen and GUI measures from the
		// top, so y is flipped.
		pos.y = Screen.height - pos.y;
		// z > 0 keeps labels for points behind the camera from showing. Items closer than 2.7
		// units get no label.
		if(pos.z > 0 && dist > 2.7f){
			dist = 25 - dist;
			if(dist < 0)dist = 0;
			// Alpha falls linearly from 0.3 to 0 at 25 units. For example, at distance 12.5: 25 -
			// 12.5 = 12.5, and 0.3 * 12.5 / 25 = 0.15.
			float vai = 0.3f*(dist/25f);
			var newColor = GUI.color;
			newColor.a = vai;
			GUI.color = newColor;
			GUI.Label (new Rect(pos.x-200,pos.y-20,400,40),gamecontrol.GetComponent<sc_gamecontrol>().itemlist[itemid].nome);
		}
	}
	
	[RPC]
	void destroymeitem(){
		Destroy (this.gameObject);
	}
}
