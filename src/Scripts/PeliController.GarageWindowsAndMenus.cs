/*
 * Runs the garage screens, the modal message window and the scrolling bottom menu for one partial
 * MonoBehaviour controller. Garage openers dress the display model, build the garage from
 * furnishing codes, move the camera and set the place state. Purchases and other questions go
 * through the modal window: callers open it, then poll YNVastaus until AsetaYNVastaus answers.
 * Windows queue on ikkunaAuki, and each one stores the previous window state in tempIkkunatila so
 * that closing can restore it. The garage tutorial moves forward through varastoTutorial, which is
 * saved to PlayerPrefs after every step.
 */
using UnityEngine;
using System.Collections;

public partial class PeliController:MonoBehaviour {
	#region Varasto
	/// <summary>
	/// Returns empty data when the empire is not bought and no pre-prestige flag is stored;
	/// otherwise builds one entry per beggar from PlayerPrefs keys suffixed by index, so entry 2
	/// reads "ImperiumSukupuoli2", "ImperiumVKoodi2" and so on.
	/// </summary>
	public virtual ImperiumPrestigeTiedot HaeImperiumTiedot() {
		if (!imperium.OnkoOstettu() && !PlayerPrefs.HasKey("ImperiumOstettuEnnenPrestigea")) return new ImperiumPrestigeTiedot();
		int kerjalaistenMaara = imperium.HaeKerjalaistenMaara();
		// Falls back to the count saved before prestige when the live count is 0 or 1, e.g. live 1
		// and stored 4 gives 4; a stored 0 keeps the live value.
		if (kerjalaistenMaara <= 1 && PlayerPrefs.GetInt("KerjalaistenMaaraEnnenPrestigea", 0) >= 1 ) kerjalaistenMaara = PlayerPrefs.GetInt("KerjalaistenMaaraEnnenPrestigea", 0);
		print("OSTETUT : " + kerjalaistenMaara);
		ImperiumPrestigeTiedot testiImperiumTiedot = new ImperiumPrestigeTiedot();
		testiImperiumTiedot.Init(kerjalaistenMaara);
		// Missing keys read as PlayerPrefs defaults, 0 for the ints and an empty string for the
		// clothing code.
		for (int i=0; i < testiImperiumTiedot.kerjalaiset.Length; i++) {
			testiImperiumTiedot.kerjalaiset[i].imperiumSukupuoli = PlayerPrefs.GetInt("ImperiumSukupuoli" + i);
			testiImperiumTiedot.kerjalaiset[i].imperiumVKoodi = PlayerPrefs.GetString("ImperiumVKoodi" + i);
			testiImperiumTiedot.kerjalaiset[i].imperiumPaita = PlayerPrefs.GetInt("ImperiumPaita" + i);
			testiImperiumTiedot.kerjalaiset[i].imperiumJalka = PlayerPrefs.GetInt("ImperiumJalka" + i);
		} 
		return testiImperiumTiedot;
	} 
  
	/// <summary>
	/// Entering the own garage while varastoTutorial is 1 moves the tutorial to step 2, which hides
	/// the hint box and shows the welcome message.
	/// </summary>
	public virtual void AvaaVarasto() {
		string vaateKoodi = iKerjalainen.HaeVaateKoodi();
		((Ihminen) GameObject.Find("VarastoMalli").GetComponent(typeof(Ihminen))).VaihdaVaatteetKoodilla(vaateKoodi);
		SiirraKamera("Varasto");
		VaihdaPaikkaTila(PaikkaTilat.Varasto);
		tc.TaskValoKokonaanPaalle(false);
		if (varastoTutorial == 1) VarastoTutorial();
		SendMessage("PaivitaJackCacheSeuraavalla");
	} 
  
	/// <summary>
	/// The menu is open when this runs, so AvaaMenu takes its closing branch with a 0.1 s wait; the
	/// 0.11 s delay puts AvaaVarasto just after that wait ends. VarmistaNapit is invoked twice, at
	/// 0.15 s and 0.2 s.
	/// </summary>
	public virtual void AvaaVarastoMenusta() {
		StartCoroutine(AvaaMenu());
		subGUI1.SetActive(false);
		Invoke("AvaaVarasto", 0.11f);
		Invoke("VarmistaNapit", 0.15f);
		Invoke("VarmistaNapit", 0.2f);
	} 
  
