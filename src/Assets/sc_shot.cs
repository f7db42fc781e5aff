/*
 * Moves a networked projectile along its local x axis, and only on the owning instance raycasts
 * ahead against the zombie and player layers. A hit on a collider with sc_dmgtaker routes damage
 * by the owner's type and credits the shooter with a hitmarker. Every hit spawns an impact
 * particle over the network and removes the shot by buffered RPC. Movement stays off until
 * setcanmove is received.
 */
using UnityEngine;

[System.Serializable]
public class sc_shot : MonoBehaviour{
	
public float speed;
public float dano;
public float push;
public float grav;
public float vy;
public float conter;

public bool canmove;

public Transform std_particle;

public int shooter;
public Transform shooterobj;

public int piercing;
public Transform lasthit;

public sc_shot()
{
	speed = 300f;
	dano = 5f;
	push = 5f;
	shooter = -1;
}

public virtual void  Start (){
	
	}
public virtual void  Update (){
	Vector3 forward;
	Vector3 translation = default(Vector3);
	LayerMask mask;
		
	bool hit = false;
	RaycastHit hit2;
	bool hit3 = false;
	translation.x = speed;
	translation *= Time.deltaTime;
	if(networkView.isMine)
	{
		mask = (1 << LayerMask.NameToLayer ("zumbi")) | (1 <<  LayerMask.NameToLayer ("player")); 
		forward = transform.TransformDirection(translation); 
		// The ray reaches 1.5 times this frame's step: speed 300 at 0.02 s gives a 6-unit step and
		// a 9-unit ray.
		hit = Physics.Raycast(transform.position, forward, out hit2, speed*Time.deltaTime * 1.5f, mask);
		if(hit){
		hit3 = true;
		if(hit2.collider.gameObject.GetComponent<sc_dmgtaker>() != null)
		{if(hit2.collider.transform != lasthit)
		{
		if(hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_zumbi>() != null)
		{
		hit3 = false;
		// Zombies in state -1 take no damage or push, but the hitmarker and particle still follow.
		if(hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_zumbi>().state != -1)
		{
		hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("setkillerid",RPCMode.All,shooter);
			hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_life>().hurtme(dano);
			hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("hurtme",RPCMode.Server,dano);
			// Push runs along the shot's right axis, the axis it travels on; the default push of 5
			// gives a vector of length 300.
			hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("forcar",RPCMode.Others,transform.right*60*push);
			// partid 1 additionally applies hurthead with the same dano, on the server by RPC and
			// locally.
			if(hit2.collider.gameObject.GetComponent<sc_dmgtaker>().partid == 1)
			{
				hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("hurthead",RPCMode.Server,dano);
				hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_zumbi>().hurthead(dano);
			}
			
			}
		}
		else if(hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_player>() != null)
		{hit3 = false;
		hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("spillblood",RPCMode.Others);}
		else
		{
		
			hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.networkView.RPC("hurtme",RPCMode.Server,dano);
			
			hit2.collider.gameObject.GetComponent<sc_dmgtaker>().owner.GetComponent<sc_life>().hurtme(dano);
		}
		
		}
		// The closing brace ends the sc_dmgtaker check, so the hitmarker counts any such hit,
		// including a repeat of lasthit.
		if(shooterobj != null)shooterobj.GetComponent<sc_player>().add_hitmarker();}
		if(hit2.collider.gameObject.GetComponent<sc_particula>() != null)
		Network.Instantiate(hit2.collider.gameObject.GetComponent<sc_particula>().prefab,hit2.point, Quaternion.LookRotation(hit2.normal), 3);
		else
		Network.Instantiate(std_particle,hit2.point, Quaternion.LookRotation(hit2.normal), 3);
		networkView.RPC("killmebuffered", RPCMode.All);
		}
		conter+= 100*Time.deltaTime;
		// At 100 per second, a shot that hits nothing expires after about 3.5 seconds.
		if(conter > 350)
		{
			networkView.RPC("killmebuffered", RPCMode.All);
		}
	}
	
	if(canmove)transform.Translate(translation);
}

[RPC]
public virtual void setcanmove()
{
canmove = true;
}

	public virtual void Main ()
	{
		
	}
}
