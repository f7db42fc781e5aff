/*
 * Holds the observator and playerspawn transforms; its Start and Update methods are empty.
 */
using UnityEngine;

[System.Serializable]
public class sc_scenecontroller : MonoBehaviour{
	
public Transform observator;
public Transform playerspawn;

public virtual void  Start (){
	
	}
	
public virtual void  Update (){
	}
	
	public virtual void Main ()
	{
		
	}
}
