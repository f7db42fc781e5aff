using UnityEngine;





/// <summary>
/// Holds melee weapon settings only; it has no behaviour of its own.
/// </summary>
public class sc_meelegun : MonoBehaviour {



	public int dmg;
	public int dmgrnd=10;
	
	public string holdanim;//the name of the idle anim
	
	public string[] atkanim;
	
	public float[] atkspeed;		//the atack has speed animation (and the damage is made after speed reach 0)

	public int[] endtime;			//the amount of time the atack animation takes
		//derived from speed will use it to know when the animation ends

	public float[] hittime;			
		
	public float range=2;
	
	public bool blunt;
	
	
}
