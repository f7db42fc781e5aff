/*
 * A downed player body that counts down to final death on the owner's machine. When lifetime runs
 * out, it marks itself died everywhere, clears the spawner's player and moves the camera to the
 * scene observer. It then drops ten inventory slots through the spawner and, after dietime, asks
 * every copy to run killmebuffered. Before that, the revive RPC spawns a fresh networked player
 * carrying this body's appearance, settings and inventory, then removes the body.
 * dead_ask_aparence makes the owner push its four appearance values to the others, and
 * dead_sync_aparence applies them.
 */
using UnityEngine;

public class sc_deadplayer : MonoBehaviour {
	
	/// <summary>
	/// Advances 100 per second. It is compared against lifetime and dietime in the same units, so
	/// 1500 is about 15 seconds and 1000 about 10.
	/// </summary>
	public float conter;
	public int lifetime = 1500;
	public int dietime = 1000;
	public int state;
	
	public Transform head;
	public Transform headmesh;
	public Transform luzi;
	
	public bool died;
	public bool reviving;
	
	public Transform myspawner;
	
	//tem q vir
	public Transform gamecontrol;
	public Transform cam;
	public string playername;
	public Transform playerprefab;
	public float mouse_sense;
	public int myid;
	public bool autoreload;
	public int[] invent;
	public int[] ammo;
	public int[] quant;
	
	//gui
	public GUISkin guiskin;
	
	//lifes
	public int lifes = 3;
	public Transform[] skinpos;
	public Transform[] camisapos;
	public Transform beardpos;
	public Transform beard;
	
	public int beardnum;
	public int beardcolor;
	public int myskin;
	public int shirtcolor;
	public Transform[] beardprefabs;
	public Material[] skincolors;
	public Material[] camisacolors;
	public Material[] haircolors;
	
	public bool ap_synced;
	
	public Transform playerfab;
	
	[RPC]
	void dead_ask_aparence(){
		if(networkView.isMine){
			networkView.RPC ("dead_sync_aparence", RPCMode.Others, beardnum, myskin, beardcolor, shirtcolor);
		}
	}
	
	[RPC]
	public void dead_sync_aparence(int RPCbeardnum, int RPCmyskin, int RPCbeardcolor, int RPCshirtcolor){
		myskin = RPCmyskin;
		beardcolor = RPCbeardcolor;
		shirtcolor = RPCshirtcolor;
		int cont = 0;
		while(cont < skinpos.Length){
			skinpos[cont].renderer.material = playerfab.GetComponent<sc_player>().skincolors[RPCmyskin];
			cont++;
		}
		cont = 0;
		while(cont < camisapos.Length){
			camisapos[cont].renderer.material = playerfab.GetComponent<sc_player>().camisacolors[RPCshirtcolor];
			cont++;
		}
		if(beard != null){
			Destroy (beard.gameObject);
		}
		if(RPCbeardnum >= 0){
			beard = GameObject.Instantiate(playerfab.GetComponent<sc_player>().beardprefabs[RPCbeardnum],beardpos.position,beardpos.rotation) as Transform;
			beard.parent = beardpos;
			beard.GetComponent<sc_reference>().refer.renderer.material = playerfab.GetComponent<sc_player>().haircolors[RPCbeardcolor];
		}
		ap_synced = true;
	}
	
	// Use this for initialization
	void Start () {
		// Only the owner's copy runs Update and OnGUI. Start still finishes, so every copy gets
		// the upward push.
		if(!networkView.isMine) {
			enabled = false;
		}
		rigidbody.AddForce (Vector3.up*300);
		conter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		int cont = 0;
		// While reviving is true, the countdown is frozen.
		if(state == 0 && !reviving){
			conter += 100*Time.deltaTime;
			if(conter > lifetime){
				state = 1;
				conter = 0;
				// Buffered so that late joiners also see the body as died.
				networkView.RPC ("setdied", RPCMode.AllBuffered);
				myspawner.GetComponent<sc_spawner>().playerobj = null;
				// The observer's rotation and the camera's local pose are zeroed so the view does
				// not keep the body's angle.
				gamecontrol.GetComponent<sc_gamecontrol>().scenecontroller.GetComponent<sc_scenecontroller>().observator.eulerAngles = Vector3.zero;
				cam.parent = gamecontrol.GetComponent<sc_gamecontrol>().scenecontroller.GetComponent<sc_scenecontroller>().observator;
				cam.localPosition = Vector3.zero;
				cam.localEulerAngles = Vector3.zero;
				cont = 0;
				// Drops exactly ten slots, so invent, quant and ammo need at least ten entries.
				// Each drop lands up to 1 unit away horizontally and 0.5 vertically. A client asks
				// the server by RPC; the server calls the spawner directly.
				while(cont < 10){
					Vector3 lugarium = Vector3.zero;
					lugarium = transform.position;
					lugarium.x += Random.Range(-1f,1f);
					lugarium.z += Random.Range(-1f,1f);
					lugarium.y += Random.Range(-.5f,.5f);
					if(Network.isClient){
						myspawner.networkView.RPC("dropitem", RPCMode.Server, invent[cont], lugarium, transform.rotation, quant[cont], ammo[cont]);
					}else{
						myspawner.GetComponent<sc_spawner>().dropitem(invent[cont], lugarium, transform.rotation, quant[cont], ammo[cont]);
					}
					cont++;
				}
			}
		}
		if(state == 1){
			conter += 100*Time.deltaTime;
			// State 1 counts again from zero. Past dietime, the body asks every copy to run
			// killmebuffered.
			if(conter > dietime){
				networkView.RPC ("killmebuffered", RPCMode.AllBuffered);
			}
		}
	}
	
