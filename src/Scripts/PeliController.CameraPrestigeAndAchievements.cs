using UnityEngine;
using System.Collections;

public partial class PeliController:MonoBehaviour{
	public virtual void SwHyvaksyValinta(){
		// The second argument is true only when the chosen hood differs from the last accepted
		// one. tempIndeksi is updated after this, so accepting the same hood again passes false.
		VaihdaYmparisto(swindeksi, swindeksi != tempIndeksi); //hoodin hyvaksyminen
		VaihdaElain(swindeksi2); //donation animaalin hyvaksyminen
		
		PlayerPrefs.SetInt("SWIndeksi", swindeksi); //tallenna uusin valittu hoodi
		PlayerPrefs.SetInt("SWIndeksi2", swindeksi2); //tallenna valittu donation-animaali
		tempIndeksi = swindeksi; //hoodi on valittu, joten muutetaan "default" valinta
	}
	
	public virtual int HaeSwIndeksi(){
		return swindeksi;
	}
	
	public virtual int HaeSwIndeksiElain(){
		return swindeksi2;
	}
	
	/// <summary>
	/// A second call while text is showing overwrites it. The first coroutine then clears the new
	/// text when its own time runs out.
	/// </summary>
	public virtual IEnumerator NaytaTeksti(string teksti, float tAika, bool tFade){ //keskelle isoa tekstia
		tekstiPaalla = true; //onko jo teksti paalla
		
		if(tFade){ //halutaanko tekstin haipuvan
			GameObject.Find("CenterText").SendMessage("Fade");
		}
		
		cTeksti.text = teksti; //paivitetaan teksti screenille
		yield return new WaitForSeconds(tAika); //jaadytetaan annetuksi tAjaksi
		cTeksti.text = string.Empty; //otetaan teksti pois screenilta
		tekstiPaalla = false; //uusi teksti voisi tulla paalle
	}
	
	public virtual bool TekstiPaalla(){
		return tekstiPaalla;
	}
	
	/// <summary>
	/// tNro indexes spawnTekstit. The shorter overloads use index 0 and no camera follow.
	/// </summary>
	public virtual void SpawnTeksti(string teksti, Vector3 paikka, int tNro, bool seuraaKameraa){ //arvo-tekstit (isot)
		GameObject teks = (GameObject)Instantiate(spawnTekstit[tNro], paikka, this.transform.rotation); //luodaan sopiva teksti prefab uusiin maariin
        (teks.GetComponent(typeof(TextMesh)) as TextMesh).text = teksti; //vaihdetaan tekstin arvo
		if(seuraaKameraa){ //jos kuuluu seurata kameraa
			teks.transform.parent = kamera.transform; //asetetaan textin vanhemmaks main camera
			(teks.GetComponent(typeof(LoopClamp)) as LoopClamp).AsetaKohdatZ(2); //aseta z-kohdat
		}
	}
	
	public virtual void SpawnTeksti(string teksti, Vector3 paikka, int tNro){ // ei seurata kameraa
		SpawnTeksti(teksti, paikka, tNro, false);
	}
	
	public virtual void SpawnTeksti(string teksti, Vector3 paikka){ //isoin fontti
		SpawnTeksti(teksti, paikka, 0);
	}
	
	/// <summary>
	/// Each step is 10 units on x. For example, x 0 with uusiKohta -2 ends at -20. 0 does nothing.
	/// </summary>
	public virtual void SiirraKamera(int uusiKohta){ //kameran siirto viereiseen kuvakulmaan
		if(uusiKohta >= 1){ //oikealle viereiseen kuvakulmaan
			var siirto = kamera.transform.localPosition.x + 10 * uusiKohta; //uusi sijainti jos oikealle
			var temp2 = kamera.transform.localPosition; //väliaikaissijainti!
			temp2.x = siirto; //siirretään väliaikaisholderiin
			kamera.transform.localPosition = temp2; //siirretään kameraan
		}else if(uusiKohta <= -1){ //vasemmalle viereiseen kuvakulmaan
			var siirto = kamera.transform.localPosition.x + 10 * uusiKohta; //uusi sijainti jos vasemmalle
			var temp2 = kamera.transform.localPosition; //väliaikaissijainti!
			temp2.x = siirto; //siirretään väliaikaisholderiin
			kamera.transform.localPosition = temp2; //siirretään kameraan
		}
	}

