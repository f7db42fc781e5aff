/*
 * Stores the integer id of the prefab linked to dropping this held item.
 */
using UnityEngine;

public class sc_inhanditem : MonoBehaviour
{
	public int dropprefabid;
}
