/*
 * Handles the back key and back button, seasonal greetings and sales, and loading and saving
 * player state in PlayerPrefs for the partial PeliController. Update passes Escape to BackNappi,
 * which closes whichever window ikkunatila names, or leaves the clothes change or a friend's
 * garage, and then plays a sound. LataaTiedot restores saved values, rebuilds upgrades and tasks,
 * and sets tiedotLadattu. It then checks today's date against three season windows to show a
 * one-time greeting and turn on sale prices. TallennaTiedot and TallennaOleelliset return at once
 * until tiedotLadattu is set, so no save is written before a load has completed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public partial class PeliController : MonoBehaviour {

	/// <summary>
	/// Escape calls BackNappi whenever a window is open. With no window open, only the Vaatevaihto
	/// and VarastoKaveri places react, so Escape does nothing on other screens.
	/// </summary>
	public void Update () {
		//Tarkasta, painetaanko back-napinta
		if(Input.GetKeyDown(KeyCode.Escape)) {
			//Back takaisin ykkossivulle
			if(ikkunatila != IkkunaTilat.eiMikaan) 
				BackNappi();
			else if(ikkunatila == IkkunaTilat.eiMikaan) {
				if(paikkatila == PaikkaTilat.Vaatevaihto || paikkatila == PaikkaTilat.VarastoKaveri)
					BackNappi();
			}
		}
	}

	/// <summary>
	/// Conditions are tested in order and the first match wins, so each call takes at most one back
	/// action.
	/// </summary>
	public void BackNappi() {
		// The shop is closed through this branch only when the place is Kerjays; in any other
		// place the Kauppa window falls through every test.
		if(ikkunatila == IkkunaTilat.Kauppa && paikkatila == PaikkaTilat.Kerjays) AvaaKauppa(false);
		else if(ikkunatila == IkkunaTilat.Tyo) AvaaTyo(false);
		else if(ikkunatila == IkkunaTilat.Tyohuone) AvaaHuoneObjektit(false);
		else if(ikkunatila == IkkunaTilat.Menu) StartCoroutine(AvaaMenu());
		else if(ikkunatila == IkkunaTilat.MenuNakyma && !scrObj.activeInHierarchy) AvaaMenuNakyma(0);

		else if(ikkunatila == IkkunaTilat.TyoUpgrade) AvaaKerrosNakyma();
		else if(ikkunatila == IkkunaTilat.TopWorkerStats) StartCoroutine(AvaaTopWorkers(false,0));
		else if(ikkunatila == IkkunaTilat.SarasvuoIkkuna) AvaaSarasvuoIkkuna(false);
		
		else if(ikkunatila == IkkunaTilat.TyontekijaOpiskelee) AvaaKirjastoObjektit(false);
		
		else if(ikkunatila == IkkunaTilat.eiMikaan && paikkatila == PaikkaTilat.Vaatevaihto)
			LopetaVaatevaihto();
		else if(ikkunatila == IkkunaTilat.VaateGrid && paikkatila == PaikkaTilat.Vaatevaihto)
			AvaaVaateGrid(false);
		else if(ikkunatila == IkkunaTilat.ModalWindow) AsetaYNVastaus(false);
		else if(ikkunatila == IkkunaTilat.QuestIkkuna) AsetaTaskVastaus(1);
		else if(ikkunatila == IkkunaTilat.ImperiumKauppa) AvaaImperiumKauppa(false);
		else if(ikkunatila == IkkunaTilat.ImperiumKartta) AvaaImperiumKartta(false);
		else if(ikkunatila == IkkunaTilat.ImperiumPaikkaValinta) AvaaImperiumPaikka(false,0);
		else if(ikkunatila == IkkunaTilat.ImperiumOstetaan) AvaaOstaImperium(false);
		else if(ikkunatila == IkkunaTilat.VarastoAutoIkkuna) AvaaAutoIkkuna(false);
		else if(ikkunatila == IkkunaTilat.VarastoKauppa) AvaaTarkasteluIkkuna(false);
		else if(ikkunatila == IkkunaTilat.FriendsValinta) AvaaKaverivalintaIkkuna(false);
		else if(ikkunatila == IkkunaTilat.eiMikaan && paikkatila == PaikkaTilat.VarastoKaveri)
			PoistuKaverinGaragesta();
		
		
		// Sound 3 plays on every call, even when none of the conditions matched.
		SoitaAani(3);
	}

	
	/// <summary>
	/// The JouluToivotus key makes this run once across sessions. On that run it unlocks hat 35,
	/// adds 2 setelit and opens two notice windows.
	/// </summary>
	public void HyvaaJoulua() {
		
		if(!PlayerPrefs.HasKey("JouluToivotus")) {
			Sprite s = pec.HaeVaatteenSprite("hattu",35);
			
			AvaaVaate("hattu",35,true);
			LisaaSeteli(2);
			String strJuttu = "Christmas is coming!\n\nHere's a little\npresent for you.";
			// OnkoJouluAika admits 20–31 December, so days 20–24 show the "coming" text and days
			// 25–31 show the "here" text.
			if(DateTime.Now.Day >= 25) strJuttu = "Christmas is here!\n\nHere's a little\npresent for you.";
			AvaaIkkuna(strJuttu,rndSpritet[16]);
			
			AvaaIkkuna("Virtual Cards are\nnow on sale for\nthe holiday season!",rndSpritet[18]);
			
			PlayerPrefs.SetInt("JouluToivotus",1);
			
		}
		
	}

	/// <summary>
	/// Shirt 96 is unlocked only on the 13th or 14th. A first run on the 15th–19th shows only the
	/// sale notice, and setting the key then means this method never gives the shirt.
	/// </summary>
	public void HyvaaYstavanpaivaa() {
		
		if(!PlayerPrefs.HasKey("YstavanpaivaToivotus")) {
			Sprite s = pec.HaeVaatteenSprite("paita",96);
			
			if(DateTime.Now.Day == 13) {
				// The unlock check comes before AvaaVaate, so the unlock message appears only when
				// the shirt was not already owned.
				if(!pec.OnkoVaatettaAvattu("paita",96))
					AvaaIkkuna("Valentine's day is coming!\n\nYou've unlocked\na new shirt!",s);
				
				AvaaIkkuna("Virtual Cards are\nnow on sale for\na limited time!",rndSpritet[18]);
				
				AvaaVaate("paita",96,true);
				

			} else if(DateTime.Now.Day == 14) {
				if(!pec.OnkoVaatettaAvattu("paita",96))
					AvaaIkkuna("Happy Valentine's Day!\n\nYou've unlocked\na new shirt!",s);
				AvaaIkkuna("Virtual Cards are\nnow on sale for\na limited time!",rndSpritet[18]);
				
				AvaaVaate("paita",96,true);

				
			} else 
				AvaaIkkuna("Valentine's day sale\nis still on\nfor a limited time!",rndSpritet[18]);
			
			PlayerPrefs.SetInt("YstavanpaivaToivotus",1);
			
		}
		
	}

	/// <summary>
	/// Hat 68 and its message are given only if that hat is not already unlocked. The sale notice
	/// shows whenever the one-time body runs.
	/// </summary>
	public void HyvaaHalloweenia() {

		if(!PlayerPrefs.HasKey("HalloweenToivotus")) {
			Sprite s = pec.HaeVaatteenSprite("hattu",68);

			if(!pec.OnkoVaatettaAvattu("hattu",68)) {

				AvaaIkkuna("Happy Halloween!\n\nYou've unlocked\na new hat!",s);
				AvaaVaate("hattu",68,true);
			}

			AvaaIkkuna("Virtual Cards are\nnow on sale for\na limited time!",rndSpritet[18]);
			
			PlayerPrefs.SetInt("HalloweenToivotus",1);
			
		}
	}


	/// <summary>
	/// alePaalla is set before the change is handed to jouluScript. Christmas uses MuutaJoulu,
	/// while the other seasons pass an Alennukset value to MuutaAle.
	/// </summary>
	public void AsetaJouluHinnatjaObjektit() {
		alePaalla = true;
		jouluScript.MuutaJoulu();

	}

	public void AsetaYstavanpaivaHinnatjaObjektit() {
		alePaalla = true;
		jouluScript.MuutaAle(Alennukset.Ystavanpaiva);
		
	}

	public void AsetaHalloweenHinnatjaObjektit() {
		alePaalla = true;
		jouluScript.MuutaAle(Alennukset.Halloween);
		
	}

	/// <summary>
	/// True only for 20–31 December. For example, (12,19) gives false and (11,25) gives false.
	/// </summary>
	public bool OnkoJouluAika(int nMonth, int nDay) {
		bool b = (nMonth == 12);
		if(nMonth == 12) b = (nDay >= 20);
		return b;
	}

	/// <summary>
	/// True for 13–19 February inclusive; (2,20) fails the second test.
	/// </summary>
	public bool OnkoYstavanpaivanAika(int nMonth, int nDay) {
		bool b = (nMonth == 2);
		if(nMonth == 2) {
			b = (nDay >= 13);
			if(b) b = (nDay <= 19);
		}
		return b;
	}
	
	/// <summary>
	/// The window crosses a month boundary: 27–31 October or 1–3 November. For (11,2), the October
	/// test leaves b false, then month 11 with day 2 ≤ 3 gives true.
	/// </summary>
	public bool OnkoHalloweenAika(int nMonth, int nDay) {
		bool b = (nMonth == 10);
		if(nMonth == 10) b = (nDay >= 27);
		
		if(!b) {
			b = (nMonth == 11);
			
			if(nMonth == 11)
				b = (nDay <= 3);
		}
		
		return b;
		
		
	}


	/// <summary>
	/// Closes the room objects and sets cc.tila to 0 before checking for a level-up.
	/// </summary>
	public void LopetaAlustus() {
		AvaaHuoneObjektit(false);
		cc.tila = 0;
		
		//Tarkasta paivittyikko
		TarkastaLevelUp();
	}

	/// <summary>
	/// subGUI1 is switched on only when the camera X is 0 and neither the shop nor the scroll menu
	/// is active.
	/// </summary>
	public void LopetaPelinAlustus() {
		peliAlustettu = true;
		
		if(!subGUI1.activeInHierarchy)
			if(cc.HaeKameranPaikkaX() == 0 && !kauppaObject.activeInHierarchy && !scrollMenuObj.activeInHierarchy)
				subGUI1.SetActive(true);
	}


	public void LataaTiedot() {
		
		// A new player (tutorial below 50 and no Level key) gets only environment 0 and animal 0.
		// On this path the method never sets tiedotLadattu, so the save methods return early.
		if(tutorial < 50 && !PlayerPrefs.HasKey("Level")) {
			VaihdaElain(0);
			VaihdaYmparisto(0);
		} else {
			
			// These use += and add the stored amounts to whatever the fields already hold.
			slices += Tietoja.LataaLong("Slices");
			setelit += PlayerPrefs.GetInt("Setelit");
			
			ymparistolevel = PlayerPrefs.GetInt("Ymparistolevel",0);
			elainlevel = PlayerPrefs.GetInt("ElainLevel");
			
			sIhmiset.YmparistoUpgrade(ymparistolevel);
			sIhmiset.ElainUpgrade(elainlevel);
			
			//Watch An Ad Indeksi
			if(PlayerPrefs.HasKey("SWIndeksi")) {
				// A saved SWIndeksi pair selects the environment and animal shown; without it, the
				// shown ones follow the upgrade levels.
				swindeksi = PlayerPrefs.GetInt("SWIndeksi");
				swindeksi2 = PlayerPrefs.GetInt("SWIndeksi2");
				tempIndeksi= swindeksi;
			} else {
				swindeksi = ymparistolevel;
				swindeksi2 = elainlevel;
			}
			
			VaihdaYmparisto(swindeksi);
			VaihdaElain(swindeksi2);

			int i = 0;

			//Prestige jutut
			if(!PlayerPrefs.HasKey("UudetPrestiget")) {
				//Tarkoitettu sen takia etta vuoden 1.5 kayttajilla muutettaisiin prestiget pois jos vaihtaa uudet prestiget

				PlayerPrefs.SetInt("UudetPrestiget",1);
				print("Muutetaan vanhat prestiget!");

				int n = 0;

				// This migration runs once, guarded by UudetPrestiget. It sums Prestige0–2 into
				// PrestigetYht, triples Prestige0 and Prestige1, and writes Prestige2 back
				// unchanged. For example, saved 1, 2, 4 gives a total of 7 and stored values 3, 6,
				// 4.
				for(i = 0;i < 3;i++) {
					n += PlayerPrefs.GetInt("Prestige"+i,0);
					if(i == 2) PlayerPrefs.SetInt("Prestige"+i,PlayerPrefs.GetInt("Prestige"+i,0));
					else PlayerPrefs.SetInt("Prestige"+i,PlayerPrefs.GetInt("Prestige"+i,0)*3);
				}

				PlayerPrefs.SetInt("PrestigetYht",n);
			}

			prestigetYhteensa = PlayerPrefs.GetInt("PrestigetYht",0);


			//Prestigen tiedot
			for(i = 0;i < prestiget.Length;i++) prestiget[i] = PlayerPrefs.GetInt("Prestige"+i,0);
			
			// Prestige bonuses are applied only after the prestiget array has been filled from
			// storage.
			AsetaPrestigeEdut();
			
			// The Mainokset object is told to go ad-free once the player has prestiged and no
			// AdFree key exists.
			if(HaePrestigeKerrat() > 0 && !PlayerPrefs.HasKey("AdFree") && !PlayerPrefs.HasKey("AdFree"))
				GameObject.Find("Mainokset").SendMessage("AsetaAdFree");
			
			
			//etene tallennetaan "KerjalaisenVaatekoodi"
			String vaatteet = PlayerPrefs.GetString("KerjalaisenVaatekoodi", "57,17,29,0,-1,1,5");
			// A default clothes code is used when none has been saved.
			iKerjalainen.VaihdaVaatteetKoodilla(vaatteet);
			
			((TextMesh)GameObject.Find("LevelTeksti").GetComponent(typeof(TextMesh))).text = "" + level;
			
			ennatysCPM = Tietoja.LataaLong("EnnatysCPM");
			
			kolikoitaHeitetty += PlayerPrefs.GetInt("KolikoitaHeitetty");
			rahaaKaytetty += Tietoja.LataaLong("RahaaKaytetty");
			vcKaytetty += PlayerPrefs.GetInt("VCKaytetty");
			
			ostetutHuoneet = PlayerPrefs.GetInt("OstetutHuoneet",2);
			
			//ALOITETAAN MAINOKSET KUNHAN PELIN LATAUS ON TEHTY Jarjestyksessa, niin etta huonot koneet eivat kaadu heti latauksen alussa
			
			//Latauksen yhteydessa tarkistetaan onko paiva vaihtunut viimeisesta pelikerrasta
			if(PlayerPrefs.HasKey("paivapelattu")) {
				//Jos aika on alle 10 niin se ei oo alustettu. se alustetaan arvoUusiMainos -funktiossa.
				aikaSeurMainokseen = PlayerPrefs.GetInt("AikaSeurMainokseen");
				
				// Values below 10 count as not yet initialised and draw a new ad; otherwise a wait
				// coroutine starts. Both paths run only when paivapelattu exists.
				if(aikaSeurMainokseen < 10)
					ArvoUusiMainos();
				else
					//Muuten odotetaan
					StartCoroutine(AloitaMainosOdottelu());
			}

			//Upgradet
			
			for(i = 0;i < cpmUpgrades.Length;i++) {
				// Index 0 sets maxKolikkoKerroin from the value at level-1, and only when the
				// level is above 0. Index 9 sets the coin toss level. Every other index adds its
				// sum, times the prestige CPM multiplier, to both slicesMin and cpmUpgradeSpm.
				cpmUpgrades[i].AsetaLevel(PlayerPrefs.GetInt("KauppaCPM"+i));
				
				//CPM
				if(i == 0) {
					
					if(cpmUpgrades[i].level > 0) maxKolikkoKerroin = (int)(cpmUpgrades[i].HaeLisaIndeksilta(cpmUpgrades[i].level-1));

				} else if(i == 9) {
					
					AsetaCoinTossLevel(cpmUpgrades[i].level);
					
					
				} else {
					slicesMin += (float)(cpmUpgrades[i].HaeLisienSumma()*HaePrestigeCPMKerroin());
					cpmUpgradeSpm += (float)(cpmUpgrades[i].HaeLisienSumma()*HaePrestigeCPMKerroin());

				}
			}
			
			for(i = 0;i < powerupUpgrades.Length;i++) {
				powerupUpgrades[i].AsetaLevel(PlayerPrefs.GetInt("KauppaPowerup"+i));
				
				// Entry 0 holds the general powerup level; entries 1 and up map to powerup slot
				// i-1.
				if(i > 0) {
					puc.AsetaPowerupLevel(i-1,powerupUpgrades[i].level);
					AsetaPowerUpLevel(i-1,powerupUpgrades[i].level);
				} else puc.AsetaPowerupYleisLevel(powerupUpgrades[i].level);
			}
			
			for(i = 0;i < ymparistoUpgrades.Length;i++) ymparistoUpgrades[i].AsetaLevel(PlayerPrefs.GetInt("KauppaYmparisto"+i));
			
			//Enimmakseen, tps
			PaivitaTekstit();
			
			//Pelaajan Imperiumi
			StartCoroutine(imperium.LataaTiedot());
			
			
			//MainTask 
			string strTaskID = PlayerPrefs.GetString("MainTaskID",string.Empty);
			// Without a stored MainTaskID the raw saved index is used; otherwise the index is
			// looked up by ID. In both cases the result is clamped to the range 0 to Count-1.
			if(strTaskID == string.Empty) {
				nMainTask = PlayerPrefs.GetInt("MainTask",0);
				Debug.LogWarning("Main Taskin ID:ta ei loydetty, kaytetaan tallennetun indeksia");
			} else
			nMainTask = HaeTaskIndVastaavallaID(PlayerPrefs.GetInt("MainTask",0),strTaskID);
			nMainTask = Mathf.Clamp(nMainTask,0,maintaskit.Count-1);
			
			long mTaskPisteet = Tietoja.LataaLong("TaskPisteet"+0);
			AlustaMainTask(mTaskPisteet,true);
			
			//SideTask
			for(i = 1;i < suoritettavat.Length;i++) {
				// Side task slots start at 1. A stored -1 means the slot is empty, and an index
				// past the list is clamped to the last task.
				int nTaskInd = PlayerPrefs.GetInt("TaskInd"+i,-1);
				
				if(nTaskInd >= sivutaskit.Count) nTaskInd = sivutaskit.Count-1;

				if(nTaskInd > -1) {
					int nTyyppi = PlayerPrefs.GetInt("TaskTyyppi"+i,0);
					// A negative stored type is mapped to 5 before the cast.
					if(nTyyppi < 0) nTyyppi = 5;
					TaskTyyppi tyyppi = (TaskTyyppi)nTyyppi;
					
					long nTarget = Tietoja.LataaLong("TaskTarget"+i);
					long nPisteet = Tietoja.LataaLong("TaskPisteet"+i);
					
					String strPalkinto = PlayerPrefs.GetString("TaskPalkinto"+i);
					
					// Each "$" in the template name and description is replaced with the formatted
					// target amount.
					String strTaskNimi = sivutaskit[nTaskInd].nimi.Replace("$",Tietoja.MuotoileRahamaara2Long(nTarget));
					String strTaskDesc = sivutaskit[nTaskInd].desc.Replace("$",Tietoja.MuotoileRahamaara2Long(nTarget));
					Sprite spr = sivutaskit[nTaskInd].kuva;
					TaskPalkinto palkinto = new TaskPalkinto(strPalkinto);
					suoritettavat[i] = new SuoritettavaTask(strTaskNimi,strTaskDesc,tyyppi,nTarget,palkinto,spr);
					suoritettavat[i].nPisteet = nPisteet;
					

					// The task index in slot 1 is kept as nSideTask.
					if(i == 1) nSideTask = nTaskInd;
				}
			}
			
			if(SuoritettujaTaskeja() > 0) tc.TaskValoPaalle(true);
			
			fbTietojaPaivitetty = PlayerPrefs.GetInt("FBTietojaPaivitetty",0);
			
			if(ymparistolevel >= 1 || HaePrestigeKerrat() > 0) VaihdaVarastoMenuNappi();
			
			
			// A stored PeliRatettu value wins. Otherwise, if AloitettuV150 is missing, 1 is both
			// set and stored.
			if(PlayerPrefs.HasKey("PeliRatettu")) peliRatettu = PlayerPrefs.GetInt("PeliRatettu");
			else if(!PlayerPrefs.HasKey("AloitettuV150")) {
				peliRatettu = 1;
				PlayerPrefs.SetInt("PeliRatettu",1);
			}
			
			((Satunnaisuutta)(GameObject.Find("Satunnaisuutta").GetComponent(typeof(Satunnaisuutta)))).LataaRuokalista();

			// This is set before the season checks, so the save methods work from this point on.
			tiedotLadattu = true;
			
			int nm = DateTime.Now.Month;
			int nd = DateTime.Now.Day;
			
			// The else-if chain means at most one season greeting and sale apply per load.
			if(OnkoJouluAika(nm,nd)) {
				HyvaaJoulua();
				AsetaJouluHinnatjaObjektit();
			} else if(OnkoYstavanpaivanAika(nm,nd)) {
				HyvaaYstavanpaivaa();
				AsetaYstavanpaivaHinnatjaObjektit();
			} else if(OnkoHalloweenAika(nm,nd)) {
				HyvaaHalloweenia();
				AsetaHalloweenHinnatjaObjektit();
			}

		}
		
	}
	

    //Nappi End-napille
    public void TallennaTiedot()
	{
		// Writing before a load has finished would overwrite saved progress with starting values.
		if(!tiedotLadattu) return;

		//Tavalliset pojot
		PlayerPrefs.SetInt("Level",level);
		Tietoja.TallennaLong("Exp",exp);
		Tietoja.TallennaLong("Slices",slices);
		PlayerPrefs.SetInt("Setelit",setelit);

		String strVaatekoodi = iKerjalainen.HaeVaateKoodi();
		PlayerPrefs.SetString("KerjalaisenVaatekoodi",strVaatekoodi);
		
		Tietoja.TallennaLong("EnnatysCPM",ennatysCPM);

		PlayerPrefs.SetInt("KolikoitaHeitetty",kolikoitaHeitetty);
		Tietoja.TallennaLong("RahaaKaytetty",rahaaKaytetty);
		PlayerPrefs.SetInt("VCKaytetty",vcKaytetty);

		PlayerPrefs.SetInt("AikaSeurMainokseen",aikaSeurMainokseen);
		
		// Only a positive remaining time is written, so a time of 0 leaves the earlier stored
		// value in place.
		if(specialOfferAikaJaljella > 0)
			PlayerPrefs.SetInt("special_offer_1_Aikaa",specialOfferAikaJaljella);

		///Tarkasta onkos mitaan suoritettuna
		//Main
		if(suoritettavat[0] != null) Tietoja.TallennaLong("TaskPisteet"+0,suoritettavat[0].nPisteet);
		
		//Side
		for(int i = 1;i < suoritettavat.Length;i++) {
			if(suoritettavat[i] != null) {
				int nTyyppi = (int)suoritettavat[i].tyyppi;
				
				Tietoja.TallennaLong("TaskTarget"+i,suoritettavat[i].targetpisteet);
				Tietoja.TallennaLong("TaskPisteet"+i,suoritettavat[i].nPisteet);
				PlayerPrefs.SetInt("TaskTyyppi"+i,nTyyppi);
				PlayerPrefs.SetString("TaskPalkinto"+i,suoritettavat[i].palkinto.HaePalkintoStr());
			}
		}

		PlayerPrefs.SetInt("FBTietojaPaivitetty",fbTietojaPaivitetty);
	}
	
	/// <summary>
	/// Writes the same four keys as TallennaTiedot, but for slot 2 only.
	/// </summary>
	public void TallennaDailyTaskTiedot() {
		if(suoritettavat[2] == null) return;
		
		int nTyyppi = (int)suoritettavat[2].tyyppi;
		
		Tietoja.TallennaLong("TaskTarget"+2,suoritettavat[2].targetpisteet);
		Tietoja.TallennaLong("TaskPisteet"+2,suoritettavat[2].nPisteet);
		PlayerPrefs.SetInt("TaskTyyppi"+2,nTyyppi);
		PlayerPrefs.SetString("TaskPalkinto"+2,suoritettavat[2].palkinto.HaePalkintoStr());
	}
	
	/// <summary>
	/// Saves just the core values, then calls PlayerPrefs.Save to write them to storage;
	/// TallennaTiedot makes no such call.
	/// </summary>
	public void TallennaOleelliset() {
		if(!tiedotLadattu) return;
		
		//Tavalliset pojot
		PlayerPrefs.SetInt("Level",level);
		Tietoja.TallennaLong("Exp",exp);
		Tietoja.TallennaLong("Slices",slices);
		PlayerPrefs.SetInt("Setelit",setelit);
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Delegates to TallennaOleelliset, so it also does nothing until tiedotLadattu is set.
	/// </summary>
	public void AutoSave() {
		TallennaOleelliset();
	}


}
