/*
 * Holds one rotation vector and one position vector for other components to read.
 */
using UnityEngine;

public class mostrador_ajuste : MonoBehaviour
{
	public Vector3 rotassao;
	public Vector3 posissao;
}
