using UnityEngine;

/// <summary>
/// Holds the prefabs and height offsets for a fortification; no behaviour.
/// </summary>
public class sc_fortification : MonoBehaviour {
	
	public Transform ghost_fab;
	public Transform ghost;
	public Transform fort_fab;
	public int fabid;
	public string hold_anim;
	public float upintheair = 1;
	public float downintheground;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
