/*
 * Shows whether an object can be placed here: any trigger overlap sets can to false, and 0.05
 * seconds without an overlap sets it back to true.
 */
using UnityEngine;

public class sc_canplace : MonoBehaviour
{
	public Renderer[] rends;
	
	
	void OnTriggerStay(Collider other)
	{
		can = false;
		willcan = 0;
	}
	public bool willnotcan = false;
	public bool can;
	public float willcan = -1;
	public Material[] mats;
	void Start ()
	{
	
	}
	
	void Update ()
	{
		// willcan starts at -1, so at first can turns true only after about 1.05 seconds.
		willcan = willcan + 1*Time.deltaTime;
		
		if(willcan > 0.05f)
			can = true;
		
		int i;

		// mats[0] marks a free spot and mats[1] a blocked one.
		if(can)
		{
			for(i = 0; i < rends.Length; i++)
				rends[i].material = mats[0];
		}
		else
		{
			for(i = 0; i < rends.Length; i++)
				rends[i].material = mats[1];
		}
	}
}