	void OnGUI(){
		int temp = 0;
		GUI.skin = guiskin;
		if(!died){
			// The whole seconds left plus one, truncated. For example, conter 1250 gives (1500 -
			// 1250) / 100 + 1 = 3.5, shown as 3.
			temp = (int)(((lifetime-conter)/100)+1);
			if(!reviving){
				// Phrase 52 is followed by the count. Phrase 69 is shown instead while reviving.
				GUI.Label (new Rect(Screen.width/2 - 300,Screen.height/2-25,600,50),gamecontrol.GetComponent<sc_gamecontrol>().language[gamecontrol.GetComponent<sc_gamecontrol>().languageset].frase[52]+temp);
			}else{
				GUI.Label (new Rect(Screen.width/2 - 300,Screen.height/2-25,600,50),gamecontrol.GetComponent<sc_gamecontrol>().language[gamecontrol.GetComponent<sc_gamecontrol>().languageset].frase[69]);
			}
		}
	}
	
	[RPC]
	void revive(){
		// Only the owner can revive, and only while the body is still down and not died. The new
		// player appears 2.1 units above the body.
		if(networkView.isMine && state == 0 && !died){
			Transform newplayer = Network.Instantiate (playerprefab,new Vector3(this.transform.position.x,this.transform.position.y+2.1f,this.transform.position.z),this.playerprefab.rotation,0) as Transform;
			newplayer.GetComponent<sc_player>().beardnum = this.beardnum;
			newplayer.GetComponent<sc_player>().shirtcolor = this.shirtcolor;
			newplayer.GetComponent<sc_player>().beardcolor = this.beardcolor;
			newplayer.GetComponent<sc_player>().myskin = this.myskin;
			newplayer.GetComponent<sc_player>().cam = this.cam;
			newplayer.GetComponent<sc_player>().gamecontrol = this.gamecontrol;
			newplayer.GetComponent<sc_player>().playername = this.playername;
			newplayer.GetComponent<sc_player>().mouse_sense = this.mouse_sense;
			newplayer.GetComponent<sc_player>().myid = this.myid;
			newplayer.GetComponent<sc_player>().lifes = this.lifes;
			// Remote copies learn the id through setid; the local copy had myid set directly
			// above.
			newplayer.GetComponent<sc_player>().networkView.RPC ("setid", RPCMode.Others, myid);
			newplayer.GetComponent<sc_player>().autoreload = this.autoreload;
			newplayer.GetComponent<sc_player>().myspawner = this.myspawner;
			// The local copy becomes the controlled one: physics on, sc_player enabled and
			// sc_onlinecontroller disabled.
			newplayer.GetComponent<sc_player>().controled = true;
			newplayer.rigidbody.isKinematic = false;
			newplayer.GetComponent<sc_player>().enabled = true;
			newplayer.GetComponent<sc_onlinecontroller>().enabled = false;
			myspawner.GetComponent<sc_spawner>().playerobj = newplayer;
			int cont;
			cont = 0;
			// The loop is bounded by the new player's item array, so this body's invent, ammo and
			// quant must be at least that long.
			while(cont < newplayer.GetComponent<sc_player>().item.Length){
				newplayer.GetComponent<sc_player>().item[cont] = invent[cont];
				newplayer.GetComponent<sc_player>().ammo[cont] = ammo[cont];
				newplayer.GetComponent<sc_player>().quant[cont] = quant[cont];
				cont++;
			}
			networkView.RPC ("killmebuffered", RPCMode.AllBuffered);
		}
	}
	[RPC]
	void setdied(){
		died = true;
	}
	[RPC]
	void setreviving(bool isit){
		reviving = isit;
	}
	
}
