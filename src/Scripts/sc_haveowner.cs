/*
 * Stores an owner id; the bear trap credits zombie kills to it.
 */
using UnityEngine;

public class sc_haveowner : MonoBehaviour
{
	public int id;
}
