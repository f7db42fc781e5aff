/*
 * Handles one player's side of a networked match. A client with no id yet asks the server every
 * second; once canspawn is set, Update creates the avatar with Network.Instantiate and copies in
 * the stored settings and inventory. When the avatar's body reports death, the camera moves to the
 * scene's observer and playerobj is cleared, so the next Update spawns again while canspawn holds.
 * RPCs carry chat, kills, money, dropped items and the end of the game to the match controller,
 * match data and gamecontrol. OnGUI draws the chat line, a fading server message and the Tab
 * scoreboard.
 */
using UnityEngine;

public class sc_spawner : MonoBehaviour {
	
	/// <summary>
	/// 1 while playing and 2 while a chat line is being typed; Update and OnGUI both branch on it.
	/// </summary>
	public int state = 1;
	/// <summary>
	/// Negative until the server assigns an id, and while it is negative a client keeps asking for
	/// one.
	/// </summary>
	public int myid = -1;
	public bool canspawn;
	public Transform playerobj;
	public Transform matchdata;
	public int kills;
	public int money;
	
	//tem q vir
	public Transform gamecontrol;
	public string playername;
	public float mousesense;
	public bool autoreload;
	public bool autoaim;
	public int my_beard;
	public int my_shirtcolor;
	public int my_skincolor;
	public int my_beardcolor;
	/// <summary>
	/// Item id per slot, negative for an empty slot; when the avatar is filled the ids index
	/// gc.itemlist.
	/// </summary>
	public int[] inve = new int[10];
	
	//mensagens
	public string chatmsg = "";
	public string servermsg = "";
	/// <summary>
	/// Opacity of the server message. It is set to 1 and fades by 0.25 a second, so the message
	/// shows for 4 seconds.
	/// </summary>
	public float servermsg_a;
	public float askconter;
	public bool ended;
	
	[RPC]
	public void setpermission(bool permission, int id){
		canspawn = permission;
		myid = id;
		// An avatar that already exists takes the new id too, and its copies on the other peers
		// get it through setid.
		if(playerobj != null && playerobj.GetComponent<sc_player>() != null){
			playerobj.GetComponent<sc_player>().myid = id;
			playerobj.networkView.RPC ("setid", RPCMode.Others, id);
		}
	}
	
	[RPC]
	void askpermission(string RPCplayername){
		playername = RPCplayername;
		// This is sent with RPCMode.Server, so it runs on the server. The server records the name
		// and hands this spawner's object to the match controller.
		GameObject.Find("matchcontroller(Clone)").GetComponent<sc_matchcontroller>().updatepermission(gameObject);
	}
	
	[RPC]
	public void sendchat(string mes, int cor){
		GameObject.Find("matchcontroller(Clone)").GetComponent<sc_matchcontroller>().spreadchat(mes, cor);
	}
	
	[RPC]
	public void receivechat(string mes, int cor){
		// Only the owning peer's copy adds the line to its chat log.
		if(networkView.isMine){
			GameObject.Find("matchdata(Clone)").GetComponent<sc_matchdata>().addmessage(mes, cor);
		}
	}
	
	[RPC]
	void servermessage(string mes){
		servermsg = mes;
		servermsg_a = 1;
	}
	
	[RPC]
	void addkill(){
		kills++;
	}
	
	[RPC]
	void addmoney(int quantia){
		money += quantia;
	}
	
	[RPC]
	public void dropitem(int itemid, Vector3 pos, Quaternion rot, int quant, int ammo){
		GameObject.Find("matchcontroller(Clone)").GetComponent<sc_matchcontroller>().spawnitem(itemid, pos, rot, quant, ammo, true);
	}
	
	[RPC]
	public void asksuplly(){
		GameObject.Find("matchcontroller(Clone)").GetComponent<sc_matchcontroller>().spawnsuplly();
	}
	
	[RPC]
	void endgame(int score, int secs, int mins){
		// This runs once, and only on the owner. The results go to gamecontrol, the camera is
		// detached and reset, the match money is added to the saved total before save, and level 2
		// loads.
		if(networkView.isMine && !ended){
			ended = true;
			sc_gamecontrol gc = gamecontrol.GetComponent<sc_gamecontrol>();
			Screen.showCursor = true;
			Screen.lockCursor = false;
			gc.lastscore = score;
			gc.timesurvivedsecs = secs;
			gc.timesurvivedmins = mins;
			gc.cam.parent = null;
			gc.cam.localPosition = Vector3.zero;
			gc.cam.localEulerAngles = Vector3.zero;
			gc.disconecplease = true;
			gc.gamestate = 12;
			gc.money += money;
			gc.lastaccmoney = money;
			gc.save();
			Application.LoadLevel(2);
		}
	}
	
