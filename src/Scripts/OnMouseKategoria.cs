/*
 * On a click, the base OnMouse handling runs first, then this tab swaps to its pressed sprite and
 * every other tab in muutKategoriat goes back to its normal sprite.
 */
using UnityEngine;

// Kaupan välilehtipainike ("KauppaNakyma0-3"): OnMousen tavoin avaa välilehden, ja painettu välilehti näyttää
// painetun kuvan, muut välilehdet palaavat alkukuvaansa.
[System.Serializable]
public class OnMouseKategoria : OnMouse {

	public Sprite normaaliSprite;
	public Sprite painettuSprite;
	public OnMouseKategoria[] muutKategoriat;

	private SpriteRenderer kategoriaSr;

	public override void Awake() {
		base.Awake();
		kategoriaSr = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
	}

	public override void OnMouseDown() {
		base.OnMouseDown();
		MuutaPainetuksi();
		MuutaMuutTakaisinAlkuun();
	}

	public virtual void MuutaPainetuksi() {
		kategoriaSr.sprite = painettuSprite;
	}

	public virtual void MuutaTakaisinAlkuun() {
		kategoriaSr.sprite = normaaliSprite;
	}

	public virtual void MuutaMuutTakaisinAlkuun() {
		// The list may contain this tab too; skipping it keeps the pressed sprite just set.
		for (int i = 0; i < muutKategoriat.Length; i++)
			if (muutKategoriat[i] != this) muutKategoriat[i].MuutaTakaisinAlkuun();
	}
}
