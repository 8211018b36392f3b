/*
 * Holds the shirt, upper-leg and leg sprite sets for dressing figures.
 */
using UnityEngine;

public class KerjalaisVaatteet : MonoBehaviour {
	public Sprite[] paidat;
	public Sprite[] ylajalat;
	public Sprite[] jalat;
}
