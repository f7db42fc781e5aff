/*
 * Searches depth first over AI_area objects, which are linked by AI_porta doors, for the shortest
 * route to destino that uses at most N doors. search marks each area it enters as visited and
 * recurses through every door whose destination area is still unvisited. It clears the mark when
 * it backtracks, so other branches can pass through that area again. Doors on the current branch
 * are kept in caminhoatual, and the best route found is copied into menorcaminho.
 */
using UnityEngine;

public class AAA_PATHFINDING : MonoBehaviour
{
	public GameObject destino;
	public GameObject atual;
	public Transform[] menorcaminho;
	public float menordist = -1;
	public float menordoornum = -1;
	public Transform[] caminhoatual;
	public bool achou = false;
	
	/// <summary>
	/// cont counts the doors taken so far and is also the write index into caminhoatual, so
	/// caminhoatual needs at least N slots.
	/// </summary>
	public void search(GameObject area_atual, int cont, int N)
	{
		int i;
		float dist;
		
		area_atual.GetComponent<AI_area>().jahpassei = true;

		if(area_atual != destino)
		{
			if(cont < N)
			{
				for(i = 0;i < area_atual.GetComponent<AI_area>().porta.Length;i++)
				{
					if(area_atual.GetComponent<AI_area>().porta[i] != null)
					{
						if(area_atual.GetComponent<AI_area>().porta[i].GetComponent<AI_porta>().destino != null)
						{
							if(area_atual.GetComponent<AI_area>().porta[i].GetComponent<AI_porta>().destino.GetComponent<AI_area>() != null)
							{
								if(!area_atual.GetComponent<AI_area>().porta[i].GetComponent<AI_porta>().destino.GetComponent<AI_area>().jahpassei)
								{
									caminhoatual[cont] = area_atual.GetComponent<AI_area>().porta[i];
									search(area_atual.GetComponent<AI_area>().porta[i].GetComponent<AI_porta>().destino,cont + 1,N);
								}
							}
						}
					}
				}
				// Clearing the flag on the way back lets a different branch visit this area later.
				area_atual.GetComponent<AI_area>().jahpassei = false;
			}
			else
			{
				area_atual.GetComponent<AI_area>().jahpassei = false;
			}
		}
		else
		{
			achou = true;
			// Route length is the distance from this object to the first door plus each
			// door-to-door leg; with cont 2 that is |pos-d0| + |d0-d1|.
			dist = Vector3.Distance(transform.position,caminhoatual[0].position);
			
			
			for(i = 0; i < cont - 1; i++)
			{
				dist += Vector3.Distance(caminhoatual[i].position,caminhoatual[i + 1].position);
			}
			
			if(dist < menordist)
			{
				menordist = dist;
				menordoornum = cont;
				
				for(i = 0; i < menorcaminho.Length; i++)
				{
					menorcaminho[i] = caminhoatual[i];
				}
			}
			
			area_atual.GetComponent<AI_area>().jahpassei = false;

		}
	}
	
	
	void Update ()
	{


	}
}
