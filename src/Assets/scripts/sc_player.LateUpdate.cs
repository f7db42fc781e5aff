/*
 * Runs the whole per-frame behaviour of a networked player body after every Update. It decays
 * effects, updates lights and the camera, and moves a leg state machine through its states in a
 * fixed order: legstate 0 is airborne, 1 standing, 2 to 5 walking forward, back, left and right, 6
 * sprinting, 7 reviving, and 8 to 10 the ladder. Because these blocks run one after another, a
 * state entered early in the frame is processed by a later block in the same frame. An arm state
 * machine (armstate) covers aiming, firing, reloading, throwing, consuming, pushing, interacting
 * and switching slots. Most local animation changes are mirrored to the other peers with
 * networkView RPCs. The method ends by setting the rigidbody velocity, sending the pose, handling
 * death, alerting zombies to noise and smoothing values.
 */
using UnityEngine;

public partial class sc_player : MonoBehaviour {
/// <summary>
/// Unity calls LateUpdate after every Update and after animation has posed the bones, so the head,
/// arm and lean rotations further down are applied on top of this frame's animated pose. movimento
/// is rebuilt from zero here each frame and only reaches the rigidbody near the end.
/// </summary>
public virtual void LateUpdate () {

// Index into the melee weapon's per-attack arrays (atkanim, atkspeed, endtime, hittime). It is set
// to 0 and stays 0 through this method, so the corporal-attack block always reads entry 0.
int atk = 0;
int lay;
RaycastHit hitback;
// States below write local-space x and z into movimento. Vertical speed vy is added after the
// camera block, then the vector is turned into world space and assigned as rigidbody velocity.
movimento = Vector3.zero;

//stuntef
stuntef = Mathf.Lerp(stuntef,0,5*Time.deltaTime);
// Lerp alone would never reach exactly zero, so small values are snapped to 0 and the jitter below
// stops completely.
if(stuntef < 0.05f)stuntef = 0;
// The jitter is throttled to one kick every 0.03 s, so its strength does not depend on frame rate.
stuntefcont += Time.deltaTime;
// Each kick nudges head pitch and body yaw by a random amount in the range plus or minus stuntef
// degrees.
if(stuntefcont > 0.03f)
	{
	headang += Random.Range(-stuntef,stuntef);
	transform.Rotate(Vector3.up*Random.Range(-stuntef,stuntef));
	stuntefcont = 0;
	}

//special effects
	
if(hitM_conter > 0)
{
// hitM_conter falls by 5 per second and is clamped at 0. A value of 1 takes 0.2 s to clear.
hitM_conter -= Time.deltaTime*5;
if(hitM_conter < 0)hitM_conter = 0;
}
	
// The sun object is looked up by name. The lookup repeats every frame until an object called sol1
// exists.
if(solaris == null)solaris = GameObject.Find("sol1");

if(solaris != null){
// The sun copies the player's facing and is then pitched 45 degrees about its own x axis, so its
// light always comes from behind and above the player's view direction.
solaris.transform.rotation = transform.rotation;
solaris.transform.Rotate(Vector3.right*45);
}
	
//luminasao speculada
luminassao.light.intensity = 0.2f+timecontroler.timecoef*0.1f;
// Light intensity and range grow linearly with timecoef. timecoef 0 gives intensity 0.2 and range
// 30; timecoef 1 gives 0.3 and 280.
luminassao.light.range = 30+timecontroler.timecoef*250;

//bleeding
if(bleeding > 0)
{
// red_a cycles through 0 to 2 at 2 units per second while bleeding. Subtracting 2 rather than
// setting 0 keeps the phase even on long frames.
red_a += 2*Time.deltaTime;
if(red_a > 2)red_a -= 2;
// Bleeding drains life at bleeding units per second, straight from the sc_life component.
GetComponent<sc_life>().quantia -= bleeding*Time.deltaTime;
bleedingconter -= Time.deltaTime;
// When the bleeding timer runs out, bleeding is cleared locally. AllBuffered makes players who
// join later also receive the cleared flag.
if(bleedingconter <= 0)
	{
	bleeding = 0;
	networkView.RPC("setbleeding",RPCMode.AllBuffered,false);
	}
}

//is grounded
RaycastHit hitd;
// Layer 8 is the only layer treated as ground in this check.
int layer = 1 << 8;
// The ground test casts 1.35 units straight down from the body's pivot. The result is captured
// once here and reused by the landing and falling decisions below.
isgrounded = Physics.Raycast(transform.position,-Vector3.up,out hitd,1.35f,layer);

// The camera's grandparent is eased sideways on its local x toward eyey at rate 10. Aiming changes
// eyey, so the view slides to the sight height.
if(cam.parent != null)
{
// Only x is replaced; the other components of the local position are kept.
Vector3 parentpos = cam.parent.parent.localPosition;
parentpos.x = Mathf.Lerp(cam.parent.parent.localPosition.x,eyey,10*Time.deltaTime);
cam.parent.parent.localPosition = parentpos;
}
else
senddata = false;

// The muzzle flash light is switched on by a shot with flashconter set to 100. It drops by 5000
// per second, so the light stays on for about 0.02 s, roughly one frame at 50 fps.
if(flash.light.enabled == true)
{
flashconter -= 5000*Time.deltaTime;
if(flashconter <= 0)flash.light.enabled = false;
}

//standing
if(legstate == 0)
{
// Airborne legs produce no noise of their own. A jump sets its noise in the jump/fall decision
// further down.
barulho = 0;
//comando
if(controled == true)
	{
	// In the air, sprint input takes over forward control only while the bar holds at least
	// mintosrpint. jumpmovement scales every air speed.
	if(Input.GetAxis("Sprint") > 0 && sprintbar >= mintosrpint)
		{
		movimento.z = Input.GetAxis("Sprint")*sprintspeed*jumpmovement;
		// Sprinting in the air drains the bar at the same rate as on the ground.
		sprintbar -= Input.GetAxis("Sprint")*sprintdecay*Time.deltaTime;
		}
	else
		movimento.z = Input.GetAxis("Vertical")*walkspeed*jumpmovement;
	// Strafing in the air always uses walk speed, even while sprinting.
	movimento.x = Input.GetAxis("Horizontal")*walkspeed*jumpmovement;
	}

//gravidade
if(vy > 0)
	{
	// While rising, a layer-8 hit within 1.3 units above the pivot counts as a ceiling.
	lay = 1 << 8;
	// vy is set to a small negative value so the apex logic below treats the bump as the top of
	// the jump.
	if(Physics.Raycast(transform.position,Vector3.up,out hitd,1.3f,lay))vy = -0.01f;
	}
// fall records whether vy was still non-negative before gravity is applied this frame.
bool fall = false;
if(vy >= 0)fall = true;
vy -= grav*Time.deltaTime;
// Terminal speed: gravity never pushes vy below -16.
if(vy < -16)vy = -16;
// The apex is the single frame where vy crosses from non-negative to negative. Walking off a ledge
// enters this state with vy 0 (see the decision block), so the first airborne frame marks the
// ledge itself as the starting height.
if(fall == true && vy < 0)
	{
	// startjump is the height that fall damage is measured from on landing.
	startjump = transform.position.y;
	legs.animation.CrossFade("fall",0.2f);
	networkView.RPC("fadeleganim",RPCMode.Others,"fall",0.2f,legs.animation["fall"].speed);
	}

// Landing needs both the ground ray and downward motion, so touching a ledge on the way up does
// not end the jump.
if(isgrounded == true && vy < 0)
	{
	float falldist;
	falldist = startjump - transform.position.y;
	// Falls up to 4.6 units are free. Beyond that, each extra unit costs 10 life: a 7.6-unit fall
	// gives 3 extra units and 30 damage.
	if(falldist > 4.6f)
		{
		spillblood();
		GetComponent<sc_life>().quantia -= (falldist-4.6f)*10;
		}
	// Landing always leads to standing, plays the footstep clip on source 1 and stops vertical
	// motion.
	legstate = 1;
	soundsources[1].clip = sounds[3];
	soundsources[1].Play();
	networkView.RPC("playasound",RPCMode.Others,3,1);
	vy = 0;
	legs.animation.CrossFade("standing",0.2f);
	networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
	}
	
}

// armstate 1 is the sprinting arm pose. The arms drop back to idle as soon as the legs are in any
// state other than sprint.
if(armstate == 1 && legstate != 6)armstate = 0;

//preparing
if(legstate == 1)
{
// Standing is silent and restores the sprint bar at the full sprintregen per second, capped at
// 100.
barulho = 0;
sprintbar += sprintregen*Time.deltaTime;
if(sprintbar > 100)sprintbar = 100;
// Grounded states hold vy at 0; gravity only runs in legstate 0.
vy = 0;

if(controled == true)
	{
	//comando
	if(crouching == false)
		{
		if(Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("crouch_idle",0.3f);
			crouching = true;
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_idle",0.3f,legs.animation["crouch_idle"].speed);
			}
		}
	else
		{
		if(!Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("standing",0.3f);
			crouching = false;
			networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.3f,legs.animation["standing"].speed);
			}
		}
		
	// Forward and backward input win. Sideways input only selects a strafe state when Vertical is
	// exactly 0.
	if(Input.GetAxis("Vertical") > 0)
		{
		legstate = 2;
		// stepconter restarts at 0 on each new walk, so the first footstep plays one full step
		// after moving off.
		stepconter = 0;
		if(crouching == false)
			{
			legs.animation.CrossFade("walk",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"walk",0.3f,legs.animation["walk"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_forward",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_forward",0.3f,legs.animation["crouch_forward"].speed);
			}
		}
	
	if(Input.GetAxis("Vertical") < 0)
		{
		legstate = 3;
		stepconter = 0;
		if(crouching == false)
			{
			legs.animation.CrossFade("walkback",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"walkback",0.3f,legs.animation["walkback"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_back",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_back",0.3f,legs.animation["crouch_back"].speed);
			}
		}
		
	if(Input.GetAxis("Vertical") == 0)
		{
		if(Input.GetAxis("Horizontal") < 0)
			{
			legstate = 4;
			stepconter = 0;
			if(crouching == false)
				{
				legs.animation.CrossFade("walkleft",0.3f);
				networkView.RPC("fadeleganim",RPCMode.Others,"walkleft",0.3f,legs.animation["walkleft"].speed);
				}
			else
				{
				legs.animation.CrossFade("crouch_left",0.3f);
				networkView.RPC("fadeleganim",RPCMode.Others,"crouch_left",0.3f,legs.animation["crouch_left"].speed);
				}
			}
		if(Input.GetAxis("Horizontal") > 0)
			{
			legstate = 5;
			stepconter = 0;
			if(crouching == false)
				{
				// The non-crouched right strafe reuses the walkleft clip; only the crouched
				// version has its own right clip.
				legs.animation.CrossFade("walkleft",0.3f);
				networkView.RPC("fadeleganim",RPCMode.Others,"walkleft",0.3f,legs.animation["walkleft"].speed);
				}
			else
				{
				legs.animation.CrossFade("crouch_right",0.3f);
				networkView.RPC("fadeleganim",RPCMode.Others,"crouch_right",0.3f,legs.animation["crouch_right"].speed);
				}
			}
		}
		
	// Checked last, sprint overrides any walk direction chosen above in the same frame. It needs
	// idle arms (armstate 0) and enough bar, and it puts the arms in sprint pose (armstate 1).
	if(Input.GetAxis("Sprint") > 0 && armstate == 0 && sprintbar >= mintosrpint)
		{
		legstate = 6;
		stepconter = 0;
		legs.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadeleganim",RPCMode.Others,"sprint",0.3f,legs.animation["sprint"].speed);
		armstate = 1;
		chest.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadearmanim",RPCMode.Others,"sprint",0.3f,chest.animation["sprint"].speed);
		}	
	}
}

// walkmulti halves walk speed and footstep rate while crouched. It is set before the walk blocks
// that read it.
if(crouching == true)walkmulti = 0.5f;
else walkmulti = 1;

//walking forward
if(legstate == 2)
{
// Walking is audible to zombies at walknoise unless crouched.
if(crouching == false)
	barulho = walknoise;
else
	barulho = 0;
// While walking, the sprint bar regenerates at a third of the standing rate.
sprintbar += sprintregen*0.33f*Time.deltaTime;
if(sprintbar > 100)sprintbar = 100;
vy = 0;
	
if(controled == true)
	{
	//comando
	if(crouching == false)
		{
		if(Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("crouch_forward",0.3f);
			crouching = true;
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_forward",0.3f,legs.animation["crouch_forward"].speed);
			}
		}
	else
		{
		if(!Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("walk",0.3f);
			crouching = false;
			networkView.RPC("fadeleganim",RPCMode.Others,"walk",0.3f,legs.animation["walk"].speed);
			}
		}
	
	// A footstep plays each time stepconter passes 100. Forward walking adds
	// 45·walkspeed·walkmulti per second: walkspeed 4 uncrouched gives 180 per second, about one
	// step every 0.56 s.
	stepconter += 45*walkspeed*walkmulti*Time.deltaTime;
	if(stepconter > 100)
		{
		soundsources[1].clip = sounds[3];
		soundsources[1].Play();
		networkView.RPC("playasound",RPCMode.Others,3,1);
		// Subtracting 100 instead of zeroing keeps the leftover, so step timing stays even across
		// frames.
		stepconter -= 100;
		}
	
	// Forward walking also allows strafing.
	movimento.z = Input.GetAxis("Vertical")*walkmulti*walkspeed;
	movimento.x = Input.GetAxis("Horizontal")*walkmulti*walkspeed;
	
	// Both exit checks run in turn. A direct reversal first drops to standing and is then
	// overridden by the walk-back check, ending in legstate 3 within the same frame.
	if(Input.GetAxis("Vertical") <= 0)
		{
		legstate = 1;
		if(crouching == false)
			{
			legs.animation.CrossFade("standing",0.2f);
			networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_idle",0.2f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_idle",0.2f,legs.animation["crouch_idle"].speed);
			}
		}
		
	if(Input.GetAxis("Vertical") < 0)
		{
		legstate = 3;
		if(crouching == false)
			{
			legs.animation.CrossFade("walkback",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"walkback",0.3f,legs.animation["walkback"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_back",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_back",0.3f,legs.animation["crouch_back"].speed);
			}
		}
		
	if(Input.GetAxis("Sprint") > 0 && armstate == 0 && sprintbar >= mintosrpint)
		{
		legstate = 6;
		legs.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadeleganim",RPCMode.Others,"sprint",0.3f,legs.animation["sprint"].speed);
		armstate = 1;
		chest.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadearmanim",RPCMode.Others,"sprint",0.3f,chest.animation["sprint"].speed);
		}	
	}
else
	{
	// A player that is not locally controlled cannot stay in a walk state and is put back to
	// standing every frame.
	legstate = 1;
	if(crouching == false)
		{
		legs.animation.CrossFade("standing",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
		}
	else
		{
		legs.animation.CrossFade("crouch_idle",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"crouch_idle",0.2f,legs.animation["crouch_idle"].speed);
		}
	}


}

//walking back
if(legstate == 3)
{
if(crouching == false)
	barulho = walknoise;
else
	barulho = 0;
sprintbar += sprintregen*0.33f*Time.deltaTime;
if(sprintbar > 100)sprintbar = 100;
vy = 0;
	
if(controled == true)
	{
	//comando
	if(crouching == false)
		{
		if(Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("crouch_back",0.3f);
			crouching = true;
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_back",0.3f,legs.animation["crouch_back"].speed);
			}
		}
	else
		{
		if(!Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("walkback",0.3f);
			crouching = false;
			networkView.RPC("fadeleganim",RPCMode.Others,"walkback",0.3f,legs.animation["walkback"].speed);
			}
		}
	
	// Backward steps use a base rate of 70 and are scaled by walkbackmulti, which also scales
	// backward and sideways speed below.
	stepconter += 70*walkbackmulti*walkmulti*walkspeed*Time.deltaTime;
	if(stepconter > 100)
		{
		soundsources[1].clip = sounds[3];
		soundsources[1].Play();
		networkView.RPC("playasound",RPCMode.Others,3,1);
		stepconter -= 100;
		}
	
	movimento.z = Input.GetAxis("Vertical")*walkmulti*walkspeed*walkbackmulti;
	movimento.x = Input.GetAxis("Horizontal")*walkmulti*walkspeed*walkbackmulti;
	
	// The mirror of the forward case: non-negative input ends the back-walk, and positive input
	// then turns it into a forward walk.
	if(Input.GetAxis("Vertical") >= 0)
		{
		legstate = 1;
		if(crouching == false)
			{
			legs.animation.CrossFade("standing",0.2f);
			networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_idle",0.2f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_idle",0.2f,legs.animation["crouch_idle"].speed);
			}
		}
		
	if(Input.GetAxis("Vertical") > 0)
		{
		legstate = 2;
		if(crouching == false)
			{
			legs.animation.CrossFade("walk",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"walk",0.3f,legs.animation["walk"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_forward",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_forward",0.3f,legs.animation["crouch_forward"].speed);
			}
		}
		
	if(Input.GetAxis("Sprint") > 0 && armstate == 0 && sprintbar >= mintosrpint)
		{
		legstate = 6;
		legs.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadeleganim",RPCMode.Others,"sprint",0.3f,legs.animation["sprint"].speed);
		armstate = 1;
		chest.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadearmanim",RPCMode.Others,"sprint",0.3f,chest.animation["sprint"].speed);
		}	
	}
else
	{
	legstate = 1;
	if(crouching == false)
		{
		legs.animation.CrossFade("standing",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
		}
	else
		{
		legs.animation.CrossFade("crouch_idle",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"crouch_idle",0.2f,legs.animation["crouch_idle"].speed);
		}
	}

}

//walking left
if(legstate == 4)
{
if(crouching == false)
	barulho = walknoise;
else
	barulho = 0;
sprintbar += sprintregen*0.33f*Time.deltaTime;
if(sprintbar > 100)sprintbar = 100;
vy = 0;
	
if(controled == true)
	{
	//comando
	if(crouching == false)
		{
		if(Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("crouch_left",0.3f);
			crouching = true;
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_left",0.3f,legs.animation["crouch_left"].speed);
			}
		}
	else
		{
		if(!Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("walkleft",0.3f);
			crouching = false;
			networkView.RPC("fadeleganim",RPCMode.Others,"walkleft",0.3f,legs.animation["walkleft"].speed);
			}
		}
	
	// Strafing writes only x. z stays at the zero from the start of the frame, so no forward drift
	// is added.
	stepconter += 45*walkmulti*walkspeed*Time.deltaTime;
	if(stepconter > 100)
		{
		soundsources[1].clip = sounds[3];
		soundsources[1].Play();
		networkView.RPC("playasound",RPCMode.Others,3,1);
		stepconter -= 100;
		}
	
	movimento.x = Input.GetAxis("Horizontal")*walkmulti*walkspeed;
	
	// Releasing the sideways axis returns to standing. Reversing it jumps straight to the right
	// strafe, and forward or back input overrides both.
	if(Input.GetAxis("Horizontal") == 0)
		{
		legstate = 1;
		if(crouching == false)
			{
			legs.animation.CrossFade("standing",0.2f);
			networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_idle",0.2f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_idle",0.2f,legs.animation["crouch_idle"].speed);
			}
		}
		
	if(Input.GetAxis("Horizontal") > 0)
		{
		legstate = 5;
		legs.animation.CrossFade("walkleft",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"walkleft",0.2f,legs.animation["walkleft"].speed);
		}
		
	if(Input.GetAxis("Vertical") > 0)
		{
		legstate = 2;
		if(crouching == false)
			{
			legs.animation.CrossFade("walk",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"walk",0.3f,legs.animation["walk"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_forward",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_forward",0.3f,legs.animation["crouch_forward"].speed);
			}
		}
		
	if(Input.GetAxis("Vertical") < 0)
		{
		legstate = 3;
		if(crouching == false)
			{
			legs.animation.CrossFade("walkback",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"walkback",0.3f,legs.animation["walkback"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_back",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_back",0.3f,legs.animation["crouch_back"].speed);
			}
		}
		
	if(Input.GetAxis("Sprint") > 0 && armstate == 0 && sprintbar >= mintosrpint)
		{
		legstate = 6;
		legs.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadeleganim",RPCMode.Others,"sprint",0.3f,legs.animation["sprint"].speed);
		armstate = 1;
		chest.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadearmanim",RPCMode.Others,"sprint",0.3f,chest.animation["sprint"].speed);
		}	
	}
else
	{
	legstate = 1;
	if(crouching == false)
		{
		legs.animation.CrossFade("standing",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
		}
	else
		{
		legs.animation.CrossFade("crouch_idle",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"crouch_idle",0.2f,legs.animation["crouch_idle"].speed);
		}
	}

}

//walking right
if(legstate == 5)
{
if(crouching == false)
	barulho = walknoise;
else
	barulho = 0;
sprintbar += sprintregen*0.33f*Time.deltaTime;
if(sprintbar > 100)sprintbar = 100;
vy = 0;
	
if(controled == true)
	{
	//comando
	if(crouching == false)
		{
		if(Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("crouch_right",0.3f);
			crouching = true;
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_right",0.3f,legs.animation["crouch_right"].speed);
			}
		}
	else
		{
		if(!Input.GetKey(KeyCode.LeftControl))
			{
			legs.animation.CrossFade("walkleft",0.3f);
			crouching = false;
			networkView.RPC("fadeleganim",RPCMode.Others,"walkleft",0.3f,legs.animation["walkleft"].speed);
			}
		}
	
	stepconter += 45*walkmulti*walkspeed*Time.deltaTime;
	if(stepconter > 100)
		{
		soundsources[1].clip = sounds[3];
		soundsources[1].Play();
		networkView.RPC("playasound",RPCMode.Others,3,1);
		stepconter -= 100;
		}
	
	movimento.x = Input.GetAxis("Horizontal")*walkmulti*walkspeed;
	
	// Right strafe mirrors the left one: zero input stands, negative input switches to the left
	// strafe.
	if(Input.GetAxis("Horizontal") == 0)
		{
		legstate = 1;
		if(crouching == false)
			{
			legs.animation.CrossFade("standing",0.2f);
			networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_idle",0.2f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_idle",0.2f,legs.animation["crouch_idle"].speed);
			}
		}
		
	if(Input.GetAxis("Horizontal") < 0)
		{
		legstate = 4;
		legs.animation.CrossFade("walkleft",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"walkleft",0.2f,legs.animation["walkleft"].speed);
		}
		
	if(Input.GetAxis("Vertical") > 0)
		{
		legstate = 2;
		if(crouching == false)
			{
			legs.animation.CrossFade("walk",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"walk",0.3f,legs.animation["walk"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_forward",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_forward",0.3f,legs.animation["crouch_forward"].speed);
			}
		}
		
	if(Input.GetAxis("Vertical") < 0)
		{
		legstate = 3;
		if(crouching == false)
			{
			legs.animation.CrossFade("walkback",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"walkback",0.3f,legs.animation["walkback"].speed);
			}
		else
			{
			legs.animation.CrossFade("crouch_back",0.3f);
			networkView.RPC("fadeleganim",RPCMode.Others,"crouch_back",0.3f,legs.animation["crouch_back"].speed);
			}
		}
		
	if(Input.GetAxis("Sprint") > 0 && armstate == 0 && sprintbar >= mintosrpint)
		{
		legstate = 6;
		legs.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadeleganim",RPCMode.Others,"sprint",0.3f,legs.animation["sprint"].speed);
		armstate = 1;
		chest.animation.CrossFade("sprint",0.3f);
		networkView.RPC("fadearmanim",RPCMode.Others,"sprint",0.3f,chest.animation["sprint"].speed);
		}	
	}
else
	{
	legstate = 1;
	if(crouching == false)
		{
		legs.animation.CrossFade("standing",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
		}
	else
		{
		legs.animation.CrossFade("crouch_idle",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"crouch_idle",0.2f,legs.animation["crouch_idle"].speed);
		}
	}

}

// real_crouching follows crouching with a delay. It turns on at once but only turns off 0.3 s
// after crouching stops.
if(crouching == true)real_crouching = true;
// Crouching only survives in legstates 1 to 5. Jumping, sprinting, the ladder and other states
// stand the player up.
if(legstate != 1 && legstate != 2 && legstate != 3 && legstate != 4 && legstate != 5)crouching = false;

if(crouching == true)crouch_cont = 0;
else if(real_crouching == true)
	{
	// crouch_cont measures time since the crouch ended. It is reset on every crouched frame.
	crouch_cont += 1*Time.deltaTime;
	if(crouch_cont > 0.3f)real_crouching = false;
	}

// Crouching halves bullet spread; see sprd *= spreadcoef in the firing code.
if(crouching == true)spreadcoef = 0.5f;
else spreadcoef = 1;

// Exposure is 0.3 in front and 0 behind while really crouched, otherwise 1 and 1. These values are
// sent to other peers later this frame, before the time-of-day scaling applied at the end.
if(real_crouching == true)
	{
	exposiback = 0;
	exposi = 0.3f;
	}
else
	{
	exposiback = 1;
	exposi = 1;
	}

//sprinting
if(legstate == 6)
{
// Sprinting sets the loud noise level used by the zombie hearing check at the end.
barulho = sprintnoise;

vy = 0;
	
if(controled == true)
	{
	// Sprint footsteps come at 30·sprintspeed per hundred units of stepconter.
	stepconter += 30*sprintspeed*Time.deltaTime;
	if(stepconter > 100)
		{
		soundsources[1].clip = sounds[3];
		soundsources[1].Play();
		networkView.RPC("playasound",RPCMode.Others,3,1);
		stepconter -= 100;
		}
	// Sprint speed scales with the analog Sprint axis, and the bar drains in proportion to it. The
	// bar is clamped at 0 so it can end the sprint below.
	movimento.z = Input.GetAxis("Sprint")*sprintspeed;
	
	sprintbar -= Input.GetAxis("Sprint")*sprintdecay*Time.deltaTime;
	if(sprintbar < 0)sprintbar = 0;
	
	// Sprinting still allows strafing at normal walk speed.
	movimento.x = Input.GetAxis("Horizontal")*walkspeed;
	
	// Releasing sprint or emptying the bar stands the player up. The arms enter wait state 11 for
	// 250 ms and then go to idle (futurearmstate 0).
	if(Input.GetAxis("Sprint") <= 0 || sprintbar <= 0)
		{
		legstate = 1;
		legs.animation.CrossFade("standing",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
		armstate = 11;
		animationcont = 0;
		futurearmstate = 0;
		waitingtime = 250;
		// A held item is re-posed through animateinoptions; empty hands crossfade to nogunidle and
		// mirror it.
		if(item[itemselected] >= 0)
			animateinoptions();
		else
			{
			chest.animation.CrossFade("nogunidle",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
			}
		}
	}
else
	{
	// A sprint that is no longer locally controlled stands up at once. Only the empty-handed path
	// resets armstate directly here.
	legstate = 1;
	legs.animation.CrossFade("standing",0.2f);
	networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
	if(item[itemselected] >= 0)
		animateinoptions();
	else
		{
		armstate = 0;
		chest.animation.CrossFade("nogunidle",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
		}
	}
}

//climbing ladder
if(legstate == 8)
{
// All ladder states are silent and regenerate the bar at the full standing rate.
barulho = 0;
sprintbar += sprintregen*Time.deltaTime;
if(sprintbar > 100)sprintbar = 100;
//alinha os eixos com a escada
transform.rotation = Quaternion.Lerp(transform.rotation,interact_obj.transform.rotation,10*Time.deltaTime);
Vector3 posz;
posz = interact_obj.transform.position;
posz.y = transform.position.y;
transform.position = Vector3.Lerp(transform.position,posz-interact_obj.transform.forward*0.65f,10*Time.deltaTime);

// When the player grabs from above, the body is first lowered at 4 units per second until it is
// 0.8 below the ladder's top (its centre plus half the collider height). Only then is climbing
// allowed.
if(transform.position.y > interact_obj.transform.position.y+interact_obj.collider.bounds.size.y/2-0.8f)
	transform.Translate(-Vector3.up*4*Time.deltaTime);
else
	canmoveinladder = true;


// Jumping off a ladder restores yaw control and pitch-following arms, launches with jumpspeed, and
// puts the arms through the 250 ms wait back to idle.
if(Input.GetButtonDown("Jump") && controled == true)
	{
	armrottype = 0;
	networkView.RPC("setrot",RPCMode.Others,armrottype);
	canspin = true;
	legstate = 0;
	legs.animation.CrossFade("jump",0.3f);
	networkView.RPC("fadeleganim",RPCMode.Others,"jump",0.3f,legs.animation["jump"].speed);
	vy = jumpspeed;
	armstate = 11;
	animationcont = 0;
	futurearmstate = 0;
	waitingtime = 250;
	if(item[itemselected] >= 0)
		animateinoptions();
	else
		{
		chest.animation.CrossFade("nogunidle",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
		}
	}

// Climbing starts only with vertical input, local control and canmoveinladder true.
// canmoveinladder stays false after a top entry until the descent above ends.
if(controled == true && Input.GetAxis("Vertical") != 0 && canmoveinladder == true)
	{
	legs.animation.CrossFade("move_ladder",0.2f);
	networkView.RPC("fadeleganim",RPCMode.Others,"move_ladder",0.2f,legs.animation["move_ladder"].speed);
	chest.animation.CrossFade("move_ladder",0.2f);
	networkView.RPC("fadearmanim",RPCMode.Others,"move_ladder",0.2f,chest.animation["move_ladder"].speed);
	legstate = 9;
	}

}

//moving ladder
if(legstate == 9)
{
barulho = 0;
sprintbar += sprintregen*Time.deltaTime;
if(sprintbar > 100)sprintbar = 100;

// Climbing moves the body along its local up axis at 2 units per second scaled by Vertical;
// negative input climbs down.
transform.Translate(Vector3.up*Input.GetAxis("Vertical")*2*Time.deltaTime);

//alinha os eixos com a escada
transform.rotation = Quaternion.Lerp(transform.rotation,interact_obj.transform.rotation,10*Time.deltaTime);
Vector3 posz2;
posz2 = interact_obj.transform.position;
posz2.y = transform.position.y;
transform.position = Vector3.Lerp(transform.position,posz2-interact_obj.transform.forward*0.65f,10*Time.deltaTime);

// With no input or no local control the body goes back to holding the ladder.
if(Input.GetAxis("Vertical") == 0 || controled == false)
	{
	legs.animation.CrossFade("hold_ladder",0.2f);
	networkView.RPC("fadeleganim",RPCMode.Others,"hold_ladder",0.2f,legs.animation["hold_ladder"].speed);
	chest.animation.CrossFade("hold_ladder",0.2f);
	networkView.RPC("fadearmanim",RPCMode.Others,"hold_ladder",0.2f,chest.animation["hold_ladder"].speed);
	legstate = 8;
	}

// Pushing up past the top threshold starts the 1.5 s climb-off sequence (legstate 10).
if(Input.GetAxis("Vertical") > 0 && transform.position.y > interact_obj.transform.position.y+interact_obj.collider.bounds.size.y/2-0.8f)
	{
	animationcont = 0;
	legstate = 10;
	chest.animation.CrossFade("climb_from_ladder",0.2f);
	networkView.RPC("fadearmanim",RPCMode.Others,"climb_from_ladder",0.2f,chest.animation["climb_from_ladder"].speed);
	legs.animation.CrossFade("climb_from_ladder",0.2f);
	networkView.RPC("fadeleganim",RPCMode.Others,"climb_from_ladder",0.2f,legs.animation["climb_from_ladder"].speed);
	}

// Climbing down onto ground, or below the bottom of the ladder's collider, releases the ladder and
// stands the player up.
if(Input.GetAxis("Vertical") < 0 && (isgrounded == true || transform.position.y < interact_obj.transform.position.y-interact_obj.collider.bounds.size.y/2))
	{
	armrottype = 0;
	networkView.RPC("setrot",RPCMode.Others,armrottype);
	canspin = true;
	legstate = 1;
	legs.animation.CrossFade("standing",0.2f);
	networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
	armstate = 11;
	animationcont = 0;
	futurearmstate = 0;
	waitingtime = 250;
	if(item[itemselected] >= 0)
		animateinoptions();
	else
		{
		chest.animation.CrossFade("nogunidle",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
		}
	}

// These exit checks run in order, so a jump pressed in the same frame has the last word over the
// earlier transitions.
if(Input.GetButtonDown("Jump") && controled == true)
	{
	armrottype = 0;
	networkView.RPC("setrot",RPCMode.Others,armrottype);
	canspin = true;
	legstate = 0;
	legs.animation.CrossFade("jump",0.3f);
	networkView.RPC("fadeleganim",RPCMode.Others,"jump",0.3f,legs.animation["jump"].speed);
	vy = jumpspeed;
	armstate = 11;
	animationcont = 0;
	futurearmstate = 0;
	waitingtime = 250;
	if(item[itemselected] >= 0)
		animateinoptions();
	else
		{
		chest.animation.CrossFade("nogunidle",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
		}
	}

}

//getting out of the ladder
if(legstate == 10)
{
barulho = 0;
sprintbar += sprintregen*Time.deltaTime;
if(sprintbar > 100)sprintbar = 100;
//alinha os eixos com a escada
transform.rotation = Quaternion.Lerp(transform.rotation,interact_obj.transform.rotation,10*Time.deltaTime);

// During the climb-off, the body steps forward once it is 0.5 above the ladder top and rises while
// still below 0.7 above it. Between those two heights it does both.
if(transform.position.y > interact_obj.transform.position.y+interact_obj.collider.bounds.size.y/2+0.5f)
	transform.Translate(Vector3.forward*2*Time.deltaTime);

if(transform.position.y < interact_obj.transform.position.y+interact_obj.collider.bounds.size.y/2+0.7f)
	transform.Translate(Vector3.up*2*Time.deltaTime);

//contador de animação
animationcont += 100*Time.deltaTime;
if(animationcont > 150)
	{
	armrottype = 0;
	networkView.RPC("setrot",RPCMode.Others,armrottype);
	canspin = true;
	legstate = 1;
	legs.animation.CrossFade("standing",0.2f);
	networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
	armstate = 11;
	animationcont = 0;
	futurearmstate = 0;
	waitingtime = 250;
	if(item[itemselected] >= 0)
		animateinoptions();
	else
		{
		chest.animation.CrossFade("nogunidle",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
		}
	}

}

//jumping/falling decision
if(legstate == 1 || legstate == 2 || legstate == 3 || legstate == 4 || legstate == 5 || legstate == 6)
{
//jumping
if(controled == true && Input.GetButton("Jump"))
	{
	// Jumping out of a sprint restores the arms at once, without the 250 ms wait used when a
	// sprint ends normally.
	if(legstate == 6)
		{
		armstate = 0;
		if(item[itemselected] >= 0)
			animateinoptions();
		else
			{
			chest.animation.CrossFade("nogunidle",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
			}
		}
	legstate = 0;
	legs.animation.CrossFade("jump",0.3f);
	networkView.RPC("fadeleganim",RPCMode.Others,"jump",0.3f,legs.animation["jump"].speed);
	// A jump makes noise 80, which reaches zombies within 20 units (barulho/4) in the hearing
	// check.
	barulho = 80;
	vy = jumpspeed;
	}

// Losing ground starts a fall with vy 0. The next airborne frame crosses the apex and records
// startjump.
if(isgrounded == false)
	{
	if(legstate == 6)
		{
		armstate = 0;
		if(item[itemselected] >= 0)
			animateinoptions();
		else
			{
			chest.animation.CrossFade("nogunidle",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
			}
		}
	legstate = 0;
	legs.animation.CrossFade("fall",0.5f);
	networkView.RPC("fadeleganim",RPCMode.Others,"fall",0.3f,legs.animation["fall"].speed);
	vy = 0;
	}
}

//move up and down
if(controled == true)headang += Input.GetAxis("Mouse Y")*mouse_sense;
if(headang > headanglim)headang = headanglim;
if(headang < -headanglim)headang = -headanglim;

// Yaw follows the mouse only while canspin is true. It is turned off on ladders and during
// revives.
if(controled == true && canspin == true)
	transform.Rotate(new Vector3(0,Input.GetAxis("Mouse X")*mouse_sense,0));
	
//rotacao braços
if(armrottype == 0)
	{
	// armrottype 0 pitches the head and rotates every arm bone around the pivo point by the
	// opposite angle, so the held item follows the view. armrottype 1 (ladder, some consumables,
	// reviving) pitches only the head.
	head.transform.Rotate(new Vector3(0,0,headang));
	for (int i = 0; i < arms.Length; i++)
		arms[i].RotateAround(pivo.position,pivo.right,-headang);
	}
	
//bending
for (int j = 0; j < bendingbones.Length; j++)
	bendingbones[j].Rotate(transform.forward*bending,Space.Self);
	
if(armrottype == 1)
	head.transform.Rotate(new Vector3(0,0,headang));

//interaction
interacttype = -1;
// Layers 8 and 21 are in the mask so that walls and those objects block the ray, but they set no
// interaction type.
int intlayer = 1 << 8 | 1 << 15 | 1 << 20 | 1 << 21 | 1 << 22 | 1 << 23 | 1 << 27;
RaycastHit interhit;

bool detected;
detected = Physics.Raycast(cam.position,cam.forward,out interhit,userange,intlayer);

if(detected == true)
	{
	if(interhit.collider.gameObject.layer == 15)
		interacttype = 0;
	
	// A dead body counts as revivable only while its owner is not permanently dead (died false).
	if(interhit.collider.gameObject.layer == 20 && interhit.collider.gameObject.GetComponent<sc_deadbodyparts>().owner.GetComponent<sc_deadplayer>().died == false)
		interacttype = 1;
	
	if(interhit.collider.gameObject.layer == 22)
		interacttype = 2;
		
	if(interhit.collider.gameObject.layer == 23)
		interacttype = 3;
		
	if(interhit.collider.gameObject.layer == 27)
		{
		// The player's position in the ladder's local space tells which side they are on. Negative
		// z means behind the ladder's forward axis.
		Vector3 relativePos = interhit.collider.gameObject.transform.InverseTransformPoint(transform.position);
		if(relativePos.z < 0)
			{
			// From that side the ladder is reachable only within half the use range and between
			// 0.7 above its bottom and 1 below its top. From the other side it is reachable only
			// when standing above its top. The interaction state uses the same rule.
			if(interhit.distance < userange/2)
				if(transform.position.y > interhit.collider.gameObject.transform.position.y - interhit.collider.bounds.size.y/2 + 0.7f)
					if(transform.position.y < interhit.collider.gameObject.transform.position.y + interhit.collider.bounds.size.y/2 - 1)
						interacttype = 4;
			}
		else
			{
			if(transform.position.y > interhit.collider.gameObject.transform.position.y + interhit.collider.bounds.size.y/2)
				interacttype = 4;
			}
		}
	}

//aiming test
int conter;
// conter is reused as a flag: aiming is allowed only when controlled, holding a tipo 0 item, with
// the arms idle. Otherwise aiming is forced off.
conter = 0;
if(controled == true)
	{
	if(item[itemselected] >= 0)
		{
		if(armstate == 0)
			{
			if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 0)
				{
				conter = 1;
				// With autoaim, aiming lasts while Aim is held; otherwise each press toggles it.
				if(autoaim == true)
					aiming = Input.GetButton("Aim");
				else
					{
					if(Input.GetButtonDown("Aim"))
						aiming = !aiming;
					}
				}
			}
		}
	}
if(conter == 0)aiming = false;


//arms
//animation in case of throwable
if(armstate == 15)
	{
	// The throw wind-up counts at 100 per second. After 0.3 s the charge grows 0.8 per second from
	// throw_charge_min up to 1. From a minimum of 0.2, full charge takes 1 s.
	animationcont += 100*Time.deltaTime;
	if(animationcont > 30)
		{
		throw_charge += 0.8f*Time.deltaTime;
		if(throw_charge > 1)throw_charge = 1;
		
		// Releasing Shoot after the wind-up throws; releasing earlier has no effect until 0.3 s
		// have passed.
		if(Input.GetButton("Shoot") == false)
			{
			chest.animation.CrossFade("throw_lance",0.1f);
			networkView.RPC("fadearmanim",RPCMode.Others,"throw_lance",0.1f,chest.animation["throw_lance"].speed);
			armstate = 16;
			animationcont = 0;
			reloadact1 = false;
			}
		}
	}
if(armstate == 16)
	{
	animationcont += 100*Time.deltaTime;
	// 0.2 s into the throw animation the projectile is spawned once, with reloadact1 guarding
	// against repeats.
	if(animationcont > 20)
		{
		if(reloadact1 == false)
			{
			Transform newpro;
			// The projectile is created over the network in group 3 at the hand item's pose. The
			// thrower's copy sends position updates and does not accept them.
			newpro = (Transform)Network.Instantiate(handitem.GetComponent<sc_throwable>().throw_prefab,handitem.position,handitem.rotation,3);
			if(newpro.GetComponent<sc_granada>() != null)
				{
				newpro.GetComponent<sc_granada>().shooter = myid;
				newpro.GetComponent<sc_granada>().shooterobj = transform;
				}
			newpro.GetComponent<sc_sendpositionupdate>().enabled = true;
			newpro.GetComponent<sc_updateposition>().enabled = false;
			// Launch force is charge times camera forward times the item's throw_force, so a half
			// charge throws half as hard.
			if(newpro.rigidbody)
				newpro.rigidbody.AddForce(throw_charge*cam.forward*handitem.GetComponent<sc_throwable>().throw_force);
			
			ammo[itemselected] -= 1;
			
			// The held copy is destroyed; a new one appears through the change-item state if more
			// remain.
			Destroy(handitem.gameObject);
			reloadact1 = true;
			}
		// At 0.5 s, remaining stock triggers armstate 2. With the same slot still selected, that
		// rebuilds the hand item. An empty stock clears the slot to -1.
		if(animationcont > 50)
			{
			if(ammo[itemselected] > 0)
				{
				animationcont = 0;
				armstate = 2;
				chest.animation.CrossFade("changeitem",0.2f);
				networkView.RPC("fadearmanim",RPCMode.Others,"changeitem",0.2f,chest.animation["changeitem"].speed);
				}
			else
				{
				armstate = 0;
				item[itemselected] = -1;
				quant[itemselected] = 0;
				ammo[itemselected] = 0;
				networkView.RPC("changeitem",RPCMode.Others,item[itemselected]);
				chest.animation.CrossFade("nogunidle",0.2f);
				networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
				}
			}
		}
	}

//leaning, blocked by walls
int belayer = 1 << 8;
RaycastHit hitebelblock;
// Leaning is allowed only in these arm states: idle, waiting, blocked, pushing, switching and
// reloading.
if((armstate == 0 || armstate == 11 || armstate == 12 || armstate == 14 || armstate == 2 || armstate == 3 || armstate == 4 || armstate == 5) && controled == true)
	{
	conter = 0;
	// Z leans to +25 degrees and X to -25, each eased at rate 3. A layer-8 wall within 0.7 units
	// on that side, cast from 0.5 above the pivot, blocks the lean. Blocked or released keys ease
	// back to 0 at rate 4.
	if(Input.GetKey(KeyCode.Z))
		{
		if(Physics.Raycast(transform.position+Vector3.up*0.5f,-transform.right,out hitebelblock,0.7f,belayer) == false)
			bending = Mathf.Lerp(bending,25,3*Time.deltaTime);
		else
			conter = 1;
		}
	if(Input.GetKey(KeyCode.X))
		if(Physics.Raycast(transform.position+Vector3.up*0.5f,transform.right,out hitebelblock,0.7f,belayer) == false)
			bending = Mathf.Lerp(bending,-25,3*Time.deltaTime);
		else
			conter = 1;
	if(Input.GetKey(KeyCode.Z) == false && Input.GetKey(KeyCode.X) == false)
		conter = 1;
	if(conter == 1)
		bending = Mathf.Lerp(bending,0,4*Time.deltaTime);
	}
else
	bending = Mathf.Lerp(bending,0,4*Time.deltaTime);

//belt item
if(cintoitem != null)
	{
	// A belt item that emits light switches off the player's own light. With no belt item, the
	// player's light is on.
	if(cintoitem.GetComponent<sc_throwable>() != null && cintoitem.GetComponent<sc_throwable>().islight == true)
		luminassao.light.enabled = false;
	// The belt item is removed after decayend seconds, counted from when it was put on the belt.
	cinto_timer += 1*Time.deltaTime;
	if(cinto_timer > cinto_timerend)
		{
		Destroy(cintoitem.gameObject);
		networkView.RPC("changecintoitem",RPCMode.Others,-1);
		cinto_timer = 0;
		}
	}
else
	luminassao.light.enabled = true;
	
// Middle mouse moves a belt-capable throwable (tipo 4) from the hand to the belt. This uses one
// from the stock and replaces any item already on the belt.
if(armstate == 0 && controled == true && item[itemselected] >= 0)
if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 4 && handitem != null && handitem.GetComponent<sc_throwable>().cinturavel == true && Input.GetKey(KeyCode.Mouse2))
	{
	cinto_timer = 0;
	cinto_timerend = handitem.GetComponent<sc_throwable>().decayend;
	ammo[itemselected] -= 1;
	if(cintoitem != null)
		Destroy(cintoitem.gameObject);
	
	cintoitem = handitem;
	handitem = null;
	// The same object is re-parented to the belt mount and zeroed locally, not copied.
	cintoitem.parent = cintopos;
	cintoitem.localPosition = Vector3.zero;
	cintoitem.localEulerAngles = Vector3.zero;
	
	networkView.RPC("changeitem",RPCMode.Others,item[itemselected]);
	
	reloadact1 = true;
	networkView.RPC("changecintoitem",RPCMode.Others,item[itemselected]);
	
	// As with throwing, remaining stock brings out a fresh hand item through armstate 2; otherwise
	// the slot is emptied.
	if(ammo[itemselected] > 0)
		{
		animationcont = 0;
		armstate = 2;
		chest.animation.CrossFade("changeitem",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"changeitem",0.2f,chest.animation["changeitem"].speed);
		}
	else
		{
		armstate = 0;
		item[itemselected] = -1;
		quant[itemselected] = 0;
		ammo[itemselected] = 0;
		chest.animation.CrossFade("nogunidle",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
		}
		
	networkView.RPC("changeitem",RPCMode.Others,item[itemselected]);
	}

// The placement ghost only exists while the arms are idle; any other arm state removes it.
if(armstate != 0)
	if(placer != null)
		Destroy(placer.gameObject);

if(armstate == 0)
	{
	// A magazine left in the left hand by an interrupted reload is removed once the arms return to
	// idle.
	if(lhandmag != null)
		Destroy(lhandmag.gameObject);

	//mudar de itens
	if(controled == true)
		{
		// The mouse wheel moves the selection and wraps over the 10 slots 0 to 9. For example,
		// slot 0 with a wheel delta of +1 becomes -1 and wraps to 9. Number keys pick a slot
		// directly, with 0 meaning slot 9.
		itemtoselect = (int)(itemtoselect - Input.GetAxis("MouseWheel"));
		if(itemtoselect < 0)itemtoselect = 9;
		if(itemtoselect > 9)itemtoselect = 0;
		if(Input.GetKey("1"))itemtoselect = 0;
		if(Input.GetKey("2"))itemtoselect = 1;
		if(Input.GetKey("3"))itemtoselect = 2;
		if(Input.GetKey("4"))itemtoselect = 3;
		if(Input.GetKey("5"))itemtoselect = 4;
		if(Input.GetKey("6"))itemtoselect = 5;
		if(Input.GetKey("7"))itemtoselect = 6;
		if(Input.GetKey("8"))itemtoselect = 7;
		if(Input.GetKey("9"))itemtoselect = 8;
		if(Input.GetKey("0"))itemtoselect = 9;
		
		//interagir
		if(Input.GetButtonDown("Interact"))
			{
			reloadact1 = false;
			armstate = 6;
			animationcont = 0;
			chest.animation.CrossFade("interact",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"interact",0.4f,chest.animation["interact"].speed);
			}
		}
	//dropar item
	if(item[itemselected] >= 0 && controled == true)
		if(Input.GetButtonDown("Drop"))
		{
		int mytipo;
		mytipo = gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo;
		// Alt-drop on a consumable (3) or throwable (4) drops a single unit (last argument 1) and
		// keeps the rest. Any other drop hands the whole slot, with quant and ammo, to the
		// spawner.
		if(Input.GetKey(KeyCode.LeftAlt))
			{
			if(mytipo == 3 || mytipo == 4)
				{
				// A client asks the server's spawner by RPC; the server calls the spawner
				// directly. Either way the item appears 0.4 units in front of the player.
				if(Network.isClient)
					myspawner.networkView.RPC("dropitem",RPCMode.Server,item[itemselected],transform.position+transform.forward*0.4f,transform.rotation,quant[itemselected],1);
				else
					myspawner.GetComponent<sc_spawner>().dropitem(item[itemselected],transform.position+transform.forward*0.4f,transform.rotation,quant[itemselected],1);
			
				ammo[itemselected] -= 1;

				if(ammo[itemselected] <= 0)
					{
					item[itemselected] = -1;
					quant[itemselected] = 0;
					ammo[itemselected] = 0;
					Destroy(handitem.gameObject);
					networkView.RPC("changeitem",RPCMode.Others,item[itemselected]);
					chest.animation.CrossFade("nogunidle",0.2f);
					networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
					if(placer != null)
						Destroy(placer.gameObject);
					}
				}
			else
				{
				if(Network.isClient)
					myspawner.networkView.RPC("dropitem",RPCMode.Server,item[itemselected],transform.position+transform.forward*0.4f,transform.rotation,quant[itemselected],ammo[itemselected]);
				else
					myspawner.GetComponent<sc_spawner>().dropitem(item[itemselected],transform.position+transform.forward*0.4f,transform.rotation,quant[itemselected],ammo[itemselected]);
			
				item[itemselected] = -1;
				quant[itemselected] = 0;
				ammo[itemselected] = 0;
				Destroy(handitem.gameObject);
				networkView.RPC("changeitem",RPCMode.Others,item[itemselected]);
				chest.animation.CrossFade("nogunidle",0.2f);
				networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
				if(placer != null)
					Destroy(placer.gameObject);
				}
			}
		else
			{
			if(Network.isClient)
				myspawner.networkView.RPC("dropitem",RPCMode.Server,item[itemselected],transform.position+transform.forward*0.4f,transform.rotation,quant[itemselected],ammo[itemselected]);
			else
				myspawner.GetComponent<sc_spawner>().dropitem(item[itemselected],transform.position+transform.forward*0.4f,transform.rotation,quant[itemselected],ammo[itemselected]);
			
			item[itemselected] = -1;
			quant[itemselected] = 0;
			ammo[itemselected] = 0;
			Destroy(handitem.gameObject);
			networkView.RPC("changeitem",RPCMode.Others,item[itemselected]);
			chest.animation.CrossFade("nogunidle",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
			if(placer != null)
				Destroy(placer.gameObject);
			}
		}
	//fortification placing:
	if(item[itemselected] >= 0 && controled == true)
	if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 5)
		{
		
		// After Shoot, place_conter starts at 1 and climbs one unit per second. The build fires
		// once it passes 1.1, so the ghost must stay placeable for about 0.1 s.
		if(place_conter >= 1)
			place_conter += Time.deltaTime;
		
		//Mini fgt
		if(placer == null)
			placer = (Transform)Instantiate(handitem.GetComponent<sc_fortification>().ghost_fab, transform.position, transform.rotation);
		if(placer != null)
			{
			placer.rotation = transform.rotation;
			//set the minifortification transform
			int layr;
			layr = 1 << 0 | 1 << 8;
			RaycastHit forthit;
			// The ghost sits where the camera ray hits layers 0 or 8 within 5 units, raised by
			// upintheair. Failing that, a 3-unit downward ray from 5 units ahead is tried. If both
			// miss, the ghost is marked unplaceable and sunk by downintheground.
			if(Physics.Raycast(cam.position,cam.forward,out forthit,5,layr))
				{
				placer.position = forthit.point+Vector3.up*handitem.GetComponent<sc_fortification>().upintheair;
				}
			else
				{
				Vector3 posfort;
				posfort = cam.position+cam.forward*5;
				if(Physics.Raycast(posfort,Vector3.down,out forthit,3,layr))
					{
					placer.position = forthit.point+Vector3.up*handitem.GetComponent<sc_fortification>().upintheair;
					}
				else
					{
					//can't place in the place
					placer.GetComponent<sc_canplace>().willcan = 0;
					placer.GetComponent<sc_canplace>().can = false;
					placer.position = posfort+Vector3.up*handitem.GetComponent<sc_fortification>().downintheground;
					}
				}
			
			// Any frame where the ghost reports it cannot be placed resets the placement countdown
			// to 0.
			if(placer.GetComponent<sc_canplace>().can == true)
				{
				if(Input.GetButtonDown("Shoot"))
					place_conter = 1;
				}
			else
				place_conter = 0;
			
			//once place_conter passes 1.1, place it and delete the ghost
			if(place_conter > 1.1f)
				{
				// The fortification itself is created through call_for_fort on the server, with
				// the fab id, the owner and the ghost's pose.
				if(Network.isClient)
					networkView.RPC("call_for_fort",RPCMode.Server,handitem.GetComponent<sc_fortification>().fabid,myid,placer.position,placer.rotation);
				else
					call_for_fort(handitem.GetComponent<sc_fortification>().fabid,myid,placer.position,placer.rotation);
				
				Destroy(placer.gameObject);
				
				ammo[itemselected] -= 1;
				if(ammo[itemselected] <= 0)
					{
					item[itemselected] = -1;
					quant[itemselected] = 0;
					ammo[itemselected] = 0;
					Destroy(handitem.gameObject);
					networkView.RPC("changeitem",RPCMode.Others,item[itemselected]);
					chest.animation.CrossFade("nogunidle",0.2f);
					networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
					}
				
				place_conter = 0;
				}
			}
		}
		
	//atirando
	if(item[itemselected] >= 0)
		{
		//atirar
		if(controled == true)
			{
			
			//empurrar
			if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 1)
				if(Input.GetButtonDown("Aim"))
					{
					reloadact1 = false;
					armstate = 14;
					animationcont = 0;
					chest.animation.CrossFade("push",0.2f);
					networkView.RPC("fadearmanim",RPCMode.Others,"push",0.2f,chest.animation["push"].speed);
					}
			
			//throwable
			if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 4)
				{
				// Holding Shoot with a throwable starts the wind-up at the minimum charge.
				if(Input.GetButton("Shoot"))
					{
					armstate = 15;
					animationcont = 0;
					throw_charge = throw_charge_min;
					chest.animation.CrossFade("throwhold",0.3f);
					networkView.RPC("fadearmanim",RPCMode.Others,"throwhold",0.3f,chest.animation["throwhold"].speed);
					reloadact1 = false;
					}
				if(Input.GetButtonDown("Aim"))
					{
					reloadact1 = false;
					armstate = 14;
					animationcont = 0;
					chest.animation.CrossFade("push",0.2f);
					networkView.RPC("fadearmanim",RPCMode.Others,"push",0.2f,chest.animation["push"].speed);
					}
				}
			
			//corporal
			if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 2)
				{
				if(Input.GetButton("Shoot"))
					{
					armstate = 8;
					animationcont = 0;
					
					atk = 0;
					// The attack clip's speed is set before the crossfade, so the RPC mirrors that
					// speed to other peers.
					chest.animation[handitem.GetComponent<sc_meelegun>().atkanim[atk]].speed = handitem.GetComponent<sc_meelegun>().atkspeed[atk];
					
					chest.animation.CrossFade(handitem.GetComponent<sc_meelegun>().atkanim[atk],0.1f);
					networkView.RPC("fadearmanim",RPCMode.Others,handitem.GetComponent<sc_meelegun>().atkanim[atk],0.1f,chest.animation[handitem.GetComponent<sc_meelegun>().atkanim[atk]].speed);
					reloadact1 = false;
					}
				if(Input.GetButtonDown("Aim"))
					{
					reloadact1 = false;
					armstate = 14;
					animationcont = 0;
					chest.animation.CrossFade("push",0.2f);
					networkView.RPC("fadearmanim",RPCMode.Others,"push",0.2f,chest.animation["push"].speed);
					}
				}
			
			//consumable
			if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 3)
				{
				if(Input.GetButton("Shoot"))
					{
					armstate = 13;
					animationcont = 0;
					// Consumables that do not rotate the arms switch to armrottype 1, so the arms
					// stop following the view pitch while in use.
					if(handitem.GetComponent<sc_consumable>().rotarm == false)
						{
						armrottype = 1;
						networkView.RPC("setrot",RPCMode.Others,armrottype);
						}
					chest.animation.CrossFade(handitem.GetComponent<sc_consumable>().consumeanim,0.1f);
					networkView.RPC("fadearmanim",RPCMode.Others,handitem.GetComponent<sc_consumable>().consumeanim,0.1f,chest.animation[handitem.GetComponent<sc_consumable>().consumeanim].speed);
					reloadact1 = false;
					}
				if(Input.GetButtonDown("Aim"))
					{
					reloadact1 = false;
					armstate = 14;
					animationcont = 0;
					chest.animation.CrossFade("push",0.2f);
					networkView.RPC("fadearmanim",RPCMode.Others,"push",0.2f,chest.animation["push"].speed);
					}
				}
			}
	
		// Gun handling (tipo 0) only happens with the arms idle.
		if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 0)
			{
			if(armstate == 0)
				{
				if(zooming == true)
					{
					//hide mesh
					if(handitem.GetComponent<sc_gunscript>().hidemesh == true)
						{
						// When zoomed on a gun whose mesh should hide, hideconter climbs 10 per
						// second. At timetohide, for example 3 (0.3 s), the gun and hand renderers
						// are hidden and the scope is shown.
						if(hideconter < handitem.GetComponent<sc_gunscript>().timetohide)
							{
							hideconter += 10*Time.deltaTime;
							if(hideconter >= handitem.GetComponent<sc_gunscript>().timetohide)
								{
								for (int p = 0; p < handitem.GetComponent<sc_gunscript>().meshtohide.Length; p++)
									handitem.GetComponent<sc_gunscript>().meshtohide[p].enabled = false;
								for (int p = 0; p < handtohide.Length; p++)
									handtohide[p].enabled = false;
								
								showscope = true;
								}
							}
						}
						
					// Releasing aim undoes all of it: meshes shown again, scope hidden, field of
					// view and eye height restored, and the idle clip played.
					if(aiming == false)
						{
						if(handitem.GetComponent<sc_gunscript>().hidemesh == true)
						for (int p = 0; p < handitem.GetComponent<sc_gunscript>().meshtohide.Length; p++)
							handitem.GetComponent<sc_gunscript>().meshtohide[p].enabled = true;
						
						for (int p = 0; p < handtohide.Length; p++)
							handtohide[p].enabled = true;
						
						showscope = false;
						cam.GetComponent<sc_camcript>().to_fov = def_fov;
						eyey = start_eyey;
						
						zooming = false;
						chest.animation.CrossFade(handitem.GetComponent<sc_gunscript>().idleanim,0.2f);
						networkView.RPC("fadearmanim",RPCMode.Others,handitem.GetComponent<sc_gunscript>().idleanim,0.2f,chest.animation[handitem.GetComponent<sc_gunscript>().idleanim].speed);
						}
					}
				else
					{
					if(aiming == true)
						{
						
						hideconter = 0;
						
						// Zoom narrows the field of view by the gun's add_fov, truncated to an
						// int: 60 - 20 gives 40.
						cam.GetComponent<sc_camcript>().to_fov = (int)(def_fov - handitem.GetComponent<sc_gunscript>().add_fov);
						eyey = start_eyey+handitem.GetComponent<sc_gunscript>().add_ypos;
						
						zooming = true;
						chest.animation.CrossFade(handitem.GetComponent<sc_gunscript>().aimanim,0.2f);
						networkView.RPC("fadearmanim",RPCMode.Others,handitem.GetComponent<sc_gunscript>().aimanim,0.2f,chest.animation[handitem.GetComponent<sc_gunscript>().aimanim].speed);
						}
					}
					
				// outpos is moved to the gun's muzzle for the obstruction test.
				outpos.position = handitem.GetComponent<sc_gunscript>().output.position;
				
				//back hit
				lay = 1 << 8 | 1 << 11 | 1 << 21;
				RaycastHit gunhit;
				// The ray runs from backpos toward the muzzle for 1.1 times their distance against
				// layers 8, 11 and 21. A hit means something sits between body and muzzle, and the
				// arms pull back (armstate 12). That blocks firing in the same frame, because the
				// shot needs armstate 0.
				detected = Physics.Raycast(backpos.position,outpos.position - backpos.position,out gunhit,Vector3.Distance(outpos.position,backpos.position)*1.1f,lay);
				if(detected == true)
					{
					armstate = 12;
					chest.animation.CrossFade("handsback",0.2f);
					networkView.RPC("fadearmanim",RPCMode.Others,"handsback",0.2f,chest.animation["handsback"].speed);
					}
				
				//atirar
				bool shoot = false;
				if(controled == true)
					{
					// Automatic guns fire while Shoot is held; others fire once per press.
					if(handitem.GetComponent<sc_gunscript>().auto == true)
						shoot = Input.GetButton("Shoot");
					if(handitem.GetComponent<sc_gunscript>().auto == false)
						shoot = Input.GetButtonDown("Shoot");
					}
				// RFS is cleared with every shot below, so another shot needs RFS to be true
				// again. Shots also need rounds in the magazine (quant).
				if(shoot && handitem.GetComponent<sc_gunscript>().RFS == true && quant[itemselected] > 0 && armstate == 0)
					{
					if(zooming == false)
						{
						// Rewind before Play restarts the shot clip even if the previous shot's
						// clip is still running.
						chest.animation.Rewind(handitem.GetComponent<sc_gunscript>().shotanim);
						chest.animation[handitem.GetComponent<sc_gunscript>().shotanim].speed = handitem.GetComponent<sc_gunscript>().shotanimspeed;
						chest.animation.Play(handitem.GetComponent<sc_gunscript>().shotanim);
						networkView.RPC("playarmanim",RPCMode.Others,handitem.GetComponent<sc_gunscript>().shotanim,chest.animation[handitem.GetComponent<sc_gunscript>().shotanim].speed);
						}
					else
						{
						chest.animation.Rewind(handitem.GetComponent<sc_gunscript>().zoomshotanim);
						chest.animation[handitem.GetComponent<sc_gunscript>().zoomshotanim].speed = handitem.GetComponent<sc_gunscript>().zoomshotanimspeed;
						chest.animation.Play(handitem.GetComponent<sc_gunscript>().zoomshotanim);
						networkView.RPC("playarmanim",RPCMode.Others,handitem.GetComponent<sc_gunscript>().zoomshotanim,chest.animation[handitem.GetComponent<sc_gunscript>().zoomshotanim].speed);
						}
						
					//flyerer
					if(handitem.GetComponent<sc_gunscript>().flyerpos != null)
						{
						Transform flyer;
						
						// Ejected casings are local objects. Their force is divided by
						// Time.timeScale, so at timeScale 0.5 the push doubles to 600.
						flyer = (Transform)Instantiate(handitem.GetComponent<sc_gunscript>().flyngbullet_fab,handitem.GetComponent<sc_gunscript>().flyerpos.position,handitem.GetComponent<sc_gunscript>().flyerpos.rotation);
						flyer.rigidbody.AddForce(handitem.GetComponent<sc_gunscript>().flyerpos.forward*300/Time.timeScale);
						flyer.rigidbody.AddTorque(new Vector3(Random.Range(-100,100),Random.Range(-100,100),0));
						}
						
					//multiplus
					for (int z = 0; z < handitem.GetComponent<sc_gunscript>().bullets; z++)
						{
						Transform newbul;
						
						newbul = (Transform)Network.Instantiate(handitem.GetComponent<sc_gunscript>().bulletprefab,handitem.GetComponent<sc_gunscript>().output.position,handitem.GetComponent<sc_gunscript>().output.rotation,1);
						newbul.Rotate(Vector3.right*Random.Range(0,360));
						float sprd;
						
						// Hip fire adds addspread to the base spread, and crouching halves the
						// result. Spread 2 with addspread 3 gives plus or minus 5 standing, 2.5
						// crouched and 2 zoomed.
						if(zooming == false)
							sprd = handitem.GetComponent<sc_gunscript>().spread+handitem.GetComponent<sc_gunscript>().addspread;
						else
							sprd = handitem.GetComponent<sc_gunscript>().spread;
							
						sprd *= spreadcoef;
						
						newbul.Rotate(Vector3.forward*Random.Range(-sprd,sprd));
						
						
						// Whichever projectile script is present receives the shooter and weapon
						// stats. setcanmove lets the other peers' copies start moving too.
						if(newbul.GetComponent<sc_shot>() != null)
							{
							newbul.GetComponent<sc_shot>().canmove = true;
							newbul.GetComponent<sc_shot>().shooter = myid;
							newbul.GetComponent<sc_shot>().shooterobj = transform;
							newbul.networkView.RPC("setcanmove",RPCMode.Others);
							newbul.GetComponent<sc_shot>().dano = handitem.GetComponent<sc_gunscript>().dano;
							newbul.GetComponent<sc_shot>().push = handitem.GetComponent<sc_gunscript>().pushforce;
							newbul.GetComponent<sc_shot>().speed = handitem.GetComponent<sc_gunscript>().force;
							}
						
						if(newbul.GetComponent<SC_MISSILE>() != null)
							{
							newbul.GetComponent<SC_MISSILE>().canmove = true;
							newbul.GetComponent<SC_MISSILE>().shooter = myid;
							newbul.GetComponent<SC_MISSILE>().shooterobj = transform;
							newbul.networkView.RPC("setcanmove",RPCMode.Others);
							newbul.GetComponent<SC_MISSILE>().dano = handitem.GetComponent<sc_gunscript>().dano;
							newbul.GetComponent<SC_MISSILE>().exp_range = handitem.GetComponent<sc_gunscript>().rangeofexp;
							newbul.GetComponent<SC_MISSILE>().push = handitem.GetComponent<sc_gunscript>().pushforce;
							newbul.GetComponent<SC_MISSILE>().speed = handitem.GetComponent<sc_gunscript>().force;
							}
						
						}
				
					// Shot noise is noisemaker times noisemultiplier and feeds the zombie hearing
					// check at the end.
					barulho = handitem.GetComponent<sc_gunscript>().noisemaker*noisemultiplier;
					
					if(handitem.GetComponent<sc_gunscript>().muzleprefab != null)
						{
						Transform muzle;
						muzle = (Transform)Network.Instantiate(handitem.GetComponent<sc_gunscript>().muzleprefab,handitem.GetComponent<sc_gunscript>().output.position,handitem.GetComponent<sc_gunscript>().output.rotation,7);
						muzle.parent = transform;
						}
					
					if(handitem.GetComponent<sc_gunscript>().doflash == true)
						{
						flash.light.enabled = true;
						flashconter = 100;
						networkView.RPC("activelight",RPCMode.Others);
						}
					
					handitem.GetComponent<sc_gunscript>().RFS = false;
					// One round leaves the magazine per trigger pull, however many pellets were
					// fired.
					quant[itemselected] -= 1;
					// Guns set to hide an empty magazine hide it once quant reaches 0.
					if(handitem.GetComponent<sc_gunscript>().hidemagonoutammo == true)
						if(quant[itemselected] <= 0)
							if(handitem.GetComponent<sc_gunscript>().magmesh != null)
							handitem.GetComponent<sc_gunscript>().magmesh.renderer.enabled = false;
					
					
					handitem.GetComponent<sc_gunscript>().conter = 0;
					
					//recoil
					headang += handitem.GetComponent<sc_gunscript>().V_rec;
					transform.Rotate(Vector3.up*Random.Range(-handitem.GetComponent<sc_gunscript>().H_rec,handitem.GetComponent<sc_gunscript>().H_rec));
					
					//animate mesh
					if(handitem.GetComponent<sc_gunscript>().animatedmesh != null && handitem.GetComponent<sc_gunscript>().gunshotanim != "null")
						{
						handitem.GetComponent<sc_gunscript>().animatedmesh.animation.Rewind(handitem.GetComponent<sc_gunscript>().gunshotanim);
						handitem.GetComponent<sc_gunscript>().animatedmesh.animation[handitem.GetComponent<sc_gunscript>().gunshotanim].speed = handitem.GetComponent<sc_gunscript>().gunshotanimspeed;
						handitem.GetComponent<sc_gunscript>().animatedmesh.animation.Play(handitem.GetComponent<sc_gunscript>().gunshotanim);
						}
						
					if(handitem.audio != null)
						handitem.audio.Play();
					networkView.RPC("playitemsound",RPCMode.Others);
					}
				
				//reload
				if(quant[itemselected] < handitem.GetComponent<sc_gunscript>().maxammo && ammo[itemselected] > 0 && Input.GetButton("Reload") && controled == true)
					{
					armstate = 4;
					animationcont = 0;
					reloadact1 = false;
					reloadact2 = false;
					reloadact3 = false;
					reloadact4 = false;
					reloadact5 = false;
					chest.animation.CrossFade(handitem.GetComponent<sc_gunscript>().reloadgrabanim,0.2f);
					networkView.RPC("fadearmanim",RPCMode.Others,handitem.GetComponent<sc_gunscript>().reloadgrabanim,0.2f,chest.animation[handitem.GetComponent<sc_gunscript>().reloadgrabanim].speed);
					if(handitem.GetComponent<sc_gunscript>().animatedmesh != null && handitem.GetComponent<sc_gunscript>().reloadanimST != "null")
						{
						handitem.GetComponent<sc_gunscript>().animatedmesh.animation[handitem.GetComponent<sc_gunscript>().reloadanimST].speed = handitem.GetComponent<sc_gunscript>().reloadanimSTspeed;
						handitem.GetComponent<sc_gunscript>().animatedmesh.animation.CrossFade(handitem.GetComponent<sc_gunscript>().reloadanimST,0.05f);
						}
					}
				
				//auto reload
				if(Input.GetButton("Shoot") && quant[itemselected] <= 0 && autoreload == true && ammo[itemselected] > 0)
					{
					armstate = 4;
					animationcont = 0;
					reloadact1 = false;
					reloadact2 = false;
					reloadact3 = false;
					reloadact4 = false;
					reloadact5 = false;
					chest.animation.CrossFade(handitem.GetComponent<sc_gunscript>().reloadgrabanim,0.2f);
					networkView.RPC("fadearmanim",RPCMode.Others,handitem.GetComponent<sc_gunscript>().reloadgrabanim,0.2f,chest.animation[handitem.GetComponent<sc_gunscript>().reloadgrabanim].speed);
					if(handitem.GetComponent<sc_gunscript>().animatedmesh != null && handitem.GetComponent<sc_gunscript>().reloadanimST != "null")
						{
						handitem.GetComponent<sc_gunscript>().animatedmesh.animation[handitem.GetComponent<sc_gunscript>().reloadanimST].speed = handitem.GetComponent<sc_gunscript>().reloadanimSTspeed;
						handitem.GetComponent<sc_gunscript>().animatedmesh.animation.CrossFade(handitem.GetComponent<sc_gunscript>().reloadanimST,0.05f);
						}
					}
				}
			}
		}
	else
		{
		// With empty hands, Aim still starts a push.
		if(Input.GetButtonDown("Aim"))
			{
			reloadact1 = false;
			armstate = 14;
			animationcont = 0;
			chest.animation.CrossFade("push",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"push",0.2f,chest.animation["push"].speed);
			}
		}
	
		
	//trocar de itens
	if(itemtoselect != itemselected)
		if(item[itemtoselect] >= 0 || item[itemselected] >= 0)
		{
		animationcont = 0;
		armstate = 2;
		chest.animation.CrossFade("changeitem",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"changeitem",0.2f,chest.animation["changeitem"].speed);
		}
		else if(item[itemtoselect] == -1 || item[itemselected] == -1)
		itemselected = itemtoselect;
	}
// Any non-idle arm state cancels zoom and restores view, eye height and any hidden gun or hand
// meshes.
if(armstate != 0)
	{
	zooming = false;
	cam.GetComponent<sc_camcript>().to_fov = def_fov;
	showscope = false;
	eyey = start_eyey;
	if(item[itemselected] >= 0)
	if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 0)
	if(handitem.GetComponent<sc_gunscript>().hidemesh == true)
		{
		for (int p = 0; p < handitem.GetComponent<sc_gunscript>().meshtohide.Length; p++)
			handitem.GetComponent<sc_gunscript>().meshtohide[p].enabled = true;
		for (int p = 0; p < handtohide.Length; p++)
			handtohide[p].enabled = true;
		}
	}

//pushing
if(armstate == 14)
	{
	// The push timer runs at 100·pushspeed per second. From 30 it casts a layer-11 ray within
	// pushrange until it hits once, then calls pushme on every peer. With pushspeed 1, the hit
	// window is 0.3 to 0.6 s.
	animationcont += 100*pushspeed*Time.deltaTime;
	if(reloadact1 == false)
	if(animationcont > 30)
		{
		RaycastHit pushhit;
		int pushlayer = 1 << 11;
		if(Physics.Raycast(cam.position,cam.forward,out pushhit,pushrange,pushlayer))
			{
			soundsources[2].clip = sounds[4];
			soundsources[2].Play();
			pushhit.collider.gameObject.networkView.RPC("pushme",RPCMode.All);
			reloadact1 = true;
			}
		}
	// At 60 the push ends through the 250 ms wait state back to idle.
	if(animationcont > 60)
		{
		armstate = 11;
		animationcont = 0;
		futurearmstate = 0;
		waitingtime = 250;
		if(item[itemselected] >= 0)
			animateinoptions();
		else
			{
			chest.animation.CrossFade("nogunidle",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
			}
		}
	}

//consuming
if(armstate == 13)
	{
	animationcont += 100*Time.deltaTime;
	// consumetime is in the same hundredths-of-a-second units as animationcont.
	if(animationcont > handitem.GetComponent<sc_consumable>().consumetime)
		{
		armrottype = 0;
		networkView.RPC("setrot",RPCMode.Others,armrottype);
		
		// Unity only removes a destroyed object at the end of the frame, so handitem's components
		// can still be read below.
		Destroy(handitem.gameObject);
		networkView.RPC("changeitem",RPCMode.Others,item[itemselected]);
		if(handitem.GetComponent<sc_consumable>().stopbleeding == true)
			{
			bleeding = 0;
			networkView.RPC("setbleeding",RPCMode.AllBuffered,false);
			} 
		
		// The heal amount is shown as a message such as "+25"; a supply-call item replaces it with
		// "S.O.S" and asks the spawner for a supply.
		int s = (int)handitem.GetComponent<sc_consumable>().life;
		if(handitem.GetComponent<sc_consumable>().life > 0)the_message = "+"+s;
		
		if(handitem.GetComponent<sc_consumable>().callsuply == true)
			{
			the_message = "S.O.S";
			if(Network.isClient)myspawner.networkView.RPC("asksuplly",RPCMode.Server);
			else myspawner.GetComponent<sc_spawner>().asksuplly();
			}
		message_a = 1;
		
		message_col = Color.red;
			
		// Healing is capped at 100 life.
		GetComponent<sc_life>().quantia += handitem.GetComponent<sc_consumable>().life;
		if(GetComponent<sc_life>().quantia > 100)GetComponent<sc_life>().quantia = 100;
		
		// One use is taken from the stock. Remaining stock brings out the next item through
		// armstate 2; otherwise the slot is emptied.
		ammo[itemselected] -= 1;
		if(ammo[itemselected] > 0)
			{
			animationcont = 0;
			armstate = 2;
			chest.animation.CrossFade("changeitem",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"changeitem",0.2f,chest.animation["changeitem"].speed);
			}
		else
			{
			armstate = 0;
			item[itemselected] = -1;
			quant[itemselected] = 0;
			ammo[itemselected] = 0;
			Destroy(handitem.gameObject);
			networkView.RPC("changeitem",RPCMode.Others,item[itemselected]);
			chest.animation.CrossFade("nogunidle",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
			}
		}
	}

//hit test
if(armstate == 12)
	{
	lay = 1 << 8 | 1 << 11 | 1 << 21;
	// While the arms are pulled back, the obstruction ray is recast every frame. Interact and slot
	// switching still work.
	detected = Physics.Raycast(backpos.position,outpos.position - backpos.position,out hitback,Vector3.Distance(outpos.position,backpos.position)*1.1f,lay);
	//release action on hitting an enemy
	if(Input.GetButtonDown("Interact"))
		{
		reloadact1 = false;
		armstate = 6;
		animationcont = 0;
		chest.animation.CrossFade("interact",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"interact",0.4f,chest.animation["interact"].speed);
		}
	
	// Shoot or Aim only acts if the blocking object is a zombie. It then pushes, or does a gun
	// bash with a basher gun; either way it runs through the push state 14.
	if(Input.GetButtonDown("Shoot") || Input.GetButtonDown("Aim"))
		if(detected == true && hitback.collider.gameObject.GetComponent<sc_zumbi>() != null)
		{
		reloadact1 = false;
		armstate = 14;
		animationcont = 0;
		
		int baix;
		baix = 0;
		
		if(item[itemselected] >= 0)
		if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 0)
		if(handitem.GetComponent<sc_gunscript>().basher == true)
			baix = 1;
		
		if(baix != 1)
			{
			chest.animation.CrossFade("push",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"push",0.2f,chest.animation["push"].speed);
			}
		else
			{
			chest.animation.CrossFade("gunbash",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"gunbash",0.2f,chest.animation["gunbash"].speed);
			}
		}
	
	itemtoselect = (int)(itemtoselect - Input.GetAxis("MouseWheel"));
	if(itemtoselect < 0)itemtoselect = 9;
	if(itemtoselect > 9)itemtoselect = 0;
	if(Input.GetKey("1"))itemtoselect = 0;
	if(Input.GetKey("2"))itemtoselect = 1;
	if(Input.GetKey("3"))itemtoselect = 2;
	if(Input.GetKey("4"))itemtoselect = 3;
	if(Input.GetKey("5"))itemtoselect = 4;
	if(Input.GetKey("6"))itemtoselect = 5;
	if(Input.GetKey("7"))itemtoselect = 6;
	if(Input.GetKey("8"))itemtoselect = 7;
	if(Input.GetKey("9"))itemtoselect = 8;
	if(Input.GetKey("0"))itemtoselect = 9;
	
	if(itemtoselect != itemselected)
		if(item[itemtoselect] >= 0 || item[itemselected] >= 0)
		{
		animationcont = 0;
		armstate = 2;
		chest.animation.CrossFade("changeitem",0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,"changeitem",0.2f,chest.animation["changeitem"].speed);
		}
		else if(item[itemtoselect] == -1 || item[itemselected] == -1)
		itemselected = itemtoselect;
	
	// When the path to the muzzle is clear again, the arms return to idle through the 250 ms wait.
	if(detected == false)
		{
		armstate = 11;
		animationcont = 0;
		futurearmstate = 0;
		waitingtime = 250;
		if(item[itemselected] >= 0)
			animateinoptions();
		else
			{
			chest.animation.CrossFade("nogunidle",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
			}
		}
	}

//corporal attack
if(armstate == 8)
	{
	animationcont += 100*Time.deltaTime;
	if(reloadact1 == false)
	if(animationcont > handitem.GetComponent<sc_meelegun>().endtime[atk]*handitem.GetComponent<sc_meelegun>().hittime[atk])
		{
		lay = 1 << 8 | 1 << 10 | 1 << 21;
		// Melee reach is a camera ray of the weapon's range against layers 8, 10 and 21.
		detected = Physics.Raycast(cam.position,cam.forward,out hitback,handitem.GetComponent<sc_meelegun>().range,lay);
		if(detected == true)
			{
			reloadact1 = true;
			
			if(hitback.collider.gameObject.layer == 8)
				{
				soundsources[2].clip = sounds[6];
				soundsources[2].Play();
				}
			
			float uhdm;
			if(hitback.collider.gameObject.GetComponent<sc_dmgtaker>() != null)
				{
				if(hitback.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_zumbi>() != null)
					{
					// Only zombies whose state is not -1 take melee damage; the swing sound
					// depends on whether the weapon is blunt.
					if(hitback.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_zumbi>().state != -1)
						{
						if(handitem.GetComponent<sc_meelegun>().blunt == true)
							{
							soundsources[2].clip = sounds[4];
							soundsources[2].Play();
							}
						else
							{
							soundsources[2].clip = sounds[5];
							soundsources[2].Play();
							}
						
						// Damage is dmg plus a random extra up to dmgrnd. It is applied locally
						// and sent to the other peers, after the killer id has been set on every
						// peer.
						uhdm = handitem.GetComponent<sc_meelegun>().dmg+Random.Range(0,handitem.GetComponent<sc_meelegun>().dmgrnd);
						
						hitback.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("setkillerid",RPCMode.All,myid);
						hitback.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_life>().hurtme(uhdm);
						
						if(handitem.GetComponent<sc_meelegun>().blunt == true)
							hitback.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("pushme",RPCMode.All);
						hitback.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("hurtme",RPCMode.Others,uhdm);
						// The knockback uses movimento, which is still in local space at this
						// point in the frame, and rolls the random damage extra a second time.
						hitback.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("forcar",RPCMode.All,transform.TransformDirection(movimento)*5*(handitem.GetComponent<sc_meelegun>().dmg+Random.Range(0,handitem.GetComponent<sc_meelegun>().dmgrnd)));
						}
					}
				else
					{
					// Non-zombie damage takers are hurt without the sound, killer id or push.
					uhdm = handitem.GetComponent<sc_meelegun>().dmg+Random.Range(0,handitem.GetComponent<sc_meelegun>().dmgrnd);
					hitback.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("hurtme",RPCMode.Others,uhdm);
					hitback.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_life>().hurtme(uhdm);
					}
				}
			
			//particulinhas
			if(hitback.collider.gameObject.GetComponent<sc_particula>() != null)
				{
				Network.Instantiate(hitback.collider.gameObject.GetComponent<sc_particula>().prefab,hitback.point,Quaternion.LookRotation(hitback.normal),3);
				
				if(hitback.collider.gameObject.GetComponent<sc_particula>().prefab.gameObject.name == "spark")
					{
					soundsources[2].clip = sounds[7];
					soundsources[2].Play();
					}
				}
			else
				Network.Instantiate(std_particle,hitback.point,Quaternion.LookRotation(hitback.normal),3);
			
			}
		}
	
	
	// After endtime the weapon goes to its hold pose (armstate 9), which lasts 210 ms.
	if(animationcont > handitem.GetComponent<sc_meelegun>().endtime[atk])
		{
		armstate = 9;
		animationcont = 0;
		chest.animation.CrossFade(handitem.GetComponent<sc_meelegun>().holdanim,0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,handitem.GetComponent<sc_meelegun>().holdanim,0.2f,chest.animation[handitem.GetComponent<sc_meelegun>().holdanim].speed);
		}
	}

//holding corporal
if(armstate == 9)
	{
	animationcont += 1000*Time.deltaTime;
	if(animationcont > 210)
		{
		armstate = 0;
		animationcont = 0;
		}
	}

//wait
if(armstate == 11)
	{
	// The generic wait runs in milliseconds against waitingtime (250 wherever it is set here) and
	// then moves to futurearmstate.
	animationcont += 1000*Time.deltaTime;
	if(animationcont > waitingtime)
		{
		armstate = futurearmstate;
		animationcont = 0;
		}
	}

//revive test
if(armstate == 10)
	{
	// Reviving needs rpcbar above 500. It decays 150 per second and gains 45 per Shoot press. At 6
	// presses a second the net gain is 270 - 150 = 120 per second, about 4.2 s to finish.
	rpcbar -= 150*Time.deltaTime;
	if(Input.GetButtonDown("Shoot"))rpcbar += 45;
	if(rpcbar < 0)rpcbar = 0;
	bool ble;
	ble = false;
	if(rpcbar > 500)
		{
		rpcconter = 0;
		rpcbar = 500;
		// A finished revive wakes the target and rewards 50 money through the spawner.
		revivetarget.gameObject.networkView.RPC("revive",RPCMode.Others);
		myspawner.networkView.RPC("addmoney",RPCMode.All,50);
		ble = true;
		}
	
	// Interact cancels the revive and frees the target. Success or cancel both stand up, restore
	// the arms and give back yaw control.
	if(Input.GetButtonDown("Interact") || ble == true)
		{
		if(ble == false)
			revivetarget.gameObject.networkView.RPC("setreviving",RPCMode.Others,false);
		
		legstate = 1;
		legs.animation.CrossFade("standing",0.2f);
		networkView.RPC("fadeleganim",RPCMode.Others,"standing",0.2f,legs.animation["standing"].speed);
		armstate = 11;
		animationcont = 0;
		futurearmstate = 0;
		waitingtime = 250;
		if(item[itemselected] >= 0)
			animateinoptions();
		else
			{
			chest.animation.CrossFade("nogunidle",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
			}
			
		armrottype = 0;
		networkView.RPC("setrot",RPCMode.Others,armrottype);
		canspin = true;
		}
	}

//interaction animation
if(armstate == 6)
	{
	animationcont += 1000*Time.deltaTime;
	// The interaction acts 300 ms into the reach and only once (reloadact1). It closes at 500 ms,
	// then spends 200 ms in armstate 7 before idle.
	if(animationcont > 300)
		{
		if(reloadact1 == false)
			{
			lay = 1 << 8 | 1 << 15 | 1 << 20 | 1 << 21 | 1 << 22 | 1 << 23 | 1 << 27;
			detected = Physics.Raycast(cam.position,cam.forward,out hitback,userange,lay);
			if(detected == true)
				{
				if(hitback.collider.gameObject.layer == 23)
					{
					hitback.collider.gameObject.networkView.RPC("openbag",RPCMode.All);
					reloadact1 = true;
					}
					
				if(hitback.collider.gameObject.layer == 27)
					{
					Vector3 relativePos2 = hitback.collider.gameObject.transform.InverseTransformPoint(transform.position);
					if(relativePos2.z < 0)
						{
						if(hitback.distance < userange/2)
							if(transform.position.y > hitback.collider.gameObject.transform.position.y - hitback.collider.bounds.size.y/2 + 0.7f)
								if(transform.position.y < hitback.collider.gameObject.transform.position.y + hitback.collider.bounds.size.y/2 - 1)
									{
									// Grabbing a ladder from below enables climbing at once.
									// Grabbing from above sets canmoveinladder false, so the
									// player is lowered first.
									interact_obj = hitback.collider.gameObject;
									legstate = 8;
									canmoveinladder = true;
									legs.animation.CrossFade("hold_ladder",0.3f);
									networkView.RPC("fadeleganim",RPCMode.Others,"hold_ladder",0.3f,legs.animation["hold_ladder"].speed);
									armstate = 17;
									chest.animation.CrossFade("hold_ladder",0.3f);
									networkView.RPC("fadearmanim",RPCMode.Others,"hold_ladder",0.3f,chest.animation["hold_ladder"].speed);
									armrottype = 1;
									networkView.RPC("setrot",RPCMode.Others,armrottype);
									canspin = false;
									}
						}
					else
						{
						if(transform.position.y > hitback.collider.gameObject.transform.position.y + hitback.collider.bounds.size.y/2)
							{
							interact_obj = hitback.collider.gameObject;
							legstate = 8;
							canmoveinladder = false;
							legs.animation.CrossFade("hold_ladder",0.3f);
							networkView.RPC("fadeleganim",RPCMode.Others,"hold_ladder",0.3f,legs.animation["hold_ladder"].speed);
							armstate = 17;
							chest.animation.CrossFade("hold_ladder",0.3f);
							networkView.RPC("fadearmanim",RPCMode.Others,"hold_ladder",0.3f,chest.animation["hold_ladder"].speed);
							armrottype = 1;
							networkView.RPC("setrot",RPCMode.Others,armrottype);
							canspin = false;
							}
						}
					}
					
				if(hitback.collider.gameObject.layer == 22)
					{
					// Ammo crates refill the selected slot if it holds a gun. Otherwise they
					// refill the first slot holding a gun. Setting h to item.Length ends the
					// search loop early.
					if(item[itemselected] >= 0)
					if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[itemselected]].tipo == 0)
						{
						itemtoload = itemselected;
						// Clients request the crate through the server; the server calls the crate
						// directly.
						if(Network.isClient)hitback.collider.gameObject.networkView.RPC("grabammocrate",RPCMode.Server,myid);
						else hitback.collider.gameObject.GetComponent<sc_ammocrate>().grabammocrate(myid);
						reloadact1 = true;
						soundsources[0].clip = sounds[1];
						soundsources[0].Play();
						networkView.RPC("playasound",RPCMode.Others,1,0);
						}
					else
						{
						itemtoload = -1;
						for (int h = 0; h < item.Length; h++)
							{
							if(item[h] >= 0)
							if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[h]].tipo == 0)
								{
								itemtoload = h;
								h = item.Length;
								}
							}
						if(itemtoload >= 0)
							{
							if(Network.isClient)hitback.collider.gameObject.networkView.RPC("grabammocrate",RPCMode.Server,myid);
							else hitback.collider.gameObject.GetComponent<sc_ammocrate>().grabammocrate(myid);
							reloadact1 = true;
							soundsources[0].clip = sounds[1];
							soundsources[0].Play();
							networkView.RPC("playasound",RPCMode.Others,1,0);
							}
						}
					else
						{
						itemtoload = -1;
						for (int h = 0; h < item.Length; h++)
							{
							if(item[h] >= 0)
							if(gamecontrol.GetComponent<sc_gamecontrol>().itemlist[item[h]].tipo == 0)
								{
								itemtoload = h;
								h = item.Length;
								}
							}
						if(itemtoload >= 0)
							{
							if(Network.isClient)hitback.collider.gameObject.networkView.RPC("grabammocrate",RPCMode.Server,myid); 
							else hitback.collider.gameObject.GetComponent<sc_ammocrate>().grabammocrate(myid);
							reloadact1 = true;
							soundsources[0].clip = sounds[1];
							soundsources[0].Play();
							networkView.RPC("playasound",RPCMode.Others,1,0);
							}
						}
					}
					
				//revive
				if(hitback.collider.gameObject.layer == 20 && hitback.collider.gameObject.GetComponent<sc_deadbodyparts>().owner.GetComponent<sc_deadplayer>().died == false)
					{
					revivetarget = hitback.collider.gameObject.GetComponent<sc_deadbodyparts>().owner;
					// A body already being revived by someone is left alone. Otherwise it is
					// marked on the other peers, and the player enters the CPR leg state 7 and arm
					// state 10 with yaw locked.
					if(revivetarget.gameObject.GetComponent<sc_deadplayer>().reviving == false)
						{
						revivetarget.gameObject.networkView.RPC("setreviving",RPCMode.Others,true);
						legstate = 7;
						legs.animation.CrossFade("cprleg",0.3f);
						networkView.RPC("fadeleganim",RPCMode.Others,"cprleg",0.3f,legs.animation["cprleg"].speed);
						armstate = 10;
						chest.animation.CrossFade("cprhand",0.3f);
						networkView.RPC("fadearmanim",RPCMode.Others,"cprhand",0.3f,chest.animation["cprhand"].speed);
						armrottype = 1;
						networkView.RPC("setrot",RPCMode.Others,armrottype);
						canspin = false;
						reloadact1 = true;
						rpcbar = 0;
						rpcconter = 0;
						}
					}

				//item grab test
				if(hitback.collider.gameObject.layer == 15)
					{
					bool can;
					// Items without sc_ammo need an empty slot (item < 0).
					if(hitback.collider.gameObject.GetComponent<sc_ammo>() == null)
						{
						can = false;
						for (int h = 0; h < item.Length; h++)
							{
							if(item[h] < 0)
								{
								can = true;
								h = item.Length;
								}
							}
						if(can == true)
							{
							if(Network.isClient)hitback.collider.gameObject.networkView.RPC("grabitem",RPCMode.Server,myid);
							else hitback.collider.gameObject.GetComponent<sc_canbetaken>().grabitem(myid);
							soundsources[0].clip = sounds[1];
							soundsources[0].Play();
							networkView.RPC("playasound",RPCMode.Others,1,0);
							}
						}
					else
						{
						// Ammo pickups are taken as ammo when a slot holds the matching gunid;
						// otherwise they are picked up as an item if a slot is empty.
						can = false;
						for (int h = 0; h < item.Length; h++)
							{
							if(item[h] == hitback.collider.gameObject.GetComponent<sc_ammo>().gunid)
								{
								can = true;
								h = item.Length;
								}
							}
						if(can == true)
							{
							if(Network.isClient)hitback.collider.gameObject.networkView.RPC("grabammo",RPCMode.Server,myid);
							else hitback.collider.gameObject.GetComponent<sc_ammo>().grabammo(myid);
							soundsources[0].clip = sounds[1];
							soundsources[0].Play();
							networkView.RPC("playasound",RPCMode.Others,1,0);
							}
						else
							{
							bool can2;
							can2 = false;
							for (int h = 0; h < item.Length; h++)
								{
								if(item[h] < 0)
									{
									can2 = true;
									h = item.Length;
									}
								}
							if(can2 == true)
								{
								if(Network.isClient)hitback.collider.gameObject.networkView.RPC("grabitem",RPCMode.Server,myid);
								else hitback.collider.gameObject.GetComponent<sc_canbetaken>().grabitem(myid);
								soundsources[0].clip = sounds[1];
								soundsources[0].Play();
								networkView.RPC("playasound",RPCMode.Others,1,0);
								}
							}
						}
					
					// The interaction counts as used even if nothing could be taken.
					reloadact1 = true;
					}
				}
			}
		}
	if(animationcont > 500)
		{
		armstate = 7;
		animationcont = 0;
		if(item[itemselected] >= 0)
			animateinoptions();
		else
			{
			chest.animation.CrossFade("nogunidle",0.2f);
			networkView.RPC("fadearmanim",RPCMode.Others,"nogunidle",0.2f,chest.animation["nogunidle"].speed);
			}
		}
	}

//getting out
if(armstate == 7)
	{
	animationcont += 1000*Time.deltaTime;
	if(animationcont > 200)
		{
		armstate = 0;
		animationcont = 0;
		}
	}

//reload animation
if(armstate == 4)
	{
	// The first reload phase counts at 100 per second. After releasemoment the gun's magazine is
	// hidden and the clip-out sound spawns once (reloadact4). After grabmoment a loose magazine
	// appears in the left hand once (reloadact2).
	animationcont += 100*Time.deltaTime;
	
	if(handitem.GetComponent<sc_gunscript>().magmesh != null)
		{
		if(reloadact1 == false)
		if(animationcont > handitem.GetComponent<sc_gunscript>().releasemoment)
			{
			handitem.GetComponent<sc_gunscript>().magmesh.renderer.enabled = false;
			}
		
		if(reloadact4 == false)
		if(animationcont > handitem.GetComponent<sc_gunscript>().releasemoment)
			{
			if(handitem.GetComponent<sc_gunscript>().clipoutsound != null)Network.Instantiate(handitem.GetComponent<sc_gunscript>().clipoutsound,handitem.position,handitem.rotation,6);
			reloadact4 = true;
			}
		
		if(reloadact2 == false)
		if(animationcont > handitem.GetComponent<sc_gunscript>().grabmoment)
			{
			if(handitem.GetComponent<sc_gunscript>().magprefab != null)
				{
				lhandmag = (Transform)Instantiate(handitem.GetComponent<sc_gunscript>().magprefab);
				lhandmag.parent = lhandpos;
				lhandmag.localPosition = Vector3.zero;
				lhandmag.localEulerAngles = Vector3.zero;
				}
			reloadact2 = true;
			}
		}
	else
		{
		// Guns with no magazine mesh still get the left-hand magazine if they have a prefab.
		if(handitem.GetComponent<sc_gunscript>().magprefab != null)
			if(reloadact2 == false)
			if(animationcont > handitem.GetComponent<sc_gunscript>().grabmoment)
				{
				if(handitem.GetComponent<sc_gunscript>().magprefab != null)
					{
					lhandmag = (Transform)Instantiate(handitem.GetComponent<sc_gunscript>().magprefab);
					lhandmag.parent = lhandpos;
					lhandmag.localPosition = Vector3.zero;
					lhandmag.localEulerAngles = Vector3.zero;
					}
				reloadact2 = true;
				}
		}
	
	// After grabtime the reload moves to the insert phase (armstate 5) with the put animation.
	if(animationcont > handitem.GetComponent<sc_gunscript>().grabtime)
		{
		reloadact1 = false;
		reloadact2 = false;
		
		armstate = 5;
		animationcont = 0;
		chest.animation.CrossFade(handitem.GetComponent<sc_gunscript>().reloadputanim,0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,handitem.GetComponent<sc_gunscript>().reloadputanim,0.2f,chest.animation[handitem.GetComponent<sc_gunscript>().reloadputanim].speed);
		}
	}

//reload2 animation
if(armstate == 5)
	{
	animationcont += 100*Time.deltaTime;
	
	
	// The magazine stays hidden until putmoment. Then the hand copy is removed, the gun's magazine
	// is shown and the clip-in sound spawns once.
	if(handitem.GetComponent<sc_gunscript>().magmesh != null)
		if(animationcont < handitem.GetComponent<sc_gunscript>().putmoment)
			handitem.GetComponent<sc_gunscript>().magmesh.renderer.enabled = false;
	
	if(reloadact1 == false)
	if(animationcont > handitem.GetComponent<sc_gunscript>().putmoment)
		{
		
		if(lhandmag != null)
			Destroy(lhandmag.gameObject);
		
		if(handitem.GetComponent<sc_gunscript>().magmesh != null)
			handitem.GetComponent<sc_gunscript>().magmesh.renderer.enabled = true;
		
		if(handitem.GetComponent<sc_gunscript>().clipinsound != null)Network.Instantiate(handitem.GetComponent<sc_gunscript>().clipinsound,handitem.position,handitem.rotation,6);
		reloadact1 = true;
		}
	
	// The gun mesh's end-of-reload animation plays once at reloadendtime.
	if(reloadact3 == false)
	if(animationcont > handitem.GetComponent<sc_gunscript>().reloadendtime)
		{
		if(handitem.GetComponent<sc_gunscript>().animatedmesh != null && handitem.GetComponent<sc_gunscript>().reloadanimEND != "null")
			{
			handitem.GetComponent<sc_gunscript>().animatedmesh.animation[handitem.GetComponent<sc_gunscript>().reloadanimEND].speed = handitem.GetComponent<sc_gunscript>().reloadanimENDspeed;
			handitem.GetComponent<sc_gunscript>().animatedmesh.animation.CrossFade(handitem.GetComponent<sc_gunscript>().reloadanimEND,0.05f);
			}
		reloadact3 = true;
		}
		
	if(animationcont > handitem.GetComponent<sc_gunscript>().puttime)
		{
		reloadact1 = false;
		reloadact2 = false;
		armstate = 0;
		animationcont = 0;
		chest.animation.CrossFade(handitem.GetComponent<sc_gunscript>().idleanim,0.2f);
		networkView.RPC("fadearmanim",RPCMode.Others,handitem.GetComponent<sc_gunscript>().idleanim,0.2f,chest.animation[handitem.GetComponent<sc_gunscript>().idleanim].speed);
		
		
		// At puttime up to reloadamount moves from spare ammo into the magazine, and anything
		// above maxammo goes back. With maxammo 30, quant 10, ammo 50 and amount 30: ammo 20 and
		// quant 40, then 10 back, ending at 30 and 30.
		if(ammo[itemselected] >= handitem.GetComponent<sc_gunscript>().reloadamount)
			{
			ammo[itemselected] -= handitem.GetComponent<sc_gunscript>().reloadamount;
			quant[itemselected] += handitem.GetComponent<sc_gunscript>().reloadamount;
			}
		else
			{
			quant[itemselected] += ammo[itemselected];
			ammo[itemselected] = 0;
			}
		
		if(quant[itemselected] > handitem.GetComponent<sc_gunscript>().maxammo)
			{
			ammo[itemselected] += quant[itemselected] - handitem.GetComponent<sc_gunscript>().maxammo;
			quant[itemselected] = handitem.GetComponent<sc_gunscript>().maxammo;
			}
		
		}
	}
	
//changing item
if(armstate == 2)
	{
	// During a switch the target slot can still change after the first frame.
	if(animationcont > 0)
		{
		itemtoselect = (int)(itemtoselect - Input.GetAxis("MouseWheel"));
		if(itemtoselect < 0)itemtoselect = 9;
		if(itemtoselect > 9)itemtoselect = 0;
		if(Input.GetKey("1"))itemtoselect = 0;
		if(Input.GetKey("2"))itemtoselect = 1;
		if(Input.GetKey("3"))itemtoselect = 2;
		if(Input.GetKey("4"))itemtoselect = 3;
		if(Input.GetKey("5"))itemtoselect = 4;
		if(Input.GetKey("6"))itemtoselect = 5;
		if(Input.GetKey("7"))itemtoselect = 6;
		if(Input.GetKey("8"))itemtoselect = 7;
		if(Input.GetKey("9"))itemtoselect = 8;
		if(Input.GetKey("0"))itemtoselect = 9;
		}
	
	// After 220 ms the slot switches, the old hand object is destroyed and a new one is built. A
	// further 220 ms in armstate 3 follow before idle, 440 ms in all.
	animationcont += 1000*Time.deltaTime;
	if(animationcont > 220)
		{
		armstate = 3;
		animationcont = 0;
			
		itemselected = itemtoselect;
		if(handitem != null)
			Destroy(handitem.gameObject);
		generatehanditem();
		}
	}
	
//changing item 2
if(armstate == 3)
	{
	if(animationcont > 0)
		{
		itemtoselect = (int)(itemtoselect - Input.GetAxis("MouseWheel"));
		if(itemtoselect < 0)itemtoselect = 9;
		if(itemtoselect > 9)itemtoselect = 0;
		if(Input.GetKey("1"))itemtoselect = 0;
		if(Input.GetKey("2"))itemtoselect = 1;
		if(Input.GetKey("3"))itemtoselect = 2;
		if(Input.GetKey("4"))itemtoselect = 3;
		if(Input.GetKey("5"))itemtoselect = 4;
		if(Input.GetKey("6"))itemtoselect = 5;
		if(Input.GetKey("7"))itemtoselect = 6;
		if(Input.GetKey("8"))itemtoselect = 7;
		if(Input.GetKey("9"))itemtoselect = 8;
		if(Input.GetKey("0"))itemtoselect = 9;
		}
	
	animationcont += 1000*Time.deltaTime;
	if(animationcont > 220)
		{
		armstate = 0;
		}
	}

//controled view
Vector3 campos = cam.localPosition;
if(controled == true)
	{
	//zoomin
	if(zooming == true)
		{
		campos.x += Input.GetAxis("Mouse X")*Time.deltaTime*camxmax*0.4f;
		}
	else
		{
		campos.x += Input.GetAxis("Mouse X")*Time.deltaTime*camxmax;
		}
	if(campos.x > camxmax)
		{
		campos.x = camxmax;	
		}
	if(campos.x < -camxmax)
		{
		campos.x = -camxmax;
		}
		
	
	if(zooming == true)
		{
		campos.y += Input.GetAxis("Mouse Y")*Time.deltaTime*camymax*2*0.4f;
		}
	else
		{
		campos.y += Input.GetAxis("Mouse Y")*Time.deltaTime*camymax*2;
		}
	if(campos.y > camymax)
		{
		campos.y = camymax;	
		}
	if(campos.y < -camymax)
		{
		campos.y = -camymax;
		}
	}
	
//returning    
if(campos.x > 0)
	{
	campos.x -= Time.deltaTime*camxmax;
	if(campos.x < 0)
		{
		campos.x = 0;
		}
	}

if(campos.x < 0)
	{
	campos.x  += Time.deltaTime*camxmax;
	if(campos.x > 0)
		{
		campos.x = 0;
		}
	}
	
if(campos.y > 0)
	{
	campos.y -= Time.deltaTime*camymax;
	if(campos.y < 0)
		{
		campos.y = 0;	
		}
	}

if(campos.y < 0)
	{
	campos.y += Time.deltaTime*camymax;
	if(campos.y > 0)
		{
		campos.y = 0;	
		}
	}
cam.localPosition = campos;

//movement
movimento.y = vy;
// Diagonal input is scaled by 0.707, about 1/√2, so diagonal speed matches straight speed.
if(movimento.x != 0 && movimento.z != 0)
	{
	movimento.z = movimento.z*0.707f;
	movimento.x = movimento.x*0.707f;
	}
	
// Local input directions become world directions using the body's current yaw.
movimento = transform.TransformDirection(movimento);

//colisão na perna pra n atravessar o chao
if(legstate != 0)
	{
	movimento.y = 0;
	RaycastHit hity;
	int layerr = 1 << 8;
	if(Physics.Raycast(transform.position,-Vector3.up,out hity,1.35f,layerr))
		{
		if(1.16f-hity.distance < 0)
			{
			movimento.y = 1.16f-hity.distance;
			}
		}
	}


// Velocity is set directly each frame rather than through forces.
rigidbody.velocity = movimento;


//network sent of positions
if(senddata == true)
	{
	// Pose updates go out sendrate times per second: sendrate 10 sends every 0.1 s. Yaw and head
	// pitch are truncated to whole degrees.
	dataconter += 1000*sendrate*Time.deltaTime;
	if(dataconter > 1000)
		{
		int ag = (int)transform.eulerAngles.y;
		
		int ga = (int)headang;

		networkView.RPC("setposstuff",RPCMode.Others,ag,ga,transform.position,exposi,exposiback,bending);
		dataconter = 0;
		}
	}
	
//reaper of events
//caso a vida seja zero ou menor
if(GetComponent<sc_life>().quantia <= 0)
	{
	// Life is clamped at 0. During gamestate 3 before the match has started, the player cannot
	// die.
	GetComponent<sc_life>().quantia = 0;
	bool mayhurt;
	mayhurt = true;
	if(gamecontrol.GetComponent<sc_gamecontrol>().gamestate == 3 && gamecontrol.GetComponent<sc_gamecontrol>().matchcontroller.GetComponent<sc_matchcontroller>().gamestarted == false)
		{
		mayhurt = false;
		}
	if(mayhurt == true)
		{
		//solta o reviver
		if(revivetarget != null)
			revivetarget.gameObject.networkView.RPC("setreviving",RPCMode.Others,false);
		
		//instancia um desaparelhado
		Transform nd;
		// Dying replaces the player with a body created over the network, which receives the
		// appearance, the 10 inventory slots and one life fewer.
		nd = (Transform)Network.Instantiate(deadbody,transform.position,transform.rotation,0);
		
		//repassa a cara
		nd.GetComponent<sc_deadplayer>().beardnum = beardnum;
		nd.GetComponent<sc_deadplayer>().beardcolor = beardcolor;
		nd.GetComponent<sc_deadplayer>().shirtcolor = shirtcolor;
		nd.GetComponent<sc_deadplayer>().myskin = myskin;
		
		nd.GetComponent<sc_deadplayer>().dead_sync_aparence(-1,myskin,beardcolor,shirtcolor);
		
		if(Network.isClient)myspawner.networkView.RPC("sendchat",RPCMode.Server,playername+" is dying!",2);
		else myspawner.GetComponent<sc_spawner>().sendchat(playername+" is dying!",2);
		
		int gg;
		for (gg = 0; gg < 10; gg++)
			{
			nd.GetComponent<sc_deadplayer>().invent[gg] = item[gg];
			nd.GetComponent<sc_deadplayer>().quant[gg] = quant[gg];
			nd.GetComponent<sc_deadplayer>().ammo[gg] = ammo[gg];
			}
		nd.gameObject.networkView.RPC("senddeadname",RPCMode.Others,playername);
		nd.GetComponent<sc_onlinedeadplayer>().enabled = false;
		myspawner.GetComponent<sc_spawner>().playerobj = nd;
		
		nd.GetComponent<sc_deadplayer>().myspawner = myspawner;
		nd.GetComponent<sc_deadplayer>().lifes = lifes-1;
		
		// With no lives left (checked before the decrement), the body is marked permanently dead
		// for every peer, and all 10 slots are dropped at random spots within about a unit of the
		// player.
		if(lifes <= 0)
			{
			nd.GetComponent<sc_deadplayer>().state = 1;
			nd.GetComponent<sc_deadplayer>().died = true;
			nd.networkView.RPC("setdied",RPCMode.AllBuffered);
			
			
			//dropar equips
			for (gg = 0; gg < 10; gg++)
				{
				
				Vector3 teepos;
				teepos = transform.position;
				teepos.x += Random.Range(-1.0f,1.0f);
				teepos.z += Random.Range(-1.0f,1.0f);
				teepos.y += Random.Range(-0.5f,0.5f);
							
				if(Network.isClient)myspawner.networkView.RPC("dropitem",RPCMode.Server,item[gg],teepos,transform.rotation,quant[gg],ammo[gg]);
				else myspawner.GetComponent<sc_spawner>().dropitem(item[gg],teepos,transform.rotation,quant[gg],ammo[gg]);
				}
			}
		nd.GetComponent<sc_deadplayer>().gamecontrol = gamecontrol;
		nd.GetComponent<sc_deadplayer>().cam = cam;
		nd.GetComponent<sc_deadplayer>().playername = playername;
		nd.GetComponent<sc_deadplayer>().mouse_sense = mouse_sense;
		nd.GetComponent<sc_deadplayer>().myid = myid;
		nd.GetComponent<sc_deadplayer>().autoreload = autoreload;
		
		Destroy(nd.GetComponent<sc_deadplayer>().headmesh.gameObject);
		
		nd.GetComponent<sc_deadplayer>().luzi.light.enabled = true;
		
		// The camera moves onto the body's head, and the spawner now tracks the body instead of
		// this player.
		cam.parent = nd.GetComponent<sc_deadplayer>().head;
		cam.localPosition = Vector3.zero;
		cam.localEulerAngles = Vector3.zero;
		
		myspawner.GetComponent<sc_spawner>().canspawn = false;
		
		networkView.RPC("killmebuffered",RPCMode.AllBuffered);
		}
	}

//sons do player
if(barulho > lastbarulho)
	{
	fakebarulho = barulho;
	zbs = GameObject.FindGameObjectsWithTag("zumbi");
	for (int q = 0; q < zbs.Length; q++)
		{
		if(Vector3.Distance(zbs[q].transform.position,transform.position) < barulho/4)
			if(Network.isServer)zbs[q].GetComponent<sc_zumbi>().hearnoise(myid);
			else zbs[q].networkView.RPC("hearnoise",RPCMode.Server,myid);
		}
	}
else
	{
	// fakebarulho follows the real noise instantly when it rises and eases down at rate 4
	// otherwise.
	fakebarulho = Mathf.Lerp(fakebarulho,barulho,4*Time.deltaTime);
	soundwarningcont += 1*Time.deltaTime;
	if(soundwarningcont > 1)
		{
		zbs = GameObject.FindGameObjectsWithTag("zumbi");
		for (int q = 0; q < zbs.Length; q++)
			{
			if(Vector3.Distance(zbs[q].transform.position,transform.position) < barulho/4)
				if(Network.isServer)zbs[q].GetComponent<sc_zumbi>().hearnoise(myid);
				else zbs[q].networkView.RPC("hearnoise",RPCMode.Server,myid);
			}
		soundwarningcont = 0;
		}
	}

//marklight
exposi *= 0.5f+timecontroler.timecoef/2;
exposiback *= 0.5f+timecontroler.timecoef/2;

if(cintoitem != null)
	if(cintoitem.GetComponent<sc_throwable>().islight == true)
		{
		exposi = 1;
		exposiback = 1;
		}

// The noise is stored so the next frame can tell whether it rose.
lastbarulho = barulho;
fake_exposi = Mathf.Lerp(fake_exposi,exposi,4*Time.deltaTime);

// currentlife eases toward the real life at rate 10 and snaps to it within 0.5, so it settles
// exactly.
currentlife = Mathf.Lerp(currentlife,GetComponent<sc_life>().quantia,10*Time.deltaTime);
if((currentlife > GetComponent<sc_life>().quantia-0.5f) && (currentlife < GetComponent<sc_life>().quantia+0.5f))
	currentlife = GetComponent<sc_life>().quantia;
}
}