    public virtual void SiirraKamera(string uusiPaikka)
	{ //siirretaan kamera paikasta toiseen
		// paikkatila is captured before any branch calls VaihdaPaikkaTila, so Home can still tell
		// where the camera came from.
		PaikkaTilat dPaikkatila = paikkatila;
		if(uusiPaikka == "Tyot")
        {//siirto töihin
			// If the camera is already at x -40, the method returns before buttons or the expand
			// animation are touched again.
			if(cc.HaeKameranPaikkaX() != -40)
			{ //vain jos kamera ei ole jo työpaikalla
				cc.AsetaKameranPaikka(-40, kameranEdellinenY);
				cc.tila = 1;
                cc2.kuvakulma = 1; //aseta kuvakulma
                cc2.paalla = true; //laitetaan päälle

                //disabloidaan uimakoppinapit ja enabloidaan tyonapit
                kauppaIkkunaNappi.SetActive(false);
                tyoIkkunaNappi.SetActive(true);
                imperiumIkkunaNappi.SetActive(false);
                TyopaikkaExpandAnim(true); //animaatio että lista avautuu
                VaihdaPaikkaTila(PaikkaTilat.Tyopaikka);
			}else
				return;
		}else if(uusiPaikka == "Home"){
            //siirto kotiin
            cc.AsetaKameranPaikka(0, 0);
			cc.tila = 0;
            cc2.kuvakulma = 2; //aseta kuvakulma
            cc2.paalla = true; //laitetaan päälle
            
			//piilotetaan muut napit ja naytetaan kauppaIkkunaNappi
			tyoIkkunaNappi.SetActive(false);
			kauppaIkkunaNappi.SetActive(true);
            imperiumIkkunaNappi.SetActive(false);
			TyopaikkaExpandAnim(false); //animaatio että lista sulkeutuu
            VaihdaPaikkaTila(PaikkaTilat.Kerjays);

            // Order matters here: this overrides the 0 set above, and it depends on dPaikkatila
            // read before VaihdaPaikkaTila.
            if (dPaikkatila == PaikkaTilat.Arpa) //mikäli tultiin arvasta takaisin
                cc.tila = 7; //cc:n tila paalle uudelleen
        }else if(uusiPaikka == "Kirjasto"){//siirto kirjastoon
			cc.AsetaKameranPaikka(-80, 0);
			cc.tila = 0;
			cc2.kuvakulma = 0; //aseta kuvakulma
            cc2.paalla = true; //laitetaan päälle

			//disablaa joka kannetako napit ja piilota ikkunapainikkeet
			kauppaIkkunaNappi.SetActive(false);
			tyoIkkunaNappi.SetActive(false);
            imperiumIkkunaNappi.SetActive(false);
            TyopaikkaExpandAnim(false); //animaatio että lista sulkeutuu
            // Only the key's presence marks the first visit. The stored value is never read.
            if (PlayerPrefs.HasKey("KirjastossaVierailtu") == false){ //eka kerta kun ollaan kirjastossa
                AvaaIkkuna("Welcome to Library!\n\nHere you can\ntrain your workers\nand\nplay some minigames.");
                PlayerPrefs.SetInt("KirjastossaVierailtu", 1); //ollaan nyt käyty jo kirjastossa
            }
            VaihdaPaikkaTila(PaikkaTilat.Kirjasto);
		}else if(uusiPaikka == "Imperium"){//siirtymä imperiumiin
			// This branch sets neither cc2.paalla nor paikkatila, so both keep their previous
			// values.
			cc.AsetaKameranPaikka(-80, -40);	
			cc.tila = 0;
			cc2.kuvakulma = -1; //aseta kuvakulma
			//disablaa joka kannetako napit ja piilotetaan talonapit
			kauppaIkkunaNappi.SetActive(false);
			tyoIkkunaNappi.SetActive(false);
            imperiumIkkunaNappi.SetActive(true);

            //poistetaan uuden paikan nuoli ensimmäisellä vierailulla
            if (level >= 25 && PlayerPrefs.HasKey("ImperiumissaVierailtu") == false)
            {
                Destroy(GameObject.Find("uusimestanuoli"));
                PlayerPrefs.SetInt("ImperiumissaVierailtu", 1); //ollaan nyt käyty ekaa kertaa imperiumissa
            }
		}else if(uusiPaikka == "Vaatevaihto"){ //siirtymä vaatevaihtoon
			// Needs tutorial 12 or more. A name matching no branch does nothing at all.
			if(tutorial < 12){ //tutoriaali ei vielä loppu
				AvaaIkkuna("Complete the tutorial first!");
				return;
			}
			cc.AsetaKameranPaikka(40, 0);
			cc.tila = 0;
			cc2.paalla = true;
			StartCoroutine(AvaaVaatevaihto());
			//disablaa joka kannetako napit ja piilotetaan talonapit
			kauppaIkkunaNappi.SetActive(false);
			tyoIkkunaNappi.SetActive(false);
            imperiumIkkunaNappi.SetActive(false);
            VaihdaPaikkaTila(PaikkaTilat.Vaatevaihto);
		}else if(uusiPaikka == "Arpa"){ //siirrynnään arpajaisii
			cc.AsetaKameranPaikka(120, 0);
			cc.tila = 0;
			cc2.paalla = false;
			//disablaa joka kannetako napit ja piilotetaan talonapit
			kauppaIkkunaNappi.SetActive(false);
			tyoIkkunaNappi.SetActive(false);
            imperiumIkkunaNappi.SetActive(false);
            VaihdaPaikkaTila(PaikkaTilat.Arpa);
		}else if(uusiPaikka == "Pong"){ //siirrynnään PongMiniin
			cc.AsetaKameranPaikka(-120, 0);
			cc.tila = 0;
			cc2.paalla = false;
			//disablaa joka kannetako napit ja piilotetaan talonapit
			kauppaIkkunaNappi.SetActive(false);
			tyoIkkunaNappi.SetActive(false);
            imperiumIkkunaNappi.SetActive(false);
            VaihdaPaikkaTila(PaikkaTilat.Pong);
		}else if(uusiPaikka == "BegChat"){ //siirrynnään BegChattiin
			cc.AsetaKameranPaikka(-120, 0);
			cc.tila = 0;
			cc2.paalla = false;
			//disablaa joka kannetako napit ja piilotetaan talonapit
			kauppaIkkunaNappi.SetActive(false);
			tyoIkkunaNappi.SetActive(false);
            imperiumIkkunaNappi.SetActive(false);
            VaihdaPaikkaTila(PaikkaTilat.BegChat);
		}else if(uusiPaikka == "Stacker"){ //siirrynnään Stackeriin
			cc.AsetaKameranPaikka(-120, 0);
			cc.tila = 0;
			cc2.paalla = false;
			//disablaa joka kannetako napit ja piilotetaan talonapit
			kauppaIkkunaNappi.SetActive(false);
			tyoIkkunaNappi.SetActive(false);
            imperiumIkkunaNappi.SetActive(false);
            VaihdaPaikkaTila(PaikkaTilat.Stacker);
		}else if(uusiPaikka == "Varasto"){ //siirrynnään naapurin varastoon
			cc.AsetaKameranPaikka(40, -40);
			cc.tila = 0;
			cc2.paalla = false;
			//disablaa joka kannetako napit ja piilotetaan talonapit
			kauppaIkkunaNappi.SetActive(false);
			tyoIkkunaNappi.SetActive(false);
            imperiumIkkunaNappi.SetActive(false);
			subGUI1.SetActive(false); //disablaa kavereille exp antaminen
            VaihdaPaikkaTila(PaikkaTilat.Varasto);
		}else if(uusiPaikka == "VarastoBegChat"){ //mennaan varastosta begchattiin
			// These two only reposition the camera. paikkatila is left as is.
			cc.AsetaKameranPaikka(40, -40);
			imperiumIkkunaNappi.SetActive(false);
		}else if(uusiPaikka == "VarastoKaveri"){ //mennaan varastoon takaisin begchatista
			cc.AsetaKameranPaikka(40, -40);
			cc.tila = 0;
			cc2.paalla = false;
			subGUI1.SetActive(false);
		}
	}
	
