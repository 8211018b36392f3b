/*
 * Cycles an Image's sprites on a repeating timer. At the point where the index returns to 0, it
 * can stop the animation, either always or once on request, or pause it for delayPaadyssa seconds
 * and then restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageAnim : MonoBehaviour {

	public Sprite[] spritet;
	public bool kaynnistaAlussa = true;
	public bool pysaytaPaadyssa;
	public bool tyhjaSpriteAlussa;
	public bool tyhjaSpritePysaytyksessa;
	public float vali = 0.1f;
	public float delayPaadyssa;

	bool pysaytaSeuraavassaPaadyssa;
	int sInd;
	Image rend;

	public virtual void Awake() {
		rend = GetComponent<Image> ();
		if (tyhjaSpriteAlussa) {
			rend.enabled = false;
		}
	}

	public virtual void Start () {

		if (kaynnistaAlussa) {
			InvokeRepeating ("OnAnim", vali, vali);
		}
	}

	/// <summary>
	/// Stopping first keeps a second repeating invoke from stacking on a running one.
	/// </summary>
	public virtual void Kaynnista() {
		Pysayta ();
		if (tyhjaSpriteAlussa) {
			rend.enabled = true;
		}
		InvokeRepeating ("OnAnim", vali, vali);
	}

	public virtual void Pysayta() {
		CancelInvoke ("OnAnim");
		// A stop also cancels a pending restart from Delay, so a stop during the pause lasts.
		CancelInvoke ("Kaynnista");
		if (tyhjaSpritePysaytyksessa) {
			rend.enabled = false;
		}
	}

	public virtual void PysaytaSeuraavassaPaadyssa() {
		pysaytaSeuraavassaPaadyssa = true;
	}

	public virtual void Delay() {
		Pysayta ();
		Invoke ("Kaynnista", delayPaadyssa);
	}

	public virtual void OnAnim() {
		sInd = Tietoja.SeuraavanIndeksi(spritet.Length, sInd, true);
		// With a stop flag set, reaching index 0 stops the animation without showing frame 0, and
		// the one-shot request is cleared.
		if (pysaytaPaadyssa || pysaytaSeuraavassaPaadyssa) {
			if (sInd == 0) {
				pysaytaSeuraavassaPaadyssa = false;
				Pysayta ();
			} else {
				rend.sprite = spritet [sInd];
			}
		} else if (delayPaadyssa > 0 && sInd == 0) {
			Delay ();
		} else {
			rend.sprite = spritet [sInd];
		}
	}
}