	/// <summary>
	/// From the second invite onward the fade plays and the build waits 1.7 s; the first call only
	/// raises the counter to 1 and builds at once.
	/// </summary>
	public virtual IEnumerator AvaaVarastoBegchatista(bool omaVarasto) {
		varasto.varastoInviteKerrat ++;
		if  (varasto.varastoInviteKerrat >= 2) {
			StartCoroutine(((FaderV2) GameObject.Find("VarastoMustaa").GetComponent(typeof(FaderV2))).FadeInOut(1));
			yield return new WaitForSeconds(1.7f);
		} 
		string vaateKoodi = iKerjalainen.HaeVaateKoodi();
		((Ihminen) GameObject.Find("VarastoMalli").GetComponent(typeof(Ihminen))).VaihdaVaatteetKoodilla(vaateKoodi);
		// Kept so that BegChatOllaankoOmassaVarastossa can report which garage is shown.
		begChatOmaVarasto = omaVarasto;
		if (!omaVarasto) {
			// A stranger's garage uses the stored stranger code and pet level; the own garage uses
			// the current furnishings and the pet picked in the menu.
			varasto.RakennaArvoilla(strangerinVarastoKoodi);
			varasto.varastoElain.VaihdaLemmikki(strangerinElainLevel);
		} else {
			varasto.RakennaArvoilla(varasto.HaeNykyisetSisustukset());
			varasto.varastoElain.VaihdaLemmikki(HaeSwIndeksiElain());
		} 
		varasto.RakennaStrangerMalli();
		// The gift button is made pressable only while no gift has been sent.
		if (!giftLahetetty) ((OnMouseGift) GameObject.Find("VRGiftVarasto").GetComponent(typeof(OnMouseGift))).SaaPainaa();

		SiirraKamera("VarastoBegChat");
		tc.NotificationValotPaalle(false);
		// Passes layer 151 to the window script so the modal window is moved to that layer for the
		// beg-chat garage view.
		AsetaIkkunanLayer(151);
		SendMessage("PaivitaJackCacheSeuraavalla");
	} 
  
	/// <summary>
	/// _nro indexes friendsControl.kaverit; the friend's garage string is unpacked into an int
	/// array before building, and the clothing code is used as an int array rather than the string
	/// the own garage uses.
	/// </summary>
	public virtual void AvaaVarastoKaveri(int _nro) {
		StartCoroutine(AvaaMenu());
		varasto.RakennaKaveriGarage(friendsControl.kaverit[_nro]);
		int[] varastoArvot = Tietoja.PuraStrTaulukko(friendsControl.kaverit[_nro].garagekoodi);
		varasto.RakennaArvoilla(varastoArvot);
		int[] vaateKoodi = friendsControl.kaverit[_nro].vKoodi;
		((Ihminen) GameObject.Find("VarastoMalli").GetComponent(typeof(Ihminen))).VaihdaVaatteetKoodilla(vaateKoodi);
		SiirraKamera("VarastoKaveri");
		subGUI1.SetActive(false);
		tc.NotificationValotPaalle(false);
		// The VarastoKaveri state stops AvaaMenu's closing branch from turning subGUI1 back on.
		VaihdaPaikkaTila(PaikkaTilat.VarastoKaveri);
		SendMessage("PaivitaJackCacheSeuraavalla");
	} 
  
	public virtual bool BegChatOllaankoOmassaVarastossa() {
		return begChatOmaVarasto;
	} 
  
	/// <summary>
	/// Leaving the garage at tutorial step 2 advances to step 3, which ends the garage tutorial.
	/// </summary>
	public virtual void PoistuVarastosta() {
		SiirraKamera("Home");
		subGUI1.SetActive(true);
		VaihdaPaikkaTila(PaikkaTilat.Kerjays);
		tc.TaskValoKokonaanPaalle(true);
		if (varastoTutorial == 2) VarastoTutorial();
	} 
  