	public virtual void AsetaKameranPaikka(float x, float y){ //laita kamera tietylle paikalle
		cc.AsetaKameranPaikka(x, y);
	}
	
	public virtual IEnumerator AsetaKameranRajat(int nTila, float rajaLisays){ //säätää kameran rajoja
		// Polls every frame until cc is assigned.
		while(cc == null){ //odota että cc ladattu
			yield return new WaitForSeconds(0);
		}
		// Only state 1 changes a limit, and each call adds to maxY again.
		if(nTila == 1){ //tyoaika venymisen rajat
			cc.maxY = cc.maxY + rajaLisays;
		}
	}
	
	public virtual IEnumerator JaadytaKamera(float aika){
		// Overlapping calls are dropped, not extended. The first call's duration decides when the
		// camera moves again.
		if(kameraJaadytetty) //mikäli jo jäädytetty, ei tehdä mitään
			yield break;
		kameraJaadytetty = true;
		isoCollider.SetActive(true);
		StartCoroutine(cc.JaadytaLiikkuminen());
		yield return new WaitForSeconds(aika);
		cc.JatkaLiiketta();
		isoCollider.SetActive(false);
		kameraJaadytetty = false;
	}
	
	public virtual IEnumerator AloitaLiikutaankoTarkistus(){
		// kameraLiikkunut stays false until cc stops reporting that it is still.
		kameraLiikkunut = false;
		cc.AloitaPaikallaanTarkistus();
		while(cc.OllaankoPaikallaan()){
			yield return new WaitForSeconds(0);
		}
		kameraLiikkunut = true;
	}
	
	public virtual void MuutaKuvakulma(bool oikealle){
		// Below 6 every move is refused. From 6 to 49 only a left move from x -40 is refused.
		if(tutorial < 50){ //mikäli tutoriaali ei vielä suoritettu kokonaan
			if(tutorial < 6){ //jos ollaan ennen kaikkia kommentteja, ei voida kävellä mihinkään
				AvaaIkkuna("Complete the tutorial first!");
				return;
			}
			
			if(!oikealle && cc.HaeKameranPaikkaX() == -40){ //ollaan tutoriaalissa JA kuljetaan vasemmalle pisteestä -40, tämä ei sallita
				AvaaIkkuna("Complete the tutorial first!");
				return;
			}
		}
		
		if(oikealle){
            if ((ymparistolevel > 0 || HaePrestigeKerrat() > 0) && paikkatila == PaikkaTilat.Kerjays){ //varasto vaatii ympäristön tai prestigen
                // After a right press at the workplace sets the block, a press here within 0.28 s
                // of the previous one neither clears it nor counts toward the double click.
                if (tuplaKlikkauksenEsto == true)
                {
                    if (Time.time - edAikaOikealle > 0.28f) //jos nuolta ei ole painettu vähään aikaan
                    {
                        tuplaKlikkauksenEsto = false; //lopetetaan esto ja normaali klikki pystyy avaamaan varaston
                        TuplaKlikkausVarastoon();
                    }
                }
                else
                    TuplaKlikkausVarastoon();
            }  
            if (paikkatila == PaikkaTilat.Tyopaikka) //jos ollaan työpaikalla klikkauksen este päälle
                tuplaKlikkauksenEsto = true;
            // This is updated on every right press, including blocked ones, so rapid tapping keeps
            // the block alive.
            edAikaOikealle = Time.time; //tehdyn klikkauksen aika
            cc2.LisaaKuvakulma();
		}else{
			cc2.VahennaKuvakulma();
			if(tutorial == 6) //vasen nuoli painettu, jolloin siirrytään tutoriaalissa eteenpäin
				SeuraavaVaihde();
		}
	}
	

	
	/// <summary>
	/// A second call within 0.45 s of the first opens the storage. The first call only arms it.
	/// </summary>
	public virtual void TuplaKlikkausVarastoon(){ //kun painetaan peräkkäin, avataan varasto-ikkuna
		if(tuplaKlikkauksenEsto){
			return;
		}
		
		if(kerranKlikattu){ //jos on painettu jo kerran
			AvaaVarasto();
			return;
		}

        nuoliOikeaSr.sprite = rndSpritet[12]; //X-painettuna - animaatio painamisesta
        kerranKlikattu = true; //merkitaan että on painettu jo kerran
        Invoke("OnTuplaKlikkausAnimPaassa", 0.35f); //aseta takaisin tavallinen sprite
        // The second-press window lasts 0.45 s, while the pressed sprite resets at 0.35 s.
        Invoke("OnTuplaKlikkausPaassa", 0.45f);
    }
	
