/*
 * Server-side bear trap that snaps on the first collider entering its trigger and removes itself
 * 20 seconds later. A player caught by that snap takes 999999 damage. A zombie not in state 4
 * takes the same, and the kill is credited to the sc_haveowner id. Other peers replay the snap
 * animation through the buffered activatebeartrap RPC.
 */
using UnityEngine;

public class sc_beartrap : MonoBehaviour
{
	public float conter = -1;
	public int ownerid = -1;
	public Transform bloodpart;
	public bool activated = false;
	void Start ()
	{
		if(Network.isClient)
			enabled = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!enabled)
			return;
		if(other.GetComponent<sc_player>() != null)
		{
			if(!activated)
			{
				other.gameObject.GetComponent<sc_life>().quantia = other.gameObject.GetComponent<sc_life>().quantia - 999999;
				other.gameObject.networkView.RPC("hurtme",RPCMode.Others,999999.0f);
				other.gameObject.networkView.RPC("spillblood",RPCMode.All);
			}
		}
		
		if(other.GetComponent<sc_zumbi>() != null)
		{
			if(!activated)
			{
				if(other.GetComponent<sc_zumbi>().state != 4)
				{
					other.gameObject.networkView.RPC("setkillerid",RPCMode.All,GetComponent<sc_haveowner>().id);
					other.gameObject.GetComponent<sc_life>().hurtme(999999);
					other.gameObject.networkView.RPC("pushme",RPCMode.Others);
					other.gameObject.networkView.RPC("hurtme",RPCMode.Others,999999.0f);
				}
			}
		}

		// Any collider activates the trap, even one that is neither a player nor a zombie; setting
		// conter to 0 starts the removal timer in Update.
		if(!activated)
		{
			networkView.RPC("activatebeartrap",RPCMode.OthersBuffered);
			((Animation)GetComponent(typeof(Animation))).animation["chop"].speed = 10;
			animation.Play("chop");
			activated = true;
			conter = 0;
			Network.Instantiate(bloodpart,(other.transform.position + transform.position)/2,bloodpart.rotation,3);
		}
	}

	[RPC]
	public void activatebeartrap()
	{
		((Animation)GetComponent(typeof(Animation))).animation["chop"].speed = 10;
		animation.Play("chop");
		activated = true;
	}
	
	
	void Update ()
	{
		if(conter >= 0)
		{
			conter = conter + 1*Time.deltaTime;
			
			// conter counts seconds here, so removal comes 20 seconds after the snap.
			if(conter > 20)
			{
				networkView.RPC("killmebuffered",RPCMode.OthersBuffered);
				Destroy(gameObject);
			}
		}
	}
}
