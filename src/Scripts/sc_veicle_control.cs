/*
 * Reads the keyboard each frame into public control values: engine is -1 for left control, 1 for
 * space (space wins when both are held) and 0 otherwise, plus three axes.
 */
using UnityEngine;

[System.Serializable]
public class sc_veicle_control : MonoBehaviour {
public float engine;
public float vertical;
public float horizontal;
public float roll;
	// Use this for initialization
	public void Start () {
		
	}
	
	public void Update () {
			if(Input.GetKey(KeyCode.LeftControl))engine=-1;
			if(Input.GetKey(KeyCode.Space))engine=1;
			if(!Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.Space))engine=0;
		
			vertical = Input.GetAxis ("Vertical");
			horizontal = Input.GetAxis ("Horizontal");
			roll = Input.GetAxis("PlaneRot");
	}
}