	public virtual void OnTuplaKlikkausAnimPaassa(){
        nuoliOikeaSr.sprite = rndSpritet[13]; //X-painettuna - aseta tavalliseksi!
    }
	
	public virtual void OnTuplaKlikkausPaassa(){ //kun tuplaklikkauksen aika on kulunut
		kerranKlikattu = false; //nollataan tuplaklikkaus
	}
	
	public virtual void OnTuplaKlikkausenEstoPaassa(){ //asetetaan tuplaklikkauksen esto pois
		tuplaKlikkauksenEsto = false;
	}
	
	public virtual void AloitaNopeanKlikkauksenEsto(){
	}
	

	
	public virtual void TyopaikkaExpandAnim(){
		if(expandKyltti.plTila != plTilat.liikkuu1 && expandKyltti.plTila != plTilat.liikkuu2){ //jos animaatio ei vielä käynnissä
			// A y of 0.38 or below counts as the lowered sign.
			if(expandKyltti.HaePaikkaY() <= 0.38f) //ollaan alhaalla
				expandKyltti.Kaynnista(); //käynnistä animaatio
			else //ollaan normaalilla paikalla
				expandKyltti.Takaisin(); //palauta takaisin
		}else{ //jos on jo käynnissä
			// While the closing movement runs, a tap leaves the sign alone. AvaaKerrosNakyma is
			// called in every case.
			if(expandKyltti.plTila == plTilat.liikkuu1) //jos avataan
				expandKyltti.Takaisin();
		}
		AvaaKerrosNakyma(); //avataan/suljetaan nakyma
	}
	
	public virtual void TyopaikkaExpandAnim(bool ylos){ //samalla lailla mutta boolin mukaan
		if(ylos) //jos avataan
			expandKyltti.Kaynnista();
		else //jos suljetaan
			expandKyltti.Takaisin();
	}
	
	public virtual void TyopaikkaExpandAnimPidenna(){
		float aMaara = expandKyltti.HaeAikaLisays(); //haetaan aikalisäys
		// This tops the extra time up to 5 s. For example, 2 s already added gets 3 s more. At 5 s
		// or above nothing happens, and the sign is not opened either.
		if(aMaara < 5f){ //alle 5 sekunttia -> voi pidentää
			TyopaikkaExpandAnim(true); //avaa kyltti
			expandKyltti.PidennaAikaa(5f - aMaara); //pidennetään aikaa
		}
	}

	
	public virtual void AvaaSubGUI1(bool kauppaVisible){
		subGUI1.SetActive(kauppaVisible);
	}
	

	
	public virtual IEnumerator AloitaElokuva(int nro){
		elokuvaKaynnissa = true;
		// The movie is marked watched at its start, so the all-watched check in LopetaElokuva
		// already counts it.
		PlayerPrefs.SetInt("ElokuvaKayty" + nro, 1); //merkataan elokuva käydyksi
		var instance = (GameObject)Instantiate(elokuva[nro].myPrefab, new Vector3(-160, 0, 0), this.transform.rotation); //spawnataan varsinainen prefab
		// oliMutellaAlussa is set only for movies 0 and 4, and LopetaElokuva reads it only for
		// those two.
		if((nro == 0 || nro == 4) && !musicManager.OnkoMutella()){ //jos aloitetaan tutorial tai johdatteleva elokuva eikä mute ole päällä
			oliMutellaAlussa = false;
			StartCoroutine(musicManager.FadeMainMusic(2));
		}else if((nro == 0 || nro == 4) && musicManager.OnkoMutella())
			oliMutellaAlussa = true;
		yield return new WaitForSeconds(2); //odotetaan 2 sek
		var val = -120;
		var myPos = GameObject.Find("Main Camera").transform.position; //haetaan kameran positio
		myPos.x = val; //asetetaan x
		GameObject.Find("Main Camera").transform.position = myPos; //takaisin transformiin muutettuna
		// Movies 3 and 4 move on to x -160, where the prefab was spawned.
		if(nro == 3 || nro == 4){ //audition elokuva!
			var val1 = -160;
			var myPos1 = GameObject.Find("Main Camera").transform.position; //haetaan kameran positio
			myPos1.x = val1; //asetetaan x
			GameObject.Find("Main Camera").transform.position = myPos1; //takaisin transformiin muutettuna
		}
		tc.NotificationValotPaalle(false); //otetaan notification valo pois päältä
	}
	
