/*
 * RPC target that destroys this object locally; buffered calls also reach players who join later.
 */
using UnityEngine;

public class sc_killmebuffered : MonoBehaviour
{
	[RPC]
	public void killmebuffered()
	{
		Destroy(gameObject);
	}
	
	
}
