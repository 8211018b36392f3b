using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class PeliController : MonoBehaviour {
	
	/// <summary>
	/// In tutorial 9 only the first listed worker can be hired, and for free. Otherwise the price
	/// is asked in coins, or in Virtual Cards for worker type 8.
	/// </summary>
	IEnumerator AsetaTyontekija(int nTyontekija) {
		if( kameraLiikkunut) yield break;
		
		// The free-room check runs before pricing, so a full building never shows a price.
		if( !tc.OnkoVapaataHuonetta() ) {
			AvaaIkkuna("There are no empty\nrooms available...");
			yield break;
		}
		
		long lHinta = tc.LaskeTyontekijanHinta(nTyontekija);
		
		string strWorkerName = tc.HaeMyytavanNimi(nTyontekija);
		int workerType = tc.HaeMyytavanAmmatti(nTyontekija);
		bool isWorkerFemale = tc.OnkoMyytavaNainen(nTyontekija);
		
		if( tutorial == 9 ) {
			if( nTyontekija == 0 ) {
				AvaaIkkunaYN("Hire " + strWorkerName + " for\nfree?");
				tutorialNimi = strWorkerName;
				while( YNVastaus == 0 ) yield return new WaitForSeconds(0);
				// YNVastaus 1 is the "no" answer, so the tutorial advances only once the player
				// confirms.
				if( YNVastaus == 1 ) yield break;
				// With the price at zero, the payment below takes nothing.
				lHinta = 0;
				SeuraavaVaihde();
				PlayerPrefs.SetInt("TutorialPalkattu",1);
				tc.AsetaTutorialPalkattu();
			}
			else {
				AvaaIkkuna("Complete the tutorial first!");
				yield break;
			}
		}
		else {
			if( workerType != 8 ) AvaaIkkunaYN("Hire " + strWorkerName + " for\n" + MuotoileRahaL(lHinta) + " coins?");
			else AvaaIkkunaYN("Hire " + strWorkerName + " for\n" + MuotoileRaha((int)lHinta) + " Virtual Cards?");
			while( YNVastaus == 0 ) yield return new WaitForSeconds(0);
			if( YNVastaus == 1 ) yield break;
		}
		
		// Type 8 is paid from setelit as an int; every other type is paid from slices as a long.
		if( workerType != 8 ) {
			if( slices >= lHinta ) {
				slices -= lHinta;
				LisaaRahaaKaytetty(lHinta);
				PaivitaTekstit();
				tc.PalkkaaTyontekija(nTyontekija,palkkausHuoneeseen);
				// Each type unlocks one outfit piece that depends on isWorkerFemale. Types 5 and 8
				// unlock nothing here, and type 11 unlocks only when isWorkerFemale is false.
				// Types 7 and 10 get the same shirt either way.
				if( !isWorkerFemale ) {
					if(workerType == 0) {
						AvaaVaate("hattu",0);
					}
					else if(workerType == 1) {
						AvaaVaate("hattu",10);
					}
					else if(workerType == 2) {
						AvaaVaate("hattu",9);
					}
					else if(workerType == 3) {
						AvaaVaate("hattu",40);
					}
					else if(workerType == 4) {
						AvaaVaate("hattu",36);
					} 
					else if(workerType == 6) {
						AvaaVaate("hattu",19);
					} 
					else if(workerType == 7) {
						AvaaVaate("paita",36);
					} 
					else if(workerType == 9) {
						AvaaVaate("hattu",43);
					} 
					else if(workerType == 10) {
						AvaaVaate("paita",66);
					} 
					else if(workerType == 11) {
						AvaaVaate("paita",30);
					} 
					else if(workerType == 12) {
						AvaaVaate("hattu",44);
					} 
					else if(workerType == 13) {
						AvaaVaate("hattu",46);
					} 
					else if(workerType == 14) {
						AvaaVaate("hattu",56);
					}
					else if(workerType == 15) {
						AvaaVaate("hattu",66);
					} 
					else if(workerType == 16) {
						AvaaVaate("hattu",70);
					}
				}
				else {
					if(workerType == 0) {
						AvaaVaate("hattu",26);
					}
					else if(workerType == 1) {
						AvaaVaate("hattu",18);
					}
					else if(workerType == 2) {
						AvaaVaate("hattu",30);
					}
					else if(workerType == 3) {
						AvaaVaate("hattu",41);
					}
					else if(workerType == 4) {
						AvaaVaate("hattu",37);
					} 
					else if(workerType == 6) {
						AvaaVaate("hattu",20);
					} 
					else if(workerType == 7) {
						AvaaVaate("paita",36);
					} 
					else if(workerType == 9) {
						AvaaVaate("hattu",42);
					} 
					else if(workerType == 10) {
						AvaaVaate("paita",66);
					} 
					else if(workerType == 12) {
						AvaaVaate("hattu",45);
					} 
					else if(workerType == 13) {
						AvaaVaate("hattu",47);
					} 
					else if(workerType == 14) {
						AvaaVaate("hattu",57);
					}
					else if(workerType == 15) {
						AvaaVaate("hattu",67);
					} 
					else if(workerType == 16) {
						AvaaVaate("hattu",69);
					}
				}
				
				// Task points are given only in the coin branch.
				TaskPiste(TaskTyyppi.PalkkaaTyontekija,1);
				TaskPiste(TaskTyyppi.TyontekijatYhteensa,tc.HaeTyontekijoidenMaara(),true);
			}
			else AvaaIkkuna("You don't have\nenough coins\nto do that.");
		}
		else {
			// The Virtual Card branch saves at once with TallennaOleelliset and, when short, opens
			// HankiLisaaVC for the price. The coin branch only shows a message.
			if( setelit >= lHinta ) {
				setelit -= (int)lHinta;
				LisaaVCKaytetty((int)lHinta);
				PaivitaTekstit();
				TallennaOleelliset();
				tc.PalkkaaTyontekija(nTyontekija,palkkausHuoneeseen);
				BusinessmanPalkattuJutut();
			}  
			else StartCoroutine( HankiLisaaVC((int)lHinta) );
		}
	}
	
	IEnumerator FireTyontekija() {
		int nTNro = tc.nTyoNro;
		int nHuone = tc.HaeTyontekijanHuone(nTNro);
		int nTStatus = tc.HaeHuoneenTila(nHuone);
		string tyontekijanNimi = tc.HaeHuoneenTyontekijanNimi(nHuone);

		// Only room statuses 2 and 5 allow firing.
		if( nTStatus == 2 || nTStatus == 5 ) {
			AvaaIkkunaYN("Fire " + tyontekijanNimi + "?");
			while( YNVastaus == 0 ) yield return new WaitForSeconds(0);
			if( YNVastaus == 1 ) yield break;
			// The work view is closed before the worker is removed.
			AvaaTyo(false);
			tc.ErotaTyontekija(nTNro);
		}
		else {
			AvaaIkkuna("Worker must be ready\nin order you\ncan fire him/her.",tc.tyotilaSpritet[2]);
		}
	}
	
	IEnumerator NimeaTyontekija(string uusiNimi) {
		// An empty name does nothing. The reserved names below run a test or cloud action instead
		// of renaming, and cost nothing.
		if( uusiNimi == string.Empty ) yield break;
		else if( uusiNimi == "Mainostest" ) {
			Invoke("NaytaIntersitialMainos", 5f);
			yield break;
		} else if( uusiNimi == "Mainosload" ) {
			LataaIntersitial();
			yield break;
		} else if( uusiNimi == "Offer-test" ) {
			PlayerPrefs.SetInt ("PaivatSeuraavaanOfferiin", 0);
			yield break;
		} else if( uusiNimi == "AdID-test" ) {
			SendMessage("LahetaUnityAdsLataus");
			yield break;
		} else if (uusiNimi == "Next_song") {
			musicManager.NextSong ();
			yield break;
		} else if (uusiNimi == "Cloud_UI") {
			GameObject.Find("CloudManager").SendMessage("ShowOldUI");
			yield break;
		} else if (uusiNimi == "iC_Meta") {
			SendMessage("LoadAvailableCloudSavesDM");
			yield break;
		} else if (uusiNimi == "iC_Last") {
			SendMessage("LoadFromCloudDM");
			yield break;
		} else if (uusiNimi == "iC_Save") {
			SendMessage("CloudSaveDM");
			yield break;
		}
	
		int nTNro = tc.nTyoNro;
		int nHuone = tc.HaeTyontekijanHuone(nTNro);
		string entinenNimi = tc.HaeHuoneenTyontekijanNimi(nHuone);
		
		AvaaIkkunaYN("Rename " + entinenNimi + " to\n" + uusiNimi + "\n for 1 virtual card?");
		while( YNVastaus == 0 ) yield return new WaitForSeconds(0);
		if( YNVastaus == 1 ) yield break;
		
		// Renaming costs a fixed 1 Virtual Card, and the name is stored as typed.
		if( setelit >= 1 ) {
			setelit -= 1;
			LisaaVCKaytetty(1);
			PaivitaTekstit();
			tc.iOmat[nTNro].tyo.NimeaTyontekija(uusiNimi);
			TallennaOleelliset();
			AvaaTyoNakyma(0);
			AvaaTyo(false);
			AvaaSubGUI1(true);
		} else StartCoroutine( HankiLisaaVC(1) );
	}
	
	IEnumerator tyoNopeutus() {
		int jTyoaikaMs = tc.HaeTyontekijanJaljellaOlevaTyoaika();
		// The price is worked out before the dialog, so the amount charged is the one shown even
		// if the remaining time drops while the dialog is open.
		int nopeutusHinta = AikaSeteleiksi2(jTyoaikaMs,true);
		
		string tyontekijanNimi = tc.HaeHuoneenTyontekijanNimi();
		
		AvaaIkkunaYN("Skip " + tyontekijanNimi + "'s work\n for " + nopeutusHinta + " Virtual Card" + HaeMonikkopaate(nopeutusHinta) + "?");
		while( YNVastaus == 0 ) yield return new WaitForSeconds(0);
		if( YNVastaus == 1 ) yield break;
		
		if( setelit >= nopeutusHinta ) {
			setelit -= nopeutusHinta;
			LisaaVCKaytetty(nopeutusHinta);
			PaivitaTekstit();
			TallennaOleelliset();
			tc.SkippaaTyot(nopeutusHinta);
			// Tutorial 9 moves the arrow to Layer1; after a skip in tutorial 11 it goes back to
			// Default at sorting order -500.
			if( tutorial == 11 ) {
				tutNuoli.AsetaSortingLayer("Default");
				tutNuoli.sr.sortingOrder = -500;
			}
		}  else StartCoroutine( HankiLisaaVC(nopeutusHinta) );
	}
	
	IEnumerator lepoNopeutus() {
		int jLepoaikaMs = tc.HaeHuoneenTyontekijanJaljellaOlevaLepoaika();
		// Each skip has its own converter: work uses AikaSeteleiksi2, rest uses AikaSeteleiksi and
		// education uses AikaSeteleiksi3.
		int nopeutusHinta = AikaSeteleiksi(jLepoaikaMs);
		
		string tyontekijanNimi = tc.HaeHuoneenTyontekijanNimi();
		
		AvaaIkkunaYN("Skip " + tyontekijanNimi + "'s rest\n for " + nopeutusHinta + " Virtual Card" + HaeMonikkopaate(nopeutusHinta) + "?");
		while( YNVastaus == 0 ) yield return new WaitForSeconds(0);
		if( YNVastaus == 1 ) yield break;
		
		if( setelit >= nopeutusHinta ) {
			setelit -= nopeutusHinta;
			LisaaVCKaytetty(nopeutusHinta);
			PaivitaTekstit();
			TallennaOleelliset();
			tc.SkippaaLepo();
		}  else StartCoroutine( HankiLisaaVC(nopeutusHinta) );
	}
	
	IEnumerator koulutusNopeutus() {
		int jlNopAikaSek = tc.HaeJaljellaOlevaKoulutusAika();
		int jlNopAikaVCmaara = AikaSeteleiksi3(jlNopAikaSek);
		
		AvaaIkkunaYN("Skip education\n for " + jlNopAikaVCmaara + " Virtual Card" + HaeMonikkopaate(jlNopAikaVCmaara) + "?");
		while( YNVastaus == 0 ) yield return new WaitForSeconds(0);
		if( YNVastaus == 1 ) yield break;
		
		if( setelit >= jlNopAikaVCmaara ) {
			setelit -= jlNopAikaVCmaara;
			LisaaVCKaytetty(jlNopAikaVCmaara);
			PaivitaTekstit();
			TallennaOleelliset();
			tc.SkippaaKoulutus();
		}  else StartCoroutine( HankiLisaaVC(jlNopAikaVCmaara) );
	}
	
	IEnumerator JataKeskelleHuonePalkkauspaneeli(bool avaa, int viive) {
		// viive is in whole seconds.
		yield return new WaitForSeconds(viive);
		AvaaHuoneObjektit(avaa);
	}
	
	IEnumerator AvaaHuonePalkkaus() {
		AvaaIkkunaYN("Hire a worker\ninto this room?");
		while( YNVastaus == 0 ) yield return new WaitForSeconds(0);
		// Both answers close the room objects. Confirming opens the hire view with
		// AsetaPalkkausHuoneeseen(true), and AsetaTyontekija then passes palkkausHuoneeseen to
		// PalkkaaTyontekija.
		if( YNVastaus == 1 ) AvaaHuoneObjektit(false);
		else {
			AvaaHuoneObjektit(false);
			AvaaTyoNakyma(0);
			AsetaPalkkausHuoneeseen(true);
		}
	}
	
	IEnumerator lataaKerros(bool vclla) {
		long kerrosHinta = 0;
		string kysymys = null;
	
		// The Virtual Card price is cast to int for display and payment; the coin price stays
		// long.
		if( vclla ){
			kerrosHinta = tc.HaeKerrosHinta();
			kysymys = "Build a new floor for\n" + MuotoileRaha((int)kerrosHinta) + " Virtual Cards?";
		}
		else {
			kerrosHinta = tc.HaeKerrosHintaCoins();
			kysymys = "Build a new floor for\n" + MuotoileRahaL(kerrosHinta) + " Coins?";
		}
		
		// The tutorial finger is removed before the dialog, even if the player then declines.
		tc.TyotutorialSormiPois(1);
		AvaaIkkunaYN(kysymys);
		while( YNVastaus == 0 ) yield return new WaitForSeconds(0);
		if( YNVastaus == 1 ) yield break;
		
		if( vclla ) {
			if( setelit >= kerrosHinta ) {
				setelit -= (int)kerrosHinta;
				LisaaVCKaytetty((int)kerrosHinta);
				// Exp uses the floor count before OstaKerros adds one, so with 2 floors it gives
				// 3000 * 3 = 9000.
				LisaaExp(3000*(tc.kerrokset+1));
				PaivitaTekstit();
				TallennaOleelliset();
				tc.OstaKerros();
				AvaaKerrosNakyma();
				if( peliRatettu == 1 ) StartCoroutine( RateIkkuna(2) );
			}
			else StartCoroutine( HankiLisaaVC((int)kerrosHinta) );
		}
		else {
			if( slices >= kerrosHinta ) {
				slices -= kerrosHinta;
				LisaaRahaaKaytetty(kerrosHinta);
				LisaaExp(3000*(tc.kerrokset+1));
				PaivitaTekstit();
				TallennaOleelliset();
				tc.OstaKerros();
				AvaaKerrosNakyma();
				if( peliRatettu == 1 ) StartCoroutine( RateIkkuna(2) );
			}
			else AvaaIkkuna("You don't have\nenough coins\nto do that.");
		}
		
		// This runs after any answer other than 1, including when the purchase failed for lack of
		// funds.
		KerrosOstettuJutut();
	}
}
