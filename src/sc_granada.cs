/*
 * Counts down a fuse on the owning peer, then runs two explosions through the attached
 * sc_explosao, one for the "Player" tag and one for "zumbi". Each explosion that reports true
 * gives the shooter a hitmarker. It then spawns a networked particle and asks every peer,
 * buffered, to run killmebuffered.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_granada : MonoBehaviour
{
	public float dano = 200f;

	public float exp_range = 5f;

	public float push = 5f;

	public float time = 50f;

	public Transform std_particle;

	public Transform blood_particle;

	public int shooter = -1;

	public float conter;

	public Transform shooterobj;

	public virtual void Start()
	{
		// Only the peer that owns the network view keeps Update running, so the fuse and the
		// explosion happen once, not on every peer.
		if (!base.networkView.isMine)
		{
			base.enabled = false;
		}
	}

	public virtual void Update()
	{
		// conter rises 10 per second, so the default time of 50 goes off after about 5 seconds.
		conter += 10f * Time.deltaTime;
		if (!(conter <= time))
		{
			// dano is cut to an int here; a true result gives the hitmarker.
			if (((sc_explosao)GetComponent(typeof(sc_explosao))).blow_up("Player", exp_range, shooter, (int)dano, push))
			{
				if (shooterobj != null)
				{
					((sc_player)shooterobj.GetComponent(typeof(sc_player))).add_hitmarker();
				}
			}
			if (((sc_explosao)GetComponent(typeof(sc_explosao))).blow_up("zumbi", exp_range, shooter, (int)dano, push))
			{
				if (shooterobj != null)
				{
					((sc_player)shooterobj.GetComponent(typeof(sc_player))).add_hitmarker();
				}
			}
			Network.Instantiate(std_particle, transform.position, std_particle.rotation, 3);
			networkView.RPC("killmebuffered", RPCMode.AllBuffered);
		}
	}
}
