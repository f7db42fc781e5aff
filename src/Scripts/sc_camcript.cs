/*
 * Eases the camera's field of view toward to_fov at zoomspeed degrees per second and clamps it at
 * the target.
 */
using UnityEngine;

public class sc_camcript : MonoBehaviour
{
	public int to_fov = 100;
	public int zoomspeed = 75;
	void Start ()
	{
	
	}
	
	void LateUpdate ()
	{
		Camera cam = (Camera)GetComponent(typeof(Camera));
		
		if(cam.fieldOfView < to_fov)
		{
			// Going from 60 toward 100 at 75 per second, a 0.02 second frame gives 61.5.
			cam.fieldOfView = cam.fieldOfView + zoomspeed*Time.deltaTime;
			
			if(cam.fieldOfView > to_fov)
			cam.fieldOfView = to_fov;
		}

		if(cam.fieldOfView > to_fov)
		{
			cam.fieldOfView = cam.fieldOfView - zoomspeed*Time.deltaTime;
			
			if(cam.fieldOfView < to_fov)
			cam.fieldOfView = to_fov;
		}
		
		
	}
}
