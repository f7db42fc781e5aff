/*
 * Applies an explosion to every object with the given tag. The distance from the centre gives two
 * linear falloffs: a stun for players out to 2.5 times the range, and damage out to the range.
 * Damage, zombie kill credit and push, and blood happen only when a layer-8 raycast finds nothing
 * in between. Returns true if any tagged object is inside the range, even when blocked.
 */
using UnityEngine;

public class sc_explosao : MonoBehaviour {
	
	public Transform blood_particle;
	
	public bool blow_up(string tegui, float ranger, int shooterid, int dano, float push) {
		GameObject[] pelegui;
		pelegui = GameObject.FindGameObjectsWithTag(tegui);
		float dist;
		float dano_atual;
		bool winerbish = false;
		for (int cont = 0; cont < pelegui.Length; cont++) {
			dist = Vector3.Distance(pelegui[cont].transform.position,transform.position);
			LayerMask layerium;
			layerium = 1 << 8;
			RaycastHit hit;
			// A layer-8 hit before the target (tozero) cancels damage but not the stun.
			bool tozero = Physics.Raycast(transform.position, pelegui[cont].transform.position - transform.position, out hit, dist + .05f, layerium);
			// With ranger 4, the stun reaches 10 units. A player at 5 gets (10 - 5) / 10 = 0.5, so
			// a stun of 10.
			dano_atual = ranger*2.5f - dist;
			dano_atual = dano_atual/(ranger*2.5f);
			if(dano_atual < 0)dano_atual = 0;
			if(dano_atual > 0 && pelegui[cont].GetComponent<sc_player>() != null){
				pelegui[cont].GetComponent<sc_player>().stun_me(20f*dano_atual);
				pelegui[cont].networkView.RPC("stun_me",RPCMode.Others,20f*dano_atual);
			}
			
			// With ranger 4 and distance 1, the factor is (4 - 1) / 4 = 0.75 of dano.
			dano_atual = ranger - dist;
			dano_atual = dano_atual/(ranger);
			if(dano_atual < 0)dano_atual = 0;
			if(dano_atual > 0){
				// Set before the cover check, so a blocked target still makes the result true.
				winerbish = true;
				
				if(!tozero){
					if(pelegui[cont].GetComponent<sc_life>() != null){
						pelegui[cont].GetComponent<sc_life>().quantia -= dano*dano_atual;
						pelegui[cont].networkView.RPC("hurtme",RPCMode.Others,dano*dano_atual);
					}
					// Zombies with state -1 are skipped. The push is the offset vector scaled by
					// 60 * push * factor, so its size also grows with distance.
					if(pelegui[cont].GetComponent<sc_zumbi>() != null && pelegui[cont].GetComponent<sc_zumbi>().state != -1){
						pelegui[cont].GetComponent<sc_zumbi>().setkillerid(shooterid);
						pelegui[cont].networkView.RPC("setkillerid",RPCMode.Server,shooterid);
						pelegui[cont].networkView.RPC("forcar",RPCMode.Others,(pelegui[cont].transform.position - transform.position)*60*push*dano_atual);
					}
					if(pelegui[cont].GetComponent<sc_player>() != null)
						pelegui[cont].networkView.RPC("spillblood",RPCMode.Others);
					// A networked blood effect in group 3 faces away from the blast for every
					// unblocked target in range, not only players.
					Transform ParticleBallon = Network.Instantiate (blood_particle, pelegui[cont].transform.position, Quaternion.LookRotation(pelegui[cont].transform.position - transform.position), 3) as Transform;
				}
			}
		}
		return winerbish;
	}
}
