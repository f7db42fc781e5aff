/*
 * Drives a rigidbody vehicle through its sc_wheel objects. A motorized wheel pushes at its own
 * position when its sc_roda reports contact. Each motorized wheel also steers.
 */
using UnityEngine;

public class sc_vehicle : MonoBehaviour
{
	public bool freecontrols = true;
	public float vert=0;
	public float sides=0;
	
	public bool a=false;
	public bool d=false;
	public Transform[] wheels;
	void Start ()
	{
	
	}
	
	
	void Update ()
	{
		int i = 0;
		// When freecontrols is false, vert and sides keep whatever values were last set.
		if(freecontrols)
		{
			vert = Input.GetAxis("Vertical");
			sides = Input.GetAxis("Horizontal");

		}
		
		for(i = 0;i < wheels.Length; i++)
		{
			if(((sc_wheel)wheels[i].GetComponent(typeof(sc_wheel))).motorized)
			{
				if(((sc_roda)((sc_wheel)wheels[i].GetComponent(typeof(sc_wheel))).thewheel.GetComponent(typeof(sc_roda))).touching)
					rigidbody.AddForceAtPosition(wheels[i].right*((sc_wheel)wheels[i].GetComponent(typeof(sc_wheel))).motorforce*vert*Time.deltaTime,wheels[i].position);
				
				// Steering sets the wheel's local yaw directly: full input gives 45 degrees and
				// half input gives 22.5, whether or not the wheel touches anything.
				float newang = sides*45;
				
				Vector3 ang = wheels[i].localEulerAngles;
				ang.y = newang;
				wheels[i].localEulerAngles = ang;
			}

		}
	}
}
