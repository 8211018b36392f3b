/*
 * Drives the bus sprite through its two trips using chained coroutines. SiirraBussi starts from
 * the start place, drives left to x -7, then drives right to the stop at 0.15, waits for imperium
 * to load the beggars, and leaves to x 7. SiirraAlkupaikkaan does the return trip: stop, unload
 * via imperium, then back to the start place, and it ends by calling imperium.BussiTaysinPerilla.
 * Speed comes from imperium upgrade 0. A VarinaLiike coroutine shakes the body while the bus
 * moves. The shared flag pysaytaBussinCoroutinet lets a new trip break any movement loop still
 * running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Bussi : MonoBehaviour{


	public Imperium imperium;
	public Transform tr;
	public Transform runkoTr;

	public Vector3 alkuPaikka;

	public Sprite[] kasaSpritet;
	public SpriteRenderer[] bussikasat;

	private float nopeus = 2.3f;

	private bool testiversio = false;

	public bool pysaytaBussinCoroutinet = false;

	public void Awake(){
		alkuPaikka = tr.localPosition;
	}
	public void AsetaTestiversio(){
		testiversio = true;
	}
	/// <summary>
	/// Fills exactly five pile slots, so both bussikasat and palkintojentaso need at least five
	/// entries. Each value in palkintojentaso is an index into kasaSpritet. Slots from
	/// kerjalaistenMaara upward are cleared.
	/// </summary>
	public void RakennaBussinSisalto(int kerjalaistenMaara, int[] palkintojentaso){
		for(int i = 0; i < 5; i++){
			if(i < kerjalaistenMaara){
				bussikasat[i].sprite = kasaSpritet[palkintojentaso[i]];
			} else {
				bussikasat[i].sprite = null;
			}
		}
	}
	public void TyhjennaBussinSisalto(){
		for(int i = 0; i < 5; i++){
			bussikasat[i].sprite = null;
		}
	}
	public void AsetaNopeusLevelinMukaan(){
		int bLvl = imperium.HaeUpgrade(0).level;
		// Each upgrade level adds 0.7, so level 2 gives 2.3 + 1.4 = 3.7.
		nopeus = 2.3f + (bLvl * 0.7f);
		if(testiversio){
			nopeus = 20f;
		}
	}


	public IEnumerator SiirraBussi(){
		AsetaNopeusLevelinMukaan ();
		StopCoroutine("VarinaLiike");
		StartCoroutine("VarinaLiike", 14f);
		tr.localPosition = alkuPaikka;
		yield return StartCoroutine(SiirraPaikkaanVakionopeudella(new Vector2(-7f, alkuPaikka.y), true,false));
		// Snaps the bus to road height -2.13 after the first leg, which ran at the start place's
		// height.
		tr.localPosition = new Vector3(-7f, -2.13f,0);
		yield return StartCoroutine(SiirraPaikkaanVakionopeudella(new Vector2(0.15f, -2.13f), false,false));
		yield return new WaitForSeconds(0.7f);
		yield return StartCoroutine(imperium.SiirraKerjalaisetBussiin (true));
		yield return new WaitForSeconds(0.7f);
		yield return StartCoroutine(SiirraPaikkaanVakionopeudella(new Vector2(7f, -2.13f), false,false));
		if(imperium.pc.HaeImperiumTutorial() == 5){
			imperium.pc.ImperiumTutorialSeuraavaVaihde();
		}
	}
	public IEnumerator SiirraAlkupaikkaan(){
		AsetaNopeusLevelinMukaan ();
		print ("SiirraAlkupaikkaan");
		StopCoroutine("SiirraBussi");
		// The flag is raised for one frame so a movement loop resuming from its yield sees it and
		// breaks. It is then lowered so the new movement can run.
		pysaytaBussinCoroutinet = true;
		StopCoroutine("VarinaLiike");
		StartCoroutine("VarinaLiike", 10f);
		tr.localPosition = new Vector3(6.68f, -2.13f, 0);
		yield return null;
		pysaytaBussinCoroutinet = false;
		yield return StartCoroutine(SiirraPaikkaanVakionopeudella(new Vector2(0.15f, -2.13f), true,false));
		yield return new WaitForSeconds(0.7f);
		yield return StartCoroutine(imperium.SiirraKerjalaisetPysakille (true));
		yield return new WaitForSeconds(0.7f);
		yield return StartCoroutine(SiirraPaikkaanVakionopeudella(new Vector2(-7f, -2.13f), true,false));
		// Restores the start height and sets z to 3 before the final leg back to alkuPaikka.
		tr.localPosition = new Vector3(tr.localPosition.x, alkuPaikka.y, 3f);
		// varinaKestonMukaan is true here, so the shaking lasts exactly as long as this leg.
		yield return StartCoroutine(SiirraPaikkaanVakionopeudella(alkuPaikka, false, true));
		imperium.BussiTaysinPerilla ();
	}
	public void SiirraBussiPoisTielta(){
		tr.localPosition = new Vector3(6.68f, -2.13f, 0);
	}

	private IEnumerator SiirraPaikkaanVakionopeudella(Vector2 pos, bool vasen, bool varinaKestonMukaan){
		// Duration is distance divided by speed, with the speed cut to an int. From 0.15 to 7 at
		// speed 3.7, this gives 6.85 / 3 ≈ 2.28 s.
		float kesto = LaskeVarinanKesto(tr.localPosition.x, pos.x, (int)nopeus);
		if(varinaKestonMukaan){
			StopCoroutine("VarinaLiike");
			StartCoroutine("VarinaLiike", kesto);
		}

		// Only the loop matching vasen can run. Each loop stops once x reaches or passes the
		// target, so it may overshoot by one frame's step.
		while(vasen && tr.localPosition.x > pos.x){
			tr.Translate(Vector3.left * nopeus * Time.smoothDeltaTime, Space.Self);
			yield return null;
			if(pysaytaBussinCoroutinet){
				break;
			}
		}
		while(!vasen && tr.localPosition.x < pos.x){
			tr.Translate(Vector3.right * nopeus * Time.smoothDeltaTime, Space.Self);
			yield return null;
			if(pysaytaBussinCoroutinet){
				break;
			}
		}
		pysaytaBussinCoroutinet = false;
	}

	/// <summary>
	/// Moves the body down and up by 0.004 in turn every 0.15 s, until the count of delays reaches
	/// kesto.
	/// </summary>
	private IEnumerator VarinaLiike(float kesto){
		float amplitudi = 0.004f;
		float delay = 0.15f;
		float t = 0;
		bool ylhaalla = true;
		while(t < kesto){
			if(ylhaalla){
				runkoTr.localPosition = new Vector2(runkoTr.localPosition.x, runkoTr.localPosition.y - amplitudi);
			} else {
				runkoTr.localPosition = new Vector2(runkoTr.localPosition.x, runkoTr.localPosition.y + amplitudi);
			}
			ylhaalla = ! ylhaalla;
			t += delay;
			yield return new WaitForSeconds(delay);
		}
		// If the last step went down, this moves the body back up so it ends at its starting
		// height.
		if(!ylhaalla){
			runkoTr.localPosition = new Vector2(runkoTr.localPosition.x, runkoTr.localPosition.y + amplitudi);
		}
	}
	private float LaskeVarinanKesto(float lahtopaikka, float targetpaikka, int _nopeus){
		return Mathf.Abs(targetpaikka - lahtopaikka) / _nopeus;
	}
}
