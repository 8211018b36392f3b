/*
 * Connects the main game controller to the friends service, the jumping-jack minigame, power-ups
 * and the pet, environment and clothing upgrades. Requests to the backend go out by SendMessage to
 * "...Wrapper" methods on this GameObject, and the results come back through the On... callbacks
 * here, which close the "Please wait.." window and show the outcome. Local changes raise the
 * fbTietojaPaivitetty counter, and a repeating timer started by InitFriends sends at most one
 * profile update per tick. nValittuKaveri holds the friend picked in the friends list, with -1
 * meaning none, and the selection window, removal, garage visit and chat page all read it.
 */
using UnityEngine;
using System.Collections;

public partial class PeliController : MonoBehaviour
{

	     

    #region Jackpualtis

    /// <summary>
    /// Hides the storage exit and inspect buttons while the minigame runs and spawns the minigame
    /// prefab by name so the end coroutine can find it again, then tells it which ID to use through
    /// AsetaKone.
    /// </summary>
    public void AloitaJumpingJack()
    {
        isoCollider.SetActive(true);
        jackCam.SetActive(true);

        varastoPoistuObj.SetActive(false);
        varastoAloitaTarkasteluObj.SetActive(false);
        varastoPoistuKaveriObj.SetActive(false);
        varasto.begChatPoistuObj.SetActive(false);

        VaihdaIkkunaTila(IkkunaTilat.VarastoMinipeli);

        // The clone is renamed so that LopetaLopullisestiJumpingJack can Find and Destroy it by
        // this exact name; a second copy with the same name would make that lookup ambiguous.
        GameObject jackPeli = (GameObject) Instantiate(jackPeliObj, new Vector3(80, -40, 0), Quaternion.identity);
        jackPeli.name = "JackMinipeli";

        // The ID starts as the player's own, becomes empty if not logged in, is swapped for the
        // selected friend's ID when in a friend's storage, and is replaced by the literal
        // placeholder in BegChat when the storage shown is not the player's own.
        string _omaID = omaID;

        if (_omaID == null) _omaID = string.Empty;
        if (paikkatila == PaikkaTilat.VarastoKaveri) _omaID = friendsControl.kaverit[nValittuKaveri].id;
        else if (paikkatila == PaikkaTilat.BegChat) if (!begChatOmaVarasto) _omaID = "Hae_ID_NetworkControllerista"; 

        jackPeli.SendMessage("AsetaKone", _omaID);
    }

    public void LopetaJumpingJack(int _pisteet) // Kutsutaan Jumpping Jack -controllerista, kun peli loppuu.
    {
        StartCoroutine(LopetaLopullisestiJumpingJack(_pisteet));
    }

    IEnumerator LopetaLopullisestiJumpingJack(int _pisteet) // Jumpping Jackin loppu viivastuu hieman, jotta se ehtii suorittaa viime updaten.
    {
        yield return null;

        // Reverses every step of AloitaJumpingJack in mirror order, so both methods must be
        // changed together when a UI object is added.
        VaihdaIkkunaTila(IkkunaTilat.eiMikaan);

        isoCollider.SetActive(false);
        jackCam.SetActive(false);

        varastoPoistuObj.SetActive(true);
        varastoAloitaTarkasteluObj.SetActive(true);
        varastoPoistuKaveriObj.SetActive(true);
        varasto.begChatPoistuObj.SetActive(true);

        Destroy(GameObject.Find("JackMinipeli"));
    }

    #endregion

    #region FriendsMenu

    /// <summary>
    /// Only a stored "OmaID" counts as logged in. The profile push is checked 7 s after start and
    /// then every 10 s, and the gift data reload runs at 360 s and then every 1200 s.
    /// </summary>
    public void InitFriends()
    {
        if (PlayerPrefs.HasKey("OmaID"))
        {
            omaID = PlayerPrefs.GetString("OmaID");
            InvokeRepeating("AsetaPaivitaOmatTiedot", 7, 10);
            InvokeRepeating("LataaOmatTiedotGift", 360, 1200);
            kirjauduttu = true;
        }
    }

    /// <summary>
    /// Panel 0 of kaverivalikot is the login view and panel 1 the friends list; AvaaHaluttuValikko
    /// leaves exactly one of them active.
    /// </summary>
    public void AvaaFriendsValikko()
    {
        if (omaID == null || omaID == string.Empty)
        {
            AvaaHaluttuValikko(kaverivalikot, 0);
            
            Ihminen nimiKirjaudu = (Ihminen) GameObject.Find("Kirjaudu_Malli").GetComponent(typeof(Ihminen));
            // Dresses the login preview model in the beggar's current clothing code, so the player
            // sees their own character while choosing a name.
            nimiKirjaudu.VaihdaVaatteetKoodilla(iKerjalainen.HaeVaateKoodi());

            kaveriKirjauduConfirm.AsetaPaalla(false);
        }
        else // Kirjautunut sisaan.
        {
            AvaaHaluttuValikko(kaverivalikot, 1);
            friendsControl.AsetaFirebaseFailed(false);

            // Friend data is reloaded only while the flag is set. The flag is cleared here and
            // raised again 380 s later, so opening the menu repeatedly reloads at most once per
            // 380 s. CancelInvoke first keeps only one pending timer.
            if (ladataankaverienTiedot)
            {
                AvaaIkkuna("Please wait..", "TYHJA");
                SendMessage("LataaOmatTiedotWrapper", false);
                CancelInvoke("AsetaLadataanKaverienTiedot");
                Invoke("AsetaLadataanKaverienTiedot", 380);
                ladataankaverienTiedot = false;                
            }

        }
    }

