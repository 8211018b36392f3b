/*
 * Runs the main game controller's side flows: rewarded video ads with an hourly cap, the
 * double-pay motivator window and its upgrades, a timed interstitial ad loop, cloud save and load,
 * analytics reports and answers to network queries. Most player-facing flows are coroutines that
 * open a yes/no dialog, poll YNVastaus each frame and stop when it becomes 1. Other components are
 * reached with SendMessage by method name, so renaming a receiver silently breaks the link.
 * nVideoTyyppi is set before an ad is requested and read in VideoMainosLopussa when it ends.
 * cloudMetaData is filled by the save-found callbacks and read by the autosave check.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

using Boo.Lang.Runtime;

public partial class PeliController : MonoBehaviour {

	/// <summary>
	/// Opens or closes the top-worker panel on page sivuNro; the tutorial must have reached 50
	/// first. While page 0 stays open, worker stats refresh once a second.
	/// </summary>
	public virtual IEnumerator AvaaTopWorkers (bool avaa, int sivuNro)
    {
        if (tutorial < 50)
        {
            AvaaIkkuna("Complete the tutorial first!");
            yield break;
        }

		topWorkerObj.SetActive(avaa);

		// Stored in a field so that a later call switching pages ends the refresh loop of an
		// earlier call.
		nTopWorkerSivu = sivuNro;

		if (!avaa) {
            subGUI1.SetActive(true);
			cc.tila = 1;
			VaihdaIkkunaTila (IkkunaTilat.eiMikaan);
		} else {
			// Only the requested page stays visible; sivuNro must be a valid index into
			// topWorkerSivu.
			for (int i = 0; i < topWorkerSivu.Length; i++) topWorkerSivu [i].SetActive (false);
			topWorkerSivu [sivuNro].SetActive (true);

			subGUI1.SetActive(false);
			// tila 0 while a panel is open and 1 after closing; the same pair is used by the
			// motivator window.
			cc.tila = 0;
			float kamKohtaY = cc.HaeKameranPaikkaY ();
			Vector3 pos = topWorkerObj.transform.position;
			pos.y = kamKohtaY;
			topWorkerObj.transform.position = pos;		//Asettaa topWorker GUI:n kameran kohtaan. 
			VaihdaIkkunaTila (IkkunaTilat.TopWorkerStats);
			tc.PaivitaTopTyotehtavat ();

			// The loop ends as soon as the page changes or another window state is set, so closing
			// the panel also stops this coroutine.
			while ((nTopWorkerSivu == 0) && (ikkunatila == IkkunaTilat.TopWorkerStats)) {		//TopWorkerin statuksen sivulla paivitetaan statusta sekuntin valein
				tc.PaivitaTopWorkers ();
				yield return new WaitForSeconds (1);
			}

			// Reached when the panel was opened on page 1, or when the page was switched to 1
			// while the loop above ran.
			if (nTopWorkerSivu == 1) tc.PaivitaUnlockWorkers ();		//Lisatessä uudet työntekijät niin nämä päivittelee	
		}
	}
    #region Getterit

    /// <summary>
    /// Builds a snapshot of lifetime stats from fields and PlayerPrefs counters; a missing key
    /// reads as 0.
    /// </summary>
    virtual public Statsit HaeStatsit() {
        Statsit temp = new Statsit();

		temp.kolikoitaHeitetty = kolikoitaHeitetty;
		temp.rahaaKaytetty = rahaaKaytetty;
		temp.rahaaJaljella = slices;
		temp.vcKaytetty = vcKaytetty;
		temp.ennatysCPM = ennatysCPM;
		temp.suoritetutTaskit = PlayerPrefs.GetInt ("Taskeja", 0);
		temp.pongVoitot = PlayerPrefs.GetInt ("PongVoitot", 0);
		temp.bussimatka = PlayerPrefs.GetInt ("BussimatkaYhteensa", 0);
		temp.jackScore = PlayerPrefs.GetInt ("JackOmaScore", 0);

		// Copies four prestige entries, so both arrays need at least four slots.
		temp.prestiget [0] = prestiget [0];
		temp.prestiget [1] = prestiget [1];
		temp.prestiget [2] = prestiget [2];
		temp.prestiget [3] = prestiget [3];

		return temp;
	}
    #endregion

	//----------------------- Videomainos -----------------------

	virtual public void VideoMainos() {
		SendMessage ("NaytaVideoMainos");
	}

	//Luottokortti
	virtual public IEnumerator VideoMainosLuottokorttiin() {
		// Clears the hourly count first if the hour or day has changed, so the cap check below
		// sees the current window.
		TarkistaTunninKatsotut ();
		if (PlayerPrefs.GetInt ("TunninKatsotutVideot") >= sallitutTunninVideot) {		//Tarkistaa kuinka monta videomainosta on katsottu viimeisen tunnin sisällä
			AvaaIkkuna ("There's no video ad\navailable at this time :(");
			yield break;
		}

		AvaaIkkunaYN ("Watch a short video\nand get 1 free Virtual Card?", rndSpritet[15]);
		// Waits frame by frame for an answer; YNVastaus 1 cancels and any other nonzero value goes
		// on.
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		// The reward is chosen later from this value, when the ad reports it has finished.
		nVideoTyyppi = 0;		//Asetetaan videoMainoksen tyypiksi luottokortti

		VideoMainos ();
	}

	//Taukokahvit
	virtual public IEnumerator VideoMainosLepoon() {
		TarkistaTunninKatsotut ();
		if (PlayerPrefs.GetInt ("TunninKatsotutVideot") >= sallitutTunninVideot) {		//Tarkistaa kuinka monta videomainosta on katsottu viimeisen tunnin sisällä
			AvaaIkkuna ("There's no video ad\navailable at this time :(");
			yield break;
		}

		// The worker name comes from the current room, and the same lookup is used again in the
		// thank-you text.
		string tyoNimi = tc.HaeHuoneenTyontekijanNimi ();
		AvaaIkkunaYN ("Watch a short video\nand skip " + tyoNimi + "'s rest\nfor free?");
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		nVideoTyyppi = 1;		//Asetetaan videoMainoksen tyypiksi taukokahvit

		VideoMainos ();
	}

	/// <summary>
	/// Unlike the other two ad offers, this one does not check the hourly cap.
	/// </summary>
	virtual public IEnumerator VideoMainosTuplapalkka() {
		AvaaIkkunaYN ("Double the profit of your\nworkers by watching\na short video?", rndSpritet[17]);
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		nVideoTyyppi = 2;		//Asetetaan videoMainoksen tyypiksi tuplapalkka

		VideoMainos ();
	}

	//Funktio kutsutaan kun video pyörähtää loppuun
	//
	//0: Luottokortti
	//1: Tauko kahvia
	//2: Tuplapalkkaa

	virtual public void VideoMainosLopussa(bool onnistui) {
		// A failed or skipped ad gives no reward and is not counted toward the hourly limit.
		if (onnistui) {
			if (nVideoTyyppi == 0) {
				AvaaIkkuna ("Thanks for watching,\nYou earned a free virtual card!");
				LisaaSeteli (1);		//1 luottokortti
			} else if (nVideoTyyppi == 1) {
				AvaaIkkuna ("Thanks for watching,\n" + tc.HaeHuoneenTyontekijanNimi() + " is now fully rested!");
				tc.SkippaaLepo ();
			} else if (nVideoTyyppi == 2) AloitaTuplaPalkka ();

			// Counts only completed views; VideoMainosLuottokorttiin and VideoMainosLepoon compare
			// this value with sallitutTunninVideot.
			PlayerPrefs.SetInt ("TunninKatsotutVideot", PlayerPrefs.GetInt ("TunninKatsotutVideot") + 1);		//Lisää montako videosmainosta katsottu ja päivittele montako saa myöhemmin katsoa
			videoSaatavilla = false;
			PaivitaVideoSprite (2);		//Päivityksen jälkeen laitetaan jo katsottu videon nuoli pois, vaikka vielä ei olekkaan siirretty varastolle
			// Delayed by 0.7 seconds and called by name; it reports the nVideoTyyppi value still
			// set from this ad.
			Invoke ("LahetaAnalyticsMainosTyyppi", 0.7f);
		}
	}

	virtual public void VideoMainosEpaonnistui() {
		AvaaIkkuna ("There's no video ad\navailable at this time :(");
	}

	virtual public void TarkistaTunninKatsotut() {
		// tunti holds the day of the year and paiva the hour; they are stored under ViimePaiva and
		// ViimeTunti.
		int tunti = DateTime.Now.DayOfYear;
		int paiva = DateTime.Now.Hour;
		// Resets the count once the hour passes the stored hour or the day changes. Example: first
		// view at 14:20 on day 100 stores 14 and 100; at 14:55 nothing resets, at 15:00 the count
		// returns to 0.
		if ((paiva > PlayerPrefs.GetInt ("ViimeTunti", 0)) || (tunti != PlayerPrefs.GetInt ("ViimePaiva", 0))) PlayerPrefs.SetInt ("TunninKatsotutVideot", 0);

		// The stored day and hour change only while the count is 0, so they mark the start of the
		// current hourly window.
		if (PlayerPrefs.GetInt ("TunninKatsotutVideot") == 0) {			//Asetetaan arvot vain kun on kerran vääntynyt 0 (päivä vaihtuu), eli ekasta videomainoksesta lähtien
			PlayerPrefs.SetInt ("ViimePaiva", tunti);
			PlayerPrefs.SetInt ("ViimeTunti", paiva);
		}
	}

	/// <summary>
	/// The provider's availability is overridden to false once the hourly cap is reached, and both
	/// indicator views are refreshed.
	/// </summary>
	virtual public void VideoSaatavilla(bool saatavilla) {
		videoSaatavilla = saatavilla;
		if (PlayerPrefs.GetInt ("TunninKatsotutVideot") >= sallitutTunninVideot) videoSaatavilla = false;	//Jos jo katsotun videomainoksen määrä saatu täyteen niin piilotetaan spritet
		PaivitaVideoSprite (0);
		PaivitaVideoSprite (2);
	}

	//Sprite:ssä on EI =(ei videomainoksia) ja OK =(videomainoksia) versiot
	virtual public void PaivitaVideoSprite(int nakyma) {
		// Only the views 0 and 2 are handled; if the named object is not in the scene, nothing
		// changes.
		if (GameObject.Find ("Menu_OnkoVideoita" + nakyma) == null) return;		//Nakyman nimellinen Game Object löytää vain nakymien perusnäkymästä.

		// The Image for view 2 is looked up once and cached in nakyma2Image.
		if (nakyma == 2 && nakyma2Image == null) nakyma2Image = GameObject.Find ("Menu_OnkoVideoita" + nakyma).GetComponent<Image>();		//Nakyma 2 eli luottokortti/work button oikeassa alanurkassa, joka on Image

		if (videoSaatavilla) {
			// While a sale is active (alePaalla), view 0 keeps its current sprite even when a
			// video is available.
			if (nakyma == 0 && !alePaalla) GameObject.Find ("Menu_OnkoVideoita" + nakyma).GetComponent<SpriteRenderer>().sprite = rndSpritet [3];		//OK
			else if (nakyma == 2) nakyma2Image.enabled = true;
		} else {
			if (nakyma == 0) GameObject.Find ("Menu_OnkoVideoita" + nakyma).GetComponent<SpriteRenderer>().sprite = null;		//EI
			else if (nakyma == 2) nakyma2Image.enabled = false;
		}
	}

	/// <summary>
	/// The main GUI is hidden while the motivator window is open and shown again when it closes.
	/// </summary>
	virtual public void AvaaSarasvuoIkkuna(bool avaa) {
		sarasvuoIkkunaObj.SetActive (avaa);

		subGUI1.SetActive(!avaa);

		if (avaa) {
			cc.tila = 0;
			// Placed 0.33 units above the camera height, unlike the top-worker panel which sits at
			// the camera height.
			float kamKohtaY = cc.HaeKameranPaikkaY () + 0.33f;
			Vector3 pos = sarasvuoIkkunaObj.transform.position;
			pos.y = kamKohtaY;
			sarasvuoIkkunaObj.transform.position = pos;		//Asettaa topWorker GUI:n kameran kohtaan. 
			VaihdaIkkunaTila (IkkunaTilat.SarasvuoIkkuna);
			PaivitaSarasvuoIkkuna ();

			// The key "MinipeliPelattu71" marks the first opening, after which the speech bubble
			// object is destroyed for good.
			if (!PlayerPrefs.HasKey ("MinipeliPelattu" + 71)) {		//Jos eka kerta SarasvuoIkkunan avaus niin poistetaan SarasvuoKupla
				PlayerPrefs.SetInt ("MinipeliPelattu" + 71, 1);
				Destroy (GameObject.Find ("SarasvuoKupla"));
			}
		} else {
			cc.tila = 1;
			VaihdaIkkunaTila (IkkunaTilat.eiMikaan);
		}
	}

	virtual public void PaivitaSarasvuoIkkuna() {
		// Durations are in seconds and are shown in whole hours. Example: current 7200 and next
		// 10800 give "2 HOURS" and "+1HOUR".
		int nykyinenKertoimi = sarasvuoScript.HaeNykyinenUpgrade ().kesto / 3600;
		int kestoXTeksti = sarasvuoScript.HaeSeuraavaUpgrade ().kesto / 3600 - nykyinenKertoimi;
		int unlockPrestige = sarasvuoScript.HaeSeuraavaUpgrade ().unlockPrestige;

		GameObject.Find ("SarasvuoKestoTeksti").GetComponent<TextMesh>().text = "" + nykyinenKertoimi + " " + (nykyinenKertoimi <= 1 ? "HOUR!" : "HOURS");

		// The upgrade panel is locked at max level, or before any prestige while ymparistolevel is
		// below 3. Otherwise it is locked until the prestige count reaches the next upgrade's
		// unlockPrestige.
		if (sarasvuoScript.OnkoMaxLevel () || (ymparistolevel < 3 && HaePrestigeKerrat() == 0)) {
			sarasvuoScript.upgradeLukittuObj.SetActive (true);
			sarasvuoScript.sarasvuoUpgradeIkkuna.SetActive (false);
		} else if (HaePrestigeKerrat() < unlockPrestige) sarasvuoScript.upgradeLukittuObj.SetActive (true);
		else {
			sarasvuoScript.upgradeLukittuObj.SetActive (false);
			GameObject.Find ("SarasvuoUpgradeAikaTeksti").GetComponent<TextMesh>().text = "+" + kestoXTeksti + (kestoXTeksti <= 1 ? "HOUR" : "HOURS");
			GameObject.Find ("SarasvuoUpgradeHintaTeksti").GetComponent<TextMesh>().text = "" + sarasvuoScript.HaeSeuraavaUpgrade ().hinta;
		}
	}

	/// <summary>
	/// Closes the window, starts the motivator timer, then doubles every worker's pay.
	/// </summary>
	virtual public void AloitaTuplaPalkka() {
		AvaaSarasvuoIkkuna (false);

		sarasvuoScript.Aloita ();

		bonusPalkkaKerroin = 2;
		tc.AsetaTyontekijoilleSarasvuoKerroin (bonusPalkkaKerroin);
	}

	/// <summary>
	/// Applies the double multiplier again without restarting the timer.
	/// </summary>
	virtual public void JatkaTuplaPalkkaa() {
		bonusPalkkaKerroin = 2;
		tc.AsetaTyontekijoilleSarasvuoKerroin (bonusPalkkaKerroin);
	}

	/// <summary>
	/// Puts the multiplier back to 1 for all workers.
	/// </summary>
	virtual public void OnTuplapalkkaLoppu() {
		bonusPalkkaKerroin = 1;
		tc.AsetaTyontekijoilleSarasvuoKerroin (bonusPalkkaKerroin);
	}

	virtual public void SarasvuoObjPaalle() {
		sarasvuoMainObj.SetActive (true);
	}

	virtual public void OnSarasvuoUpgradeLukittuPainettu() {
		int unlockPrestige = sarasvuoScript.HaeSeuraavaUpgrade ().unlockPrestige;
		// Shows the prestige level the next upgrade needs, written as a Roman numeral.
		AvaaIkkuna ("Unlocked at\nUltimate Donation " + Tietoja.RoomalainenNumero (unlockPrestige));
	}

	/// <summary>
	/// Asks for confirmation, then either sends the player to get more cards or pays the price and
	/// applies the upgrade.
	/// </summary>
	virtual public IEnumerator OstaSarasvuoUpgrade() {
		long hinta = sarasvuoScript.HaeSeuraavaUpgrade ().hinta;
		AvaaIkkunaYN ("Upgrade Motivator Mike\nfor " + hinta + " Virtual Cards?");
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		if (setelit < hinta) {
			// The long price is cast to int for this coroutine.
			StartCoroutine (HankiLisaaVC ((int)hinta));
			yield break;
		}
		else {
			// Cards are deducted and saved before the motivator script is told to upgrade, then
			// texts and the window are refreshed.
			setelit = (int)(setelit - hinta);
			LisaaVCKaytetty ((int)hinta);
			TallennaOleelliset ();

			sarasvuoScript.OnSarasvuoUpgradettu ();
			PaivitaTekstit ();

			PaivitaSarasvuoIkkuna ();

			SoitaAani (17);		//Kaupan osto-ääni
		}		
	}

    //-------------- Lintumainos --------------
    virtual public void OnLintuPainettu(Vector2 splashKohta, bool vcLintu)
    {
		// Splash coordinates are made relative to the camera. A card bird always gives one card;
		// otherwise there is a 40% chance of 20 times the exchange multiplier in coins.
		if (vcLintu) coinSplash.Aloita(1, 1, splashKohta - cc.HaeKameranPaikka());		//Virtual card
		else if (UnityEngine.Random.Range(0f, 1f) < 0.4f) {				//40% chance coins
			long rahaaLinturahaa = 20 * HaeVaihtoExpKerroin();

			coinSplash.Aloita(2, rahaaLinturahaa, splashKohta - cc.HaeKameranPaikka());
		}
	}

	//----------------- Intersitial mainokset -----------
	virtual public void ArvoUusiMainos() {		//Arpoo mainokset, mainoksien väli on sekunteissa
		int paivanIntersitial = PlayerPrefs.GetInt ("PaivanIntersitial");
		if (paivanIntersitial < 2) aikaSeurMainokseen = UnityEngine.Random.Range (140, 720);
		else aikaSeurMainokseen = UnityEngine.Random.Range (720, 1400);

		// This coroutine shows the ad and then calls ArvoUusiMainos again, so one start keeps the
		// cycle going.
		StartCoroutine (AloitaMainosOdottelu ());
	}

	virtual public IEnumerator AloitaMainosOdottelu() {		// Mainoksen arpojalle odottelu
		// Loads the ad at the start of the countdown so it is ready when the timer ends.
		LataaIntersitial ();
		// Counts down one unit per second.
		while (aikaSeurMainokseen > 0) {
			aikaSeurMainokseen--;
			yield return new WaitForSeconds (1);
		}

		// Odottaa sopivaa kohtaa, jossa pelaaja ei ole kesken toimintoa.
		while (juuriHeitetty || ostetaanJotain || elokuvaKaynnissa || cc.HaeKameranPaikkaX () == -120 || cc.HaeKameranPaikkaX () == 120 || paikkatila == PaikkaTilat.BegChat) {		
			// Checks again every 3 to 9 seconds while the player is busy, including when the
			// camera sits at x = -120 or 120 or the beg chat is open.
			yield return new WaitForSeconds (UnityEngine.Random.Range (3, 10));
		}

		NaytaIntersitialMainos ();
		ArvoUusiMainos ();
	}

	virtual public void NaytaIntersitialMainos() {
		PlayerPrefs.SetInt ("PaivanIntersitial", PlayerPrefs.GetInt ("PaivanIntersitial") + 1);
		// Showing and loading go through a scene object named "Mainokset".
		GameObject.Find ("Mainokset").SendMessage ("ShowAdMobIntersitial");
	}

	virtual public void LataaIntersitial() {		//Lateen mainoksen, joka sitten näytetiin ajastimella
		GameObject.Find ("Mainokset").SendMessage ("LoadAdMobIntersitial");
	}


	#region Jotain
	//------------------------ Jotain -------------------------



	virtual public void LisaaRahaaKaytetty(long lisays) {
		rahaaKaytetty += lisays;
	}

	virtual public void LisaaVCKaytetty(int lisays) {
		vcKaytetty += lisays;
		// The running total of cards spent, not this amount alone, is passed on for task progress.
		TaskPiste (TaskTyyppi.VirtualCardsKaytetty, vcKaytetty, true);
	}

	virtual public void Tallenna64Tietoa(string tallennusnimi, long tieto) {
		// Stores a long as the Base64 text of its eight bytes, in the machine's byte order.
		byte[] aBytes = BitConverter.GetBytes (tieto);
		PlayerPrefs.SetString (tallennusnimi, Convert.ToBase64String (aBytes));
	}

	/// <summary>
	/// Reverses Tallenna64Tietoa. The key must hold eight or more decoded bytes; an empty or
	/// too-short value makes BitConverter.ToInt64 throw.
	/// </summary>
	virtual public long Hae64Tietoa(string tallennusnimi) {
		string retVal = PlayerPrefs.GetString (tallennusnimi);
		byte[] aBytes = Convert.FromBase64String (retVal);
		long aFromB64 = BitConverter.ToInt64 (aBytes, 0);
		return aFromB64;
	}
	#endregion


    virtual public IEnumerator RateIkkuna(float delay)
    {
        yield return new WaitForSeconds(delay);
        
		AvaaIkkunaYN ("Enjoy playing\nVirtual Beggar?", rndSpritet[10]);

		// Marked as asked before the player answers, so the prompt appears once even if it is
		// declined.
		PlayerPrefs.SetInt ("PeliRatettu", 2);
		peliRatettu = 2;		//Kysellaan vai tykkaako peli vaan kerran

		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		// A first No ends the flow; only two positive answers open the store page.
		if (YNVastaus == 1) yield break;

		AvaaIkkunaYN ("Would you like to\nleave a rating?\n\nIt would help us a lot.", rndSpritet[11]);
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		Application.OpenURL("market://details?id=com.PellaNo.VirtualBeggar");
	}

    //------------------------ Analytics -------------------------
    virtual public void LahetaAnalyticsPaikka()				//Lähettää tiedon mihin paikkaan pelaaja saavuttanut pelissä
    {
		// Returns at once unless the key AloitettuV20 exists.
		if (!PlayerPrefs.HasKey ("AloitettuV20")) return;

		// Tutorial below 10 sends -1, and a finished tutorial at level 0 sends 0. Every other
		// case, including tutorial exactly 10, sends ymparistolevel.
		if (tutorial < 10) SendMessage("AnalyticsPaikka", -1);		//Siivoojan saavuttama paikka on -1 jote tutorial ei mee läpi eikä siivoojaa saa palkattua
		else if (tutorial > 10 && ymparistolevel == 0) SendMessage("AnalyticsPaikka", 0);		//Tutorial mennyt läpi asettaa siivoojan lvl0
		else SendMessage("AnalyticsPaikka", ymparistolevel);
	}

	virtual public void LahetaAnalyticsMainosTyyppi() {
		SendMessage("AnalyticsMainosTyyppi", nVideoTyyppi);		//Lähettää mitä videomainoksen pelaaja katsoi
	}

	virtual public IEnumerator LahetaAnalyticsMainTask(int _ind) {
		// Sent 1.5 seconds after the call.
		yield return new WaitForSeconds (1.5f);
		SendMessage ("AnalyticsMainTask", _ind);
	}

    #region Jotain


	virtual public void VaaraVersioWrapper() {
		// Wrapper so the coroutine can be started from a plain method call or message.
		StartCoroutine (VaaraVersio ());
	}

	virtual public IEnumerator VaaraVersio() {
		// Opens a window tagged "InvalidVersion" and waits each frame until the tag changes, then
		// quits the application.
		AvaaIkkuna ("Invalid version!\n\nOnly download Virtual Beggar\non Google Play store\nor Amazon app store!", "InvalidVersion");
		while (tagiTeksti == "InvalidVersion") yield return null;
		
		Application.Quit ();
	}

    virtual public IEnumerator ResetGame () {
		// Two confirmations are needed before every PlayerPrefs key is deleted.
		AvaaIkkunaYN ("Reset Game?\n\nThis action will\nerase all your data.");
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		AvaaIkkunaYN ("Are you\nreally sure?");
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		PlayerPrefs.DeleteAll ();
		// The deletion is written to disk before the receiver of PoistaKaikkiTiedot is messaged.
		PlayerPrefs.Save();
		ResetGameSuoraan ();
	}

	virtual public void ResetGameSuoraan() {
		SendMessage ("PoistaKaikkiTiedot");
	}
	#endregion

    virtual public void OnApplicationPause(bool pause)
    {
		// Saves and flushes on pause, so data survives if the app is killed in the background.
		if (pause) {
			TallennaTiedot ();
			PlayerPrefs.Save ();
		} else {
			// On resume, the check runs by name after one second.
			Invoke ("TarkistaFBTykkays", 1);		//Kamala bugi: Facebookin like = 1 aina kun peliin palataan. Tämä on > 1 tieto kun ollaan Facebookissa
		}
	}

    virtual public void OnApplicationQuit() {
		TallennaTiedot ();
		PlayerPrefs.Save ();
	}

	//------------------------ Kauppa -------------------------

	virtual public void KauppaAlustus() {
		// Both calls set up tiers 0 and 1 of the first powerup upgrade, with their texts and
		// prices.
		powerupUpgrades[0].Alusta (0, "+50% duration", 1000);
		powerupUpgrades[0].Alusta (1, "+25% duration", 2500);
	}

	#region Jotain


	//----------------------
    virtual public void VaihdaPaikkaTila(PaikkaTilat _paikkatila) {
		paikkatila = _paikkatila;
	}

	virtual public void VaihdaIkkunaTila(IkkunaTilat _ikkunatila) {
		ikkunatila = _ikkunatila;
		// While the storage tutorial is at step 1, its double-click hint is visible only when no
		// window is open.
		if (varastoTutorial == 1) {
			if (ikkunatila == IkkunaTilat.eiMikaan) varasto.tuplaklikkiObj.SetActive (true);
			else varasto.tuplaklikkiObj.SetActive (false);
		}
	}

	virtual public float HaeKerjalaisenX() {
		// When swindeksi is 6, fixed coordinates (0, -1.893) are returned instead of the
		// character's transform.
		if (swindeksi != 6) return iKerjalainen.myTransform.position.x;
		else return 0;
	}

	virtual public float HaeKerjalaisenY() {
		if (swindeksi != 6) return iKerjalainen.myTransform.position.y;
		else return -1.893f;
	}

	virtual public string HaeKerjalaisenVaatekoodi() {
		return iKerjalainen.HaeVaateKoodi ();
	}

	//-----------------------Vaihtoraha & ostopyyntö -------------------
	virtual public void VaihtorahaWrapper(int nro) {
		// Each button wrapper starts its action and then plays button sound 4.
		StartCoroutine (Vaihtoraha (nro));
		SoitaAani (4);			//Nappiääni
	}

	virtual public void OstoPyyntoWrapper(int nro) {
		OstoPyynto (nro);
		SoitaAani (4);			//Nappiääni
	}

	//------------------------ Videomainoksen nappien wrapperit -------------------------
	virtual public void VideoMainosLuottokorttiinWrapper() {
		StartCoroutine (VideoMainosLuottokorttiin ());
		SoitaAani (4);			//Nappiääni
	}


	//----------------------- TaskController statit -------------------------

	virtual public void PeruSuoritettavaTaskWrapper(int _nro) {
		StartCoroutine (PeruSuoritettavaTask (_nro));
	}
    #endregion

    //------------------------ Kaveriverkko -------------------------

    virtual public void CHaePrestigeKerrat() {
		// Each CHae method answers a request by messaging the "Network" object with the local
		// value.
		GameObject.Find ("Network").SendMessage("VastaanotaOmatPrestigeKerrat", HaePrestigeKerrat());
	}

	virtual public void CHaeVarastokoodi() {
		int[] sisustukset = varasto.HaeNykyisetSisustukset ();
		// The current decorations are packed into one string before sending.
		string sisustuksetTxt = Tietoja.RakennaStrTaulukko (sisustukset);
		GameObject.Find ("Network").SendMessage("VastaanotaOmaVarasto", sisustuksetTxt);
	}

	virtual public void CHaeOnkoVarastoAvattu() {
		// Storage counts as unlocked from ymparistolevel 1 upward.
		bool onkoVarastoAvattu = ymparistolevel >= 1 ? true : false;
		GameObject.Find ("Network").SendMessage("VastaanotaVarastoAvattu", onkoVarastoAvattu);
	}

	virtual public void CHaeOmaID() {
		GameObject.Find ("Network").SendMessage("VastaanotaOmaID", omaID);
	}

	virtual public void CHaeOmaElainlevel() {			//Säästöpossun level
		GameObject.Find ("Network").SendMessage("VastaanotaOmaElainLevel", HaeSwIndeksiElain());
		// Also tells the network view about the device's screen type when cc reports it.
		if (cc.IPhoneX ()) GameObject.Find ("Network").SendMessage ("AsetaIPhoneX");
	}

	#region Jotain


    virtual public void AvaaUIBlockPanel(bool avaa) {
		// Both blocking panels are always switched together.
		uiBlockPanel.SetActive (avaa);
		uiBlockPanelPrestige.SetActive (avaa);
	}
    #endregion

    //------------------Cloud-------------------------------------
    virtual public IEnumerator AsetaGooglePlaytakaisin() 
	{
        // Shown when not connected; declining leaves the connection off.
        AvaaIkkunaYN ("Connect to Google Play?");
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		SendMessage ("MuutaGooglePlayPaalle");
	}

	virtual public IEnumerator CloudAutoSave(float alkuDelay) {		//Autosave cloudiin
        yield return new WaitForSeconds (alkuDelay);

		// Uploads only if local progress is ahead of the last known cloud save.
		if (VoidaankoAutosavetaCloud ()) {
			Debug.Log ("AUTOSAVE cloudiin!");
			SaveToCloud ();
		}
	}

	virtual public bool VoidaankoAutosavetaCloud() {
		// Returns false when cloud metadata exists and is initialised, and local progress is not
		// ahead of it. Ahead means more prestiges, or equal prestiges and a higher level. Example:
		// local 2 prestiges, level 10, against cloud 2 and level 12 gives false; with no metadata
		// it returns true.
		if (cloudMetaData != null && cloudMetaData.inited && (HaePrestigeKerrat () <= cloudMetaData.prestigeKerrat && (HaePrestigeKerrat () != cloudMetaData.prestigeKerrat || level <= cloudMetaData.level))) return false;
		else return true;
	}

	virtual public void AsetaiCloudConnected(bool isConnected) {
		connectedToiCloud = isConnected;
	}

	virtual public IEnumerator SaveToCloudUI () {
		if (tutorial < 50) {
			AvaaIkkuna ("Complete tutorial first!");
			yield break;
		}

		// Not connected leads to the connect prompt instead of saving.
		if (!yhdistetty) {
			StartCoroutine (AsetaGooglePlaytakaisin ());
			yield break;
		}

		AvaaIkkunaYN ("Save your game to cloud?\n\nNote: Your game will also save\nto cloud periodically");
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		// The "TYHJA" window stays open until OnCloudSaveComplete closes it.
		AvaaIkkuna ("Saving to cloud..", "TYHJA");
		SaveToCloud ();
	}

	virtual public void SaveToCloud() {
		// Every subsystem writes to PlayerPrefs and the prefs are flushed before the upload
		// message, so the upload reads current data.
		TallennaTiedot ();
		tc.TallennaOmienPeli ();
		imperium.TallennaTiedot ();
		varasto.TallennaTiedot ();
		friendsControl.TallennaTiedot ();
		sarasvuoScript.TallennaTiedot ();

		PlayerPrefs.Save ();

        SendMessage("CloudSaveDM");
	}

	virtual public void OnCloudSaveComplete(bool success) {
		// Closes the waiting window whether or not the save succeeded.
		if (ikkunaAuki) SuljeIkkuna ();
	}

	virtual public IEnumerator LoadFromCloudUI () {
		if (!yhdistetty) {
			StartCoroutine (AsetaGooglePlaytakaisin ());
			yield break;
		}

		// Loading is refused while the cloud cooldown timer runs, and the remaining time is shown.
		if (cloudHelper.CloudTimerAikaaJaljella () > 0) {
			AvaaIkkuna ("Please wait for\n<color=#90877AFF>" + tc.LaskeAika (cloudHelper.CloudTimerAikaaJaljella ()) + "</color>\nbefore loading again!");
			yield break;
		}

		AvaaIkkunaYN ("Load your last save?");
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		LoadFromCloud ();
	}


	virtual public void LoadFromCloud() {
		AvaaIkkuna ("Please wait..\n\nLoading your save from cloud", "TYHJA");

        SendMessage("LoadFromCloudDM");
	}

	virtual public void OnLoadFromCloud(bool success) {
		if (ikkunaAuki) SuljeIkkuna ();

		// A failure is reported only when the menu view is showing.
		if (!success && ikkunatila == IkkunaTilat.MenuNakyma) AvaaIkkuna ("Couldn't load your save\nfrom cloud!");
	}

	virtual public void OnCloudValikkoAvattu () {
        SendMessage("LoadAvailableCloudSavesDM");
    }

    virtual public void OnSaveGameLoydettyPC(string _tiedot) {
		// Stores the metadata of the found save; VoidaankoAutosavetaCloud compares against it.
		cloudMetaData = new SaveGameMetadataJS (_tiedot);
	}

	/// <summary>
	/// Stores the found save's metadata, shows its date, level and prestige count, and loads it if
	/// the player agrees.
	/// </summary>
	virtual public IEnumerator OnSaveGameLoydettyEnsimmainenPelikerta(string _tiedot) {		//Näytetään tämä vain kerta uudelle asentajille jos järkätty cloudi löytyi
		cloudMetaData = new SaveGameMetadataJS (_tiedot);

		AvaaIkkunaYN ("<color=#90877AFF>Save game found!</color>\n\n" + cloudMetaData.lastModified + "\nLevel: " + cloudMetaData.level + "\nUltimate Donation: " + cloudMetaData.prestigeKerrat + "\n\nDo you want to load this file?");
		while (YNVastaus == 0) {
			yield return new WaitForSeconds (0);
		}
		if (YNVastaus == 1) yield break;

		LoadFromCloud ();
	}

    virtual public void Main()
    {
        // Only sets the two image corner names.
        kuvaKulmat = new string[] { "tyo", "main" };
    }
}
