/*
 * Handles presses on empire map and shop objects. A press plays an optional sound and darkens the
 * sprite. A release opens place paikkaNro, or starts buying item paikkaNro, through
 * PeliController, and restores the colour.
 */
using UnityEngine;

public class OnMouseImperium : MonoBehaviour {
	public bool onkoKauppaObj;
	public int paikkaNro;
	private string nimi;
	private Color alkuVari;
	private SpriteRenderer sRend;
	private PeliController pc;

	public int buttonAani = 1;

	public aaniTilat aaniTila;
	public animTilat animTila;

	void Awake(){
		pc = (PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController));
		nimi = gameObject.name;
		// The renderer and starting colour are cached only when animTila isn't eiAnim at Awake;
		// the darkening branches depend on them.
		if(animTila != animTilat.eiAnim) {
			sRend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
			alkuVari = sRend.color;
		}
	}
	void OnMouseDown(){
		StartCoroutine(pc.AloitaLiikutaankoTarkistus());

		if(aaniTila == aaniTilat.aaniMouseDown) {
			// buttonAani values 1, 2 and 3 map to sounds 3, 4 and 9; any other value plays
			// nothing.
			if(buttonAani == 1) pc.SoitaAani(3);
			else if(buttonAani == 2) pc.SoitaAani(4);
			else if(buttonAani == 3) pc.SoitaAani(9);
		}
		if(animTila == animTilat.tummennus) sRend.color = new Color(0.5f,0.5f,0.5f,0.8f);
		else if(animTila == animTilat.tummennus2) sRend.color = new Color(0.59f,0.59f,0.59f,1f);
	}

	void OnMouseUp(){
		if(!onkoKauppaObj) pc.AvaaImperiumPaikka(true,paikkaNro);
		else StartCoroutine(pc.OstaImperiumTavara(paikkaNro));

		if(aaniTila == aaniTilat.aaniMouseUp) {
			if(buttonAani == 1) pc.SoitaAani(3);
			else if(buttonAani == 2) pc.SoitaAani(4);
			else if(buttonAani == 3) pc.SoitaAani(9);
		}

		if(animTila == animTilat.tummennus || animTila == animTilat.tummennus2) sRend.color = alkuVari;
	}
}
