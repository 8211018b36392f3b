/*
 * Drives an object back and forth across the screen. Logiikka runs one crossing with Liiku, flips
 * direction, waits a random whole number of seconds from 0 to rndOdotusMax - 1, and repeats while
 * paalla stays true.
 */
using UnityEngine;
using System.Collections;

public class SpaceCenterAuto : MonoBehaviour {
	public Transform tr;
	public bool paalla;
	public float nopeus = 1.5f;
	public int rndOdotusMax = 10;
	bool oikealla = true;

	public void AloitaLiike() {
		paalla = true;
		StartCoroutine (Logiikka ());
	}

	IEnumerator Logiikka() {
		while (paalla) {
			yield return StartCoroutine (Liiku ());
			oikealla = !oikealla;
			yield return new WaitForSeconds(Random.Range(0, rndOdotusMax));
		}
	}
	IEnumerator Liiku() {
		// A kerroin of 1 starts at x = -4.75 and moves right until x reaches 4.75, while -1 does
		// the mirror trip; the x scale sign flips to match.
		float kerroin = (!oikealla) ? 1 : -1;
		tr.localScale = tr.localScale = new Vector3 (Mathf.Abs(tr.localScale.x) * -kerroin, tr.localScale.y, tr.localScale.z);
		tr.position = tr.position = new Vector3 (-4.75f * kerroin, tr.position.y, tr.position.z);
		while (tr.position.x * kerroin * -1 > -4.75f) {
			tr.Translate(new Vector3(kerroin * nopeus * Time.deltaTime, 0, 0));
			yield return null;
		}
	}
}
