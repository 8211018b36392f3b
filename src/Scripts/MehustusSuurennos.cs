/*
 * A coroutine scales tr evenly in x and y from alkuarvo to loppuarvo over kesto seconds through
 * Tietoja.QuadrEasingOut, keeping z.
 */
using UnityEngine;
using System.Collections;

public class MehustusSuurennos : MonoBehaviour {

	public Transform tr;

	public virtual IEnumerator Suurenna(float alkuarvo, float loppuarvo, float kesto) {
		float t = 0;
		float muutos = loppuarvo - alkuarvo;
		
		while ( t <= kesto - Mathf.Epsilon  ) {
			float uusiarvo = Tietoja.QuadrEasingOut( t, alkuarvo, muutos, kesto)   ;
			tr.localScale = new Vector3 (uusiarvo, uusiarvo, tr.localScale.z);
			yield return null;
			t += Time.deltaTime;
		}
		// The final scale is set exactly, because the loop ends on frame time and can stop short
		// of loppuarvo.
		tr.localScale = new Vector3 (loppuarvo, loppuarvo, tr.localScale.z);
	}

	public virtual void AsetaKoko(Vector3 uusikoko) {
		tr.localScale = uusikoko;
	}
}