	/// <summary>
	/// The counter is raised before the switch, so each case runs for the new value: -1 becomes 0
	/// (unlock window), closing that window gives 1 (hint), entering the garage gives 2 (welcome)
	/// and leaving it gives 3.
	/// </summary>
	public virtual void VarastoTutorial() {
		varastoTutorial ++;
		tutBoksi.YlimaaraisetPoisPaalta();
		tutTeksti3.text = string.Empty;
		float _tutstaus = 0.031f;
		Vector3 tekstiPaikka = tutBoksi.tekstiObj.GetComponent<Transform>().localPosition;
		tekstiPaikka.y = _tutstaus;
		tutBoksi.tekstiObj.GetComponent<Transform>().localPosition = tekstiPaikka;
		tutBoksi.tekstitaustaObj.SetActive(false);
		// The hint box is shown for steps 1 and 2; step 2 hides it again inside the switch.
		if (varastoTutorial >= 1 && varastoTutorial <=2 ) {
			tutBoksiObj.SetActive(true);
			((TextMesh) GameObject.Find("tutTekstia").GetComponent(typeof(TextMesh))).text = string.Empty;
			tutBoksi.SiirraAlas();
			SoitaAani(7);
		} 
		switch(varastoTutorial) {
			case 0: 
				   AvaaIkkuna("Garage unlocked!", rndSpritet[14]);
				   VaihdaVarastoMenuNappi();
				   break;
			case 1: 
				   tutTeksti2.text = "Go to your garage from the menu or\ndouble tap the right arrow";
				   varasto.tuplaklikkiObj.SetActive(true);
				   break;
			case 2: 
				   tutTeksti2.text = string.Empty;
				   tutBoksiObj.SetActive(false);
				   StartCoroutine(this.GeneerinenIkkuna.Viesti("Welcome to your garage!", "You can buy all kinds of stuff to it.\nMake it the coolest garage around!", 7));
				   varasto.tuplaklikkiObj.SetActive(false);
				   break;   
			case 3: 
				// The money-sack flags are set only when peliRatettu is 0 or 1.
				if (peliRatettu == 0 || peliRatettu == 1) {
					sIhmiset.rahasakkiSeuraavasta = true;
					rateRahasakki = true;
				} 
				// Jumping to 50 lies past every case and past the checks for 0, 1 and 2 in the
				// callers, so no later call site triggers a step.
				varastoTutorial = 50;
				break;   
		} 
		// Saved on every call so that the tutorial resumes at the same step after a restart.
		PlayerPrefs.SetInt("VarastoTutorial", varastoTutorial);
		PlayerPrefs.Save();
	} 
  
	/// <summary>
	/// Used at tutorial step 0 to swap in the garage menu button sprite and enable its collider.
	/// </summary>
	public virtual void VaihdaVarastoMenuNappi() {
		((SpriteRenderer) varastomenuBc.gameObject.GetComponent(typeof(SpriteRenderer))).sprite = varastomenuSprite;
		varastomenuBc.enabled = true;
	} 
  
	/// <summary>
	/// The exit and start-preview buttons are always the inverse of avaa; subGUI1 is hidden in both
	/// cases.
	/// </summary>
	public virtual void AvaaTarkasteluIkkuna(bool avaa) {
		tarkasteluIkkunaUI.SetActive(avaa);
		subGUI1.SetActive(false);
		decoratePreviewObj.SetActive(avaa);
		varastoPoistuObj.SetActive(!avaa);
		varastoAloitaTarkasteluObj.SetActive(!avaa);
		if (avaa) {
			varasto.RakennaTarkasteluIkkuna();
			VaihdaIkkunaTila(IkkunaTilat.VarastoKauppa);
		} else {
			varasto.LopetaTarkastelu();
			VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
		} 
	} 
  
	public virtual void VaihdatarkasteltavaTavara(bool eteenpain) {
		varasto.VaihdatarkasteltavaTavara(eteenpain);
	} 
  
	public virtual void VaihdaVarastoKategoria(int uusiK) {
		varasto.VaihdatarkasteltavaKategoria(uusiK);
	} 
  
	/// <summary>
	/// Ignored during beg chat, so the car window cannot open over the stranger's garage.
	/// </summary>
	public virtual void AvaaAutoIkkuna(bool avaa) {
		if (paikkatila == PaikkaTilat.BegChat) return;
		varastoAutoIkkunaObj.SetActive(avaa);
		varastoPoistuObj.SetActive(!avaa);
		varastoAloitaTarkasteluObj.SetActive(!avaa);
		varastoPoistuKaveriObj.SetActive(!avaa);
		if (avaa) {
			StartCoroutine(varasto.RakennaAutoIkkuna());
			VaihdaIkkunaTila(IkkunaTilat.VarastoAutoIkkuna);
		} else VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
	} 
  
	/// <summary>
	/// The checks run in order: beg chat, car cooldown, then elokuvaKaynnissa, which stops a second
	/// ride and also holds back every modal window until LopetaAutoAnimaatio clears it.
	/// </summary>
	public virtual IEnumerator AloitaAutoAnimaatio() {
		if (paikkatila == PaikkaTilat.BegChat) yield break;
		if (!varasto.VoidaankoAloittaaAutomatka()) {
			AvaaIkkuna("Car is not ready!\nPlease wait " + tc.LaskeAika(varasto.HaeAutoaikaJaljella()) );
			yield break;
		} 
		if (elokuvaKaynnissa) yield break;
		elokuvaKaynnissa = true;
		yield return new WaitForSeconds(0.1f);
		// The ride scene is spawned away from the play area at x -200, and its coroutine is
		// started by name.
		GameObject Ajelu = (GameObject) Instantiate(ajeluPrefab, new Vector3(-200, 0, 0), transform.rotation);
		AutoSceneManager ajelu = (AutoSceneManager) Ajelu.GetComponent(typeof(AutoSceneManager));
		ajelu.StartCoroutine("Kaynnista");
		tc.NotificationValotPaalle(false);
	} 
  