	public virtual void LopetaElokuvaWrapper(int nro){
		StartCoroutine(LopetaElokuva(nro));
	}
	
	public virtual IEnumerator LopetaElokuva(int nro){
		elokuvaKaynnissa = false;
		AvaaKauppa(); //avataan kauppa
		SiirraKamera("Home"); //palautetaan kamera takaisin
		tc.NotificationValotPaalle(true); //palautetaan notification valo
		if((nro == 0 || nro == 4) && !oliMutellaAlussa){//tutorial tai johdattelu musiikkeineen
			musicManager.OdotaJaAloitaMusiikkiAlusta(); //jos ei ollut alussa mutella, aloitetaan musiikki
			musicManager.AsetaMusiikki(1); //aloitetaan tausta musiikki
		}
		AsetaAchievement((int)AchIndeksit.MovieDate); //käyty elokuvissa
		// The loop breaks at the first unwatched movie, so 28 is sent only when every key exists.
		// An empty list never sends it.
		for(int i = 0; i < elokuva.Length; i++){ //käydään läpi
			if(PlayerPrefs.HasKey("ElokuvaKayty" + i) == false){ //jokin elokuva käymättä
				break;
			}
			if(i == elokuva.Length - 1) //kaikki käyty!
				AsetaAchievement(28);
		}
		var _palkintoExp = elokuva[nro].palkintoExp;
        // For example, palkintoExp 100 with a multiplier of 3 shows 300 xp.
        var _lopullinenExp = _palkintoExp * prestigeXpKerroin;
        AvaaIkkuna("You gained\n" + Tietoja.MuotoileRahamaaraLong(_lopullinenExp) + " xp!"); //näytetään saatu xp
		// The splash and the task point wait until the pop-up has closed.
		while(ikkunatila == IkkunaTilat.ModalWindow) //odotetaan kunnes pop-up suljettu
			yield return null;
		coinSplash.Aloita(2, elokuva[nro].palkintoExp, Vector2.zero);
		TaskPiste(TaskTyyppi.BuyAnyTrip, 1); //kasataan taskeja
		if(nro == 4 && pec.OnkoVaatettaAvattu("paita", 111) == false){ //audition paita ei ole avattu ja kyseessä on oikea elokuva
			AvaaVaate("paita", 111, false); //avataan paita
		}
	}
	
	public virtual void LahetaLeaderboardille(){
		// SendMessage runs synchronously, so each board index is set before its value arrives. The
		// Long variant carries the long values.
		SendMessage("AsetaNLeaderboard", 0);
		SendMessage("AsetaLeaderboardsLong", rahaaKaytetty);

		SendMessage("AsetaNLeaderboard", 1);
		SendMessage("AsetaLeaderboards", vcKaytetty);

		SendMessage("AsetaNLeaderboard", 2);
		SendMessage("AsetaLeaderboards", HaeHuonemaara());

		SendMessage("AsetaNLeaderboard", 3);
		SendMessage("AsetaLeaderboardsLong", ennatysCPM);

		SendMessage("AsetaNLeaderboard", 4);
		SendMessage("AsetaLeaderboards", kolikoitaHeitetty);

		SendMessage("AsetaNLeaderboard", 5);
		SendMessage("AsetaLeaderboards", PlayerPrefs.GetInt("Taskeja", 0));

		SendMessage("AsetaNLeaderboard", 6);
		SendMessage("AsetaLeaderboards", PlayerPrefs.GetInt("PongVoitot", 0));

		SendMessage("AsetaNLeaderboard", 7);
		SendMessage("AsetaLeaderboards", PlayerPrefs.GetInt("BussimatkaYhteensa", 0));

		SendMessage("AsetaNLeaderboard", 8);
		SendMessage("AsetaLeaderboards", HaePrestigeKerrat());

		SendMessage("AsetaNLeaderboard", 9);
		SendMessage("AsetaLeaderboards", PlayerPrefs.GetInt("JackOmaScore", 0));
	}
	
	public virtual void AvaaLeaderboardit(){
		// The reconnect is only started here. The leaderboard opens without waiting for it.
		if(!yhdistetty)
			StartCoroutine(AsetaGooglePlaytakaisin()); //yritetään connectata uudelleen
		SendMessage("AvaaLeaderboards");
	}
	
	public virtual void AvaaAchievementit(){
		if(!yhdistetty)
			StartCoroutine(AsetaGooglePlaytakaisin()); //yritetään connectata uudelleen
		SendMessage("NaytaAchievements");
	}
	
	public virtual void AsetaAchievement(int nro){
		SendMessage("Achievement", nro);
	}
	
	public virtual IEnumerator AsetaAchievementKunYhdistetty(int nro){
		var aikaMax = 20; //max aika, kuinka kauan yritetään achievementin setata
		var kAika = 0f;
		// Polls every 0.5 s while kAika is at most 20, which is up to 41 waits or 20.5 s. After
		// that it sends the achievement anyway, connected or not.
		while(yhdistetty == false && kAika <= aikaMax){ //odota yhdistystä tai kunnes aika täyteen
			yield return new WaitForSeconds(0.5f);
			kAika += 0.5f;
		}
		AsetaAchievement(nro); //laukaistaan achievement
	}
	
