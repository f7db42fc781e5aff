/*
 * Runs a looping day clock of 240 units, advanced each frame by timepasser per second. It turns
 * the clock into a 0 to 1 brightness factor that drives the sun light, the ambient colour and the
 * sky blend. For its first second a peer keeps asking by RPC for the server's clock, and the
 * server rebroadcasts the clock each time it wraps.
 */
using UnityEngine;

[System.Serializable]

public class sc_timecontrol : MonoBehaviour {
public float		timeconter;
public float		timecoef=0.5f;
public float		timepasser=0.2f;
public Light		sol45;
public float		dir=1f;
public Material		skymaterial;
public float		asktime;


	[RPC]
	public void asktimer(){
		
	if(Network.isServer)networkView.RPC("set_realtime",RPCMode.All,timeconter);
	}
	
	[RPC]
	public void set_realtime(float time)
	{
		timeconter=time;
	}
	
public void Update () {
	
			if(asktime < 1)
			{
		asktime+=1*Time.deltaTime;
			if(asktime > 0.2f)networkView.RPC("asktimer", RPCMode.All);
			}
		
		
		
	timeconter+=timepasser*Time.deltaTime;

	if(timeconter>240)
		{timeconter-=240;
		if(Network.isServer)networkView.RPC("set_realtime",RPCMode.All,timeconter);
		}
	if(timeconter >=0 && timeconter <50)timecoef=0;
	if(timeconter >=50 && timeconter <80)timecoef=(timeconter-50)/30 *0.7f;
	if(timeconter >=80 && timeconter <130)timecoef=0.7f+ (timeconter-80)/50 *0.3f;
	if(timeconter >=130 && timeconter <180)timecoef=1f;
	// From 175 to 180 this ramp overrides the 1 set above; at 190 timecoef is 1-15/30=0.5.
	if(timeconter >=175 && timeconter <205)timecoef=1 - (timeconter-175)/30;
	if(timeconter >=205 && timeconter <=240)timecoef=0;
		
	if(timecoef<0)timecoef=0;
	if(timecoef>1)timecoef=1f;
	
	sol45.intensity=0.35f*timecoef;
	
	Color ambient = RenderSettings.ambientLight;
	ambient.r = timecoef*0.15f;
	RenderSettings.ambientLight = ambient;
	
	ambient.g = timecoef*0.15f;
	RenderSettings.ambientLight = ambient;
	
	ambient.b = timecoef*0.15f;
	RenderSettings.ambientLight = ambient;
	
	skymaterial.SetFloat("_Blend",timecoef);
	}
	
}
