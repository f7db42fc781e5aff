/*
 * Lowers a supply drop on its owning peer, then after timetofall replaces it with a networked bag.
 */
using UnityEngine;

public class sc_suplly : MonoBehaviour
{
	public float fallspeed = 1;
	public float conter;
	public float timetofall = 400;
	public Transform bagprefab;
	public float height;
	void Start ()
	{
		if(!networkView.isMine)
			enabled = false;
	}
	
	void Update ()
	{
		Transform bag = null;
		
		transform.Translate(Vector3.down*fallspeed*Time.deltaTime);
		// conter grows by 100 per second, so the default 400 gives about 4 seconds.
		conter = conter + 100*Time.deltaTime;
		if(conter > timetofall)
		{
			// The spawned bag has position sending turned on and receiving turned off, because
			// this peer created it.
			bag = (Transform)Network.Instantiate(bagprefab,transform.position,transform.rotation,1);
			
			((sc_sendpositionupdate)bag.GetComponent(typeof(sc_sendpositionupdate))).enabled = true;
			((sc_updateposition)bag.GetComponent(typeof(sc_updateposition))).enabled = false;
			
			Network.Destroy(networkView.viewID);
		}
	}
}
