/*
 * Holds a consumable's settings: life value, flags, animation names and consume time.
 */
using UnityEngine;

public class sc_consumable : MonoBehaviour {
	
	public float life =5;
	public bool callsuply;
	public bool stopbleeding;
	public string holdanim;
	public string consumeanim;
	public int consumetime = 150;
	public bool rotarm = true;
}
