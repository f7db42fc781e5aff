/*
 * Runs on every peer as an RPC, but only the owner of the network view acts: it spawns seven
 * networked pickups scattered around the bag, then destroys the bag across the network. Each
 * pickup is either a common item from the game control's sell list or a weighted pick from this
 * bag's own items.
 */
using UnityEngine;

[System.Serializable]

public class sc_thebag : MonoBehaviour {
public GameObject matchcontroller;
public int myprobmin=1;
public int myprobmax=8;
public Transform[] myitemsrand;
public int[] myitensprob;
	

	[RPC]
	public void openbag () {
int rand;
int chance;
Transform pickup;
Transform pickup_prefab;
Vector3 pos;
int i;
int tempsum;
if(networkView.isMine)
	{
	if(matchcontroller==null)matchcontroller= GameObject.Find("matchcontroller(Clone)");
		if (matchcontroller != null)
			{ 
				for(int j=0;j<7;j++)
				{
					
					pos=new Vector3(Random.Range(-0.5f,0.5f), Random.Range(0.0f, 0.5f), Random.Range(-0.5f,0.5f));
					
					rand=Random.Range(0, myprobmax);
					
				// rand runs from 0 to myprobmax-1, so with the values 1 and 8 a common item drops
				// with chance 1/8.
				if(rand<myprobmin)
					
					{
					
					chance=Random.Range(0, matchcontroller.GetComponent< sc_matchcontroller >().gamecontrol.GetComponent< sc_gamecontrol >().itemtosell.Length);
					pickup_prefab=matchcontroller.GetComponent< sc_matchcontroller >().grounditens[matchcontroller.GetComponent< sc_matchcontroller >().gamecontrol.GetComponent< sc_gamecontrol >().itemtosell[chance]];			//usa prefab que esta na lista de itens comuns
					pickup=Network.Instantiate(pickup_prefab,transform.position+pos, pickup_prefab.rotation,5) as Transform;
							pickup.GetComponent< sc_updateposition >().enabled = false;
							pickup.GetComponent< sc_sendpositionupdate >().enabled = true;
					
					}
				else
					{
					
					tempsum=0;
					for(i=0; i< myitemsrand.Length; i++) tempsum =tempsum + myitensprob[i];
					rand=Random.Range(0, tempsum);
					tempsum=0;
					for(i=0; i< myitemsrand.Length; i++)
					{
						// Walks cumulative weight bands: with weights 2,5,3 the sum is 10, and a
						// rand of 6 falls in the band 2 to 6, which picks index 1.
						if(rand >= tempsum && rand < tempsum + myitensprob[i])
						{rand = i;
						break;}
						
						tempsum =tempsum + myitensprob[i];
					}
					
					
					pos.y=pos.y+0.3f; //evita spawn dentro do chao
							pickup=Network.Instantiate(myitemsrand[rand], transform.position+pos, myitemsrand[rand].rotation,5) as Transform;
							pickup.GetComponent< sc_updateposition >().enabled = false;
							pickup.GetComponent< sc_sendpositionupdate >().enabled = true;
							}
				}
				
			}
		// This is reached whenever the owner runs this method, even if no match controller was
		// found.
		Network.Destroy(networkView.viewID);
	}
	
	}

	public void Start () {
	}

	public void Update () {
	}
}
