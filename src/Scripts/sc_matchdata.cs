/*
 * Keeps the shared match state: the timer, the wave, the zombie kill count, the start and end
 * flags, and the per-player scoreboard arrays. It also keeps a small chat log whose lines fade
 * out. On start, each client asks the server for the wave, and the server sends its own value to
 * every peer through syncwave. When senddata is set, Update pushes the timer, kills and flags to
 * the other peers at a regular rate through sendstuff. Other RPCs fill the kills, moneys, pings
 * and names arrays.
 */
using UnityEngine;

public class sc_matchdata : MonoBehaviour {

	public int wave;//used on the first server connect to set the new player wave correct
	
	public int minutes;
	public int seconds;
	public float sendrate=2;
	public float dataconter;
	public int zombieskilled;//the amount of zombies killed

	public bool isstarted;//match is started?
	public bool isended;//match ended?
	


	public GUISkin guiskin;//the skin used
	
	public GUISkin guiskin2;
	
	public GUISkin chatskin;
	public bool senddata;//server only
	public Transform gamecontrol;//server only

	public Color[] chatcolors;
	public int[] themessagecor;
	public string[] themessage;
	public int messages;
	public float mess_cont;
	
	public string[] playernames;
	public int[] playerpings;
	public int[] playerkills;
	public int[] playermoneys;
	public bool[] playeralive;
	public int playersingame;
	// Use this for initialization
	public void Start () {
		gamecontrol=GameObject.Find("gamecontroler").transform;
		networkView.RPC("askthewave",RPCMode.Server);
	
	}
	
	[RPC]
	public void askthewave(){
		networkView.RPC("syncwave",RPCMode.All,wave);
	}
	

	/// <summary>
	/// Appends a message and resets the fade timer. When every slot is full, the oldest is dropped
	/// first, so messages falls to Length-1 and the new line lands in the last slot.
	/// </summary>
	public void addmessage(string mes, int cor){
		mess_cont=0;
		if(messages==themessage.Length){		
			erasemessage(0);
			themessagecor[messages]=cor;	
			themessage[messages]=mes;
			messages++;
		}
		else{
			themessagecor[messages]=cor;		
			themessage[messages]=mes;
			messages++;
		}
	}
	
	/// <summary>
	/// Shifts every later entry down one slot, starting at num. The last slot keeps a stale copy,
	/// but messages is decremented so that copy is no longer drawn.
	/// </summary>
	public void erasemessage(int num){
		for(;num<themessage.Length-1;num++){
			themessage[num]=themessage[num+1];
			themessagecor[num]=themessagecor[num+1];
		}		
		messages--;
	}

	
	// Update is called once per frame
	public void Update () {
		if(senddata){
			// Grows by 1000 per second times sendrate. With sendrate 2 and 0.02 s frames it gains
			// 40 per frame and crosses 1000 after 25 frames, about two sends a second. Subtracting
			// 1000 instead of zeroing keeps the leftover.
			dataconter+=(1000*Time.deltaTime)*sendrate;
			if(dataconter>1000){
				networkView.RPC("sendstuff",RPCMode.Others,minutes,seconds,zombieskilled,isstarted,isended);
				dataconter-=1000;
			}
		}
		
		if(messages>0){
			// The oldest line is erased once mess_cont passes 1, which takes about ten seconds.
			// Any new message resets the count.
			mess_cont+=0.1f*Time.deltaTime;
			if(mess_cont>1){
				erasemessage(0);
				mess_cont=0;
			}
		}	
	}
	
	
	public void OnGUI(){
		string tmpminutes="";
		string tmpseconds="";
		int i=0;
		
		tmpminutes=""+minutes;
		// Pads seconds to two digits, so 3 minutes and 5 seconds shows as 3:05.
		if(seconds<10)tmpseconds="0"+seconds;
		else tmpseconds=""+seconds;
		

		GUI.skin=guiskin;
		GUI.color = Color.yellow;
		GUI.Label(new Rect(Screen.width/2-200,10,400,40),tmpminutes+":"+tmpseconds);

		GUI.skin=chatskin;
		
		GUI.color=Color.white;
		for(i=0;i<messages;i++){
			GUI.color=chatcolors[themessagecor[i]];
			
			Color cortmp=GUI.color;
				if(i==0){
					// Only the oldest line fades, in step with the timer that will erase it.
					cortmp.a=1-mess_cont;
				}
				else cortmp.a=1;
			GUI.color=cortmp;
			

			GUI.Label(new Rect(5,25+i*15,500,25),themessage[i]);
		}
		GUI.color=Color.white;
		
		
	}//ongui
	
	[RPC]
	public void syncwave(int thewave){
		wave=thewave;
	}
	
[RPC]
	public void syncinfo(int[] RPCkills,int[] RPCmoneys,int[] RPCpings,int RPCplayers){
		int i=0;
		if(RPCkills==null || RPCmoneys==null || RPCpings==null)return;
		if(RPCplayers<0)RPCplayers=0;
		// Caps the count at the shortest local or received array, so no index runs past any of
		// them.
		RPCplayers=Mathf.Min(RPCplayers,playerkills.Length,playerpings.Length,playermoneys.Length,playernames.Length,RPCkills.Length,RPCpings.Length,RPCmoneys.Length);
		for(i=0;i<RPCplayers;i++){
			playerkills[i]=RPCkills[i];
			playerpings[i]=RPCpings[i];
			playermoneys[i]=RPCmoneys[i];
		}
		playersingame=RPCplayers;
	}
	
	
[RPC]
	public void syncnames(string RPCname,int id){
		if(id<0 || id>=playernames.Length)return;
		playernames[id]=RPCname;
	}
	
[RPC]
	public void addzombiedeath(){
		zombieskilled+=1;
	}
	
[RPC]
	public void sendstuff(int RPCminutes,int RPCseconds,int RPCzombieskilled,bool RPCisstarted,bool RPCisended){
		minutes=RPCminutes;
		seconds=RPCseconds;
		zombieskilled=RPCzombieskilled;
		isstarted=RPCisstarted;
		isended=RPCisended;
	}
	
}
