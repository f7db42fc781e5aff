/*
 * Barbed wire that hurts zombies and players inside its trigger and runs only on the server,
 * because clients disable it in Start. Each hit uses up one of lifetime's 25 uses and starts a
 * 0.25 second cooldown. When no uses are left, the parent object is removed on all peers.
 */
using UnityEngine;

public class sc_barbwire : MonoBehaviour
{
	public int lifetime = 25;
	public Transform bloodpart;
	public float dmgtime;
	public Transform soundef;
	void OnTriggerStay(Collider other)
	{
		// Unity still sends trigger messages to disabled components, so this check keeps clients
		// from applying damage.
		if(!enabled)
			return;
		if(other.GetComponent<sc_zumbi>() != null)
		{
			if(other.GetComponent<sc_zumbi>().state != 4)
			{
				// Zombies in state 4 are skipped; others take 25 damage with killer id -1, so no
				// player gets credit.
				if(!(dmgtime > 0))
				{
					other.gameObject.networkView.RPC("setkillerid",RPCMode.All,-1);
					other.gameObject.GetComponent<sc_life>().hurtme(25);
					other.gameObject.networkView.RPC("hurtme",RPCMode.Others,25.0f);
					other.gameObject.networkView.RPC("pushme",RPCMode.All);
					lifetime = lifetime - 1;
					dmgtime = 0.25f;
					Network.Instantiate(bloodpart,(other.transform.position + transform.position)/2,bloodpart.rotation,3);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!enabled)
			return;
		if(other.GetComponent<sc_player>() != null)
		{
			if(!(dmgtime > 0))
			{
				// Players are hurt only when they enter, by 10, not on every frame they stay
				// inside.
				other.gameObject.GetComponent<sc_life>().quantia = other.gameObject.GetComponent<sc_life>().quantia - 10;
				other.gameObject.networkView.RPC("hurtme",RPCMode.Others,10.0f);
				other.gameObject.networkView.RPC("spillblood",RPCMode.All);
				lifetime = lifetime - 1;
				dmgtime = 0.25f;
				Network.Instantiate(bloodpart,(other.transform.position + transform.position)/2,bloodpart.rotation,3);
			}
		}
	}
	
	void Start ()
	{
		if(Network.isClient)
			enabled = false;
	}
	
	void Update ()
	{
		// dmgtime counts the cooldown down in seconds, and hits resume once it is no longer
		// positive.
		if(dmgtime > 0)
			dmgtime = dmgtime - Time.deltaTime;
		
		if(lifetime <= 0)
		{
			if(soundef != null)
				Network.Instantiate(soundef,transform.position,transform.rotation,11);
			
			transform.parent.networkView.RPC("killmebuffered",RPCMode.OthersBuffered);
			Destroy(transform.parent.gameObject);
		}
	}
}
