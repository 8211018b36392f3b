/*
 * Holds a shop item's transform and the environment level it needs before it is shown.
 */
using UnityEngine;

public class KauppaObj : MonoBehaviour {

	public Transform tr;
	public int avattavaYLevel;

}