	/// <summary>
	/// The flag is cleared first, because Ikkuna waits while elokuvaKaynnissa is true and the
	/// reward window would otherwise never appear.
	/// </summary>
	public virtual IEnumerator LopetaAutoAnimaatio() {
		elokuvaKaynnissa = false;
		AvaaAutoIkkuna(false);
		SiirraKamera("Varasto");
		tc.NotificationValotPaalle(true);
		varasto.AutomatkaValmis();
		long expPalkinto = varasto.HaeNPalkinto();
		// The text shows the reward multiplied by prestigeXpKerroin; the loop then holds the
		// splash until the window state leaves ModalWindow.
		AvaaIkkuna("You received "+ Tietoja.MuotoileRahamaaraLong(expPalkinto*prestigeXpKerroin) + " exp!", rndSpritet[20]);
		while (ikkunatila == IkkunaTilat.ModalWindow) yield return null;
		coinSplash.Aloita(2, expPalkinto, Vector2.zero);
	} 
  
	/// <summary>
	/// Prices above 2000 are charged in coins and prices of 2000 or less in Virtual Cards, e.g.
	/// 1500 is VC and 5000 is coins. The purchase continues only after the question is answered
	/// with yes.
	/// </summary>
	public virtual IEnumerator OstaVarastoTavara() {
		VarastoSisustus tavara = varasto.HaeTarkasteltavaSisustus();
		if (tavara.avattu) yield break;
		long hinta = tavara.hinta;
		bool onkoVC = (tavara.hinta > 2000 ? false : true );
		if (!onkoVC) 
			AvaaIkkunaYN("Buy "+ tavara.nimi + "\nfor " + MuotoileRahaL(hinta) + " coins?");
		else AvaaIkkunaYN("Buy "+ tavara.nimi + "\nfor " + MuotoileRahaL(hinta) + " Virtual Cards?");
		while (YNVastaus == 0) yield return new WaitForSeconds(0);
		if (YNVastaus == 1) yield break;
		if (!onkoVC) { 
			if (slices >= hinta) {
				slices -= hinta;
				LisaaRahaaKaytetty(hinta);
				PaivitaTekstit();
				TallennaOleelliset();
			} else {
				AvaaIkkuna("You don't have\nenough coins\nto buy that.");
				yield break; 
			} 
		} else {
			if (setelit >= hinta) {
				// setelit is an int, so the long price is cast back; a failed VC check starts
				// HankiLisaaVC instead of showing a message.
				setelit = (int)(setelit - hinta);
				LisaaVCKaytetty((int)hinta);
				PaivitaTekstit();
				TallennaOleelliset();
			} else {
				StartCoroutine(HankiLisaaVC((int)hinta));
				yield break; 
			} 
		} 
		varasto.OnSisustusOstettu();
		SoitaAani(1);
	} 
  
	/// <summary>
	/// Only items that are already opened can be placed; unopened ones must be bought through
	/// OstaVarastoTavara.
	/// </summary>
	public virtual void VaihdaVarastoTavara() {
		VarastoSisustus tavara = varasto.HaeTarkasteltavaSisustus();
		if (!tavara.avattu) return;
		varasto.VaihdaSisustus();
	} 

	// IKKUNAT
	//COMMON
	public virtual IEnumerator AvaaIkkuna(string teksti, string nappiTeksti, bool YN, Sprite iSprite) {   
		//settaa ikkunan ja nappiteksti
		while (ikkunaAuki) yield return null;
		// Runs only once no window is open; Ikkuna sets ikkunaAuki on its first line, so other
		// waiting calls keep waiting for their turn.
		StartCoroutine(Ikkuna(teksti, nappiTeksti, YN, iSprite));
	} 
	public virtual void AvaaIkkunaWrapper(string teksti) {   
		AvaaIkkuna(teksti);
	} 
  
	public virtual void AvaaIkkuna(string teksti, string nappiTeksti) {   
		//settaa ikkunan ja nappiteksti
		StartCoroutine(AvaaIkkuna(teksti, nappiTeksti, false, null));
	} 
	
	public virtual void AvaaIkkuna(string teksti, Sprite iSprite) {   
		//settaa ikkunan ja nappiteksti
		StartCoroutine(AvaaIkkuna(teksti, "Continue", false, iSprite));
	} 
  
	public virtual void AvaaIkkuna(string teksti) {   
		//settaa ikkunan ja nappiteksti
		StartCoroutine(AvaaIkkuna(teksti, "Continue", false, null));
	} 
  
