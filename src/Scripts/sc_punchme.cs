/*
 * Component with empty Start and Update, so it adds no behavior.
 */
using UnityEngine;

public class sc_punchme : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update ()
	{
	
	}
}
