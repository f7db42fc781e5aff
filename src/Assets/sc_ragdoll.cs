/*
 * Start destroys at most one random other "bode"-tagged body when more than bodycount exist, then
 * applies the chosen skin and shirt materials by index. Update counts 100 per second, so with the
 * default values blood emission stops after about 5 seconds and the object is destroyed after
 * about 10.
 */
using UnityEngine;

[System.Serializable]
public class sc_ragdoll : MonoBehaviour{
	
	public float conter;
	public int lifetime;
	
	public Transform[] parts;
	public int bodycount;
	public GameObject[] bodes;	
	
	public Transform[] peles;
	public Material[] skincolor;
	public int skin;
	
	public Transform[] camisas;
	public Material[] camisacolor;
	public int camisanum;
	
	public Transform[] headmesh;
	public Transform headpos;
	
	public ParticleSystem bloodfont;
	
	
	public sc_ragdoll()
	{
		lifetime = 1000;
		bodycount = 10;
	}
	
	public virtual void  Start (){
		conter = 0;
		bodes = GameObject.FindGameObjectsWithTag("bode");
		if(bodes.Length > bodycount)
		{
			int rndm = Random.Range(0, bodes.Length);
			if(bodes[rndm] == gameObject)
			{
				rndm+=1;
				// If the random pick is this object, the next index is used instead, and the last
				// index wraps back to 0.
				if(rndm > bodes.Length -1)rndm = 0;
			}
			Destroy(bodes[rndm]);
		}
		for(int i = 0; i < peles.Length; i++)
		{
		peles[i].renderer.material = skincolor[skin];
		}
		for(int i = 0; i < camisas.Length; i++)
		{
		camisas[i].renderer.material = camisacolor[camisanum];
		}
	}
	
	public virtual void  Update (){
	conter += 100*Time.deltaTime;
	if (conter > 500) {bloodfont.emissionRate = 0;}
	if (conter > lifetime){Destroy(gameObject);}
	}
	
	public virtual void Main ()
	{
		
	}
}