	/// <summary>
	/// Every YN overload passes its button text as nappiTeksti, but Ikkuna writes ikNappi only for
	/// non-YN windows, so that text ends up only in tagiTeksti.
	/// </summary>
	public virtual void AvaaIkkunaYN(string teksti, string nappiTeksti) {   
		//settaa ikkunan ja nappiteksti
		StartCoroutine(AvaaIkkuna(teksti, nappiTeksti, true, null));
	} 
  
	public virtual void AvaaIkkunaYN(string teksti, Sprite iSprite) {   
		//settaa ikkunan ja nappiteksti
		StartCoroutine(AvaaIkkuna(teksti, "Yes,No", true, iSprite));
	} 
  
	public virtual void AvaaIkkunaYN(string teksti) {   
		//settaa ikkunan ja nappiteksti
		StartCoroutine(AvaaIkkuna(teksti, "Yes,No", true, null));
	} 
  
	/// <summary>
	/// Sets ikkunaAuki first, then waits until the room at camera x -40 is closed (polled every 0.2
	/// s), the camera is not left of -110, no film, task graphics or rewards box is showing, and no
	/// special offer is opening, unless the button text is "TYHJA".
	/// </summary>
	public virtual IEnumerator Ikkuna(string teksti, string nappiTeksti, bool YN, Sprite iSprite) {   
		ikkunaAuki = true;
		//PAUSE
		//JOS TYÖHUONEESSA, ODOTA
		while (tc.HaeNHuoneTila() == 3 && (cc.HaeKameranPaikkaX() == -40 && huoneObject.activeInHierarchy)) 
			yield return new WaitForSeconds(0.2f);
		while (cc.HaeKameranPaikkaX() < -110 || elokuvaKaynnissa) yield return new WaitForSeconds(0);
		while (taskGrafiikat.activeInHierarchy || RewardsLaatikko.activeInHierarchy) yield return new WaitForSeconds(0);
		while (offeralussa && (ikkunatila == IkkunaTilat.SpecialOffer && nappiTeksti != "TYHJA")) yield return null;
		if (tutorial == 4 && subTutorial == 0) tutNuoli.Siirra(new Vector2(-1.194f,-1.9f), 0);
		else if (tutorial == 7 || tutorial == 9 || (tutorial == 11 && subTutorial == 1)  ) tutNuoli.Siirra(new Vector2(-41.194f,-1.9f), 0);
		//TOGGLE PAUSEPANEL
		isoCollider.SetActive(true);
		AvaaUIBlockPanel(true);
		// Only one previous state is stored, and SuljeIkkuna restores it.
		tempIkkunatila = ikkunatila;
		VaihdaIkkunaTila(IkkunaTilat.ModalWindow);
		//AKTIVOI IKKUNA
		ikkuna.SetActive(true);
		tagiTeksti = nappiTeksti;
		ikTeksti.text = teksti;
		ikSprite.sprite = iSprite;
		// The text sits at y 0.4 without a sprite and moves to 1.02266 when a sprite is shown.
		if (iSprite == null) {
			Vector3 ikPaikka = ikTr.localPosition;
			ikPaikka.y = 0.4f;
			ikTr.localPosition = ikPaikka;
		} else {
			Vector3 ikPaikka = ikTr.localPosition;
			ikPaikka.y = 1.02266f;
			ikTr.localPosition = ikPaikka;
		} 
		if (!YN) {
			YNNapit.SetActive(false);
			continueNappi.SetActive(true);
			ikNappi.text = nappiTeksti;
		} else {
			// The answer is reset to 0 here so that pollers such as OstaVarastoTavara wait for a
			// fresh click.
			YNVastaus = 0;
			continueNappi.SetActive(false);
			YNNapit.SetActive(true);
		} 
		// "TYHJA" hides both button sets, so that window has no button of its own to close it.
		if (nappiTeksti == "TYHJA") {
			YNNapit.SetActive(false);
			continueNappi.SetActive(false);
		} 
		ikkunaLC.Kaynnista();
	} 
  
	/// <summary>
	/// Undoes Ikkuna's changes and restores the saved window state; closing the "Garage unlocked!"
	/// window at step 0 moves the tutorial to step 1.
	/// </summary>
	public virtual void SuljeIkkuna() {
		ikkunaLC.AsetaAlkuun();
		ikkuna.SetActive(false);
		ikkunaAuki = false;
		isoCollider.SetActive(false);
		AvaaUIBlockPanel(false);
		tagiTeksti = string.Empty;
		VaihdaIkkunaTila(tempIkkunatila);
		//varaston tutu
		if (varastoTutorial == 0 && ikTeksti.text == "Garage unlocked!") VarastoTutorial();
	} 
  
	public virtual void PaivitaIkkunaTeksti(string teksti) {
		ikTeksti.text = teksti;
	} 
  
	public virtual bool OnkoIkkunaAuki() {
		return ikkunaAuki;
	} 
  
