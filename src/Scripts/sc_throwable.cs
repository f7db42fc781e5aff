using UnityEngine;

	
/// <summary>
/// Holds settings only; nothing in this class acts on them.
/// </summary>
[System.Serializable]

public class sc_throwable : MonoBehaviour {
	
	public float 		throw_force=10;
	public Transform	throw_prefab;
	public bool			cinturavel;
	public int			decayend=100; //duracao do item quando virar projetil.
	public bool			islight;
	public bool			isgrenade;

	public void Start () {
	}

}
