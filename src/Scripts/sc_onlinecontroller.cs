using UnityEngine;





/// <summary>
/// This steers a copy of another machine's player toward the last values received by setposstuff,
/// easing each frame.
/// </summary>
public class sc_onlinecontroller : MonoBehaviour {
	public float posmulti=10;
	public float angmulti=5;
	public GUISkin guiskin;
	
	public float distmax=1;
	
	
	
	
	
	//this will be the thing to controll the player will be a target, id use the rotation of the transform for the body
	public int yang;
	public int headang;
	public Vector3 posissao;
	public float Rbending;
	public float anglerpcoef=20;
	
	//this is for the player name
	public int tmpint;
	public int dist;
	public float tmpfloat;
	public int armrottype;
	

	
	// Use this for initialization
	public void Start () {
		
		networkView.RPC("asktheplayeranim",RPCMode.All);
		
		posissao=transform.position;
		
		// The owner's copy is disabled, so only the remote copies run this smoothing.
		if(networkView.isMine)enabled=false;
	}
	
	
	public void LateUpdate () {
		float lerpcoef=0;
		// Appearance is requested from everyone every frame until ap_synced is set.
		if(!GetComponent<sc_player>().ap_synced)networkView.RPC("ask_aparence",RPCMode.All);//it means that the player appareance was not received verify to resend
		
		
		
		if(GetComponent<sc_player>().flash.light.enabled==true){
				// The muzzle light stays on until the counter, draining 3000 per second, reaches
				// 0.
				GetComponent<sc_player>().flashconter=GetComponent<sc_player>().flashconter-(3000*Time.deltaTime);
				if(GetComponent<sc_player>().flashconter<=0)GetComponent<sc_player>().flash.light.enabled=false;
		}
		
		
		
		//this is responsible for make what the player see be in according to the parameters we have
		//bending head and pos
		//this is what i call the body creator
		int i=0;
		
		
		GetComponent<sc_player>().bending=Mathf.Lerp(GetComponent<sc_player>().bending,Rbending,15*Time.deltaTime);
		
		lerpcoef=anglerpcoef*Time.deltaTime;
		// The coefficient is capped at 1 so a slow frame can't overshoot, e.g. 20*0.1 gives 2,
		// which becomes 1.
		if(lerpcoef>1)lerpcoef=1;
		
		
		
		
		//make the actions
		transform.rotation=Quaternion.Lerp(transform.rotation,Quaternion.Euler(0,yang,0),lerpcoef);
		// Each frame closes a posmulti*deltaTime share of the gap, e.g. 10*0.05 closes half of it.
		transform.Translate((posissao-transform.position)*Time.deltaTime*posmulti,Space.World);
		
		
		

		//this is to rebend the head (i dont know why re and not just bend, but it is working)
		GetComponent<sc_player>().headang=Mathf.Lerp(GetComponent<sc_player>().headang,headang,lerpcoef);

		for(i=0;i<GetComponent<sc_player>().bendingbones.Length;i++)GetComponent<sc_player>().bendingbones[i].Rotate(transform.forward*GetComponent<sc_player>().bending,Space.World);
		
	
		
		// Type 0 turns the head and swings the arms around the pivot. Type 1 turns the head only.
		// Any other value turns neither.
		if(armrottype==0){
			// head	
			GetComponent<sc_player>().head.transform.Rotate(new Vector3(0,0,GetComponent<sc_player>().headang));
			for(i=0;i<GetComponent<sc_player>().arms.Length;i++)GetComponent<sc_player>().arms[i].RotateAround(GetComponent<sc_player>().pivo.position,GetComponent<sc_player>().pivo.right,-GetComponent<sc_player>().headang);
			
		}
		if(armrottype==1){
			GetComponent<sc_player>().head.transform.Rotate(new Vector3(0,0,GetComponent<sc_player>().headang));
		}		
		//od nothing all work the same
		
	
	
		
	}
	
	
	public void OnGUI(){
		Vector3 point=new Vector3(0,0,0);
		GUI.skin=guiskin;
		
		GUI.color = Color.green;
		
if(GameObject.Find("Main Camera")!=null){	
		point=GameObject.Find("Main Camera").camera.WorldToScreenPoint(new Vector3(transform.position.x,transform.position.y+1.6f,transform.position.z));
		// z is 0 or less when the point is behind the camera.
		if(point.z>0){
			tmpint=(int)Vector2.Distance(new Vector2(point.x,point.y),new Vector2(Screen.width/2,Screen.height/2));
			// Alpha is 1 at the screen centre and falls to 0 at distmax times half the screen
			// diagonal, e.g. about 1101 pixels on 1920x1080.
			dist=(int)(Vector2.Distance(new Vector2(0,0),new Vector2(Screen.width/2,Screen.height/2))*distmax);
		
			if(tmpint>dist)tmpint=dist;
		
			tmpint=dist-tmpint;
		
		
			tmpfloat=tmpint;
			tmpfloat=tmpfloat/dist;
			Color cortmp=GUI.color;
			cortmp.a=tmpfloat;
			GUI.color=cortmp;
			// Screen y is flipped because screen points count from the bottom and GUI counts from
			// the top.
			GUI.Label(new Rect(point.x-300,Screen.height-point.y,600,40),GetComponent<sc_player>().playername);
			cortmp.a=1;
			GUI.color=cortmp;
			
			
		}
	}
	}
	
	
	

[RPC]
public void setrot(int type){
	armrottype=type;

}

[RPC]	
	public void setposstuff(int RPCyang,int RPCheadang,Vector3 RPCpos,float exp,float expback,float leanang){
		Rbending=leanang;
		yang=RPCyang;
		headang=RPCheadang;
		posissao=RPCpos;
		GetComponent<sc_player>().exposi=exp;
		GetComponent<sc_player>().exposiback=expback;
	}
}