	/// <summary>
	/// Sets the answer before closing, so a poller sees 1 or 2 on its next frame; in tutorial 11 a
	/// yes also moves the arrow.
	/// </summary>
	public virtual void AsetaYNVastaus(bool vastaus) {
		if (vastaus) YNVastaus = 2;
		else YNVastaus = 1;
		SuljeIkkuna();
		if (tutorial == 11) {
			if (vastaus) tutNuoli.Siirra(new Vector2(-40, 40));
		} 
	} 
  
	public virtual void AsetaIkkunanLayer(int _uusiLayer) {
		ikkunaScript.MuutaLayer(_uusiLayer);
	} 
 
	//alamenunakymat
	public virtual IEnumerator AvaaMenu() {
		// scrollMenuLiikkuu blocks a second toggle while the open or close wait is still running.
		if (scrollMenuLiikkuu) yield break;
		float kameranPaikkaX = cc.HaeKameranPaikkaX();
		// With the camera at x 120 or -120 the menu does not toggle, and at x 40 it can only be
		// closed.
		if (kameranPaikkaX == 120|| kameranPaikkaX == -120) yield break;  //kun auto lähdössä ja spawnaa blocker, ei avaa ellei myös jätä ikkunaAuki
		if (kameranPaikkaX == 40 && !scrollMenuObj.activeInHierarchy) yield break; //pong ieunalla vältetään että isoikkunapicture nappia painettaessa jostain näkymästä ei aukea tyhjä menu.
		if (scrollMenuObj.activeInHierarchy) {
			cc2.paalla = true;
			SuljeMenuNakymat();
			VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
			// Closing sets cc.tila to 1 at the workplace and opening sets it to 0.
			if (paikkatila == PaikkaTilat.Tyopaikka)  cc.tila = 1;
			scrollMenuLiikkuu = true;
			menuClamp.Jatka();
			yield return new WaitForSeconds(0.1f);
			scrollMenuObj.SetActive(false);
			scrollMenuLiikkuu = false;
			if (paikkatila != PaikkaTilat.VarastoKaveri) subGUI1.SetActive(true);
		} else { 
			cc2.paalla = false;
			
			scrollMenuLiikkuu = true;
			scrollMenuObj.SetActive(true);
			AvaaMenuNakyma(0);
			menuClamp.Kaynnista();
			yield return new WaitForSeconds(0.05f);
			scrollMenuLiikkuu = false;
			subGUI1.SetActive(false);
			VaihdaIkkunaTila(IkkunaTilat.Menu);
			
			if (paikkatila == PaikkaTilat.Tyopaikka) cc.tila = 0;
		} 
	} 
  
