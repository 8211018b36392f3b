/*
 * Runs a four-state cycle driven by Toiminta calls. From alku, a call spins the animation for a
 * random 4 to 20 seconds, then shows valmisSprite and plays the ding. The next call shows
 * loppuSprite. The call after that resets to alkuSprite and pays a coin reward.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
 
[System.Serializable]
public class AvaruusMikroToiminta : MonoBehaviour {


	public VarastoSpriteAnim anim;
	public Sprite alkuSprite;
	public Sprite valmisSprite;
	public Sprite loppuSprite;
	public AudioSource dingAani;
	private MikroTilat tila = MikroTilat.alku;
	
	

	public virtual void Toiminta() {
		if(tila == MikroTilat.alku) StartCoroutine(this.Pyoritysanim()); else if(tila == MikroTilat.valmis) this.AvaaValmis(); else if(tila == MikroTilat.lopussa) this.AsetaAlkuun();
	}
	


	public virtual IEnumerator Pyoritysanim() {
		// Setting kaynnissa first makes Toiminta ignore further calls until the wait ends, because
		// no branch handles that state.
		tila = MikroTilat.kaynnissa;
		anim.Kaynnista();
		yield return new WaitForSeconds(UnityEngine.Random.Range(4f, 20f));
		anim.PysaytaValittomasti();
		anim.AsetaSprite(valmisSprite);
		tila = MikroTilat.valmis;
		dingAani.Play();
	}
	


	public virtual void AvaaValmis() {
		tila = MikroTilat.lopussa;
		anim.AsetaSprite(loppuSprite);
	}
	


	public virtual void AsetaAlkuun() {
		tila = MikroTilat.alku;
		anim.AsetaSprite(alkuSprite);
		this.OtaPalkinto();
	}
	


	public virtual void OtaPalkinto() {
		if(Application.loadedLevelName == "peli") {
			var pelaajaC = (PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController));
			int vckerroin = pelaajaC.HaeVaihtocoinsKerroin();
			// The reward scales with the multiplier, so a multiplier of 3 pays 1500. The splash
			// starts 40 units left of and 40 units above the object.
			int amount = 500 * vckerroin;
			Transform mtr = (Transform)gameObject.GetComponent(typeof(Transform));
			pelaajaC.coinSplash.Aloita(0, amount, new Vector2(mtr.position.x - 40, mtr.position.y + 40));
		}
	}
	


	public virtual void Main() {
	}


}