	public virtual void AsetaYhdistetty(bool uusiArvo){
		yhdistetty = uusiArvo;
	}
	
	public virtual IEnumerator TarkistaAchievementit(){
		if(yhdistetty == false) //ei yhdistetty
			yield break;
		// Runs once after the tutorial is complete. The marker is written only at the end, so a
		// check stopped midway repeats next time.
		if(tutorial < 50 || PlayerPrefs.HasKey("ACHITarkistettu")) //tutoriaali ei ole käyty kokonaan tai achievementit on jo tarkistettu
			yield break;
		
		print("Tarkistetaan statsit");
		yield return new WaitForSeconds(0.2f);
		tc.TarkistaAchievementit();
		yield return new WaitForSeconds(0.5f);
		if(HaePrestigeKerrat() >= 1)
			AsetaAchievement(42);
		if(ymparistolevel > 0)
			AsetaAchievement(0);
		if(ymparistolevel > 1)
			AsetaAchievement(1);
		if(ymparistolevel > 2)
			AsetaAchievement(2);
		if(ymparistolevel > 3)
			AsetaAchievement(38);
		if(ymparistolevel > 4)
			AsetaAchievement(39);
		yield return new WaitForSeconds(0.2f);
		if(elainlevel > 11)
			AsetaAchievement(34);
		if(elainlevel > 5)
			AsetaAchievement(3);
		yield return new WaitForSeconds(0.2f);
		// Achievement 6 is sent on every pass that gets this far.
		AsetaAchievement(6);
		yield return new WaitForSeconds(0.3f);
		// Each threshold is checked on its own, so a high count also sends every lower one.
		if(kolikoitaHeitetty >= 250000)
			AsetaAchievement(10);
		if(kolikoitaHeitetty >= 50000)
			AsetaAchievement(9);
		if(kolikoitaHeitetty >= 10000)
			AsetaAchievement(8);
		if(kolikoitaHeitetty >= 1000)
			AsetaAchievement(7);
		yield return new WaitForSeconds(0.2f);
		if(tc.kerrokset > 0)
			AsetaAchievement(15);
		if(tc.kerrokset > 2)
			AsetaAchievement(16);
		yield return new WaitForSeconds(0.2f);
		if(rahaaKaytetty >= 100000000)
			AsetaAchievement(19);
		if(rahaaKaytetty >= 20000000)
			AsetaAchievement(18);
		if(rahaaKaytetty >= 1000000)
			AsetaAchievement(17);
		yield return new WaitForSeconds(0.2f);
		if(vcKaytetty >= 25)
			AsetaAchievement(20);
		if(vcKaytetty >= 1000)
			AsetaAchievement(21);
		yield return new WaitForSeconds(0.3f);
		if(level >= 50)
			AsetaAchievement(36);
		if(level >= 40)
			AsetaAchievement(32);
		if(level >= 25)
			AsetaAchievement(31);
		if(level >= 10)
			AsetaAchievement(30);
		yield return new WaitForSeconds(0.3f);
		if(PlayerPrefs.GetInt("SideTaskit", 0) >= 1)
			AsetaAchievement(11);
		if(PlayerPrefs.GetInt("SideTaskit", 0) >= 20)
			AsetaAchievement(12);
		// Only from here on is the check skipped for good.
		PlayerPrefs.SetInt("ACHITarkistettu", 1);
	}
	
	//PRESTIGE

	public virtual void AsetaPrestigeEdut(){ //hae prestigekerrat ja aseta prestige edut sen perusteella
		int _prestigeKerrat = HaePrestigeKerrat();
		prestigeXpKerroin = HaePrestigeXpEtuKerroin(_prestigeKerrat);

		// The pet multiplier must be set before ElainUpgrade, which recomputes money multipliers
		// from it.
		float _prestige = HaePrestigeEtuKerroin(0, prestiget[0]); //aseta elainlisäkerroin
		sIhmiset.AsetaElainPrestigeKerroin(_prestige);
		sIhmiset.ElainUpgrade(elainlevel); //huolehtii rahakertoimien laskusta
		var _prestige1 = HaePrestigeEtuKerroin(1, prestiget[1]); //aseta tyopaikan rahantuottokerroin
		float _maxNumero = 400;
		// The value is kept between 1 and 400. Values below 1 are raised without any warning.
		tc.prestigePalkkaKerroin = Mathf.Clamp(_prestige1, 1f, _maxNumero); //ettei ikinä mene yli maksimin
		if(_prestige1 > _maxNumero)
			Debug.LogWarning("Prestigepalkka suurempi kuin max mahdollinen! Muutettiin pienemmaksi!");
		float _prestige2 = HaePrestigeEtuKerroin(2, prestiget[2]); //aseta heittomäärän arvon kerroin
		// The cast truncates. For example, 2.7 becomes 2.
		prestigeHeittoKerroin = (int)_prestige2;

		float _prestige3 = HaePrestigeEtuKerroin(3, prestiget[3]); //aseta imperiumin prestigekerroin
		imperium.AsetaPrestigeKerroin(_prestige3);
	}
	
