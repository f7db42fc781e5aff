using UnityEngine;

/// <summary>
/// Tags a hit part with its owner and partid; no logic here.
/// </summary>
public class sc_dmgtaker : MonoBehaviour {
	
	public Transform owner;
	public int partid=0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
