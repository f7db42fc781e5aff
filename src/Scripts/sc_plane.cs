/*
 * Flies a rigidbody as a simple aircraft. Start applies optional launch impulses. Each frame,
 * Update adds jet thrust from the Jump axis, flap forces from named input axes, and lift and
 * rudder forces that oppose vertical and sideways drift. It also adds an upward counter-gravity
 * that grows with forward airspeed. OnGUI shows speed readouts and sliders of the coefficients.
 */
using UnityEngine;

public class sc_plane : MonoBehaviour {
	public float antigrav=1;

	public float needforspeed=50;

	public Vector3 startimpulse=Vector3.zero;
	
	public Vector3 startimpulseglobal=Vector3.zero;
	public float jetstr=1;
	public float lift=1;
	public float leme=1;
	public float mintolift=0.1f;
	public float mintoleme=0.1f;
	
	public Transform wingpos;
	public Transform lemepos;
	
	
	public Transform[] flap;
	public float[] flapstr;
	public string[] flapcontrol;
	
	
	
	
	
	
	public bool separador___________________=true;
	
	public float needspeedcoef;
	public float antigravcoef;
	public float speedcoef=1;
	
	
	public float liftspeed=1;
	public float lemespeed=1;
	
	public float collisionforce;
	
	  /// <summary>
	  /// Adds up impacts faster than 1 unit per second into collisionforce, which this script never
	  /// resets.
	  /// </summary>
	  public void OnCollisionEnter(Collision collision) {
	  	if(collision.relativeVelocity.magnitude>1)
	  	collisionforce=collisionforce+collision.relativeVelocity.magnitude;
	  	
	  }
	
	public void Start () {
		
		
		rigidbody.AddForce(transform.TransformDirection(startimpulse),ForceMode.Impulse);
		
		rigidbody.AddForce(startimpulseglobal,ForceMode.Impulse);


	}
	
	// Update is called once per frame
	public void Update () {
		Vector3 lerpspeed=Vector3.zero;
		float needing=0;
		
		rigidbody.AddForce(transform.forward*jetstr*Input.GetAxis("Jump")*Time.deltaTime,ForceMode.Impulse);
		//antigravidade adcional
		antigravcoef=transform.up.y;
		antigravcoef=Mathf.Abs(antigravcoef);
		// Turns the velocity into the plane's local frame, where x is sideways, y is vertical and
		// z is forward.
		lerpspeed=transform.InverseTransformPoint(transform.position+rigidbody.velocity);
		
		
		
		
		
		//lift
		liftspeed=-lerpspeed.y*lift;
		// Lift and rudder push against local vertical and sideways drift, scaled by lift and leme.
		lemespeed=-lerpspeed.x*leme;
		
		
		lerpspeed.Normalize();
		// speedcoef is 1 when moving straight ahead and near 0 when sliding sideways or
		// vertically.
		speedcoef=Mathf.Abs(lerpspeed.z);
		
		// Gives airspeed as a fraction of needforspeed, clamped to 0–1. At speed 25 with
		// needforspeed 50 it is 0.5.
		needspeedcoef=rigidbody.velocity.magnitude/needforspeed;
		if(needspeedcoef<0)needspeedcoef=0;
		if(needspeedcoef>1)needspeedcoef=1;
		
		needing=speedcoef*needspeedcoef;
		
		
		//flaps
		int i=0;
		for(i=0;i<flap.Length;i++)rigidbody.AddForceAtPosition(flap[i].up*speedcoef*needspeedcoef*flapstr[i]*Time.deltaTime*Input.GetAxis(flapcontrol[i]),flap[i].position,ForceMode.Impulse);
		
		
		
		// Lift or rudder values inside ±mintolift or ±mintoleme are skipped as a dead zone.
		if((liftspeed>mintolift || liftspeed<-mintolift))rigidbody.AddForceAtPosition(wingpos.up*liftspeed*Time.deltaTime,wingpos.position,ForceMode.Impulse);
		
		
		if(lemespeed>mintoleme || lemespeed<-mintoleme)rigidbody.AddForceAtPosition(lemepos.right*lemespeed*Time.deltaTime,lemepos.position,ForceMode.Impulse);
		
		// -gravity taken into wingpos's frame points along its up axis. With antigrav 1 and
		// needing 1, this per-frame impulse cancels the plane's weight.
		rigidbody.AddForce(wingpos.TransformDirection(-Physics.gravity)*rigidbody.mass*antigrav*Time.deltaTime*needing,ForceMode.Impulse);
		
		
	}
	
public void OnGUI(){

		
	GUI.color = Color.red;
		
		GUI.Label(new Rect(10,Screen.height-60,500,20)," speed = "+rigidbody.velocity.magnitude);
		GUI.Label(new Rect(10,Screen.height-40,500,20)," Km/h = "+(rigidbody.velocity.magnitude*(0.75f)*3.6f));
		GUI.Label(new Rect(10,Screen.height-20,200,20),"speed de pouso= "+rigidbody.velocity.y);
		
		GUI.Label(new Rect(110,130,40,40),"0");
		
		GUI.color = Color.red;
		

			
		
		
		GUI.Label(new Rect(10,10,40,40),"dir");
		GUI.Label(new Rect(30,10,40,40),"vel");
		GUI.Label(new Rect(50,10,40,40),"ali");
		GUI.Label(new Rect(65,10,40,40),"sus");
		GUI.Label(new Rect(90,10,40,40),"atr");
		
		
		
		
		// The sliders only display values. Their min and max are reversed, so 1 sits at the top.
		GUI.VerticalSlider(new Rect(10,40,20,100),speedcoef,1,0);
		GUI.VerticalSlider(new Rect(30,40,20,100),needspeedcoef,1,0);
		GUI.VerticalSlider(new Rect(50,40,20,100),antigravcoef,1,0);
		GUI.VerticalSlider(new Rect(70,40,20,100),speedcoef*needspeedcoef,1,0);
		GUI.VerticalSlider(new Rect(90,40,20,200),liftspeed,3,-3);
	}
	
	
}
