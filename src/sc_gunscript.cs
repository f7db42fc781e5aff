/*
 * Holds a weapon's settings and runs its fire-rate cooldown. When RFS is false, Update counts
 * milliseconds in conter until one shot interval has passed, then sets RFS back to true and clears
 * conter. No code in this class reads the other fields; they are settings for other scripts to
 * use.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_gunscript : MonoBehaviour
{
	public bool hidemagonoutammo = false;

	public bool isbazuka = false;

	public bool crosshair = true;

	public bool basher = false;

	public Renderer[] meshtohide;

	public bool hidemesh = false;

	public float timetohide = 0f;

	public Transform clipinsound;

	public Transform clipoutsound;

	public Transform backaim;

	public Transform output;

	public bool RFS = true;

	public float conter;

	public float rangeofexp = 6f;

	public int force = 100;

	public float add_fov = 20f;

	public float add_ypos = 0f;

	public float dano = 5f;

	public float noisemaker = 100f;

	public float pushforce = 5f;

	/// <summary>
	/// Shots per second. The cooldown lasts 1000 / rate milliseconds, so a rate of 0 gives an
	/// infinite wait and RFS never turns back on.
	/// </summary>
	public float rate = 4f;

	public bool auto = true;

	public bool doflash = true;

	public int bullets = 1;

	public float spread = 5f;

	public float addspread = 0f;

	public int adc_fov = 20;

	public float grav = 0.9f;

	public Texture scope;

	public float V_rec = 0f;

	public float H_rec = 0f;

	public int maxammo;

	public int receiverammo;

	public string shotanim;

	public float shotanimspeed = 0f;

	public string zoomshotanim;

	public float zoomshotanimspeed = 0f;

	public Transform animatedmesh;

	public int reloadamount;

	public string gunshotanim = "null";

	public float gunshotanimspeed = 1f;

	public string reloadanimST;

	public int reloadanimSTspeed = 1;

	public string reloadanimEND;

	public int reloadanimENDspeed = 1;

	public string aimanim;

	public string idleanim;

	public string reloadgrabanim;

	public string reloadputanim;

	public int reloadendtime = 0;

	public int reloadrestarttime = 0;

	public int grabtime = 0;

	public int puttime = 0;

	public int releasemoment = 0;

	public int grabmoment = 0;

	public int putmoment = 0;

	public Transform backpos;

	public Transform magmesh;

	public Transform magprefab;

	public Transform bulletprefab;

	public Transform muzleprefab;

	public Transform flyerpos;

	public Transform flyngbullet_fab;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!RFS)
		{
			// Time.deltaTime is in seconds, so times 1000 makes conter count milliseconds.
			conter += 1000f * Time.deltaTime;
			// With rate 4 the limit is 250 ms. Once conter passes it, RFS is set true and conter
			// starts again from 0.
			if (!(conter <= 1000f / rate))
			{
				RFS = true;
				conter = 0f;
			}
		}
	}
}