	/// <summary>
	/// Before tutorial 14 only views 0, 3 and 5 are allowed, and view 9 from tutorial 12 on; e.g.
	/// tutorial 10 with view 9 is blocked, while tutorial 12 with view 9 passes.
	/// </summary>
	public virtual void AvaaMenuNakyma(int uusiNakyma) {
		if (tutorial < 14 && uusiNakyma != 3 && uusiNakyma != 0 && uusiNakyma != 5 && (uusiNakyma != 9 || tutorial < 12)) {
			AvaaIkkuna("Complete the tutorial first!");
			return;
		} 
		// Every view is hidden and then exactly one is shown; uusiNakyma must be a valid index
		// into alaMenut.
		for (int i=0; i<alaMenut.Length; i++) {
			alaMenut[i].SetActive(false);
		} 
		alaMenut[uusiNakyma].SetActive(true);
		if (uusiNakyma == 0 || uusiNakyma == 2) PaivitaVideoSprite(uusiNakyma);
		if (uusiNakyma == 1) {
			// Money earned is taken as money spent plus the current balance.
			long rahaaTienattu = rahaaKaytetty + slices;
			((UnityEngine.UI.Text) GameObject.Find("ennatysCPM").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + Tietoja.MuotoileRahamaara2Long(ennatysCPM);
			((UnityEngine.UI.Text) GameObject.Find("KolikoitaHeitetty").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + MuotoileRaha(kolikoitaHeitetty);
			
			((UnityEngine.UI.Text) GameObject.Find("ennatysHuoneet").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + MuotoileRaha(HaeHuonemaara());
			((UnityEngine.UI.Text) GameObject.Find("ennatysRahaaTienattu").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + Tietoja.MuotoileRahamaara2Long(rahaaTienattu);
			((UnityEngine.UI.Text) GameObject.Find("ennatysRahaaKaytetty").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + Tietoja.MuotoileRahamaara2Long(rahaaKaytetty);
			((UnityEngine.UI.Text) GameObject.Find("ennatysVCKaytetty").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + MuotoileRaha(vcKaytetty);
			
			((UnityEngine.UI.Text) GameObject.Find("ennatysTasks").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + MuotoileRaha(PlayerPrefs.GetInt("Taskeja",0));
			((UnityEngine.UI.Text) GameObject.Find("ennatysPong").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + MuotoileRaha(PlayerPrefs.GetInt("PongVoitot",0));
			((UnityEngine.UI.Text) GameObject.Find("ennatysBussimatka").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + Tietoja.MuotoileRahamaara2Long(PlayerPrefs.GetInt("BussimatkaYhteensa",0))+" px";
			
			((UnityEngine.UI.Text) GameObject.Find("ennatysJackScore").GetComponent(typeof(UnityEngine.UI.Text))).text = MuotoileRaha(PlayerPrefs.GetInt("JackOmaScore",0));
			((UnityEngine.UI.Text) GameObject.Find("ennatysPrestige").GetComponent(typeof(UnityEngine.UI.Text))).text = "" + MuotoileRaha(HaePrestigeKerrat());
			if (HaePrestigeKerrat() > 0) {
				UnityEngine.UI.Image ennatysPrestigeMerkki = GameObject.Find("ennatysPrestigeMerkki").GetComponent(typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image;
				ennatysPrestigeMerkki.sprite = HaePrestigeMerkki(HaePrestigeKerrat());
				ennatysPrestigeMerkki.rectTransform.localScale = new Vector2(1.15f, 1.15f);
			} 
			LahetaLeaderboardille();
			// The thresholds are checked separately, so spending 100,000,000 grants achievements
			// 19, 18 and 17 in one pass.
			if (rahaaKaytetty >= 100000000) AsetaAchievement(19);
			if (rahaaKaytetty >= 20000000) AsetaAchievement(18);
			if (rahaaKaytetty >= 1000000) AsetaAchievement(17);
			if (vcKaytetty >= 1000) AsetaAchievement(21);
			if (vcKaytetty >= 25) AsetaAchievement(20);
			StartCoroutine(TarkistaAchievementit());
		} 
		if (uusiNakyma == 2) {
			// Labels OstoTekstia1 to 5 take oikeatHinnat[0] to [4].
			for (int i=1; i<6;i++) {
				TekstiSkaalaaja ts = GameObject.Find("OstoTekstia" + i).GetComponent(typeof(TekstiSkaalaaja)) as TekstiSkaalaaja;
				ts.AsetaTeksti(oikeatHinnat[i-1]);
			} 
			if (jouluScript.specialOfferNappi.activeInHierarchy) {
				int offerTyyppi = PlayerPrefs.GetInt("OfferTyyppi", 0);
				jouluScript.AlustaSpecialOfferValikko(offerTyyppi);
				string offerHinta = Tietoja.MuotoileRahamaara4Long(HaeSpecialOfferCoinsMaara());
				jouluScript.AsetaSpecialOfferCoinsMaarateksti(offerHinta);
			} 
		} 
		if (uusiNakyma == 4) {
			// Uses vaihtoMaaratCoins[1] to [6], each multiplied by the exchange multiplier; index
			// 0 is not read here.
			for (int i=1; i<7;i++) {
				long vaihtoCoinsBaseP = vaihtoMaaratCoins[i];
				long vaihtoCoinsP = vaihtoCoinsBaseP * HaeVaihtocoinsKerroin();
				UnityEngine.UI.Text ts = GameObject.Find("VaihtoCoinsTekstia" + i).GetComponent(typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
				ts.text = "" + MuotoileRahaL(vaihtoCoinsP);
			} 
		} 
		if (uusiNakyma == 5) OnCloudValikkoAvattu();
		//ympäristön vaihtelun päivittäminen ettei sorakentällä lue maaginen seinä tmv
		if (uusiNakyma == 7) {
			Sprite _newYmparisto = paikka[swindeksi].pikkuKuva;
			((SpriteRenderer) GameObject.Find("VaihtuvaYmparistoKuva").GetComponent(typeof(SpriteRenderer))).sprite = _newYmparisto;
			Sprite _newElain = null;
			// swindeksi2 0 means no pet and shows no sprite; otherwise kokoKuvat[swindeksi2 - 1]
			// is used.
			if (swindeksi2 > 0) _newElain = ((Lemmikki) GameObject.Find("elainpaa").GetComponent(typeof(Lemmikki))).kokoKuvat[swindeksi2 - 1];
			else _newElain = null;
			((SpriteRenderer) GameObject.Find("VaihtuvaElainKuva").GetComponent(typeof(SpriteRenderer))).sprite = _newElain;
		} 
		if (uusiNakyma == 8) {
			scrNappiOtaKuvaObjt.SetActive(true);
			scrNappiKuvatOtettuObjt.SetActive(false);
		} 
		if (uusiNakyma == 9) {
			PaivitaTaskIkkuna();
			// The daily countdown starts only when it is not already updating and the third task
			// slot is empty.
			if (!taskManager.PaivitetaankoLukittuTekstia() && suoritettavat[2] == null) 
				StartCoroutine(taskManager.PaivitaDailyLukittuTeksti(LaskeAikaSeuraavaanPaivaan()));
		} 
		if (uusiNakyma == 10) AvaaFriendsValikko();
		// View 0 counts as the plain menu; every other view uses the MenuNakyma state.
		if (uusiNakyma == 0) VaihdaIkkunaTila(IkkunaTilat.Menu);
		else VaihdaIkkunaTila(IkkunaTilat.MenuNakyma);
	} 
  
	public virtual void SuljeMenuNakymat() {
		for (int i=0; i<alaMenut.Length; i++) {
			alaMenut[i].SetActive(false);
		} 
	} 
  
	public virtual void MenuBack() {
		AvaaMenuNakyma(0);
	} 
  
	public virtual void MenuSubBack(int uusiSubMenu) {
		AvaaMenuNakyma(uusiSubMenu);
	} 
  
	/// <summary>
	/// Returns without doing anything while any full-screen view, open window, blocked place state
	/// or empire, friends, quest or offer window is active.
	/// </summary>
	public virtual void AvaaKokonaanNakyma(int uusiNakyma) {
		if (kauppaObject.activeInHierarchy || 
		   tyoObject.activeInHierarchy || 
		   huoneObject.activeInHierarchy ||
		   kirjastoObject.activeInHierarchy ||
		   ikkunaAuki || 
		   kerrosNakyma.activeInHierarchy ||
		   topWorkerObj.activeInHierarchy || 
		   sarasvuoIkkunaObj.activeInHierarchy ||
		   paikkatila == PaikkaTilat.Arpa ||
		   paikkatila == PaikkaTilat.Vaatevaihto ||
		   paikkatila == PaikkaTilat.Pong ||
		   paikkatila == PaikkaTilat.BegChat ||
		   paikkatila == PaikkaTilat.Stacker ||
		   paikkatila == PaikkaTilat.Varasto ||
		   ikkunatila == IkkunaTilat.QuestIkkuna || 
		   ikkunatila == IkkunaTilat.ImperiumKauppa || ikkunatila == IkkunaTilat.ImperiumKartta || 
		   ikkunatila == IkkunaTilat.ImperiumPaikkaValinta || ikkunatila == IkkunaTilat.ImperiumValinta || 
		   ikkunatila == IkkunaTilat.ImperiumOstetaan || ikkunatila == IkkunaTilat.ImperiumValinta ||
		   ikkunatila == IkkunaTilat.FriendsValinta ||
		   ikkunatila == IkkunaTilat.SpecialOffer)   
			return;
		// AvaaMenu's opening branch shows view 0 before its first wait; the next line then
		// replaces it with the requested view.
		if (!scrollMenuObj.activeInHierarchy) StartCoroutine(AvaaMenu());
		AvaaMenuNakyma(uusiNakyma);
	} 
  
	//	alamenunakymat
	public virtual void SwVaihdaYmparistoa(int suunta) {
		// swindeksi steps by one between 0 and ymparistolevel, e.g. with level 3 at index 3 a
		// forward step is ignored.
		if (suunta > 0) {
			if (ymparistolevel <= swindeksi) return;
			else swindeksi ++;
		} else {
			if (swindeksi <= 0) return;
			else swindeksi--;
		} 
		Sprite _newYmparisto = paikka[swindeksi].pikkuKuva;
		((SpriteRenderer) GameObject.Find("VaihtuvaYmparistoKuva").GetComponent(typeof(SpriteRenderer))).sprite = _newYmparisto;
	} 
  
	/// <summary>
	/// Works like the environment stepper but is bounded by elainlevel, and index 0 clears the pet
	/// picture.
	/// </summary>
	public virtual void SwVaihdaElainta(int suunta) {
		if (suunta > 0) {
			if (elainlevel <= swindeksi2) return;
			else swindeksi2 ++;
		} else {
			if (swindeksi2 <= 0) return;
			else swindeksi2--;
		} 
		Sprite _newElain = null;
		if (swindeksi2 > 0) _newElain = ((Lemmikki) GameObject.Find("elainpaa").GetComponent(typeof(Lemmikki))).kokoKuvat[swindeksi2 - 1];
		else _newElain = null;
		((SpriteRenderer) GameObject.Find("VaihtuvaElainKuva").GetComponent(typeof(SpriteRenderer))).sprite = _newElain;
	} 
	#endregion

} 
