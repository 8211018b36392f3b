/*
 * Moves a transform by the liikkuminen offset over kesto seconds, either linearly while spinning
 * around z, or with easing. Each movement runs as a coroutine that advances one frame at a time.
 */
using UnityEngine;
using System.Collections;

public class LiikkuvaASprite : MonoBehaviour {
	public Vector2 liikkuminen;
	public float kaantyminenZ;
	public float kesto = 1f;
	protected Transform tr;

	public LiikkuvaASprite() {
		liikkuminen = Vector2.zero;
	}

	public virtual void Awake () {
		tr = GetComponent<Transform>();
	}
	
	[ContextMenu("Kaynnista")]
	public virtual void Kaynnista() {
		StartCoroutine(Liiku());
	}

	public virtual void Anim() {
	}

	/// <summary>
	/// Callers can yield on this to wait until the linear move has finished.
	/// </summary>
	public virtual IEnumerator AloitaLiike() {
		yield return StartCoroutine(Liiku());
	}

	public virtual void KaynnistaMehustus() {
		StartCoroutine (LiikuMehustus ());
	}

	public virtual IEnumerator Liiku () {
		float t = 0;
		Vector3 alkuPos = tr.position;
		Vector3 loppuPos = alkuPos + (Vector3) liikkuminen;
		loppuPos.z = alkuPos.z;
		
		while ( t < kesto   ) {
			if (liikkuminen != Vector2.zero) {
				tr.position = Vector3.Lerp (alkuPos, loppuPos, t / kesto);
			}
			if (kaantyminenZ != 0) {
				// kaantyminenZ is degrees per second, because it is scaled by frame time.
				tr.Rotate (new Vector3(0, 0, kaantyminenZ * Time.deltaTime));
			}
			t += Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// Each axis is eased separately through Tietoja.QuadrEasingOut, with start b, change c and
	/// duration d, while z is kept.
	/// </summary>
	public virtual IEnumerator LiikuMehustus () {
		float t = 0;
		
		Vector2 b = tr.position;
		Vector2 c = liikkuminen;
		float d = kesto;
		
		while ( t < d   ) {
			float x = Tietoja.QuadrEasingOut(t, b.x, c.x, d);
			float y = Tietoja.QuadrEasingOut(t, b.y, c.y, d);
			tr.position = new Vector3 (x, y, tr.position.z);
			t += Time.deltaTime;
			yield return null;
		}
	}

}