	public virtual float HaePrestigeEtuKerroin(int prestigeTyyppi, int nPrestigeLevel){
        if (prestigeTyyppi == 0){ //lemmikit
			// Past the table the formula is 6 + (n - 2) * 2, so level 5 gives 12. It does not
			// depend on the table length.
			if(nPrestigeLevel >= prestigeElain.Length) //taulukon yli menevät levelit
				return 6 + ((nPrestigeLevel-2) * 2);
			return prestigeElain[nPrestigeLevel];
		}else if(prestigeTyyppi == 1){ //tyopaikka
			// Past the table this adds 1 per level above the last index. For example, a last entry
			// of 5 at index 9 gives 8 for level 12.
			if(nPrestigeLevel >= prestigePalkka.Length) //taulukon yli menevät levelit
				return prestigePalkka[prestigePalkka.Length-1] + (1f * (nPrestigeLevel - (prestigePalkka.Length - 1)));
			return prestigePalkka[nPrestigeLevel];
		}else if(prestigeTyyppi == 2){ //heitto
			if(nPrestigeLevel >= prestigeHeittokolikko.Length) //taulukon yli menevät levelit
				return prestigeHeittokolikko[prestigeHeittokolikko.Length - 1] + 1 * (nPrestigeLevel - (prestigeHeittokolikko.Length - 1));
			return prestigeHeittokolikko[nPrestigeLevel];
		}else if(prestigeTyyppi == 3){ //imperium
			// For example, level 2 gives 1 + 3.2 = 4.2.
			return 1 + (nPrestigeLevel * 1.60f);
		}
		// Any unknown type yields 0. A negative level indexes out of range.
		return 0;
	}
	
	public virtual int HaePrestigeXpEtuKerroin(int haettavaLvl){ //palauttaa prestigen xp-kertoimen
		if(haettavaLvl < prestigeXpEtuKertoimet.Length){
			return prestigeXpEtuKertoimet[haettavaLvl];
		}else{
			// Past the table this is 700000 + (lvl - 20) * 50000, so level 22 gives 800000. The 20
			// is fixed, not the table length.
			return 700000 + ((haettavaLvl - 20) * 50000);
		}
	}
	
	public virtual void AvaaPrestigeUI(bool ottopreVarmistus){ //avaa prestigeui
		prestigeUI.SetActive(ottopreVarmistus);
		if(ottopreVarmistus){ //avataan sivu 2
			AvaaPrestigeSivu(2);
		}
		// cc.tila is 0 while the prestige UI is open and 7 once it closes.
		if(ottopreVarmistus) //liikuta kamera paikalleen!
			cc.tila = 0;
		else
			cc.tila = 7;
	}
	
	public virtual void AvaaPrestigeSivu(int sivuNro){ //vaihda sivua
		// Only the page numbered sivuNro stays active. An out-of-range number hides every page.
		for(int i = 0; i < prestigetSivut.Length; i++){ //vaihdetaan sivua
			if(i == sivuNro){
				prestigetSivut[i].SetActive(true);
			}else
				prestigetSivut[i].SetActive(false);
		}
		if(sivuNro == 1){ //sivu, jossa voidaan jakaa uusia pisteita
			prestigeAlusta.AlustaTiedot(prestiget, PlayerPrefs.GetInt("PrestigeMaxPoints", 3));
		}else if(sivuNro == 2){ //ollaan prestigeinfoilla
            //xp kertoimen teksti
            var _xpKerrat = HaePrestigeXpEtuKerroin(HaePrestigeKerrat()+1);
			// This shows the multiplier after one more prestige, not the current one. At 100000 or
			// more the shorter wording is used.
			var _teksti = Tietoja.MuutaTekstiVarikoodi("" + _xpKerrat, "AC8856FF"); //oranssi
			(GameObject.Find("PrestigeSivuXpTeksti").GetComponent(typeof(TextMesh)) as TextMesh).text = (_xpKerrat < 100000) ? "x" + _teksti + " XP FOR YOUR BEGGAR" : "x" + _teksti + " XP FOR BEGGAR"; 
            //prestigepoints info
            (GameObject.Find("UDSivu1BoostPointsTeksti").GetComponent(typeof(TextMesh)) as TextMesh).text = Tietoja.MuutaTekstiVarikoodi("" + PlayerPrefs.GetInt("PrestigeMaxPoints", 3), "AC8856FF") + " Boost points";
        }
	}
	
	public virtual void AvaaPrestigeGoldenWorkers(bool avaa){
		// Reopening while already open skips the rebuild.
		if(avaa && tc.goldenWorkerCanvas.activeInHierarchy) //jos avataan ja on jo auki
			return;
		tc.goldenWorkerCanvas.SetActive(avaa);
		if(avaa) //aseta tämänhetkiset tiedot
			tc.RakennaPrestigeGoldenWorkers();
	}
	
	public virtual void OnPrestigeGoldenWorkerPainettu(int tyoNro){ //työntekijä, jota painetaan
		AsetaIkkunanLayer(200); //ikkuna etualalle
		ikkunaScript.AsetaNapitEteen(true); //napit on nyt disabloitu
		
		StartCoroutine(NostaKultaiseksi(tyoNro)); //kysytään varmistus ja asetetaan kultaiseksi!
	}
	