	// Update is called once per frame
	void Update () {
		sc_gamecontrol gc = gamecontrol.GetComponent<sc_gamecontrol>();
		if(Network.isClient && myid < 0){
			askconter += Time.deltaTime;
			// The client asks roughly once a second until myid becomes non-negative.
			if(askconter > 1){
				askconter = 0;
				networkView.RPC ("askpermission", RPCMode.Server, playername);
			}
		}
		if(canspawn && playerobj == null){
			Transform spawnpoint = gc.scenecontroller.GetComponent<sc_scenecontroller>().playerspawn;
			Transform newplayer = Network.Instantiate (gc.playerprefab, spawnpoint.position, spawnpoint.rotation, 0) as Transform;
			sc_player pl = newplayer.GetComponent<sc_player>();
			pl.beardnum = my_beard;
			pl.shirtcolor = my_shirtcolor;
			pl.beardcolor = my_beardcolor;
			pl.myskin = my_skincolor;
			pl.cam = gc.cam;
			pl.gamecontrol = gamecontrol;
			pl.playername = playername;
			pl.mouse_sense = mousesense;
			pl.myid = myid;
			pl.autoreload = autoreload;
			pl.autoaim = autoaim;
			pl.myspawner = transform;
			pl.controled = true;
			// The local avatar runs on physics and sc_player, so its sc_onlinecontroller is turned
			// off.
			newplayer.rigidbody.isKinematic = false;
			pl.enabled = true;
			newplayer.GetComponent<sc_onlinecontroller>().enabled = false;
			int cont = 0;
			// Each slot takes its item id with both counts at zero. A gun (tipo 0) starts with a
			// full magazine, maxammo in both quant and ammo (30 and 30 for a 30-round gun), and a
			// tipo of 3 or more starts with ammo 1.
			while(cont < pl.item.Length){
				pl.item[cont] = inve[cont];
				pl.quant[cont] = 0;
				pl.ammo[cont] = 0;
				if(inve[cont] >= 0){
					if(gc.itemlist[inve[cont]].tipo == 0){
						pl.quant[cont] = gc.itemlist[inve[cont]].prefab.GetComponent<sc_gunscript>().maxammo;
						pl.ammo[cont] = pl.quant[cont];
					}
					if(gc.itemlist[inve[cont]].tipo >= 3){
						pl.ammo[cont] = 1;
					}
				}
				cont++;
			}
			playerobj = newplayer;
		}
		//o corpo sem vidas leva a camera junto
		if(playerobj != null && playerobj.GetComponent<sc_deadplayer>() != null && playerobj.GetComponent<sc_deadplayer>().died){
			gc.cam.parent = gc.scenecontroller.GetComponent<sc_scenecontroller>().observator;
			gc.cam.localPosition = Vector3.zero;
			gc.cam.localEulerAngles = Vector3.zero;
			// Clearing playerobj lets the next Update spawn a new avatar while canspawn is still
			// set.
			playerobj = null;
		}
		if(servermsg_a > 0){
			servermsg_a -= 0.25f*Time.deltaTime;
		}
		//chat
		if(state == 1 && Input.GetKeyDown(KeyCode.T)){
			// Opening the chat takes control away from the avatar until the line is sent or
			// cancelled.
			state = 2;
			chatmsg = "";
			if(playerobj != null && playerobj.GetComponent<sc_player>() != null)
				playerobj.GetComponent<sc_player>().controled = false;
		}
		else if(state == 2){
			// Backspace and line-break characters from inputString are dropped, and backspace is
			// applied as its own key: typing "ab" then backspace leaves "a".
			chatmsg += Input.inputString.Replace("\b", "").Replace("\n", "").Replace("\r", "");
			if(Input.GetKeyDown(KeyCode.Backspace) && chatmsg.Length > 0)
				chatmsg = chatmsg.Substring(0, chatmsg.Length-1);
			// Return sends the line only when it is not empty, and Escape cancels. A client sends
			// the line to the server with its name in front, while the host runs it through
			// command.
			if(Input.GetKeyUp(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape)){
				if(Input.GetKeyUp(KeyCode.Return) && chatmsg.Length > 0){
					if(Network.isClient){
						networkView.RPC ("sendchat", RPCMode.Server, playername+": "+chatmsg, 0);
					}else{
						command(chatmsg);
					}
				}
				state = 1;
				if(playerobj != null && playerobj.GetComponent<sc_player>() != null)
					playerobj.GetComponent<sc_player>().controled = true;
			}
		}
	}
	
	//comandos do admin
	void command(string mes){
		sc_matchcontroller mc = GameObject.Find("matchcontroller(Clone)").GetComponent<sc_matchcontroller>();
		string[] parte = mes.Split(' ');
		int n = -1;
		// n stays -1 when there is no second word, so a bare /kick falls through to ordinary chat.
		if(parte.Length > 1)int.TryParse(parte[1], out n);
		if(parte[0] == "/kick" && n >= 0){
			mc.kick_player(n);
		}else if(parte[0] == "/ban" && n >= 0){
			mc.ban_player_ip(n);
		}else if(parte[0] == "/unban" && n >= 0){
			mc.disban_player_ip(n);
		}else if(parte[0] == "/say"){
			// This drops the four characters of "/say", so "/say hi there" sends "hi there".
			mc.server_say(mes.Substring(4).Trim());
		}else{
			sendchat(playername+": "+mes, 0);
		}
	}
	
	void OnGUI(){
		int i = 0;
		sc_gamecontrol gc = gamecontrol.GetComponent<sc_gamecontrol>();
		if(state == 1 && servermsg_a > 0){
			Color cor = Color.white;
			cor.a = servermsg_a;
			GUI.color = cor;
			GUI.Label (new Rect(Screen.width/2 - 300,Screen.height/2-100,600,50),servermsg);
			GUI.color = Color.white;
		}
		if(state == 2){
			GUI.Label (new Rect(5,Screen.height-60,600,25),"> "+chatmsg);
		}
		// The scoreboard shows while Tab is held. The box grows 25 per player, so 4 players give a
		// height of 140.
		if(Input.GetKey(KeyCode.Tab) && matchdata != null){
			sc_matchdata md = matchdata.GetComponent<sc_matchdata>();
			GUI.Box (new Rect(Screen.width/2 - 250,80,500,40+md.playersingame*25),"Wave "+md.wave);
			for(i = 0; i < md.playersingame; i++){
				GUI.Label (new Rect(Screen.width/2 - 240,110+i*25,480,25),i+"  "+md.playernames[i]+"  "+md.playerkills[i]+"  "+md.playermoneys[i]+" $  "+md.playerpings[i]+" ms");
			}
		}
	}
}
