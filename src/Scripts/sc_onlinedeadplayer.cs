/*
 * Draws a dead player's name in red above the body. The name fades as the body's screen position
 * moves away from the screen centre. The script also keeps asking for the body's appearance until
 * it is synced.
 */
using UnityEngine;





public class sc_onlinedeadplayer : MonoBehaviour {
	public float distmax;
	
	public GUISkin guiskin;
	
	[RPC]
	public void senddeadname(string name){
		GetComponent<sc_deadplayer>().playername=name;
	}
	
	
	public sc_onlinedeadplayer () {
		
		distmax=0.8f;
		
	}
	//this is for the player name
	public int tmpint;
	public int dist;
	public float tmpfloat;
	
	

	// Update is called once per frame
	
	
	
	public void Update(){
		
		// The request is sent again every frame until ap_synced turns true.
		if(!GetComponent<sc_deadplayer>().ap_synced)networkView.RPC("dead_ask_aparence",RPCMode.All);//it means that the player appareance was not received verify to resend
		
	}
	
	public void OnGUI(){
		Vector3 point=new Vector3(0,0,0);
		GUI.skin=guiskin;
		
		GUI.color = Color.red;
		
		if(GameObject.Find("Main Camera")!=null && !GetComponent<sc_deadplayer>().died){	
		//centro ali
		point=GameObject.Find("Main Camera").camera.WorldToScreenPoint(new Vector3(transform.position.x,transform.position.y+1.6f,transform.position.z));
		if(point.z>0){
			tmpint=(int)Vector2.Distance(new Vector2(point.x,point.y),new Vector2(Screen.width/2,Screen.height/2));
			// The fade radius is half the screen diagonal times distmax. At 1920x1080 that is
			// about 1101 × 0.8 ≈ 881 px, so a name 440 px from the centre is drawn at alpha of
			// about 0.5.
			dist=(int)(Vector2.Distance(new Vector2(0,0),new Vector2(Screen.width/2,Screen.height/2))*distmax);
		
			if(tmpint>dist)tmpint=dist;
			//dif
			tmpint=dist-tmpint;
		
			tmpfloat=tmpint;
			tmpfloat=tmpfloat/dist;
			Color cortmp=GUI.color;
			cortmp.a=tmpfloat;
			GUI.color=cortmp;
			
			// Screen y is flipped because GUI coordinates run downward.
			GUI.Label(new Rect(point.x-300,Screen.height-point.y,600,40),GetComponent<sc_deadplayer>().playername);
			cortmp.a=1;
			GUI.color=cortmp;
			
		}
	}
	}
	
	
	
	
	
	}
