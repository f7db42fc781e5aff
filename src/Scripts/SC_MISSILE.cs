/*
 * Moves a networked missile along its local x axis, and only the owning peer detects hits and ends
 * it. Each frame the owner sphere-casts ahead against a fixed layer mask. On a hit it detonates
 * through sc_explosao against players and zombies, spawns a particle effect and broadcasts
 * endmissile. Every peer moves the missile, but only after setcanmove has been received.
 */
using UnityEngine;

public class SC_MISSILE : MonoBehaviour
{
	public Transform[] smokeparticles;
	public float speed = 300;
	public float exp_range = 5;
	public float dano = 5;
	public float push = 5;
	public float grav;
	public float ray = 0.07f;
	public float vy;
	public float conter;
	public bool canmove;
	
	public Transform std_particle;
	public Transform blood_particle;
	public int shooter = -1;
	
	public Transform shooterobj;
	void Start ()
	{
	}
	

	void Update ()
	{
		
		Vector3 novidir = new Vector3();
		Vector3 direcao = new Vector3();
		LayerMask lay =  new LayerMask();
		bool andou = false;
		float deltasobe = 0;
		float deltayatual = 0;
		RaycastHit hit;
		
		direcao.x = speed;
		direcao = direcao*Time.deltaTime;
		
		GameObject[] go = null;
		
		int i = 0;

		if(networkView.isMine)
		{
		lay = 0x100 | 0x400 | 0x200000;
		
		novidir = transform.TransformDirection(direcao);
		
		// The cast reaches 1.5 times the distance travelled this frame, so it looks a little
		// further ahead than the step taken.
		if(Physics.SphereCast(transform.position,ray,novidir,out hit,speed*Time.deltaTime*1.5f,lay))
		{
			// A hitmarker is added for each tag group that blow_up reports as hit, but only if the
			// shooter object is still set.
			if(GetComponent<sc_explosao>().blow_up("Player",exp_range,shooter,(int)dano,push))
			{
				if(shooterobj != null)
					shooterobj.GetComponent<sc_player>().add_hitmarker();
			}
			
			if(GetComponent<sc_explosao>().blow_up("zumbi",exp_range,shooter,(int)dano,push))
			{
				if(shooterobj != null)
					shooterobj.GetComponent<sc_player>().add_hitmarker();
			}



			Network.Instantiate(std_particle,hit.point,Quaternion.LookRotation(hit.normal),3);
				
			networkView.RPC("endmissile",RPCMode.AllBuffered);
			
		}
		
		// conter grows by 100 per second, so a missile that hits nothing is ended after about 5
		// seconds.
		conter = conter + 100*Time.deltaTime;
		
		if(conter > 500)
			networkView.RPC("endmissile",RPCMode.AllBuffered);
		
		}
		

		if(canmove)
			transform.Translate(direcao);
		
		
	}


	[RPC]
	public void endmissile()
	{
		// Smoke is detached and its emission set to zero before the missile is destroyed, so
		// existing particles stay behind.
		for(int i = 0; i < smokeparticles.Length;i++)
		{
			smokeparticles[i].parent = null;
			smokeparticles[i].particleSystem.emissionRate = 0;
		}
		
		Destroy(gameObject);
	}

	[RPC]
	public void setcanmove()
	{
		canmove = true;
	}
}