    /// <summary>
    /// Raises the reload flag, so the next opening of the friends menu retries the load instead of
    /// waiting for the 380 s timer.
    /// </summary>
    public void FirebaseFailed() // Yhteys firebaseen ei onnistunut.
    {
        if (ikkunaAuki) SuljeIkkuna();
        AvaaIkkuna("Connection error!");

        friendsControl.AsetaFirebaseFailed(true);

        TaskPiste(TaskTyyppi.KavereitaYhteensa, 999, true);

        AsetaLadataanKaverienTiedot();
    }

    public void KayttajanNimeaminenValmis(string valittunimi) // Kutsutaan nimeaminen_nakyma -scriptista, kun nimen kohdalta on "mennaan eteenpain".
    {
        // The name is kept even when it is the "INVALID_USERNAME" sentinel; HyvaksyKayttajanimi
        // checks for that sentinel and for an empty name before using it.
        valittuNimiKirjautuminen = valittunimi;
        if (valittunimi == "INVALID_USERNAME")
        {
            AvaaIkkuna("Invalid username!");
            kaveriKirjauduConfirm.AsetaPaalla(false);
        }
        else
        {
            kaveriKirjauduConfirm.AsetaPaalla(true);
        }
    }

    public IEnumerator HyvaksyKayttajanimi() // Kutsutaan _nakyma -scriptista, kun nimen kohdalta hyvaksytaan nimi.
    {
        if (valittuNimiKirjautuminen == string.Empty || valittuNimiKirjautuminen == "INVALID_USERNAME") // PW jo tehty Invalid_Username tarkastus
        {
			AvaaIkkuna("Invalid username!");
            yield break;
        }

        AvaaIkkunaYN("Do you want to use\n'" + Tietoja.MuutaTekstiVarikoodi(valittuNimiKirjautuminen, "8D8378FF") + "'\nas username?");
        // Polls each frame until the yes/no window sets a non-zero answer. A value of 1 cancels,
        // and any other non-zero answer goes on to create the user.
        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1) yield break;

        AvaaIkkuna("Please wait..", "TYHJA");

