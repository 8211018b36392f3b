/*
 * Refreshes the room panels (locked price, task list, live work countdown, walking camera follow,
 * rest countdown) and the top-worker and top-task boards, and handles buying rooms and floors and
 * hiring and firing workers. All of it works through shared state: nHuoneNro is the room being
 * viewed, huoneet is indexed by room number, and iOmat and omatTyonTekijat are owned-worker lists
 * that are added to and removed from together. The coroutines keep updating until the viewed room
 * changes or their panel object goes inactive. Hiring moves a worker from the for-sale lists into
 * the owned lists, and firing removes one and shifts every later worker's index down, rewriting
 * the PlayerPrefs keys that hold those indices.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public partial class TyontekijaController : MonoBehaviour {
	
	//Huonetilojen käyttöliittymien päivitykset
	//Omistettu
	public virtual void PaivitaLukittu() {
		// GameObject.Find only returns active objects, so this works only while the locked panel
		// is shown.
		TextMesh lukitutHintaTeksti = (TextMesh)GameObject.Find("Huone_Lukittu_Hinta").GetComponent(typeof(TextMesh));
		lukitutHintaTeksti.text = ""+LaskeHuoneenHinta();
	}
	/// <summary>
	/// Fills one row per entry in tyoTehtavaTekstit and reads the profession's tasks by the same
	/// index, so that task array needs at least as many entries as there are rows.
	/// </summary>
	public virtual void PaivitaTehtavat() {
		int huone = HaeHuoneenAmmatti(nHuoneNro);
		int tuLevel = HaeHuoneenTyontekijanLevel();
		
		for(int i=0;i<tyoTehtavaTekstit.Length;i++) {
			string tt = this.ammatit[huone].tyoTehtavat[i].tyotehtava;
			
			tyoTehtavaTekstit[i].text = tt;
			
			TextMesh aikaTeksti = (TextMesh)GameObject.Find("InfoAika"+(i+1)).GetComponent(typeof(TextMesh));
			TextMesh palkkaTeksti = (TextMesh)GameObject.Find("InfoPalkka"+(i+1)).GetComponent(typeof(TextMesh));
			
			string at = null;
			
			// Each of the three rows has its own time formatter; any further row would leave at
			// null, which turns into an empty label.
			if(i == 0)at = ""+LaskeMuotoiltuAika4(LaskeHuoneenTyoaika(nHuoneNro, i+1));
			else if(i == 1)at = ""+LaskeMuotoiltuAika(LaskeHuoneenTyoaika(nHuoneNro, i+1));
			else if(i == 2)at = ""+LaskeMuotoiltuAika5(LaskeHuoneenTyoaika(nHuoneNro, i+1));
			
			string payment = ""+LaskeHuoneenPalkka(nHuoneNro, i+1);
			
			aikaTeksti.text = ""+at;
			palkkaTeksti.text = ""+pc.MuotoileRahaL(LaskeHuoneenPalkka(nHuoneNro, i+1));
			
			SpriteRenderer tyoSprite = (SpriteRenderer)GameObject.Find("Tyosprite"+(i+1)).GetComponent(typeof(SpriteRenderer));
			tyoSprite.sprite = this.ammatit[huone].tyoTehtavat[i].sprite;
			
			SpriteRenderer valokuva = (SpriteRenderer)GameObject.Find("Odottaa_Valokuva").GetComponent(typeof(SpriteRenderer));
			valokuva.sprite = this.ammatit[huone].valokuva;
			
			// Row 2's unlock cover hides at worker level 3 or above and row 3's at level 8 or
			// above; at level 5, row 2 is open and row 3 is still covered.
			if(i == 1) {
				if(tuLevel >= 3) tehtavaUnlockit[0].SetActive(false);
				else tehtavaUnlockit[0].SetActive(true);
			}
			else if(i == 2) {
				if(tuLevel >= 8) tehtavaUnlockit[1].SetActive(false);
				else tehtavaUnlockit[1].SetActive(true);
			}
		}
		
		TextMesh nimiTeksti = (TextMesh)GameObject.Find("Odottaa_Nimi").GetComponent(typeof(TextMesh));
		nimiTeksti.text = HaeHuoneenTyontekijanNimi();
		
		int tyNro = HaeHuoneenTyontekijaNro(nHuoneNro);
		
		AsetaMallinVaatteet("Odottaa_Malli", tyNro);
		
		TextMesh lTeksti = (TextMesh)GameObject.Find("Odottaa_Levelteksti").GetComponent(typeof(TextMesh));
		StatsBar lBar = (StatsBar)GameObject.Find("Odottaa_Levelbar").GetComponent(typeof(StatsBar));
		// The level text, level bar and frame all take the room's prefix colour.
		lTeksti.color = HaeHuoneenEtuliiteVari(nHuoneNro);
		lBar.MuutaVari(HaeHuoneenEtuliiteVari(nHuoneNro));
		lTeksti.text = ""+HaeHuoneenTyontekijanLevel();
		lBar.AsetaPituus(HaeHuoneenTyontekijanExpProsentti());
		
		SpriteRenderer oReunat = (SpriteRenderer)GameObject.Find("Odottaa_Reunat").GetComponent(typeof(SpriteRenderer));
		oReunat.color = HaeHuoneenEtuliiteVari(nHuoneNro);
		
		kultareunaPaivitaTehtavat.SetActive(OnkoHuoneessaGoldenWorker());
	}
	/// <summary>
	/// Reads the remaining and total work time once, then counts down a local copy each second
	/// instead of rereading the worker. The countdown is written to the tyoAikaTeksti field, while
	/// aikaObj only decides when the loop stops.
	/// </summary>
	public virtual IEnumerator PaivitaAika() {
		string aikaTeksti = null;
		int tyotaJaljella = iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.tyoAikaJaljella;
		int tyoAika = iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.tyoAika;
		GameObject aikaObj = GameObject.Find("aikaTeksti");
		int alkuHuoneNro = nHuoneNro;
		
		StatsBar kaytossaBar = (StatsBar)GameObject.Find("Kaytossa_Bar").GetComponent(typeof(StatsBar));
		TextMesh skipTeksti = (TextMesh)GameObject.Find("Kaytossa_Skipteksti").GetComponent(typeof(TextMesh));
		
		TextMesh tyotehtavaTeksti = (TextMesh)GameObject.Find("Kaytossa_Tyotehtava").GetComponent(typeof(TextMesh));
		tyotehtavaTeksti.text = HaeHuoneenTehtavaNimi(nHuoneNro);
		
		TextMesh nimiTeksti = (TextMesh)GameObject.Find("Kaytossa_Nimi").GetComponent(typeof(TextMesh));
		nimiTeksti.text = HaeHuoneenTyontekijanNimi();
		SpriteRenderer nTyoSprite = (SpriteRenderer)GameObject.Find("Kaytossa_Sprite").GetComponent(typeof(SpriteRenderer));
		nTyoSprite.sprite = this.ammatit[HaeHuoneenAmmatti(nHuoneNro)].tyoTehtavat[HaeHuoneenTehtavaNro(nHuoneNro)].sprite;
		
		TextMesh levelTeksto = (TextMesh)GameObject.Find("Kaytossa_Levelteksti").GetComponent(typeof(TextMesh));
		StatsBar levelBar = (StatsBar)GameObject.Find("Kaytossa_Levelbar").GetComponent(typeof(StatsBar));
		levelTeksto.color = HaeHuoneenEtuliiteVari(nHuoneNro);
		levelBar.MuutaVari(HaeHuoneenEtuliiteVari(nHuoneNro));
		
		SpriteRenderer kaytossaReunat = (SpriteRenderer)GameObject.Find("Kaytossa_Reunat").GetComponent(typeof(SpriteRenderer));
		kaytossaReunat.color = HaeHuoneenEtuliiteVari(nHuoneNro);
		
		SpriteRenderer kkValokuva = (SpriteRenderer)GameObject.Find("Kaytossa_Valokuva").GetComponent(typeof(SpriteRenderer));
		kkValokuva.sprite = HaeHuoneenAmmattiValokuva(nHuoneNro);
		
		AsetaMallinVaatteet("Kaytossa_Malli", HaeHuoneenTyontekijaNro(nHuoneNro));
		
		kultareunaKaytossa.SetActive(iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.OnkoGoldenWorker());
		
		while ((nHuoneNro == alkuHuoneNro) && (aikaObj.activeInHierarchy)) {
			aikaTeksti = LaskeAika(tyotaJaljella);
			tyoAikaTeksti.text = aikaTeksti;
			
			skipTeksti.text = ""+pc.AikaSeteleiksi2(tyotaJaljella, true);
			
			levelTeksto.text = ""+HaeHuoneenTyontekijanLevel();
			
			// Bar length is remaining over total as a float; 30 of 120 seconds left gives 0.25. A
			// total of zero gives a non-finite length.
			kaytossaBar.AsetaPituus((tyotaJaljella*1f)/(tyoAika*1f));
			levelBar.AsetaPituus(HaeHuoneenTyontekijanExpProsentti());
			
			yield return new WaitForSeconds(1f);
			// The counter drops after the wait, so the starting value is shown first. The loop has
			// no lower bound, so if the panel stays open the count passes below zero.
			tyotaJaljella--;
		}
	}
	/// <summary>
	/// The text depends on tyo.toissa: when it is true the worker is awaited, otherwise the upper
	/// line shows the name and the text says the worker is going home. The camera then follows the
	/// worker every frame while ToArriveTeksti is active.
	/// </summary>
	public virtual IEnumerator PaivitaKavellaan() {
		AsetaMallinVaatteet("Kavellaan_Malli", HaeHuoneenTyontekijaNro(nHuoneNro));
		
		TextMesh ylempiTeksti = (TextMesh)GameObject.Find("Kavellaan_Ylateksti").GetComponent(typeof(TextMesh));
		GameObject tekstiObj = GameObject.Find("ToArriveTeksti");
		TextMesh alaTeksti = (TextMesh)tekstiObj.GetComponent(typeof(TextMesh));
		int tNro;
		string kohdeTeksti = null;
		string tyonimi = iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.nimi;
		
		TextMesh kavellaanTeksti = (TextMesh)GameObject.Find("Kavellaan_Tekstia").GetComponent(typeof(TextMesh));
		
		if(iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.toissa) {
			kohdeTeksti = "Waiting "+tyonimi+"\nto arrive";
		}
		else {
			ylempiTeksti.text = tyonimi;
			kohdeTeksti = tyonimi+"\nGoing home";
		}
		
		alaTeksti.text = kohdeTeksti;
		
		int tyoNro = HaeHuoneenTyontekijaNro(nHuoneNro);
		
		Transform kamTr = (Transform)GameObject.Find("Camera2").GetComponent(typeof(Transform));
		
		kavellaanTeksti.text = kohdeTeksti;
		
		while(tekstiObj.activeInHierarchy) {
			kamTr.position = iOmat[tyoNro].myTransform.position;
			// Depth is pinned and x is clamped between -42.73958 and -37.28349; a worker at x -50
			// puts the camera at -42.73958.
			kamTr.position = new Vector3(kamTr.position.x, kamTr.position.y, -3.519314f);
			kamTr.position = new Vector3(Mathf.Clamp(kamTr.position.x, -42.73958f, -37.28349f), kamTr.position.y, kamTr.position.z);
			
			// WaitForSeconds(0) resumes on a later frame, so the camera follow is per frame, not
			// per second.
			yield return new WaitForSeconds(0);
		}
	}

	/// <summary>
	/// Same pattern as PaivitaAika but for rest: the remaining rest is counted down locally, and
	/// the bar is remaining over the worker's full rest time.
	/// </summary>
	public virtual IEnumerator PaivitaLevataan() {
		AsetaMallinVaatteet("Levataan_Malli", HaeHuoneenTyontekijaNro(nHuoneNro));
		
		int alkuHuoneNro = nHuoneNro;
		string aikaTeksti = null;
		int lepoaJaljella = HaeHuoneenTyontekijanJaljellaOlevaLepoaika();
		int lepoaAlussa = HaeTyontekijanLepoaika(HaeHuoneenTyontekijaNro(nHuoneNro));
		
		GameObject aikaObj = GameObject.Find("Levataan_Aika");
		TextMesh lepoAikaTeksti = (TextMesh)aikaObj.GetComponent(typeof(TextMesh));
		
		TextMesh skipTeksti = (TextMesh)GameObject.Find("Levataan_Skipteksti").GetComponent(typeof(TextMesh));
		TextMesh nimiTeksti = (TextMesh)GameObject.Find("Levataan_Nimi").GetComponent(typeof(TextMesh));
		
		//Lepää
		SpriteRenderer leValokuva = (SpriteRenderer)GameObject.Find("Lepaa_Valokuva").GetComponent(typeof(SpriteRenderer));
		leValokuva.sprite = HaeHuoneenAmmattiValokuva(nHuoneNro);
		
		StatsBar lBar = (StatsBar)GameObject.Find("Levataan_Bar").GetComponent(typeof(StatsBar));
		
		nimiTeksti.text = HaeHuoneenTyontekijanNimi();
		
		kultareunaLevataan.SetActive(iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.OnkoGoldenWorker());
		
		while((nHuoneNro == alkuHuoneNro) && (aikaObj.activeInHierarchy)) {
			aikaTeksti = LaskeAika(lepoaJaljella);
			lepoAikaTeksti.text = ""+aikaTeksti;
			
			// The rest skip price uses AikaSeteleiksi, while the work panel uses AikaSeteleiksi2
			// with true.
			skipTeksti.text = ""+pc.AikaSeteleiksi(lepoaJaljella);
			
			lBar.AsetaPituus((lepoaJaljella*1f)/(lepoaAlussa*1f));
			
			yield return new WaitForSeconds(1f);
			lepoaJaljella--;
		}
	}
	
	public virtual void PaivitaTopWorkers() {
		//sijainti
		Tyontekija[] topit = HaeParhaitenTienaavat();
		
		// Fills at most three slots and stops early when fewer workers are owned, so topit needs
		// at least that many entries.
		for(int i = 0; i < 3; i++) {
			if(i >= iOmat.Count) break;
			
			topWorkerKohdat[i].nimi.text = topit[i].nimi;
			topWorkerKohdat[i].rahateksti.text = ""+pc.MuotoileRaha3Long(topit[i].rahaaTehty);
			
			// Clothes come from iOmat at topit[i].nro, which relies on each worker's nro matching
			// its list position, the invariant ErotaTyontekija keeps.
			topWorkerKohdat[i].malli.VaihdaVaatteetKoodilla(iOmat[topit[i].nro].HaeVaateKoodi());
			
			topWorkerKohdat[i].AsetaEsille();
		}
	}
	public virtual void PaivitaTopTyotehtavat() {
		//sijainti
		TyotehtavaLaaja[] tehtavat = HaeParhaatTyotehtavat();
		
		for(int i = 0; i < 3; i++) {
			// Also stops at the first null task, so slots beyond it are left untouched and
			// AsetaEsille is not called for them.
			if (i >= iOmat.Count || tehtavat[i] == null) break;
			
			topTyoTehtavaKohdat[i].nimi.text = ""+tehtavat[i].nimi;
			topTyoTehtavaKohdat[i].tyoteksti.text = "("+tehtavat[i].tehtava.tyotehtava+")";
			topTyoTehtavaKohdat[i].tyoKuva.sprite = tehtavat[i].tehtava.sprite;
			topTyoTehtavaKohdat[i].rahateksti.text = ""+pc.MuotoileRaha3Long(tehtavat[i].palkkaYht);
			
			topTyoTehtavaKohdat[i].malli.VaihdaVaatteetKoodilla(iOmat[tehtavat[i].tyoNro].HaeVaateKoodi());
			
			topTyoTehtavaKohdat[i].AsetaEsille();
		}
	}
	
	public virtual void PaivitaUnlockWorkers() {
		topworkerlista.AsetaUnlockedWorkers(HaeNykyisetAvatutWorkerit());
	}
	
	/// <summary>
	/// Starts from the stored unlock array, or a zeroed one sized to the profession count if none
	/// is stored, then marks each owned worker's profession with 1. With five professions, nothing
	/// stored and owned workers of professions 0 and 3, the result is [1,0,0,1,0].
	/// </summary>
	public virtual int[] HaeNykyisetAvatutWorkerit() {
		int[] t = topworkerlista.HaeUnlockedWorkers();
		
		if(t == null || t.Length == 0) {
			t = new int[ammatit.Length];
		}
		
		for(int i = 0; i < iOmat.Count; i++) {
			t[iOmat[i].tyo.ammattiNro] = 1;
		}
		
		return t;
	}
	/// <summary>
	/// Returns true only when no entry is zero; an empty array also returns true.
	/// </summary>
	public virtual bool OnkoKaikkiWorkeritAvattu() {
		int[] t = HaeNykyisetAvatutWorkerit();
		
		for(int i = 0; i < t.Length; i++) {
			if(t[i] == 0) return false;
		}
		
		return true;
	}
	
	
	public virtual void OstaHuone(int huoneNro) {
		huoneet[huoneNro].OstaHuone();
		// The room count is read back after the purchase, so achievement 13 fires on the purchase
		// that reaches exactly 3 rooms and achievement 14 on the one that reaches 8.
		huoneMaara = pc.HaeHuonemaara();
		
		pc.SoitaAani(1);
		
		if(huoneMaara == 3) {
			pc.AsetaAchievement(13);
		}
		if(huoneMaara == 8) {
			pc.AsetaAchievement(14);
		}
	}
	
	public virtual void OstaKerros() {
		// Incremented before spawning because SpawnaaKerros places and numbers the floor by the
		// new count.
		kerrokset++;
		
		SpawnaaKerros();
		
		pc.SoitaAani(17);
		
		if(kerrokset == 1) {
			pc.AsetaAchievement(15);
		}
		else if(kerrokset == 3) {
			pc.AsetaAchievement(16);
		}
		
		PlayerPrefs.SetInt("Kerrokset", kerrokset);
		// Resets the saved states of the new floor's three rooms; a count of 2 writes Huonetila7,
		// Huonetila8 and Huonetila9.
		PlayerPrefs.SetInt("Huonetila"+(kerrokset*3+1), 0);
		PlayerPrefs.SetInt("Huonetila"+(kerrokset*3+2), 0);
		PlayerPrefs.SetInt("Huonetila"+(kerrokset*3+3), 0);
	}
	
	public virtual int HaeKerrosHinta() {
		// The table price is used while the count is within it. Past the table the price is 24
		// times the step between n^1.32 and (n+1)^1.32, minus 17, clamped to 0..1000: at count 10
		// that is 24*(23.69-20.89)-17 ≈ 50.2, truncated to 50.
		if(kerrokset < kerroshinnatVC.Length) {
			return kerroshinnatVC[kerrokset];
		}
		
		int hinta = (int)(24f*Mathf.Pow(kerrokset+1, 1.32f) - 24f*Mathf.Pow(kerrokset, 1.32f) - 17f);
		hinta = Mathf.Clamp(hinta, 0, 1000);
		
		return hinta;
	}
	
	public virtual long HaeKerrosHintaCoins() {
		if(kerrokset < kerroshinnatCoins.Length) {
			return kerroshinnatCoins[kerrokset];
		}
		
		// Past the table the price is 600000 times the step between n^3.8 and (n+1)^3.8: at count
		// 1 that is 600000*(13.93-1) ≈ 7,757,400, and at count 2 it is about 30,654,000.
		long hinta = (long)(600000f*Mathf.Pow(kerrokset+1, 3.8f) - 600000f*Mathf.Pow(kerrokset, 3.8f));
		hinta = (long)Mathf.Clamp(hinta, 0, 100000000000L);
		
		// Below ten million the price is rounded down to thousands (7,757,400 becomes 7,757,000),
		// above it to millions (30,654,000 becomes 30,000,000), and exactly ten million is kept.
		if(hinta < 10000000) {
			if(hinta%1000 != 0) hinta -= (hinta%1000);
		}
		else if(hinta > 10000000) {
			hinta -= (hinta%1000000);
		}
		
		return hinta;
	}
	
	/// <summary>
	/// Instantiates the floor under tyopaikka at a fixed local x with z 0, stacking it 0.70552
	/// higher for each floor and lifting the roof by the same step.
	/// </summary>
	public virtual void SpawnaaKerros() {
		GameObject kerros = (GameObject)Instantiate(kerrosObj, this.transform.position, this.transform.rotation);
		kerros.transform.localScale = new Vector3(3.128642f, 3.128642f, 1f);
		kerros.transform.parent = (Transform)GameObject.Find("tyopaikka").GetComponent(typeof(Transform));
		float x = 0.01721992f;
		Vector3 newPos = kerros.transform.localPosition;
		newPos.x = x;
		kerros.transform.localPosition = newPos;
		
		float y = 0.3837978f + kerrokset*(0.70552f);
		newPos = kerros.transform.localPosition;
		newPos.y = y;
		kerros.transform.localPosition = newPos;
		
		int z = 0;
		newPos = kerros.transform.localPosition;
		newPos.z = z;
		kerros.transform.localPosition = newPos;
		
		kerros.name = "Kerros" + (kerrokset+1);
		
		//katon
		y = 0.8853058f + kerrokset*(0.70552f);
		newPos = katto.localPosition;
		newPos.y = y;
		katto.localPosition = newPos;
		
		Tyohuone[] hs = null;
		
		hs = kerros.GetComponentsInChildren<Tyohuone>();
		
		// The child rooms are found by name so that they are added in room 1, 2, 3 order whatever
		// order GetComponentsInChildren returns; a missing name leaves its slot at 0, which adds
		// the first room found again.
		int[] huoneenTunnus = new int[3];
		
		for(int i = 0; i < hs.Length; i++) {
			if(hs[i].gameObject.name == "huone1") { 
				huoneenTunnus[0] = i;
			}
			else if(hs[i].gameObject.name == "huone2") {
				huoneenTunnus[1] = i;
			}
			else if(hs[i].gameObject.name == "huone3") {
				huoneenTunnus[2] = i;
			}
		}
		
		// The new rooms must land at indices kerrokset*3+1 to +3, so huoneet must already hold
		// that first index's count of entries: at count 1 it holds 4 (index 0 plus rooms 1 to 3),
		// and the new rooms become 4, 5 and 6.
		huoneet.Add(hs[huoneenTunnus[0]]);
		huoneet.Add(hs[huoneenTunnus[1]]);
		huoneet.Add(hs[huoneenTunnus[2]]);
		
		huoneet[kerrokset*3 + 1].huoneNro = kerrokset*3 + 1;
		huoneet[kerrokset*3 + 2].huoneNro = kerrokset*3 + 2;
		huoneet[kerrokset*3 + 3].huoneNro = kerrokset*3 + 3;
		
		huoneet[kerrokset*3 + 1].gameObject.name = "huone" + (kerrokset*3 + 1);
		huoneet[kerrokset*3 + 2].gameObject.name = "huone" + (kerrokset*3 + 2);
		huoneet[kerrokset*3 + 3].gameObject.name = "huone" + (kerrokset*3 + 3);
		
		huoneet[kerrokset*3 + 1].huonetila = 0;
		huoneet[kerrokset*3 + 2].huonetila = 0;
		huoneet[kerrokset*3 + 3].huonetila = 0;
		
		StartCoroutine(pc.AsetaKameranRajat(1, 2.2433f));
		
		//öinen
		if(kerrokset >= 1) {
			// Each floor from the first bought one adds a night slice for that floor.
			pc.LisaaYoSiivu(kerrokset);
		}
	}
	
	/// <summary>
	/// The flag is held only during the hire so that auto-placement skips the "Hired into room"
	/// popup, and the refresh runs both with and without the flag.
	/// </summary>
	public virtual void PalkkaaSuoraanBusinessman() {
		specialOfferBusinessman = true;
		
		TyontekijaRefresh();
		PalkkaaTyontekija(6, false);
		
		specialOfferBusinessman = false;
		
		TyontekijaRefresh();
	}
	
	/// <summary>
	/// With palkkausHuoneeseen false, the method searches rooms from 1 for the first in state 1,
	/// sets it as nHuoneNro and calls itself with true; if no room is in state 1, nothing happens.
	/// </summary>
	public virtual void PalkkaaTyontekija(int nro, bool palkkausHuoneeseen) {
		if(palkkausHuoneeseen) {
			//POSTMAN PAT !
			if(iMyytavat[nro].tyo.nimi == "Pat" && iMyytavat[nro].tyo.ammattiNro == 1 && !PlayerPrefs.HasKey("PostmanPat")) {
				pc.AvaaIkkuna("# Postman Pat, Postman Pat,\nPostman Pat and his\nblack and white cat,\nEarly in the morning,\nJust as day is dawning,\nHe picks up all the post\nbags in his van. #");
				pc.AvaaIkkuna("# Postman Pat, Postman Pat,\nPostman Pat and his\nblack and white cat,\nAll the birds are singing,\nAnd the day is just beginning,\nPat feels he's a really\nhappy man. #");
				pc.AvaaIkkuna("Postman Pat\nhas just sent you\n10 virtual cards!");
				pc.LisaaSeteli(10, Vector3.zero, 4);
				PlayerPrefs.SetInt("PostmanPat", 1);
				pc.AsetaAchievement(33);
			}
			
			int huoneNro = this.nHuoneNro;
			
			// The worker is appended to both owned lists and the room gets the new last index, so
			// room, list position and the worker's own number all agree.
			omatTyonTekijat.Add(myytavatTyonTekijat[nro]);
			iOmat.Add(iMyytavat[nro]);
			huoneet[huoneNro].AsetaTyontekija(omatTyonTekijat.Count - 1);
			huoneet[huoneNro].VaihdaHuonetila(2);
			
			iOmat[omatTyonTekijat.Count - 1].tyo.AsetaNro(omatTyonTekijat.Count - 1);
			
			// Palkkaa runs before the removals below, while nro still points at this worker in the
			// for-sale lists.
			iMyytavat[nro].tyo.Palkkaa(huoneNro);
			
			// The hired object is moved to a fixed position, scaled, put under PalkatutTyontekijat
			// and named by its owned index.
			myytavatTyonTekijat[nro].transform.position = new Vector3(-80f, 20f, myytavatTyonTekijat[nro].transform.position.z);
			myytavatTyonTekijat[nro].transform.localScale = new Vector3(0.4f, 0.4f, 1.5f);
			myytavatTyonTekijat[nro].transform.parent = (Transform)GameObject.Find("PalkatutTyontekijat").GetComponent(typeof(Transform));
			
			myytavatTyonTekijat[nro].name = "Tyontekija"+(iOmat.Count-1);
			
			iMyytavat[nro].AsetaLayer(0);
			
			// The saved for-sale and owned counters are each moved by one to match the lists.
			int myytavienLkm = PlayerPrefs.GetInt("MyynnissaOlevat");
			int omienLkm = PlayerPrefs.GetInt("OmatTyontekijat");
			myytavienLkm--;
			omienLkm++;
			PlayerPrefs.SetInt("MyynnissaOlevat", myytavienLkm);
			PlayerPrefs.SetInt("OmatTyontekijat", omienLkm);
			
			// Removing the same index from all three for-sale lists keeps them aligned; the
			// display object is deactivated before it leaves its list.
			myytavatTyonTekijat.RemoveAt(nro);
			iMyytavat.RemoveAt(nro);
			
			myytavatObjektit[nro].SetActive(false);
			myytavatObjektit.RemoveAt(nro);
			
			PaivitaTyoObjektit();
			
			nTyoNro = HaeHuoneenTyontekijaNro(huoneNro);
			pc.AvaaTyo(false);
			pc.AvaaHuoneNakyma(2);
			
			pc.SoitaAani(1);
			
			if(pc.tutorial == 10) {
				pc.AvaaHuoneObjektit(false);
			}
			
			if(iOmat[omatTyonTekijat.Count - 1].tyo.etuliite == 5) {
				pc.AsetaAchievement(25);
			}
			
			if(OnkoKaikkiWorkeritAvattu()) {
				pc.AsetaAchievement(24);
			}
			
			// Shown once, when the third worker is owned.
			if(omatTyonTekijat.Count == 3 && !PlayerPrefs.HasKey("TyoLaajennusNotification")) {
				StartCoroutine(pc.GeneerinenIkkuna.Viesti("Change Inc.", "You can now build more floors by\ntapping the top sign of Change Inc!", 6f));
				PlayerPrefs.SetInt("TyoLaajennusNotification", 1);
			}
			
			// Records the hired worker's profession as unlocked.
			PlayerPrefs.SetInt("AmmattiUnlocked"+iOmat[omatTyonTekijat.Count - 1].tyo.ammattiNro, 1);
		}
		else {
			for(int i = 1; i < huoneet.Count; i++) {
				if(huoneet[i].huonetila == 1) {
					nHuoneNro = i;
					
					PalkkaaTyontekija(nro, true);
					
					if(!specialOfferBusinessman) {
						pc.AvaaIkkuna("Hired into\nroom "+i+"!");
					}
					
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Frees the room (state 1), clears its trained flag and the worker's top-earnings and golden
	/// keys, and removes the worker from both lists. Every later worker's nro then drops by one and
	/// is saved again: firing 2 of 5 makes workers 3 and 4 into 2 and 3.
	/// </summary>
	public virtual void ErotaTyontekija(int nro) {
		int huoneNro = iOmat[nro].tyo.HaeOmaHuoneNro();
		
		huoneet[huoneNro].VaihdaHuonetila(1);
		PlayerPrefs.SetInt("Koulutettu" + huoneNro, 0);
		
		//topworkerit
		Tietoja.TallennaLong("TopWorker"+nro, 0);
		PlayerPrefs.SetInt("GoldenWorker"+nro, 0);
		
		iOmat[nro].tyo.Erota();
		
		omatTyonTekijat.RemoveAt(nro);
		iOmat.RemoveAt(nro);
		
		for(int i = nro; i < iOmat.Count; i++) {
			iOmat[i].tyo.nro -= 1;
			iOmat[i].tyo.TallennaOmanTiedot();
			
			PlayerPrefs.SetInt("TehtavaNro" + iOmat[i].tyo.nro, iOmat[i].tyo.nTyoTehtava);
		}
		
		for(int i = 1; i < huoneet.Count; i++) {
			// Only rooms in state 2 or above hold a worker; those pointing past the fired index
			// are moved down one, and their Palkattu key is rewritten under the new index.
			if(huoneet[i].tyontekijaNro > nro && huoneet[i].huonetila >= 2) {
				huoneet[i].AsetaTyontekija(huoneet[i].tyontekijaNro - 1);
				
				PlayerPrefs.SetInt("Palkattu" + huoneet[i].tyontekijaNro, i);
			}
		}
		
		PlayerPrefs.SetInt("OmatTyontekijat", PlayerPrefs.GetInt("OmatTyontekijat")-1);
		
		// Turns the three work buttons back on and returns to work view 0 with the work panel
		// closed.
		pc.tyonapit[0].SetActive(true);
		pc.tyonapit[1].SetActive(true);
		pc.tyonapit[2].SetActive(true);
		
		pc.AvaaTyoNakyma(0);
		pc.AvaaTyo(false);
	}
	
	public virtual void NostaEndurance() {
		iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.NostaEndurance();
		
		// The name and prefix are read after the raise, so the popup shows the new endurance
		// level.
		string tyoNimi = HaeHuoneenTyontekijanNimi(nHuoneNro);
		string liite = etuliitteet[HaeHuoneenEtuliite(nHuoneNro)].etuLiite;
		
		pc.AvaaIkkuna("Congratulations,\n\n"+tyoNimi+"'s endurance is now\n"+liite+"!");
	}
	
	public virtual void NostaKultaiseksi(int tyoNro) {
		iOmat[tyoNro].tyo.NostaKultaiseksi();
		
		string tyoNimi = HaeTyontekijanNimi(tyoNro);
		
		pc.AvaaIkkuna("Congratulations,\n\n"+tyoNimi+"'s is now\na golden worker!");
		
		// The inspection panel is refreshed only when it is open.
		if(tarkasteluObject.activeInHierarchy) {
			StartCoroutine(PaivitaTarkastelu());
		}
	}
}
