/*
 * Sets the renderer's lightmap index to 255 at start, which Unity treats as not lightmapped.
 */
using UnityEngine;

public class sc_turnofflightmapp : MonoBehaviour
{
	void Start ()
	{
		renderer.lightmapIndex = 255;
	}
	
	void Update ()
	{
	
	}
}
