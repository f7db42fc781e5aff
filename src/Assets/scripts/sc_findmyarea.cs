using UnityEngine;

public class sc_findmyarea : MonoBehaviour {
	
	public GameObject myarea;
	public GameObject realarea;
	
	// Use this for initialization
	void Start () {
		// Only the server tracks areas.
		if(!Network.isServer){
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit info;
		LayerMask layer;
		layer = 1<<25;
		// myarea keeps the last area found. realarea clears when no layer 25 collider lies within
		// 1.4 units below.
		if(Physics.Raycast(this.transform.position, Vector3.down, out info, 1.4f, layer)){
			myarea = info.collider.gameObject;
			realarea = info.collider.gameObject;
		}else{
			realarea = null;
		}
	}
}