	/// <summary>
	/// Each line shows the value one level above the current points.
	/// </summary>
	public virtual void RakennaPrestigeSivu(){
		(GameObject.Find("PrestigeTeksti0").GetComponent(typeof(TextMesh)) as TextMesh).text = "x" + HaePrestigeEtuKerroin(0, prestiget[0] + 1) + " money from pets";
		(GameObject.Find("PrestigeTeksti1").GetComponent(typeof(TextMesh)) as TextMesh).text = "Workers will make " + Mathf.Round(HaePrestigeEtuKerroin(1, prestiget[1] + 1) * 100 - 100) + "% more profit";
		(GameObject.Find("PrestigeTeksti2").GetComponent(typeof(TextMesh)) as TextMesh).text = "x" + HaePrestigeEtuKerroin(2, prestiget[2] + 1) + " value for every coin thrown";
	}
	
	public virtual string HaePrestigeTeksti(int nro, string varikoodi, int pisteitalisatty){
		var _teksti = string.Empty + HaePrestigeEtuKerroin(nro, prestiget[nro] + pisteitalisatty);
		// Types 1 and 3 show the part above 1 as a percentage. For example, type 3 at level 1 is
		// 2.6, shown as 160.
		if(nro == 1 || nro == 3) //prosentti
			_teksti = string.Empty + Mathf.Round(HaePrestigeEtuKerroin(nro, prestiget[nro] + pisteitalisatty) * 100 - 100);
		
		// Any nro above 2 gets the Change on Tour wording.
		if(pisteitalisatty > 0) //varikoodaus mikäli on lisätty pisteitä
			_teksti = Tietoja.MuutaTekstiVarikoodi(_teksti, varikoodi);
		
		//palauttaa eri tekstin tyypin mukaan
		if(nro == 0) //elaimet
			return "x" + _teksti + " money from pets";
		else if(nro == 1) //palkka
			return "Workers will make " + _teksti + "% more profit";
		else if(nro == 2) //Heitto
			return "x" + _teksti + " value for every coin thrown";
		else //ctb robots
			return _teksti + "% more coins from Change on Tour";
	}
	
	public virtual void OnPrestigeKohtaPainettu(int nro){ //kun kohtaa painetaan
		// Presses are ignored while a modal window is open.
		if(ikkunatila == IkkunaTilat.ModalWindow){ //ikkuna jo auki
			return;
		}
		prestigeAlusta.OnKohtaPainettu(nro);
	}
	
	public virtual IEnumerator OstaPrestigePisteita(){ //Ostetaan uusi piste
		AsetaIkkunanLayer(200); //ikkuna etualalle
		ikkunaScript.AsetaNapitEteen(true); //napit on nyt disabloitu
		var _hinta = prestigeAlusta.HaePisteHinta();
		AvaaIkkunaYN("Buy one more point\nfor " + _hinta + " Virtual Cards?\n\nyou can also use this\n" + "point in future donations"); //kysymysikkuna
		// 0 means no answer yet. 1 is no, and every other value goes ahead.
		while(YNVastaus == 0){ //odotetaan vastausta
			yield return new WaitForSeconds(0);
		}
		if(YNVastaus == 1){ //kieltävä vastaus
			ikkunaScript.MuutaLayeritAlkuun(); //vaihdetaan layerit kuntoon
			ikkunaScript.AsetaNapitEteen(false); //napit jälleen käytössä
			yield break;
		}
		
		// Funds are checked before anything is deducted. Every exit path restores the layers and
		// buttons.
		if(setelit < _hinta){ //setelit eivät riitä
			AvaaIkkuna("You don't have enough\nVirtual Cards to do that!");
			while(ikkunatila == IkkunaTilat.ModalWindow) //pop-up ikkuna
				yield return null;
			ikkunaScript.MuutaLayeritAlkuun(); //vaihdetaan layerit kuntoon
			ikkunaScript.AsetaNapitEteen(false); //napit jälleen käytössä
			yield break;
		}

		// Cards, spent total and max points change together and are then saved in one go.
		setelit -= _hinta; //vahennetaan setelit
		LisaaVCKaytetty(_hinta); //lisätään _hinta vcKaytettyyn
		PlayerPrefs.SetInt("PrestigeMaxPoints", PlayerPrefs.GetInt("PrestigeMaxPoints", 3) + 1);
		TallennaOleelliset(); //tallennetaan edellä mainitut	
		prestigeAlusta.OnPisteOstettu(); //kerrotaan alustalle että piste ostettiin

		PaivitaTekstit(); //laita valuutat paikalleen
		ikkunaScript.MuutaLayeritAlkuun(); //vaihdetaan layerit kuntoon
		ikkunaScript.AsetaNapitEteen(false); //napit jälleen käytössä
		SoitaAani(17); //ääniefekti
	}
	
	public virtual IEnumerator OnOtaPrestigeIlmoitus(){ //ilmoitus käyttämättömistä pisteistä
		AsetaIkkunanLayer(200); //ikkuna etualalle
		ikkunaScript.AsetaNapitEteen(true); //napit on nyt disabloitu
		AvaaIkkuna("You must use all\nyour points!"); //ilmoitusikkuna
		while(ikkunatila == IkkunaTilat.ModalWindow) //pop-up ikkuna
			yield return null;
		ikkunaScript.MuutaLayeritAlkuun(); //vaihdetaan layerit kuntoon
		ikkunaScript.AsetaNapitEteen(false); //napit jälleen käytössä
	}
}
