/*
 * Steps a SpriteRenderer through the spritet frames on a repeating Invoke timer. It can pause at
 * the end of each pass and stop after kierrokset passes, after which the first frame is shown
 * again.
 */
using UnityEngine;

public class SpriteAnimaatio2 : MonoBehaviour {
	public Sprite[] spritet;
	public float animNopeus = 0.1f;
	public float delayPaadyssa;
	public bool aloitaAlussa = true;
	public int kierrokset;
	int i;
	int pituus;
	SpriteRenderer rend;
	int menneetKierrokset;
	bool animKaynnissa;

	public void Awake () {
		rend = GetComponent<SpriteRenderer> ();
	}

	public void Start () {
		pituus = spritet.Length;
		if (aloitaAlussa) Kaynnista ();
	}

	public void Kaynnista () {
		// The animKaynnissa guard keeps a second call from stacking another repeating invoke.
		if (!animKaynnissa) {
			menneetKierrokset = 0;
			InvokeRepeating ("VaihdaSprite", animNopeus, animNopeus);
		}
		animKaynnissa = true;
	}

	public void Pysayta() {
		CancelInvoke ("VaihdaSprite");
		// The reset to frame 0 comes one interval later, so the last frame stays visible for a
		// full tick.
		Invoke ("VaihdaAlkuperaiseen", animNopeus);
	}

	public void VaihdaSprite () {
		rend.sprite = spritet [i];
		i++;
		if (i == pituus) {
			i = 0;
			menneetKierrokset += 1;
			// With 4 frames and kierrokset 2, the stop comes after the 8th frame; kierrokset 0
			// loops forever.
			if (kierrokset > 0 && menneetKierrokset >= kierrokset) Pysayta ();
			// Jos haluat määritellä, että animaatio toistuu vasta passitavuuden jälkeen
			else if (delayPaadyssa > 0) {
				CancelInvoke ("VaihdaSprite");
				InvokeRepeating("VaihdaSprite", (delayPaadyssa + animNopeus), animNopeus);
			}
		}
	}

	public void VaihdaAlkuperaiseen() {
		rend.sprite = spritet [0];
		animKaynnissa = false;
	}

	public void AsetaSprite(int nro) {
		rend.sprite = spritet [nro];
	}
}
