/*
 * Door that leads to a destination area, plus a two-dimensional direction value.
 */
using UnityEngine;

public class AI_porta : MonoBehaviour
{
	public GameObject destino;
	public Vector2 direction;
}
