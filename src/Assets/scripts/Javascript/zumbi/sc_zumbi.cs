/*
 * Drives a networked zombie enemy: the owning peer runs all AI, movement and death handling each
 * frame in LateUpdate, while other peers disable the script and are driven by its RPCs for skin,
 * animation, sound and death. The owner picks a target player by line-of-sight rays or a heard
 * noise, asks the AAA_PATHFINDING component for a chain of doors to the target's area, walks door
 * by door and then chases the target directly. A state number selects behaviour: -1 spawning, 0
 * falling, 1 idle, 2 walking, 3 attacking, 4 pushed back. Each state change crossfades an
 * animation and forwards it to others, and cur_anim is kept so peers can ask for the current one.
 * Damage arrives through hurthead, forcar and setkillerid; at zero life the owner builds a
 * ragdoll, pays the killer, may drop an item and tells others to run killme.
 */
using UnityEngine;
using System;

[System.Serializable]
public class sc_zumbi : MonoBehaviour
{
	/// <summary>
	/// Clips used by playzombiesound; the owner plays index 0 when a player is hit and index 1 when
	/// the hit owner has sc_punchme.
	/// </summary>
	public AudioClip[] sounds;
	public AudioSource[] soundsources;
	/// <summary>
	/// Position syncs per second: dataconter grows by 1000*sendrate per second and a send happens
	/// past 1000, so 10 gives about one send every 0.1 s.
	/// </summary>
	public float sendrate = 10;
	public float dataconter = 0f;
	public bool senddata = true;
	public AAA_PATHFINDING aaa_pf_component;
	/// <summary>
	/// Step within the current door: 0 walks to the door, 1 walks through it along its direction, 2
	/// heads straight for the target.
	/// </summary>
	public int path_state = 0;
	public int targetnum = 0;
	public bool havepath = false;
	public Vector3 lastsawpos=new Vector3(); 
	public Vector3 postogo=new Vector3();
	/// <summary>
	/// Index into aaa_pf_component.menorcaminho of the door being worked on; it only counts up, and
	/// is reset to 0 after each successful search.
	/// </summary>
	public int path_stage=0;
	public float grav = 10;
	public float walkspeed = 20;
	public float spinspeed = 50;
	public float dmgmin = 5;
	public float dmgmax = 10;
	public float atackreach = 1.5f;
	/// <summary>
	/// Multiplied by the player's exposi (player in front) or exposiback (player behind) to get how
	/// far a sight ray may reach for that player.
	/// </summary>
	public int frontsight = 6;
	public int backsight = 3;
	public Transform armpos;
	public Transform gamecontrol;
	public Transform animador;
	public Animation animadorcomp;
	public Transform head;
	public Transform headmesh;
	public int state = 1;
	public float vy = 0;
    public bool isalive = true; 
    public bool isgrounded = true;
	public Vector3 movimento = Vector3.zero;
	/// <summary>
	/// Shared counter for idle fidgets: it first times the wait before the next roll, then the
	/// length of a running look animation.
	/// </summary>
	public float actconter = 0;
	public int actchance = 50;
	public float actrate = 2;
	public bool isacting = false;
	public int acttime = 2;
	public Transform ragdoll;
	public Transform eyepos;
	public Transform[] parts;
	public Transform[] peles;
	public Material[] skincolor;
	public int skinnum = 0;
	public Transform[] camisas;
	public Material[] camisacolor;
	public int camisanum = 0;
	/// <summary>
	/// Current target player's transform; null means no target, and several steps below set it back
	/// to null when its area can't be resolved.
	/// </summary>
	public Transform alvo;
	public Vector3 alvorelativepos = new Vector3();
	public float animationcont = 0;
	/// <summary>
	/// Set at each attack start and cleared after one landed hit on an sc_dmgtaker, so a swing
	/// deals damage at most once.
	/// </summary>
	public bool RTH = true;
	/// <summary>
	/// Push accumulated by forcar, halved every owner frame and applied to the ragdoll on a
	/// non-head death.
	/// </summary>
	public Vector3 lastforce = new Vector3();
	public bool needtopush=false;
	public Transform backpackobject;
	public bool carryitem=false;
	public Transform matchcontrol;
	/// <summary>
	/// Head hit points; at zero or below, sc_life is forced to zero and the headshot death is used.
	/// </summary>
	public float headlife = 60;
	public Transform headblowpart;
	/// <summary>
	/// Index into sc_matchcontroller.everybodyspawners of who gets the kill; -1 means nobody is
	/// paid.
	/// </summary>
	public int  killerid = -1;
	public GameObject[] brains;
	/// <summary>
	/// Target's area as last acted on; when the target's current area differs from it, a new path
	/// search runs.
	/// </summary>
	public GameObject lastalvoarea;
	public GameObject mylastarea;
	/// <summary>
	/// Seconds without an area volume below the zombie; after 2 the pathfinder's current area is
	/// cleared.
	/// </summary>
	public float timetogiveup;
	/// <summary>
	/// Seconds spent in the target's area while the target's realarea is null; after 4 the target
	/// is dropped.
	/// </summary>
	public float timetogiveup2;
	/// <summary>
	/// Seconds since the last candidate test while already chasing; one player is tested per
	/// second.
	/// </summary>
	public float changealvo_cont=0;
	public string cur_anim;
	