        // Sends the name together with the pipe-separated profile string, so a new account starts
        // with the current clothes, decor, levels and pet.
        string[] _tiedot = {valittuNimiKirjautuminen, HaeKerjalaiskoodi()};
        SendMessage("LuoKayttajaJosVapaaWrapper", _tiedot);
    }

    public void OnKayttajaVarattu()
    {
        if (ikkunaAuki) SuljeIkkuna();
        AvaaIkkuna("Username is already taken!");
    }

    public void OnKayttajanLuominenFail_PC()
    {
        if (ikkunaAuki) SuljeIkkuna();
		AvaaIkkuna("Couldn't connect to\nthe server.\n\nPlease try again later!");

        TaskPiste(TaskTyyppi.KavereitaYhteensa,999,true);
    }

    /// <summary>
    /// Storing the ID before AvaaFriendsValikko makes that call take the logged-in branch.
    /// InitFriends then finds the saved key and starts the periodic timers.
    /// </summary>
    public void OnKayttajaLuotu(string _omaID)
    {
        omaID = _omaID;
        PlayerPrefs.SetString("OmaID", _omaID);
        AvaaFriendsValikko();
        print("Kayttaja luotu, ID = " + _omaID);

        if (ikkunaAuki) SuljeIkkuna();

        InitFriends();

        StartCoroutine(CloudAutoSave(3));
    }

    /// <summary>
    /// Reports the current friend count to the task system once the friends main view has loaded.
    /// </summary>
    public void FriendsPaavalikkoValmis()
    {
        if (ikkunaAuki) SuljeIkkuna();

        TaskPiste(TaskTyyppi.KavereitaYhteensa, friendsControl.kaverit.Count, true);
    }

    /// <summary>
    /// Sentinel names from the view script are handled before any request is made. Only names that
    /// pass every check, including the friendsControl.OnkoKaverina duplicate check, reach
    /// SeuraaKayttajaaNimellaWrapper.
    /// </summary>
    public void AloitaSeuraaKayttajaaNimella(string _nimi) // Kutsutaan _nakyma_scriptista, kun ohjelmalta pyydetaan kaverin lisaysta.
    {
        if (_nimi == "INVALID_USERNAME")
        {
            AvaaIkkuna("Invalid username!");
            return;
        }

        else if (_nimi == "DOESNT_EXIST")
        {
            if (ikkunaAuki) SuljeIkkuna();
            AvaaIkkuna("Couldn't find that\nuser!");
            return;
        }

        else if (_nimi == "EMPTY_USERNAME")
        {
            if (ikkunaAuki) SuljeIkkuna();
            return;
        }

        else if (_nimi == "OWN_USERNAME")
        {
            if (ikkunaAuki) SuljeIkkuna();
            AvaaIkkuna("You can't follow\nyourself!");
            return;
        }

        else if (friendsControl.OnkoKaverina(_nimi))
        {
            AvaaIkkuna("You are already following\nthat player!");
            return;
        }
        
        AvaaIkkuna("Please wait..", "TYHJA");


        SendMessage("SeuraaKayttajaaNimellaWrapper", _nimi);
    }

    public void OnKaveriaSeurattuHausta() // Firebasen sci-skriptista ajetaan taman viesti, kun (poikkeuksetta kun ohjelma pyytaa seurattavaa).
    {
        // In BegChat the follow is not followed by a full own-data reload;
        // OnKaveriaSeurattuBegChatista only marks the data stale instead.
        if (paikkatila == PaikkaTilat.BegChat) return; // BegChatissa seurataan poikkeuksena muiden garaageja.
            
        print("Kaveria seurattu");
        SendMessage("LataaOmatTiedotWrapper", false);
    }

    public void OnKaveriaSeurattuBegChatista() // Muiden muut kuin FVarastot kaverit
    {
        AsetaLadataanKaverienTiedot(); // Asetetaan kaverien perustietojen paivittaminen begChat palaan.
    }

    public void OnKaverilistaTaynna()
    {
        if (ikkunaAuki) SuljeIkkuna();
        AvaaIkkuna("Your friend list\nis full!");
    }

    /// <summary>
    /// Needs at least one friend. The coin splash spawns at the button's world position minus the
    /// camera position, and type 2 is given an amount of 4000 scaled by HaeVaihtoExpKerroin.
    /// </summary>
    public void LahetaKaikilleGifts() // Kutsutaan HenkilonGift_Pc_Animaatio scriptista (PC).
    {
        if (friendsControl.kaverit.Count == 0) 
        {
            AvaaIkkuna("Add some friends first!");
            return;
        }

        SendMessage("LahetaGiftsWrapper");

        Vector3 luomispaikka = GameObject.Find("Friends_LahetaGifts").GetComponent<Transform>().position - (Vector3)cc.HaeKameranPaikka();
        coinSplash.Aloita(2, (long)(4000 * HaeVaihtoExpKerroin()), luomispaikka);
        friendsControl.OnLahetaGifKaikille();
    }

    /// <summary>
    /// Removing the "KaveriGiftOtettu"+ID key means OnKaveriKohtaPainettu stops treating this
    /// friend's gift as claimed but not yet removed.
    /// </summary>
    public void OnGiftHyvaksyttyOtetuksi(string targetID) // Firebasen sci-skripti ajaa tata, kun gift on hyvaksytty otetuksi.
    {
        print("Gift hyvaksytty otetuksi, ID: " + targetID);
        PlayerPrefs.DeleteKey("KaveriGiftOtettu" + targetID);
    }

    public void AsetaGiftAnimaatiot(int giftienMaara)
    {
        
        // Gift animations are shown when at least one gift is waiting and hidden at zero.
        AvaaValikot(giftAnimObjt, giftienMaara > 0);
    }

    public void VastaanotaOmatTiedot(string omatTiedotStr) // Firebasen sci-skriptista ajetaan tama metodi, kun (pakostakin) omat tiedot on saatu ladattua.
    {
        friendsControl.AsetaOmatTiedot(omatTiedotStr);
    }

    /// <summary>
    /// A friend with no gift (giftattu == 0) opens the selection window. A gift already marked
    /// taken only asks the backend to remove it again. Otherwise the gift is claimed and rewarded.
    /// </summary>
    public void OnKaveriKohtaPainettu(int _nro) // Menuscripteista kutsutaan tata, kun painetaan kaverin kohtaa friendsissa.
    {
        string targetID = friendsControl.kaverit[_nro].id;

        if (friendsControl.kaverit[_nro].giftattu == 0) // Kaveri ei ole lahettanyt giftia.
        {
            // The window opens on page 0 before nValittuKaveri is set; only page 1, the chat page,
            // reads nValittuKaveri.
            AvaaKaverivalintaIkkuna(true);
            friendsControl.RakennaValintaIkkuna(_nro);
            nValittuKaveri = _nro;
            gameObject.SendMessage("FBAsetaTarkasteltavanID", targetID);

            SoitaAani(3);
        } 
        else if (PlayerPrefs.HasKey("KaveriGiftOtettu" + targetID)) // Gift on jo OTETTU, mutta ei firebase ei ole huomannut.
        {
            Debug.LogWarning("Gift on jo otettu kyseiselta kaverilta!");
            SendMessage("PoistaGift", targetID);
        }
        else // Giftin otto
        {
            print("Otetaan gift");

            friendsControl.OtaGift(_nro);
            SendMessage("PoistaGift", targetID);

            // The splash position is the gift icon's world position relative to the camera, moved
            // one unit right.
            Vector3 luomispaikka = friendsControl.HaeGiftPaikka(_nro) - (Vector3)cc.HaeKameranPaikka();
            luomispaikka.x += 1;

            // Example: with a coin multiplier of 2 the base is 10000. A 1-in-3 roll doubles it to
            // 20000, a 1-in-200 roll instead makes a single type-1 coin, and a separate 1-in-7
            // roll adds a type-2 splash of 1500 times the exp multiplier.
            int maara = 5000 * HaeVaihtocoinsKerroin();

            // Random.Range with integers excludes the upper bound, so (0,3) yields 0, 1 or 2 and
            // the doubling happens one time in three.
            if (UnityEngine.Random.Range(0,3) == 0) 
                maara *= 2; // Giftan coinkerroin.
            
            int tyyppi = UnityEngine.Random.Range(0,200) == 0 ? 1 : 0; // Satunnaisuus coin-giftiin.
            if (tyyppi == 1) maara = 1; // Supercoin jutussa vain yksi coin.

            coinSplash.Aloita(tyyppi, maara, luomispaikka);

            if (UnityEngine.Random.Range(0,7) == 0)
                coinSplash.Aloita(2, (long)(1500 * HaeVaihtoExpKerroin()), luomispaikka);
        }
    }

    /// <summary>
    /// The large collider is on exactly while the window is open, and opening always resets it to
    /// page 0.
    /// </summary>
    public void AvaaKaverivalintaIkkuna(bool avaa)
    {
        kaverivalintaikkuna.SetActive(avaa);

        VaihdaIkkunaTila( avaa ? IkkunaTilat.FriendsValinta : IkkunaTilat.Friends );

        isoCollider.SetActive(avaa);
        if (avaa) KaverivalintaIkkunaSivu(0);
    }

    /// <summary>
    /// Turns every page off and then one on, so exactly one page stays visible. A page index
    /// outside kaverivalintaIkkunaSivut throws.
    /// </summary>
    public void KaverivalintaIkkunaSivu(int sivu)
    {
        for (int i=0;i<kaverivalintaIkkunaSivut.Length; i++)
            kaverivalintaIkkunaSivut[i].SetActive(false);

        kaverivalintaIkkunaSivut[sivu].SetActive(true);

        if (sivu == 1) // Chatti
        {
            // The chat refresh and the read marker both use nValittuKaveri, so a friend must
            // already be selected before page 1 opens.
            GameObject.Find("FriendControl").SendMessage("PrivaPaivitaViestit", friendsControl.kaverit[nValittuKaveri].HaeID()); // Paivita viestit
            friendsControl.OnViestiLuettu(nValittuKaveri); // Viestien lukumaaran paivitys.
        }
    }

    #region Poisto
    
    public void AloitaPoistaKaveriWrapper()
    {
        StartCoroutine(AloitaPoistaKaveri(nValittuKaveri));
    }

    public IEnumerator AloitaPoistaKaveri(int _nro) // Kutsutaan _valikkoControl -scriptista, kun halutaan poistaa kaveri.
    {
        // The name and ID are read by index before the confirmation wait. Everything after the
        // wait still indexes kaverit with _nro, so the list must not change while the dialog is
        // open.
        string nimi = friendsControl.kaverit[_nro].nimi;
 
        print(string.Empty + friendsControl.kaverit[_nro].HaeID());
        AvaaIkkunaYN("Remove " + nimi + "\nfrom friends?");

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1) yield break;

        // The selection window closes only after the player confirms; cancelling leaves it open on
        // the same friend.
        AvaaKaverivalintaIkkuna(false);
        AvaaIkkuna("Please wait..", "TYHJA");

        SendMessage("UnfollowaaKayttajaaWrapper", friendsControl.kaverit[_nro].HaeID());
    }

    public void OnKaveriPoistettu() // Firebasen sci-skripti kutsuu tata, kun kaveri on poistettu.
    {
        // nValittuKaveri is set to -1 on the first callback, so a repeated removal callback does
        // nothing and the list is not reloaded twice.
        if (nValittuKaveri == -1) return;

        nValittuKaveri = -1;
        print("Kaveri poistettu");
        friendsControl.OnKohtaPoistettu();
        SendMessage("LataaOmatTiedotWrapper", false);
    }

    #endregion

    public void VieraileKaverinGaragessaWrapper()
    {    
        VieraileKaverinGaragessa(nValittuKaveri);
    }

    public void VieraileKaverinGaragessa(int _nro)
    {
        AvaaKaverivalintaIkkuna(false);

        AvaaVarastoKaveri(_nro);
    }

    /// <summary>
    /// Returns from a friend's storage by moving the camera home, restoring the storage view and
    /// reopening menu view 10 with notification lights on.
    /// </summary>
    public void PoistuKaverinGaragesta()
    {
        SiirraKamera("Home");

        varasto.MuutaTakaisinNormaaliksi();

        StartCoroutine(AvaaMenu());
        AvaaMenuNakyma(10);
        tc.NotificationValotPaalle(true);
        VaihdaIkkunaTila(IkkunaTilat.MenuNakyma);
    }

    public void ChattaileKaverinKanssaWrapper()
    {
        KaverivalintaIkkunaSivu(1);
    }


    public void AsetaFriendsViestiIkonit(bool avataan) // Onko kavereilta uusia viestia.
    {
        AvaaValikot(viestiFriendObjt, avataan);
    }

    /// <summary>
    /// Only raises the flag; the actual reload happens the next time AvaaFriendsValikko runs.
    /// </summary>
    public void AsetaLadataanKaverienTiedot() // Alotetaan kaverienperustietojen lataaminen.
    {
        ladataankaverienTiedot = true;
    }

    #endregion

    #region FriendsMenuTaustatoiminnot

    /// <summary>
    /// Passes true to the own-data loader, unlike the menu-triggered reloads, which pass false.
    /// </summary>
    public void LataaOmatTiedotGift()
    {
        SendMessage("LataaOmatTiedotWrapper", true);
    }

    /// <summary>
    /// Each timer tick sends at most one update however many changes were counted. Example: three
    /// upgrades within one 10 s period raise the counter to 3 and produce a single
    /// PaivitaOmatTiedotWrapper call, after which the counter returns to 0.
    /// </summary>
    public void AsetaPaivitaOmatTiedot()
    {
        if (fbTietojaPaivitetty > 0 && omaID != string.Empty)
        {
            SendMessage("PaivitaOmatTiedotWrapper", HaeKerjalaiskoodi());
            fbTietojaPaivitetty = 0;
        }
    }

    public void AsetaFBTietojaPaivitetty()
    {
        fbTietojaPaivitetty++;
    }

    /// <summary>
    /// Joins clothing code, decor list, level, environment level, prestige count and animal index
    /// with "|" in that fixed order. The same string goes to account creation and to profile
    /// updates.
    /// </summary>
    public string HaeKerjalaiskoodi()
    {
        return iKerjalainen.HaeVaateKoodi() + "|" + Tietoja.RakennaStrTaulukko(varasto.HaeNykyisetSisustukset()) + "|" + level + "|" + ymparistolevel + "|" + HaePrestigeKerrat() + "|" + HaeSwIndeksiElain(); 
    }

    #endregion

    #region Muut



    /// <summary>
    /// Activates only the element at ind. An index outside the array leaves every element inactive.
    /// </summary>
    public void AvaaHaluttuValikko(GameObject[] valikot, int ind)
    {
        for (int i=0;i<valikot.Length; i++)
        {
            valikot[i].SetActive( i == ind);
        }
    }

    public void AvaaValikot(GameObject[] valikot, bool avaa)
    {
        for (int i = 0; i < valikot.Length; i++)
        {
            valikot[i].SetActive(avaa);
        }
    }

    /// <summary>
    /// Returns null when no friend is selected (-1), so callers must check for null.
    /// </summary>
    public KaveriJ HaeValittuKaveri()
    {
        if (nValittuKaveri >= 0)
            return friendsControl.kaverit[nValittuKaveri];
        
        return null;
    }

    /// <summary>
    /// "FBTykkays" holds the reward state. It is absent before asking, set to 1 once the player
    /// agrees and the page opens, and set to 2 when TarkistaFBTykkays pays out, so the prompt and
    /// the reward each happen only once.
    /// </summary>
    public IEnumerator FacebookTykkays() // kutsutaan menusta.
    {
        if (PlayerPrefs.HasKey("FBTykkays"))
            yield break;

        AvaaIkkunaYN("Like Virtual Beggar\non facebook and receive\n2 virtual cards?");

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1) yield break;

        PlayerPrefs.SetInt("FBTykkays", 1);

        Application.OpenURL("http://social-page.example/game/");


    }

    /// <summary>
    /// Grants the two cards only when the state is exactly 1. Moving it to 2 first keeps the reward
    /// from being given again.
    /// </summary>
    public void TarkistaFBTykkays() // kutsutaan menusta.
    {
        if (PlayerPrefs.HasKey("FBTykkays"))
        {
            if (PlayerPrefs.GetInt("FBTykkays") == 1)
            {
                PlayerPrefs.SetInt("FBTykkays", 2);
                AvaaIkkuna("Thanks for\nliking us!\n\nHere are\n2 virtual cards");
                LisaaSeteli(2);
            }
        }            
    }

    public void AvaaLinkki(string linkki) // kutsutaan menusta
    {
        Application.OpenURL(linkki);
	}

    public void AsetaCoinTossLevel(int uusiLevel)
    {
        ((CoinDetector)GameObject.Find("Bansku").GetComponent(typeof(CoinDetector))).AsetaCoinComboLevel(uusiLevel); 
    }

    /// <summary>
    /// Indices 0 to 3 select the power-up and any other index starts nothing. The "PowerupNahty"
    /// key is still written for every index, so each intro message appears only the first time.
    /// </summary>
    public void AloitaPowerup(int pUpNro)
    {
        if (pUpNro == 0) // RushHour
        {
            sIhmiset.AloitaRushHour();
        }
        else if (pUpNro == 1) // CoinCannon
        {
            StartCoroutine(((CoinDetector)GameObject.Find("Bansku").GetComponent(typeof(CoinDetector))).AloitaCoinCannon());
        }
        else if (pUpNro == 2) // PalkkaBoost
        {
            tc.AloitaPalkkaBoost();
            palkkaBoost = true;
        }
        else if (pUpNro == 3) // ExpBoost
        {
            tc.AloitaExpBoost();
            expBoost = true;
        }

        // Power-up 0 has no intro text, so its first start only records the key.
        if (!PlayerPrefs.HasKey("PowerupNahty" + pUpNro))
        {
            if (pUpNro == 1) StartCoroutine(GeneerinenIkkuna.Viesti("Coin Cannon", "Tap and hold the screen to\nrapidly shoot coins to the beggar!", 10.0f));
            else if (pUpNro == 2) StartCoroutine(GeneerinenIkkuna.Viesti("PayDay", "Workers will make more money\nduring the payday!", 7.5f));
            else if (pUpNro == 3) StartCoroutine(GeneerinenIkkuna.Viesti("Xp-boost", "Boosts your workers'\nand beggar's experience!", 7.5f));

            PlayerPrefs.SetInt("PowerupNahty" + pUpNro, 1);
        } 
        

    }

    /// <summary>
    /// Mirrors AloitaPowerup for the same indices and clears the local boost flags it set.
    /// </summary>
    public void LopetaPowerup(int pUpNro)
    {
        if (pUpNro == 0) // RushHour
        {
            sIhmiset.LopetaRushHour();
        }
        else if (pUpNro == 1) // CoinCannon
        {
            ((CoinDetector)GameObject.Find("Bansku").GetComponent(typeof(CoinDetector))).LopetaCoinCannon();
        }
        else if (pUpNro == 2) // PalkkaBoost
        {
            tc.LopetaPalkkaBoost();
            palkkaBoost = false;
        }
        else if (pUpNro == 3) // ExpBoost
        {
            tc.LopetaExpBoost();
            expBoost = false;
        }
    }

    /// <summary>
    /// Only the ExpBoost level is also kept locally in expBoostLevel; the other levels live only in
    /// their own components.
    /// </summary>
    public void AsetaPowerUpLevel(int pUpNro, int puLevel)
    {
        if (pUpNro == 0) // RushHour
        {
            sIhmiset.AsetaLevel(puLevel);
        }
        else if (pUpNro == 1) // CoinCannon
        {
            ((CoinDetector)GameObject.Find("Bansku").GetComponent(typeof(CoinDetector))).AsetaLevel(puLevel);
        }
        else if (pUpNro == 2) // PalkkaBoost
        {
            tc.AsetaPalkkaBoostLevel(puLevel);
        }
        else if (pUpNro == 3) // ExpBoost
        {
            tc.AsetaExpBoostLevel(puLevel);
            expBoostLevel = puLevel;
        }
    }

    #endregion

    #region Elainpaa

    /// <summary>
    /// The new animal level is saved both as "ElainLevel" and as the "SWIndeksi2" index, then
    /// applied to the pet heads. Achievements fire at levels 6 and 12 and a one-time message at
    /// level 7.
    /// </summary>
    public void ElainUpgrade()
    {
        elainlevel++;

        sIhmiset.ElainUpgrade(elainlevel);

        PlayerPrefs.SetInt("ElainLevel", elainlevel);

        swindeksi2 = elainlevel;
        PlayerPrefs.SetInt("SWIndeksi2", elainlevel);

        VaihdaElain(elainlevel);

        if (elainlevel == 6) AsetaAchievement(3);
        if (elainlevel == 12) AsetaAchievement(34);

        if (elainlevel == 7) StartCoroutine(GeneerinenIkkuna.Viesti("Golden Animals", "You'll keep golden animals\nafter the ultimate donation", 5.0f)); 

        TaskPiste(TaskTyyppi.LemmikitYhteensa, (long) elainlevel, true);

    }

    /// <summary>
    /// Both pet heads, the main one and the storage one, are switched so they stay identical, and
    /// the change is counted for the next profile push.
    /// </summary>
    public void VaihdaElain(int uusiElain)
    {       
        
        ((Lemmikki)GameObject.Find("elainpaa").GetComponent(typeof(Lemmikki))).VaihdaLemmikki(uusiElain);
        ((Lemmikki)GameObject.Find("elainpaaVarasto").GetComponent(typeof(Lemmikki))).VaihdaLemmikki(uusiElain);

        AsetaFBTietojaPaivitetty();
    }

    #endregion

    #region Ymparisto

    /// <summary>
    /// Saves the new level and changes the scene with animation, then waits 0.05 s before opening
    /// the shop and showing the level-specific messages.
    /// </summary>
    public IEnumerator YmparistoUpgrade() 
    {
        ymparistolevel++;
        PlayerPrefs.SetInt("Ymparistolevel", ymparistolevel);
        swindeksi = ymparistolevel; // Materiaalina tarvitaan swindeksi t luvun asettamiseen jo ennen kuin paikka on ehditty vaihtamaan.
        PlayerPrefs.SetInt("SWIndeksi", ymparistolevel);
        VaihdaYmparisto(ymparistolevel, true);

        sIhmiset.YmparistoUpgrade(ymparistolevel); // Esim. rahaporsas ja rahakiukuaseman avaus.

        SoitaAani(6);
        SoitaAani(17);

        // The shop opens only after this short delay, so it appears after the sounds and the scene
        // change have started.
        yield return new WaitForSeconds(0.05f);

        AvaaKauppa();

        // With no prestige and level 1, the motel message is shown and then the storage tutorial
        // opens from the branch below.
        if (HaePrestigeKerrat() == 0)
        {
            if (ymparistolevel == 1) AvaaIkkuna("You bought the motel!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
            else if (ymparistolevel == 2) AvaaIkkuna("You bought the bungalow!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
            else if (ymparistolevel == 3) AvaaIkkuna("You bought the mansion!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
            else if (ymparistolevel == 4) AvaaIkkuna("You bought the yacht!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
            else if (ymparistolevel == 5) AvaaIkkuna("You bought the Private Jet!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
        }
            

        if (ymparistolevel >= 2 && HaePrestigeKerrat() == 0) AvaaIkkuna("There are also new\nitems unlocked at the shop.");
        else if (HaePrestigeKerrat() > 0) AvaaIkkuna("There are new items\nunlocked at the shop!");
        else if (ymparistolevel == 1) VarastoTutorial(); // Avataan varastotutun vasta muotokerjalaisen jalkeen.


        // Achievement IDs follow the level: levels 1 to 3 give 0 to 2, level 4 gives 38 and level
        // 5 gives 39.
        if (ymparistolevel >= 0 && ymparistolevel <= 3) AsetaAchievement( ymparistolevel -1);
        else if (ymparistolevel == 4) AsetaAchievement(38);
        else if (ymparistolevel == 5) AsetaAchievement(39);

        // Aktivoidaan rahasakki toisesta ymparistosta alkaen.
        if (ymparistolevel >= 2)
        if (peliRatettu == 0 || peliRatettu == 1)
        {
            // Starting from the second environment, and only when peliRatettu is 0 or 1, the next
            // visitor gets the rahasakki.
            sIhmiset.rahasakkiSeuraavasta = true;
            rateRahasakki = true;
        }

        // Avataan ja asetetaan ympariston mukainen sisustus.
        if (ymparistolevel >= 1 && ymparistolevel <= 3 && HaePrestigeKerrat() == 0)
        {
            // Before any prestige, levels 1 to 3 unlock and equip item 0 to 2 of decor category 4,
            // one item per environment.
            varasto.AvaaSisustus(4, ymparistolevel - 1);
            varasto.VaihdaSisustus(4, ymparistolevel - 1);
        }

        // Laitetaan tietokonehuoneeseen tavaroita
        if (ymparistolevel == 9 && !varasto.HaeSisustus(2,11).avattu)
        {
            // At level 9 a decor item is added only if not already unlocked. The clothing unlocks
            // below follow the same pattern: the level 7 shirt and the level 9 and level 10 bodies
            // are unlocked only when missing.
            varasto.AvaaSisustus(2, 11);
            varasto.VaihdaSisustus(2, 11);
        }

        // Avataan vaatevaratuotteita.
        if (ymparistolevel == 7 && !pec.OnkoVaatettaAvattu("paita", 110)) AvaaVaate("paita", 110, false);
        else if (ymparistolevel == 9 && !pec.OnkoVaatettaAvattu("vartalo", 4)) AvaaVaate("vartalo", 4, false);
        else if (ymparistolevel == 10 && !pec.OnkoVaatettaAvattu("vartalo", 6)) AvaaVaate("vartalo", 6, false);

        // Reports the environment level to the task system and marks the profile as changed for
        // the next periodic push.
        TaskPiste(TaskTyyppi.OstaPaikka, (long) ymparistolevel, true);
        AsetaFBTietojaPaivitetty();

        Invoke("LahetaAnalyticsPaikka", 1.0f);
    }

    /// <summary>
    /// The banner is read by swindeksi and not by the target index, which is why YmparistoUpgrade
    /// sets swindeksi before changing the scene.
    /// </summary>
    public void AloitaYmparistoElokuva()
    {            
        if (ikkunatila == IkkunaTilat.MenuNakyma)
            StartCoroutine(AvaaMenu());

        elokuvaKaynnissa = true;
        StartCoroutine(mustaPalkkiControl.Animaatio(paikka[swindeksi].banner));
    }

    public void LopetaYmparistoElokuva()
    {
        elokuvaKaynnissa = false;
        mustaPalkkiControl.mainObjt.SetActive(false);
    }

    public void VaihdaYmparisto(int uusiYmparisto)
    {
        VaihdaYmparisto(uusiYmparisto, false);
    }

    public void VaihdaYmparisto(int uusiYmparisto, bool animaatio)
    {

        // Indices past the end of paikka are ignored and leave the current scene unchanged.
        if (uusiYmparisto >= paikka.Length) return;

        GameObject taustaObj = GameObject.Find("YmparistoTausta");

        // The film starts only when animation is requested and no film is already running, so a
        // second change during the film does not restart it.
        if (!elokuvaKaynnissa)
        {
            if (animaatio) AloitaYmparistoElokuva();
        }

        Sprite taustatsprite = null;
        if (onYo) taustatsprite = paikka[uusiYmparisto].yoSprite;
        else taustatsprite = paikka[uusiYmparisto].sprite;

        sIhmiset.SiirraKaikkienLiikePaatyyn();
        ((SpriteRenderer)taustaObj.GetComponent(typeof(SpriteRenderer))).sprite = taustatsprite;

        Transform rpintatrans = (Transform)GameObject.Find("Rahapinot").GetComponent(typeof(Transform));

        float yPaikka = paikka[uusiYmparisto].yPaikka;
        Vector3 uusiSijainti = taustaObj.transform.position;
        uusiSijainti.y = yPaikka;
        taustaObj.transform.position = uusiSijainti;

        taustaObj.transform.localScale = paikka[uusiYmparisto].koko;
  


        // The beggar, pet and money stacks are moved to the positions stored for each environment,
        // and the speech bubble layer is reset to 0 before the environment-specific cases.
        iKerjalainen.myTransform.position = paikka[uusiYmparisto].kerjalaisenPaikka;

        iKerjalainen.myTransform.localScale = paikka[uusiYmparisto].kerjalaisenKoko;

        iKerjalainen.AsetaAlaosa( !(uusiYmparisto == 6) ); // Yosta alaosa pois!

        iKerjalainen.TarkistaMuutetaankoKuplanPaikka();
        iKerjalainen.AsetaPuhekuplaLayer(0);


        ((Transform)GameObject.Find("Lemmikki").GetComponent(typeof(Transform))).position = paikka[uusiYmparisto].lemmikinPaikka;
        ((Lemmikki)GameObject.Find("elainpaa").GetComponent(typeof(Lemmikki))).AsetaUusiPaikka();

        Transform rahapintrans = (Transform)GameObject.Find("Rahapinot").GetComponent(typeof(Transform));
        // The money stack is first placed relative to the beggar (x + 0.09679, y + 0.0832).
        // Environments 3, 4, 5, 6, 10 and 11 then overwrite it with fixed coordinates further
        // down.
        rahapintrans.position = new Vector3( ((Transform)iKerjalainen.transform).position.x  + 0.09679f, rahapintrans.position.y, rahapintrans.position.z);
        rahapintrans.position = new Vector3(rahapintrans.position.x, ((Transform)iKerjalainen.transform).position.y + 0.0832f, rahapintrans.position.z);

        sIhmiset.OnYmparistoVaihdettu(uusiYmparisto);
        sIhmiset.rahakiesi.OnVaihdaPaikka(uusiYmparisto);
                
        ((DailyReward)(GameObject.Find("DailyRewardController").GetComponent(typeof(DailyReward)))).AsetaLaatikonPaikka();

        if (uusiYmparisto == 3) rpintatrans.position = new Vector3(0.347f, 0.019f, rpintatrans.position.z);
        else if (uusiYmparisto == 4) 
        {         
            rpintatrans.position = new Vector3(0.02679f, rpintatrans.position.y, rpintatrans.position.z); // Yacht
            rpintatrans.position = new Vector3(rpintatrans.position.x, 0.989f, rpintatrans.position.z);
        }
        else if (uusiYmparisto == 5)
        {
            rpintatrans.position = new Vector3(-0.039f, rpintatrans.position.y, rpintatrans.position.z); // Private Jet
            rpintatrans.position = new Vector3(rpintatrans.position.x, 0.443f, rpintatrans.position.z);
        }
        else if (uusiYmparisto == 6) // Buukkikaappi
        {
            rpintatrans.position = new Vector3(0, rpintatrans.position.y, rpintatrans.position.z); // Buukkikaappi
            rpintatrans.position = new Vector3(rpintatrans.position.x, -1.6f, rpintatrans.position.z);

            ((Satunnaisuutta)GameObject.Find("Satunnaisuutta").GetComponent(typeof(Satunnaisuutta))).AsetaKaukoputkiAlkuun();

            // This runs after the reset to layer 0 above, so environment 6 ends with the bubble on
            // layer -95.
            iKerjalainen.AsetaPuhekuplaLayer(-95); // Puhekupla kauemmaks
        } 

        int i;
        // All extra objects are turned off before the target's is turned on, so exactly one
        // environment's extra object stays active.
        for (i=0;i<paikka.Length; i++)
            paikka[i].ylimaarainenObj.SetActive(false);

        paikka[uusiYmparisto].ylimaarainenObj.SetActive(true);

        if (uusiYmparisto == 7) ((AaltoLiikeJ)GameObject.Find("PrivateIslandVesi").GetComponent(typeof(AaltoLiikeJ))).AsetaPaalla(true);
        else if (uusiYmparisto == 8) ((SpaceCenterAuto)GameObject.Find("SpaceCenterAuto").GetComponent(typeof(SpaceCenterAuto))).AloitaLiike();
        else if (uusiYmparisto == 9) ((MarsPoly)GameObject.Find("MarsPoly").GetComponent(typeof(MarsPoly))).AloitaLiike();
        else if (uusiYmparisto == 10) rpintatrans.position = new Vector3(-0.439f, -1.714f, rpintatrans.position.z);
        else if (uusiYmparisto == 11) rpintatrans.position = new Vector3(0.034f, -0.5968f, rpintatrans.position.z);

        // The cloud renderer is hidden only in environment 9.
        pilviSr.enabled = !(uusiYmparisto == 9);

        // Copies swindeksi, not the index just applied, into tempIndeksi.
        tempIndeksi = swindeksi; // tempiindeksi on apucoinien ympariston indeksi.        
    }

    #endregion

    #region Vaatteet

    /// <summary>
    /// Starts clothing mode, hides subGUI1, starts the menu coroutine, then hides subGUI1 again
    /// after 0.12 s and resets the camera state to 0.
    /// </summary>
    public IEnumerator AvaaVaatevaihto()
    {
        pec.AloitaVaatevaihto();

        subGUI1.SetActive(false);
        StartCoroutine(AvaaMenu());

        yield return new WaitForSeconds(0.12f);

        subGUI1.SetActive(false);

        tc.NotificationValotPaalle(false);

        cc.tila = 0;
    }

    /// <summary>
    /// Undoes AvaaVaatevaihto by showing subGUI1, turning notification lights back on and returning
    /// the camera home.
    /// </summary>
    public void LopetaVaatevaihto()
    {
        subGUI1.SetActive(true);
        tc.NotificationValotPaalle(true);
        SiirraKamera("Home");
    }

    /// <summary>
    /// While the grid is open the large collider is on and the back button is hidden; closing the
    /// grid reverses both and clears the window state.
    /// </summary>
    public void AvaaVaateGrid(bool avaa)
    {
        vaateGridObj.SetActive(avaa);

        isoCollider.SetActive(avaa);

        pec.vaatevaihtoBackNappi.SetActive(!avaa);

        if (avaa)
        {
            pec.LuoVaateGrid();
            VaihdaIkkunaTila(IkkunaTilat.VaateGrid);
        }
        else VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
    }

    #endregion

}