	public virtual void Start ()
	{
		brains = GameObject.FindGameObjectsWithTag("Player");
		// Sent before the ownership check, so every copy, owned or not, asks the server for the
		// current animation.
		networkView.RPC("asktheanimation", RPCMode.Server);
		// Only the owning peer keeps the script enabled and runs LateUpdate; other copies stop
		// here and react only to the RPCs below.
		if(!(networkView.isMine))
		{
			enabled = false;
			return;
		}
		animadorcomp = (Animation)animador.GetComponent(typeof(Animation));
		animadorcomp.animation["idle"].speed = 0.2f;
		animadorcomp.animation["look"].speed = 0.2f;
		// Walk clips scale with walkspeed so steps match movement; with walkspeed 20 they play at
		// 4x.
		animadorcomp.animation["walkslow"].speed = 0.2f * walkspeed;
		animadorcomp.animation["walkfast"].speed = 0.2f * walkspeed;
		animadorcomp.animation["atackstrong"].speed = 1.1f;
		animadorcomp.animation["fall"].speed = 0.2f;
		animadorcomp.animation["born"].speed = 0.35f;
		animadorcomp.animation["stepback"].speed = 0.5f;
		// Random facing, so spawned zombies don't all look the same way.
		int eyangle = UnityEngine.Random.Range(0, 360);
		Vector3 angles = transform.eulerAngles;
		angles.y = eyangle;
		transform.eulerAngles = angles;
		animationcont = 0;
		// -1 is the spawn state; position and rotation stay fully frozen until LateUpdate releases
		// them after the born time.
		state = -1;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | 
                RigidbodyConstraints.FreezePositionY | 
                RigidbodyConstraints.FreezePositionZ | 
                RigidbodyConstraints.FreezeRotationX | 
                RigidbodyConstraints.FreezeRotationY | 
                RigidbodyConstraints.FreezeRotationZ;
		animador.animation.Play("born");
		cur_anim = "born";
		networkView.RPC("playanim", RPCMode.Others, "born", animadorcomp.animation["born"].speed);
		// Integer Random.Range excludes its upper bound, so each pick is a valid index into a
		// non-empty array.
		skinnum = UnityEngine.Random.Range(0, skincolor.Length );
		camisanum = UnityEngine.Random.Range(0, camisacolor.Length);
		// AllBuffered runs setskin on this peer too and replays it to peers that join later.
		networkView.RPC("setskin", RPCMode.AllBuffered, skinnum, camisanum, carryitem);
	}
	
	[RPC]
	public virtual void asktheanimation ()
	{
		// Only the server answers, sending its cur_anim and speed to every other peer; it reads
		// animadorcomp, which Start assigns only on the owning copy.
		if(!(Network.isClient))
		{
			networkView.RPC("playanim", RPCMode.Others, cur_anim, animadorcomp.animation[cur_anim].speed);
		}
	}
	
	[RPC]
	public virtual void pushme ()
	{
		// Only raises a flag; the step-back happens at the end of the owner's next LateUpdate and
		// is skipped while spawning or falling.
		needtopush = true;
	}
	
	[RPC]
	public virtual void hurthead ( float dmg  )
	{
		headlife = headlife - dmg;
		// Without a target the zombie takes triple damage: 10 on an unaware zombie removes 10 and
		// then 20, 30 in total.
		if(alvo==null)
		{
			headlife = headlife - (dmg*2);
		}
	}
	
	[RPC]
	public virtual void hearnoise ( int pid  )
	{
		int i = 0;
		// A noise sets a target only on a zombie that has finished spawning and isn't chasing; the
		// player list is refreshed and the first player whose sc_player.myid equals pid is taken.
		if(state!=-1 && alvo==null)
		{
			brains = GameObject.FindGameObjectsWithTag("Player");
			i = 0;
			while( i < (brains.Length) )
			{
				if(((sc_player)brains[i].GetComponent(typeof(sc_player))).myid==pid)
				{
					alvo = brains[i].transform;
					lastalvoarea = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
					break;
				}
				i++;
			}
		}
	}
	
	[RPC]
	public virtual void setskin ( int skin , int camisa , bool bakpak  )
	{
		skinnum = skin;
		camisanum = camisa;
		carryitem = bakpak;
		// The backpack mesh is removed unless this zombie carries an item.
		if(!(carryitem))
		{
			Destroy(backpackobject.gameObject);
		}
		int i = 0;
		i = 0;
		// Every skin renderer gets the chosen skin material and every shirt renderer the chosen
		// shirt material.
		while( i < (peles.Length) )
		{
			peles[i].renderer.material = skincolor[skin];
			i++;
		}
		i = 0;
		while( i < (camisas.Length) )
		{
			camisas[i].renderer.material = camisacolor[camisa];
			i++;
		}
	}
	
	public virtual void LateUpdate ()
	{
		int i = 0;
		RaycastHit hit = new RaycastHit();
		LayerMask maskshoot = new LayerMask();
		// Layer 8 plus 2<<8, which is bit 9, so sight and melee rays hit layers 8 and 9.
		maskshoot.value = 1 << 8;
		maskshoot.value = maskshoot.value | 2 << 8;
		int numdmgtaken = 0;
		float distt = 0;
		Ray sdir=new Ray();
		movimento = Vector3.zero;
		if(isalive)
		{
			// While a target exists, one candidate per second is tested for a closer visible
			// target; targetnum steps through brains one index per test, and past the end the list
			// is refreshed and it wraps to 0.
			if(alvo!=null)
			{
				changealvo_cont = changealvo_cont + 1 * Time.deltaTime;
				if(changealvo_cont>1)
				{
					brains = GameObject.FindGameObjectsWithTag("Player");
					if(targetnum<brains.Length)
					{
						if(brains[targetnum]!=null)
						{
							alvorelativepos = transform.InverseTransformPoint(brains[targetnum].transform.position);
							if(alvorelativepos.z>0)
							{
								distt = frontsight * ((sc_player)brains[targetnum].GetComponent(typeof(sc_player))).exposi;
							}
							else
							{
								distt = backsight * ((sc_player)brains[targetnum].GetComponent(typeof(sc_player))).exposiback;
							}
							// Keeps the ray length at least 0.005 when the player's exposure is
							// zero.
							distt = distt + 0.005f;
							// The ray starts at the eyes but points from the body origin toward
							// the player, and counts only if the first thing hit is the player or
							// one of its direct children.
							if(Physics.Raycast(eyepos.position, brains[targetnum].transform.position - transform.position, out hit, distt, maskshoot))
							{
								if(hit.collider.gameObject==brains[targetnum])
								{
									// Switch only if the current target is more than 1.5 times as
									// far as this player: current 10 m and candidate 6 m gives 10
									// > 9, so the candidate is taken; at 8 m the old target stays.
									if(!(Vector3.Distance(alvo.position, transform.position)<=Vector3.Distance(brains[targetnum].transform.position, transform.position)*1.5f))
									{
										alvo = brains[targetnum].transform;
										lastalvoarea = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
									}
								}
								// A hit on a child collider of the player switches without the
								// distance test.
								if(hit.collider.gameObject.transform.parent!=null)
								{
									if(hit.collider.gameObject.transform.parent.gameObject==brains[targetnum])
									{
										alvo = brains[targetnum].transform;
										lastalvoarea = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
									}
								}
							}
						}
						targetnum++;
						
					}
					else
					{
						brains = GameObject.FindGameObjectsWithTag("Player");
						targetnum = 0;
					}
					changealvo_cont = 0;
				}
			}
			movimento = Vector3.zero;
			LayerMask groundmask = new LayerMask();
			groundmask.value = 1 << 8;
			// Grounded means layer-8 geometry lies within 1.4 units below the origin.
			isgrounded = Physics.Raycast(transform.position, - Vector3.up, out hit, 1.4f, groundmask);
			LayerMask areamask = new LayerMask();
			// Layer 25 holds area volumes; the one below becomes the pathfinder's current area,
			// and losing it for over 2 seconds clears it.
			areamask.value = 1 << 25;
			if(Physics.Raycast(transform.position, - Vector3.up, out hit, 1.4f, areamask))
			{
				aaa_pf_component.atual = hit.collider.gameObject;
				timetogiveup = 0;
			}
			else
			{
				timetogiveup = timetogiveup + 1 * Time.deltaTime;
				if(timetogiveup>2)
				{
					aaa_pf_component.atual = null;
					timetogiveup = 0;
				}
			}
			// When the zombie's area differs from mylastarea and the target has changed area, a
			// new search runs from the current area; a failed search here drops the target.
			if(aaa_pf_component.atual!=mylastarea)
			{
				if(alvo!=null)
				{
					// If either the zombie's or the target's area is unknown, the target is
					// dropped.
					if(aaa_pf_component.atual!=null && ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea!=null)
					{
						if(((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea!=lastalvoarea)
						{
							if(aaa_pf_component.atual!=((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea)
							{
								//SEARCH NEW PATH
								aaa_pf_component.destino = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
								// Best distance starts at positive infinity and achou at false
								// before each search call, the same reset done at the two other
								// search sites below.
								aaa_pf_component.menordist = 1.0f/0.0f;
								aaa_pf_component.achou = false;
								aaa_pf_component.search(aaa_pf_component.atual, 0, aaa_pf_component.menorcaminho.Length);
								if(aaa_pf_component.achou)
								{
									havepath = true;
									path_stage = 0;
									path_state = 0;
								}
								else
								{
									alvo = null;
									havepath = false;
								}
							}
							else
							{
								// Already in the target's area: skip doors and chase directly.
								path_state = 2;
							}
							if(alvo!=null)
							{
								lastalvoarea = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
							}
						}
					}
					else
					{
						alvo = null;
					}
				}
			}
			// With no target and spawning over, one player per frame is tested with the same sight
			// rules as above, and any visible player is taken without a distance comparison.
			if(state!=-1 && alvo==null)
			{
				if(targetnum<brains.Length)
				{
					if(brains[targetnum]!=null)
					{
						alvorelativepos = transform.InverseTransformPoint(brains[targetnum].transform.position);
						if(alvorelativepos.z>0)
						{
							distt = frontsight * ((sc_player)brains[targetnum].GetComponent(typeof(sc_player))).exposi;
						}
						else
						{
							distt = backsight * ((sc_player)brains[targetnum].GetComponent(typeof(sc_player))).exposiback;
						}
						distt = distt + 0.005f;
						if(Physics.Raycast(eyepos.position, brains[targetnum].transform.position - transform.position, out hit, distt, maskshoot))
						{
							if(hit.collider.gameObject==brains[targetnum])
							{
								alvo = brains[targetnum].transform;
								lastalvoarea = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
							}
							if(hit.collider.gameObject.transform.parent!=null)
							{
								if(hit.collider.gameObject.transform.parent.gameObject==brains[targetnum])
								{
									alvo = brains[targetnum].transform;
									lastalvoarea = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
								}
							}
						}
					}
					targetnum++;
					
				}
				else
				{
					brains = GameObject.FindGameObjectsWithTag("Player");
					targetnum = 0;
				}
			}
			// No path yet: search once toward the target's area, or chase directly when already in
			// it; lastsawpos records where the target was.
			if(!havepath)
			{
				if(alvo!=null)
				{
					if(aaa_pf_component.atual!=null && ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea!=null)
					{
						if(aaa_pf_component.atual!=((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea)
						{
							aaa_pf_component.destino = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
							aaa_pf_component.menordist = 1.0f/0.0f;
							aaa_pf_component.achou = false;
							aaa_pf_component.search(aaa_pf_component.atual, 0, aaa_pf_component.menorcaminho.Length);
							if(aaa_pf_component.achou)
							{
								havepath = true;
								path_stage = 0;
								path_state = 0;
							}
						}
						else
						{
							havepath = true;
							path_state = 2;
						}
						lastsawpos = alvo.position;
					}
					else
					{
						alvo = null;
					}
				}
			}
			// Target changed area since the last check: search again, or chase directly if now in
			// the same area. Unlike the earlier block, a failed search here keeps the old path and
			// target.
			if(alvo!=null)
			{
				if(aaa_pf_component.atual!=null && ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea!=null)
				{
					if(((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea!=lastalvoarea)
					{
						if(aaa_pf_component.atual!=((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea)
						{
							aaa_pf_component.destino = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
							aaa_pf_component.menordist = 1.0f/0.0f;
							aaa_pf_component.achou = false;
							aaa_pf_component.search(aaa_pf_component.atual, 0, aaa_pf_component.menorcaminho.Length);
							if(aaa_pf_component.achou)
							{
								havepath = true;
								path_stage = 0;
								path_state = 0;
							}
						}
						else
						{
							path_state = 2;
						}
						lastalvoarea = ((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea;
					}
				}
				else
				{
					alvo = null;
				}
			}
			// While the target's realarea is null and the zombie stands in the target's myarea, a
			// timer runs and drops the target after 4 s; any frame with realarea set resets it.
			if(alvo!=null)
			{
				if(((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).realarea==null)
				{
					if(aaa_pf_component.atual==((sc_findmyarea)alvo.GetComponent(typeof(sc_findmyarea))).myarea)
					{
						timetogiveup2 = timetogiveup2 + 1 * Time.deltaTime;
						if(timetogiveup2>4)
						{
							alvo = null;
							havepath = false;
						}
					}
				}
				else
				{
					timetogiveup2 = 0;
				}
			}
			if(havepath)
			{
				// Approaching a door that isn't the last: for doors with nonzero direction.x, aim
				// at the door's x and the next door's z, clamped to the door's span minus 0.5 at
				// each end. A door at z 10 with scale z 4 allows 8.5 to 11.5, so a next door at z
				// 14 gives 11.5.
				if(path_state==0)
				{
					if(path_stage<aaa_pf_component.menordoornum-1)
					{
						if(((AI_porta)aaa_pf_component.menorcaminho[path_stage].GetComponent(typeof(AI_porta))).direction.x!=0)
						{
							postogo.x = aaa_pf_component.menorcaminho[path_stage].position.x;
							postogo.z = aaa_pf_component.menorcaminho[path_stage+1].position.z;
							if(postogo.z>aaa_pf_component.menorcaminho[path_stage].position.z + aaa_pf_component.menorcaminho[path_stage].localScale.z/2 - 0.5)
							{
								postogo.z = aaa_pf_component.menorcaminho[path_stage].position.z + aaa_pf_component.menorcaminho[path_stage].localScale.z/2 - 0.5f;
							}
							if(postogo.z<aaa_pf_component.menorcaminho[path_stage].position.z - aaa_pf_component.menorcaminho[path_stage].localScale.z/2 + 0.5)
							{
								postogo.z = aaa_pf_component.menorcaminho[path_stage].position.z - aaa_pf_component.menorcaminho[path_stage].localScale.z/2 + 0.5f;
							}
						}
						else
						{
							postogo.z = aaa_pf_component.menorcaminho[path_stage].position.z;
							postogo.x = aaa_pf_component.menorcaminho[path_stage+1].position.x;
							if(postogo.x>aaa_pf_component.menorcaminho[path_stage].position.x + aaa_pf_component.menorcaminho[path_stage].localScale.x/2 - 0.5)
							{
								postogo.x = aaa_pf_component.menorcaminho[path_stage].position.x + aaa_pf_component.menorcaminho[path_stage].localScale.x/2 - 0.5f;
							}
							if(postogo.x<aaa_pf_component.menorcaminho[path_stage].position.x - aaa_pf_component.menorcaminho[path_stage].localScale.x/2 + 0.5)
							{
								postogo.x = aaa_pf_component.menorcaminho[path_stage].position.x - aaa_pf_component.menorcaminho[path_stage].localScale.x/2 + 0.5f;
							}
						}
					}
					else
					{
						// Last door: the same clamp, but lined up with the target's coordinate, or
						// the door's center when the target is gone.
						if(alvo!=null)
						{
							if(((AI_porta)aaa_pf_component.menorcaminho[path_stage].GetComponent(typeof(AI_porta))).direction.x!=0)
							{
								postogo.x = aaa_pf_component.menorcaminho[path_stage].position.x;
								postogo.z = alvo.position.z;
								if(postogo.z>aaa_pf_component.menorcaminho[path_stage].position.z + aaa_pf_component.menorcaminho[path_stage].localScale.z/2 - 0.5)
								{
									postogo.z = aaa_pf_component.menorcaminho[path_stage].position.z + aaa_pf_component.menorcaminho[path_stage].localScale.z/2 - 0.5f;
								}
								if(postogo.z<aaa_pf_component.menorcaminho[path_stage].position.z - aaa_pf_component.menorcaminho[path_stage].localScale.z/2 + 0.5)
								{
									postogo.z = aaa_pf_component.menorcaminho[path_stage].position.z - aaa_pf_component.menorcaminho[path_stage].localScale.z/2 + 0.5f;
								}
							}
							else
							{
								postogo.z = aaa_pf_component.menorcaminho[path_stage].position.z;
								postogo.x = alvo.position.x;
								if(postogo.x>aaa_pf_component.menorcaminho[path_stage].position.x + aaa_pf_component.menorcaminho[path_stage].localScale.x/2 - 0.5)
								{
									postogo.x = aaa_pf_component.menorcaminho[path_stage].position.x + aaa_pf_component.menorcaminho[path_stage].localScale.x/2 - 0.5f;
								}
								if(postogo.x<aaa_pf_component.menorcaminho[path_stage].position.x - aaa_pf_component.menorcaminho[path_stage].localScale.x/2 + 0.5)
								{
									postogo.x = aaa_pf_component.menorcaminho[path_stage].position.x - aaa_pf_component.menorcaminho[path_stage].localScale.x/2 + 0.5f;
								}
							}
						}
						else
						{
							postogo = aaa_pf_component.menorcaminho[path_stage].position;
						}
					}
					// Aim height matches the zombie so turning stays horizontal.
					postogo.y = transform.position.y;
				}
				if(path_state==1)
				{
					// Crossing a door: aim one step along its direction, with direction.y used as
					// the world z offset.
					postogo.x = transform.position.x + ((AI_porta)aaa_pf_component.menorcaminho[path_stage].GetComponent(typeof(AI_porta))).direction.x;
					postogo.z = transform.position.z + ((AI_porta)aaa_pf_component.menorcaminho[path_stage].GetComponent(typeof(AI_porta))).direction.y;
					postogo.y = transform.position.y;
				}
				if(path_state==2)
				{
					if(alvo)
					{
						postogo = alvo.position;
						postogo.y = transform.position.y;
					}
				}
				
				// Turning is skipped within 0.1 units horizontally of the aim point; the Lerp
				// factor 10*deltaTime covers about a sixth of the remaining angle per frame at 60
				// fps.
				if(new Vector2(transform.position.x - postogo.x, transform.position.z - postogo.z).magnitude>0.1f)
				{
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(postogo - transform.position, Vector3.up), 10 * Time.deltaTime);
				}
				
				if(path_state==0)
				{
					sdir.origin = transform.position;
					sdir.direction = - Vector3.up;
					// Standing over the door's collider, within 1.4 units below, switches from
					// approaching to crossing.
					if(aaa_pf_component.menorcaminho[path_stage].gameObject.collider.Raycast(sdir, out hit,1.4f))
					{
						path_state = 1;
					}
				}
				if(path_state==1)
				{
					// Crossing ends once the area below is the door's destination; then the next
					// door follows, or direct chase after the last of the menordoornum doors.
					if(aaa_pf_component.atual==((AI_porta)aaa_pf_component.menorcaminho[path_stage].GetComponent(typeof(AI_porta))).destino)
					{
						path_state = 0;
						path_stage++;
						if(path_stage<aaa_pf_component.menordoornum)
						{
							path_state = 0;
						}
						else
						{
							path_state = 2;
						}
					}
				}
			}
			if(state==-1)
			{
				// Spawn lasts until animationcont passes 350, about 3.5 s at 100 per second; then
				// other peers are told to leave state -1 and position is unfrozen.
				animationcont = animationcont + 100 * Time.deltaTime;
				if(animationcont>350)
				{
					networkView.RPC("setzumbistate", RPCMode.OthersBuffered);
					rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | 
                            RigidbodyConstraints.FreezeRotationY | 
                            RigidbodyConstraints.FreezeRotationZ;
					state = 0;
					vy = 0;
				}
			}
			// Outside spawn, rotation stays frozen so only the script's own rotation changes it.
			if(state!= -1)
			{
				rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | 
                        RigidbodyConstraints.FreezeRotationY | 
                        RigidbodyConstraints.FreezeRotationZ;
			}
			// Pushed back: moves backward at 2 units per second for about 1 s, then idles.
			if(state==4)
			{
				movimento.z = - 2;
				animationcont = animationcont + 100 * Time.deltaTime;
				if(animationcont>100)
				{
					state = 1;
					vy = 0;
					animador.animation.CrossFade("idle", 0.2f);
					networkView.RPC("fadeanim", RPCMode.Others, "idle", 0.2f, animadorcomp.animation["idle"].speed);
					cur_anim = "idle";
				}
			}
			if(state==0)
			{
				// Falling: anything within 1 unit ahead adds a sideways slide and an sc_punchme
				// object there starts an attack; gravity builds vy, and landing while moving down
				// returns to idle.
				if(Physics.Raycast(transform.position, transform.forward, out hit, 1))
				{
					movimento.x = walkspeed * 0.7f;
					if(((sc_punchme)hit.collider.gameObject.GetComponent(typeof(sc_punchme)))!=null)
					{
						RTH = true;
						state = 3;
						animationcont = 0;
						vy = 0;
						animador.animation.CrossFade("atackstrong", 0.2f);
						networkView.RPC("fadeanim", RPCMode.Others, "atackstrong", 0.2f, animadorcomp.animation["atackstrong"].speed);
						cur_anim = "atackstrong";
					}
				}
				vy = vy - grav * Time.deltaTime;
				if(isgrounded)
				{
					if(vy<0)
					{
						state = 1;
						vy = 0;
						animador.animation.CrossFade("idle", 0.2f);
						networkView.RPC("fadeanim", RPCMode.Others, "idle", 0.2f, animadorcomp.animation["idle"].speed);
						cur_anim = "idle";
					}
				}
			}
			if(state==1)
			{
				//IDLE
				if(!isacting)
				{
					// With actrate 2 the counter passes 1000 after 0.5 s; with actchance 50 there
					// is an even chance of a look, which lasts until the counter passes 250, about
					// 2.5 s.
					actconter = actconter + 1000f*actrate*Time.deltaTime;
					if(actconter>1000)
					{
						if(UnityEngine.Random.Range(0, 100)<actchance)
						{
							animador.animation.CrossFade("look", 0.2f);
							networkView.RPC("fadeanim", RPCMode.Others, "look", 0.2f, animadorcomp.animation["look"].speed);
							cur_anim = "look";
							isacting = true;
							acttime = 250;
						}
						actconter = 0;
					}
				}
				if(isacting)
				{
					actconter = actconter + 100f * Time.deltaTime;
					if(actconter>acttime)
					{
						animador.animation.CrossFade("idle", 0.5f);
						networkView.RPC("fadeanim", RPCMode.Others, "idle", 0.5f, animadorcomp.animation["idle"].speed);
						cur_anim = "idle";
						actconter = 0;
						isacting = false;
					}
				}
				// Idle starts walking only when there is both a target and a path.
				if(alvo!=null)
				{
					if(havepath)
					{
						state = 2;
						animador.animation.CrossFade("walkfast", 0.3f);
						networkView.RPC("fadeanim", RPCMode.Others, "walkfast", 0.3f, animadorcomp.animation["walkfast"].speed);
						cur_anim = "walkfast";
					}
				}
			}
			if(state==2)
			{
				// Walking: forward at walkspeed; the blocking ray uses layer 8 plus 2<<10, which
				// is bit 11, and any hit adds a sideways slide at 0.7 walkspeed.
				movimento.z = walkspeed;
				LayerMask mask = new LayerMask();
				mask.value = 1<<8;
				mask.value = mask.value | 2<<10;
				if(Physics.Raycast(transform.position, transform.forward, out hit, 1, mask))
				{
					movimento.x = walkspeed * 0.7f;
					if(((sc_punchme)hit.collider.gameObject.GetComponent(typeof(sc_punchme)))!=null)
					{
						RTH = true;
						state = 3;
						animationcont = 0;
						vy = 0;
						animador.animation.CrossFade("atackstrong", 0.2f);
						networkView.RPC("fadeanim", RPCMode.Others, "atackstrong", 0.2f, animadorcomp.animation["atackstrong"].speed);
						cur_anim = "atackstrong";
					}
				}
				//PATH FIND SYSTEM
				if(alvo==null)
				{
					state = 1;
					vy = 0;
					animador.animation.CrossFade("idle", 0.2f);
					networkView.RPC("fadeanim", RPCMode.Others, "idle", 0.2f, animadorcomp.animation["idle"].speed);
					cur_anim = "idle";
					alvo = null;
					havepath = false;
				}
				if(alvo!=null)
				{
					// Within 1.7 units of the target an attack begins.
					if(Vector3.Distance(transform.position, alvo.position)<1.7f)
					{
						RTH = true;
						state = 3;
						animationcont = 0;
						vy = 0;
						animador.animation.CrossFade("atackstrong", 0.2f);
						networkView.RPC("fadeanim", RPCMode.Others, "atackstrong", 0.2f, animadorcomp.animation["atackstrong"].speed);
						cur_anim = "atackstrong";
					}
				}
			}
			if(state==3)
			{
				// Attack timeline: animationcont counts 100 per second, damage rays are cast only
				// strictly between 40 and 75 (about 0.4 to 0.75 s), and past 100 the zombie walks
				// again. It keeps closing in at half speed while farther than 1.1 units.
				animationcont = animationcont + 100 * Time.deltaTime;
				if(alvo!=null)
				{
					if(!(Vector3.Distance(transform.position, alvo.position)<=1.1f))
					{
						movimento.z = walkspeed * 0.5f;
					}
				}
				if(RTH)
				{
					if(!(animationcont<=40 || animationcont>=75))
					{
						LayerMask mask1 = new LayerMask();
						mask1.value = 1 << 8;
						mask1.value = mask1.value | 2 << 8;
						// The arm ray reaches atackreach on layers 8 and 9; damage between dmgmin
						// and dmgmax is subtracted from the owner's sc_life here and sent to other
						// peers through hurtme.
						if(Physics.Raycast(armpos.position, transform.TransformDirection(Vector3.forward), out hit, atackreach, mask1))
						{
							if(((sc_dmgtaker)hit.collider.gameObject.GetComponent(typeof(sc_dmgtaker)))!=null)
							{
								distt = UnityEngine.Random.Range(dmgmin, dmgmax);
								((sc_life)((sc_dmgtaker)hit.collider.gameObject.GetComponent(typeof(sc_dmgtaker))).owner.GetComponent(typeof(sc_life))).quantia = ((sc_life)((sc_dmgtaker)hit.collider.gameObject.GetComponent(typeof(sc_dmgtaker))).owner.GetComponent(typeof(sc_life))).quantia - distt;
								((sc_dmgtaker)hit.collider.gameObject.GetComponent(typeof(sc_dmgtaker))).owner.networkView.RPC("hurtme", RPCMode.Others, distt);
								if((sc_punchme)((sc_dmgtaker)hit.collider.gameObject.GetComponent(typeof(sc_dmgtaker))).owner.GetComponent(typeof(sc_punchme))!=null)
								{
									soundsources[0].clip = sounds[1];
									soundsources[0].pitch = UnityEngine.Random.Range(0.9f, 1.1f);
									soundsources[0].Play();
									networkView.RPC("playzombiesound", RPCMode.Others, 0, 1);
								}
								if((sc_player)((sc_dmgtaker)hit.collider.gameObject.GetComponent(typeof(sc_dmgtaker))).owner.GetComponent(typeof(sc_player))!=null)
								{
									((sc_dmgtaker)hit.collider.gameObject.GetComponent(typeof(sc_dmgtaker))).owner.networkView.RPC("spillblood", RPCMode.All);
									soundsources[0].clip = sounds[0];
									soundsources[0].pitch = UnityEngine.Random.Range(0.9f, 1.1f);
									soundsources[0].Play();
									networkView.RPC("playzombiesound", RPCMode.Others, 0, 0);
									// Range gives 0 to 99, so a hit on a player has a 5 in 100
									// chance to start bleeding.
									numdmgtaken = UnityEngine.Random.Range(0, 100);
									if(numdmgtaken<5)
									{
										((sc_dmgtaker)hit.collider.gameObject.GetComponent(typeof(sc_dmgtaker))).owner.networkView.RPC("addbleed", RPCMode.All);
									}
								}
								// Only a hit on an sc_dmgtaker clears RTH; a particle-only hit
								// lets later frames of the same swing try again.
								RTH = false;
							}
							if((sc_particula)hit.collider.gameObject.GetComponent(typeof(sc_particula))!=null)
							{
								Network.Instantiate(((sc_particula)hit.collider.gameObject.GetComponent(typeof(sc_particula))).prefab, hit.point, Quaternion.LookRotation(hit.normal), 3);
							}
						}
					}
				}
				// After about 1 s of attack, walkfast is restarted with Play rather than
				// crossfaded, and others get the matching playanim.
				if(animationcont>100)
				{
					state = 2;
					animador.animation.Play("walkfast");
					networkView.RPC("playanim", RPCMode.Others, "walkfast", animadorcomp.animation["walkfast"].speed);
					cur_anim = "walkfast";
				}
				//PATH FIND SYSTEM
				if(alvo==null)
				{
					state = 1;
					vy = 0;
					animador.animation.CrossFade("idle", 0.2f);
					networkView.RPC("fadeanim", RPCMode.Others, "idle", 0.2f, animadorcomp.animation["idle"].speed);
					cur_anim = "idle";
					havepath = false;
				}
			}
			// Losing ground during idle, walk or attack starts a fall; spawn and push-back are
			// exempt.
			if(state==1 || state==2 || state==3)
			{
				if(!(isgrounded))
				{
					state = 0;
					animador.animation.CrossFade("fall", 0.3f);
					networkView.RPC("fadeanim", RPCMode.Others, "fall", 0.3f, animadorcomp.animation["fall"].speed);
					cur_anim = "fall";
					vy = 0;
				}
			}
			movimento.y = vy;
			// Diagonal movement is scaled by 0.707, about 1/sqrt 2: forward 20 with a slide of 14
			// becomes about 14.1 and 9.9.
			if(movimento.x!=0 && movimento.z!=0)
			{
				movimento.z = movimento.z * 0.707f;
				movimento.x = movimento.x * 0.707f;
			}
			// movimento is local, z forward and x sideways; the world vector becomes the velocity
			// directly, with vy as its vertical part.
			movimento = transform.TransformDirection(movimento);
			rigidbody.velocity = movimento;
			if(headlife<=0)
			{
				((sc_life)GetComponent(typeof(sc_life))).quantia = 0;
			}
            if(((sc_life)GetComponent(typeof(sc_life))).quantia<=0)
			{
                ((sc_life)GetComponent(typeof(sc_life))).quantia = 0;
                isalive = false;
				// The killer's reward grows 11% per wave as 7 * 1.11^wave: wave 10 gives about
				// 19.88, paid as 19 after the int cast.
				if(killerid>=0 && ((sc_matchcontroller)matchcontrol.GetComponent(typeof(sc_matchcontroller))).everybodyspawners[killerid]!=null)
				{
					((sc_matchcontroller)matchcontrol.GetComponent(typeof(sc_matchcontroller))).everybodyspawners[killerid].networkView.RPC("addkill", RPCMode.All);
					distt = 7 * Mathf.Pow(1.11f, ((sc_matchcontroller)matchcontrol.GetComponent(typeof(sc_matchcontroller))).wave);
					((sc_matchcontroller)matchcontrol.GetComponent(typeof(sc_matchcontroller))).everybodyspawners[killerid].networkView.RPC("addmoney", RPCMode.All, (int)(distt));
				}
                animador.animation.Stop();
                animador.animation.enabled = false;
                Transform takey = null;
                // The ragdoll takes each bone's pose from parts by index, so both parts arrays
                // must match in order and length.
                takey = (Transform)Instantiate(ragdoll, transform.position, transform.rotation);
                i = 0;
                while(i < parts.Length)
                {
					((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).parts[i].position = parts[i].position;
					((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).parts[i].eulerAngles = parts[i].eulerAngles;
                    i++;
                }
				// Headshot death: strong blood emission, a head burst effect, and the ragdoll's
				// head meshes hidden.
				if(headlife<=0)
				{
					((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).bloodfont.emissionRate = 500;
					Instantiate(headblowpart, ((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).headpos.position, ((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).headpos.rotation);
					i = 0 ;
					while(i < ((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).headmesh.Length)
					{
						((Renderer)((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).headmesh[i].GetComponent(typeof(Renderer))).enabled = false;
						i++;
					}

				}
				if(gamecontrol!=null )
				{
					if(((sc_gamecontrol)gamecontrol.GetComponent(typeof(sc_gamecontrol))).iamserver )
					{
						((sc_matchdata)((sc_gamecontrol)gamecontrol.GetComponent(typeof(sc_gamecontrol))).matchdata.GetComponent(typeof(sc_matchdata))).addzombiedeath();
					}
				}
				// Only a body death pushes the ragdoll with the leftover lastforce.
				if(headlife > 0)
				{
					takey.rigidbody.AddForce(lastforce);
				}
				((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).skin = skinnum;
				((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).camisanum = camisanum;
				if(carryitem)
				{
					// A random slot of itemtosell gives an index into grounditens; distt is reused
					// to hold both numbers.
					distt = UnityEngine.Random.Range(0, ((sc_gamecontrol)gamecontrol.GetComponent(typeof(sc_gamecontrol))).itemtosell.Length);
					distt = ((sc_gamecontrol)gamecontrol.GetComponent(typeof(sc_gamecontrol))).itemtosell[(int)distt];
					// The drop is network-spawned in group 5 and this peer sends its position
					// instead of receiving it; gun drops start with full ammo and every drop
					// decays after decaytime.
					takey = (Transform)Network.Instantiate(((sc_matchcontroller)matchcontrol.GetComponent(typeof(sc_matchcontroller))).grounditens[(int)distt], transform.position, transform.rotation, 5);
					((sc_updateposition)takey.GetComponent(typeof(sc_updateposition))).enabled = false;
					((sc_sendpositionupdate)takey.GetComponent(typeof(sc_sendpositionupdate))).enabled = true;
					if((sc_gunscript)takey.GetComponent(typeof(sc_gunscript))!=null)
					{
						((sc_canbetaken)takey.GetComponent(typeof(sc_canbetaken))).quant = ((sc_gunscript)takey.GetComponent(typeof(sc_gunscript))).maxammo;
					}
					((sc_canbetaken)takey.GetComponent(typeof(sc_canbetaken))).decay = true;
					((sc_canbetaken)takey.GetComponent(typeof(sc_canbetaken))).decaytime = 30000;
				}
				// OthersBuffered makes every other peer, including later joiners, run killme; the
				// headshot case sends a zero force.
				if(headlife<=0)
				{
					networkView.RPC("killme", RPCMode.OthersBuffered, Vector3.zero, true);
				}
				else
				{
					networkView.RPC("killme", RPCMode.OthersBuffered, lastforce, false);
				}
				Destroy(gameObject);
            }
			// A push request is honoured only outside spawning and falling; the flag is cleared
			// either way.
			if(needtopush)
			{
				if(state!=0 && state!=-1)
				{
					state = 4;
					animationcont = 0;
					animador.animation.Rewind("stepback");
					animador.animation.CrossFade("stepback", 0.2f);
					networkView.RPC("fadeanim", RPCMode.Others, "stepback", 0.2f, animadorcomp.animation["stepback"].speed);
					cur_anim = "stepback";
				}
				needtopush = false;
			}
			// Halving each frame leaves under 1% of a push after 7 frames.
			lastforce = lastforce * 0.5f;
		}
		if(isalive)
		{
			if(senddata)
			{
				// Sent only while connected; while disconnected or connecting the counter keeps
				// growing, so a send follows on the first connected frame.
				dataconter = dataconter+1000f*sendrate*Time.deltaTime;
				if(dataconter>1000)
				{
					// Only the yaw, truncated to whole degrees, and the position are sent.
					i = (int)transform.eulerAngles.y;
					if(Network.peerType!=NetworkPeerType.Disconnected && Network.peerType!=NetworkPeerType.Connecting)
					{
						networkView.RPC("setzumbistuff", RPCMode.Others, i, transform.position);
						dataconter = 0;
					}
				}
			}
		}
	}
	
	
	[RPC]
	public virtual void playzombiesound ( int source , int id  )
	{
		// Both indices come from the sender; the owner's calls use source 0 with clip 0 or 1.
		soundsources[source].clip = sounds[id];
		soundsources[source].pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		soundsources[source].Play();
	}
	
	[RPC]
	public virtual void setkillerid ( int id  )
	{
		// Read only at death, so the last call before death decides who is paid.
		killerid = id;
	}
	
	[RPC]
	public virtual void forcar ( Vector3 dir  )
	{
		// Pushes add up; on the owner LateUpdate halves the total every frame.
		lastforce = lastforce + dir;
	}
	
	[RPC]
	public virtual void setzumbistate ()
	{
		// Sent by the owner when its spawn time ends.
		state = 0;
	}
	
	/// <summary>
	/// Speed is set before the crossfade so the clip enters at the owner's rate.
	/// </summary>
	[RPC]
	public virtual void fadeanim ( string anim_name , float time , float animspeed  )
	{
		((Animation)animador.GetComponent(typeof(Animation))).animation[anim_name].speed = animspeed;
		((Animation)animador.GetComponent(typeof(Animation))).animation.CrossFade(anim_name, time);
	}
	
	/// <summary>
	/// Rewinds first so a clip that is already playing restarts from its beginning.
	/// </summary>
	[RPC]
	public virtual void playanim ( string anim_name , float animspeed  )
	{
		((Animation)animador.GetComponent(typeof(Animation))).animation.Rewind(anim_name);
		((Animation)animador.GetComponent(typeof(Animation))).animation[anim_name].speed = animspeed;
		((Animation)animador.GetComponent(typeof(Animation))).animation.Play(anim_name);
	}
	
	[RPC]
	public virtual void killme ( Vector3 deathdir , bool blowhead  )
	{
		// Remote copy of the owner's death: builds the same ragdoll from this copy's parts, counts
		// the death if this peer is the server, and hides the head when blowhead is set.
		Transform takey = null;

		takey = (Transform)Instantiate(ragdoll, transform.position, transform.rotation);
				if(gamecontrol != null )
				{
					if(((sc_gamecontrol)gamecontrol.GetComponent(typeof(sc_gamecontrol))).iamserver )
					{
						((sc_matchdata)((sc_gamecontrol)gamecontrol.GetComponent(typeof(sc_gamecontrol))).matchdata.GetComponent(typeof(sc_matchdata))).addzombiedeath();
					}
				}
		((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).skin = skinnum;
		((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).camisanum = camisanum;
		int n = 0;
		while(n < parts.Length)
		{
			((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).parts[n].position = parts[n].position;
			((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).parts[n].eulerAngles = parts[n].eulerAngles;
			n = n + 1;
		}
		if(blowhead)
		{
			Instantiate(headblowpart, ((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).headpos.position, ((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).headpos.rotation);
			n = 0 ;
			while(n < ((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).headmesh.Length)
			{
				((Renderer)((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).headmesh[n].GetComponent(typeof(Renderer))).enabled = false;
				n++;
			}
			((sc_ragdoll)takey.GetComponent(typeof(sc_ragdoll))).bloodfont.emissionRate = 500;
		}
		takey.rigidbody.AddForce(deathdir);
		Destroy(gameObject);
	}
}
