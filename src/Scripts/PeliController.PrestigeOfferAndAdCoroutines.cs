/*
 * Coroutines on the partial PeliController that run dialogs and timed checks: a one-time
 * achievement sync, buying prestige points, confirming a prestige donation, swapping Virtual Cards
 * for coins, special-offer timing, a menu toggle, top-worker pages and rewarded-video prompts. The
 * yes/no dialogs poll YNVastaus each frame until it becomes nonzero; 1 means the player declined
 * and any other value goes ahead. Several first raise the window layer to 200 and bring buttons
 * forward, and undo both with MuutaLayeritAlkuun and AsetaNapitEteen(false) when they return.
 * Shared state includes setelit (the Virtual Card balance), PlayerPrefs keys, ikkunatila and
 * YNVastaus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PeliController : MonoBehaviour
{
    /// <summary>
    /// Runs only when yhdistetty is true and tutorial has reached 50, and only until
    /// ACHITarkistettu is stored on the last line. If the coroutine stops early, the flag stays
    /// unset and the whole check runs again next time. The waits spread the award calls over about
    /// 2.6 seconds.
    /// </summary>
    IEnumerator UpdateAchievements()
    {
        if (!yhdistetty || tutorial < 50)
            yield break;
        if (PlayerPrefs.HasKey("ACHITarkistettu"))
            yield break;
        print("Tarkistetaan statsit");

        yield return new WaitForSeconds(0.2f);
        tc.TarkistaAchievementit();
        yield return new WaitForSeconds(0.5f);

        // The environment thresholds add up: a ymparistolevel of 3 grants IM_RICH, DOLLAR_CLUB and
        // NICE_VIEW.
        if (HaePrestigeKerrat() >= 1) AsetaAchievement((int)Achievements.COUNTDOWN_TO_ZERO);
        if (ymparistolevel > 0) AsetaAchievement((int)Achievements.IM_RICH);
        if (ymparistolevel > 1) AsetaAchievement((int)Achievements.DOLLAR_CLUB);
        if (ymparistolevel > 2) AsetaAchievement((int)Achievements.NICE_VIEW);
        if (ymparistolevel > 3) AsetaAchievement((int)Achievements.IM_RICHER);
        if (ymparistolevel > 4) AsetaAchievement((int)Achievements.IM_RICHEST);
        yield return new WaitForSeconds(0.2f);

        if (elainlevel > 11) AsetaAchievement((int)Achievements.THE_1_PERCENT);
        if (elainlevel > 5) AsetaAchievement((int)Achievements.HOME_DWELLER);
        yield return new WaitForSeconds(0.2f);

        // Granted with no condition to anyone who gets this far.
        AsetaAchievement((int)Achievements.RICH_SOCIETY);
        yield return new WaitForSeconds(0.3f);

        // The tests don't depend on each other, so their order doesn't matter: 60000 coins thrown
        // grants COINS_X200, COINS_X40 and COINS_X4.
        if (kolikoitaHeitetty >= 250000) AsetaAchievement((int)Achievements.COINS_X1K);
        if (kolikoitaHeitetty >= 50000) AsetaAchievement((int)Achievements.COINS_X200);
        if (kolikoitaHeitetty >= 10000) AsetaAchievement((int)Achievements.COINS_X40);
        if (kolikoitaHeitetty >= 1000) AsetaAchievement((int)Achievements.COINS_X4);
        yield return new WaitForSeconds(0.2f);

        if (tc.kerrokset > 0) AsetaAchievement((int)Achievements.FLOOR_UPGRADE);
        if (tc.kerrokset > 2) AsetaAchievement((int)Achievements.SECOND_FLOOR_UPGRADE);
        yield return new WaitForSeconds(0.2f);

        if (rahaaKaytetty >= 100000000) AsetaAchievement((int)Achievements.MONOPOLY);
        if (rahaaKaytetty >= 20000000) AsetaAchievement((int)Achievements.SIM_CITY);
        if (rahaaKaytetty >= 1000000) AsetaAchievement((int)Achievements.SPENDER);
        yield return new WaitForSeconds(0.2f);

        if (vcKaytetty >= 25) AsetaAchievement((int)Achievements.I_CHEAT);
        if (vcKaytetty >= 1000) AsetaAchievement((int)Achievements.MONEY_PRINTER);
        yield return new WaitForSeconds(0.3f);

        if (level >= 50) AsetaAchievement((int)Achievements.GET_PRESTIGED);
        if (level >= 40) AsetaAchievement((int)Achievements.LEVEL_40);
        if (level >= 25) AsetaAchievement((int)Achievements.LEVEL_25);
        if (level >= 10) AsetaAchievement((int)Achievements.LEVEL_10);
        yield return new WaitForSeconds(0.3f);

        // GetInt returns 0 when the key is missing, so a fresh save earns neither task
        // achievement.
        if (PlayerPrefs.GetInt("SideTaskit", 0) >= 1) AsetaAchievement((int)Achievements.TASK_ACCONPLISHER);
        if (PlayerPrefs.GetInt("SideTaskit", 0) >= 20) AsetaAchievement((int)Achievements.ALL_SIDETASKS_DONE);

        PlayerPrefs.SetInt("ACHITarkistettu", 1);
    }

    /// <summary>
    /// Buys one more prestige point for Virtual Cards. The price is read once before the dialog,
    /// and that same value is both shown and charged.
    /// </summary>
    IEnumerator AvaaPrestigeIkkuna()
    {
        AsetaIkkunanLayer(200);
        ikkunaScript.AsetaNapitEteen(true);

        int hinta = prestigeAlusta.HaePisteHinta();
        AvaaIkkunaYN("Buy one more point\nfor " + hinta + " Virtual Cards?\n\nyou can also use this\npoint in future donations");

        // WaitForSeconds(0) resumes on a later frame, so this polls without blocking until a
        // dialog button sets YNVastaus.
        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
        {
            ikkunaScript.MuutaLayeritAlkuun();
            ikkunaScript.AsetaNapitEteen(false);
            yield break;
        }

        // The balance is checked only after the player confirms. The shortage notice then blocks
        // until its modal window closes, so the layers are restored after it, not under it.
        if (setelit < hinta)
        {
            AvaaIkkuna("You don't have enough\nVirtual Cards to do that!");
            while (ikkunatila == IkkunaTilat.ModalWindow)
                yield return null;

            ikkunaScript.MuutaLayeritAlkuun();
            ikkunaScript.AsetaNapitEteen(false);
            yield break;
        }

        setelit -= hinta;
        LisaaVCKaytetty(hinta);
        // The default of 3 applies when the key is absent, so the first purchase stores 4.
        PlayerPrefs.SetInt("PrestigeMaxPoints", PlayerPrefs.GetInt("PrestigeMaxPoints", 3) + 1);

        // Saves before prestigeAlusta is told about the purchase and the texts refresh.
        TallennaOleelliset();
        prestigeAlusta.OnPisteOstettu();
        PaivitaTekstit();

        ikkunaScript.MuutaLayeritAlkuun();
        ikkunaScript.AsetaNapitEteen(false);
        SoitaAani(17);
    }

    /// <summary>
    /// Shows a single notice and restores the layers once the player closes the modal window.
    /// </summary>
    IEnumerator AvaaAsetaAllPointsIkkunaYN()
    {
        AsetaIkkunanLayer(200);
        ikkunaScript.AsetaNapitEteen(true);
        AvaaIkkuna("You must use all\nyour points!");

        while (ikkunatila == IkkunaTilat.ModalWindow)
            yield return null;

        ikkunaScript.MuutaLayeritAlkuun();
        ikkunaScript.AsetaNapitEteen(false);
    }

    /// <summary>
    /// Does nothing unless every prestige point has been assigned. Two separate confirmations are
    /// needed, and declining either one restores the layers and exits.
    /// </summary>
    IEnumerator OtaPrestigePisteetIkkunaYN()
    {
        if (prestigeAlusta.PisteitaJaljella() == 0)
        {
            AsetaIkkunanLayer(200);
            ikkunaScript.AsetaNapitEteen(true);
            // The assigned points are read before the dialogs, and this same array is handed to
            // the reset process.
            int[] pisteet = prestigeAlusta.HaeAsetetutPisteet();
            Tietoja.TulostaRiville(pisteet);
            AvaaIkkunaYN("Donate your fortune to\nthese causes?");
            while (YNVastaus == 0)
            {
                yield return new WaitForSeconds(0);
            }
            if (YNVastaus == 1)
            {
                ikkunaScript.MuutaLayeritAlkuun();
                ikkunaScript.AsetaNapitEteen(false);
                yield break;
            }
            AvaaIkkunaYN("Are you\nreally sure?");
            while (YNVastaus == 0)
            {
                yield return new WaitForSeconds(0);
            }
            if (YNVastaus == 1)
            {
                ikkunaScript.MuutaLayeritAlkuun();
                ikkunaScript.AsetaNapitEteen(false);
                yield break;
            }
            // On the second yes, control passes to the ResetGamePrestige component on the
            // PrestigeObj object. The layers are not restored on this path.
            ResetGamePrestige rgp =
                (ResetGamePrestige)
                    GameObject.Find("PrestigeObj").GetComponent(typeof (ResetGamePrestige)) as ResetGamePrestige;
            rgp.AloitaProsessi(pisteet);
        }
    }

    /// <summary>
    /// Sets up the share camera, then waits for a primary mouse or touch press before taking the
    /// screenshot and swapping the take-photo button for the photos-taken one.
    /// </summary>
    IEnumerator OtaShareBeggarKuva()
    {
        AsetaShareBeggarKamera();
        scrObj.SetActive(true);
        while (!Input.GetMouseButtonDown(0))
        {
            yield return new WaitForSeconds(0);
        }
        OtaBeggarScreenshot();
        scrNappiOtaKuvaObjt.SetActive(false);
        scrNappiKuvatOtettuObjt.SetActive(true);
    }

    /// <summary>
    /// nro indexes both amount arrays directly, but vaihtocoinsObjt with nro - 1. For example, a
    /// base of 1000 coins with a multiplier of 3 offers 3000 coins.
    /// </summary>
    IEnumerator AsetaVaihtocoins(int nro)
    {
        long vaihtoCoins = vaihtoMaaratCoins[nro];
        long vaihtoCoinsKerroin = vaihtoCoins*HaeVaihtocoinsKerroin();
        int vaihtoVC = vaihtoMaaratVC[nro];

        AvaaIkkunaYN("Change " + vaihtoVC + " Virtual Cards\nto " + MuotoileRahaL(vaihtoCoinsKerroin) + " coins?");
        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
            yield break;

        // With too few cards, the purchase flow is started for the full exchange amount, and the
        // exchange itself is dropped.
        if (setelit < vaihtoVC)
        {
            StartCoroutine(HankiLisaaVC(vaihtoVC));
            yield break;
        }
        setelit -= vaihtoVC;
        // The splash starts at the exchange object's world position minus the camera position,
        // reduced to 2D.
        Vector2 sijainti = (Vector2) (((Transform) vaihtocoinsObjt[nro - 1].GetComponent(typeof (Transform))).position -
                                 (Vector3) cc.HaeKameranPaikka());

        coinSplash.Aloita(0, vaihtoCoinsKerroin, sijainti);
        LisaaVCKaytetty(vaihtoVC);
        PaivitaTekstit();
        TallennaOleelliset();
    }

    /// <summary>
    /// Starts or restarts the offer timer and saves it to PlayerPrefs right away, so
    /// TarkistaLoppuneetOffers can resume it after a restart.
    /// </summary>
    IEnumerator KeraaSpecialOffer(int initAika, bool ilmoitusIkkuna)
    {
        specialOfferAikaJaljella = initAika;
        PlayerPrefs.SetInt("special_offer_1_Aikaa", specialOfferAikaJaljella);
        JatkaSpecialOfferia();

        // Outside the menu view, waits until no window is open, checking once every two frames.
        if (ikkunatila != IkkunaTilat.MenuNakyma)
        {
            while (ikkunaAuki)
            {
                yield return null;
                yield return null;
            }
        }

        if (ilmoitusIkkuna)
        {
            {
                float timer = 0;

                // Waits at most 10 seconds for store prices. If they never arrive, the notice is
                // skipped, except in the editor.
                while (!oikeatHinnatHaettu && timer < 10)
                {
                    timer += Time.deltaTime;
                    yield return null;
                }
            }
            if (oikeatHinnatHaettu || Application.isEditor)
            {
                // The offer window opens only with no window showing and the player at Kerjays,
                // and only if it hasn't been opened before.
                while (ikkunatila != IkkunaTilat.eiMikaan || paikkatila != PaikkaTilat.Kerjays)
                    yield return null;
                if (!offerIkkunaAvattuKerran)
                    AvaaSpecialOfferIkkuna(true);
            }
        }
    }

    /// <summary>
    /// Resumes the offer after a restart. The stored remaining time has the offline time taken off:
    /// 3600 stored minus 4000 elapsed gives -400, which ends the offer.
    /// </summary>
    IEnumerator TarkistaLoppuneetOffers()
    {
        specialOfferAikaJaljella = PlayerPrefs.GetInt("special_offer_1_Aikaa");
        int apu = 0;
        // HaeAikaEro returns -1 until the elapsed time is known, so this waits for that.
        while(HaeAikaEro() == -1)
            yield return null;
        apu = Mathf.Clamp(HaeAikaEro(), 0, 100000000);
        specialOfferAikaJaljella-= apu;
        if (specialOfferAikaJaljella > 0)
            JatkaSpecialOfferia();
        else
            OnSpecialOfferLopussa();
    }

    /// <summary>
    /// Toggles the menu board. When it's hidden, it shows it with a random menu text and starts the
    /// LoopClamp. When it's shown, it plays the LoopClamp back and hides the board 0.125 seconds
    /// later.
    /// </summary>
    IEnumerator VaihdaRuokalista()
    {
        if (!ruokaListaObj.activeInHierarchy)
        {
            ruokaListaObj.SetActive(true);
            string ruokalista =
                ((Satunnaisuutta) GameObject.Find("Satunnaisuutta").GetComponent(typeof (Satunnaisuutta))).HaeRuokalista();
            TextMesh teksti = (TextMesh) ruokaListaObj.GetComponentInChildren(typeof (TextMesh));
            teksti.text = "" + ruokalista;
            ((LoopClamp) ruokaListaObj.GetComponent(typeof (LoopClamp))).Kaynnista();
            yield break;
        }
        ((LoopClamp) ruokaListaObj.GetComponent(typeof (LoopClamp))).Takaisin();
        yield return new WaitForSeconds(0.125f);
        ruokaListaObj.SetActive(false);
    }

    /// <summary>
    /// Before the tutorial reaches 50 it only shows a notice. Closing restores subGUI1, camera
    /// state 1 and the no-window state.
    /// </summary>
    IEnumerator VaihdaTutorialSivuaHitaasti(bool avaa, int sivuNro)
    {
        if (tutorial < 50)
        {
            AvaaIkkuna("Complete the tutorial first!");
            yield break;
        }
        topWorkerObj.SetActive(avaa);
        nTopWorkerSivu = sivuNro;

        if (!avaa)
        {
            subGUI1.SetActive(true);
            cc.tila = 1;
            VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
            yield break;
        }

        // Hides every page before showing the chosen one, so only one page is visible at a time.
        for (int x = 0; x < topWorkerSivu.Length; x++)
            topWorkerSivu[x].SetActive(false);

        topWorkerSivu[sivuNro].SetActive(true);
        subGUI1.SetActive(false);
        cc.tila = 0;
        // Moves the panel to the camera's current Y, so it opens in view wherever the player has
        // scrolled.
        float y = cc.HaeKameranPaikkaY();
        Vector3 paikka = topWorkerObj.transform.position;
        paikka.y = y;
        topWorkerObj.transform.position = paikka;
        VaihdaIkkunaTila(IkkunaTilat.TopWorkerStats);
        tc.PaivitaTopTyotehtavat();

        // Page 0 refreshes the top workers once a second for as long as it stays selected and the
        // window stays open. Page 1 fills the unlock list once.
        while (nTopWorkerSivu == 0 && ikkunatila == IkkunaTilat.TopWorkerStats)
        {
            tc.PaivitaTopWorkers();
            yield return new WaitForSeconds(1);
        }
        if (nTopWorkerSivu == 1)
            tc.PaivitaUnlockWorkers();
    }

    /// <summary>
    /// Refreshes the hourly video count before reading it. At or above sallitutTunninVideot, a
    /// notice replaces the offer.
    /// </summary>
    IEnumerator WatchAD_saliva()
    {
        TarkistaTunninKatsotut();
        if (PlayerPrefs.GetInt("TunninKatsotutVideot") >= sallitutTunninVideot)
        {
            AvaaIkkuna("There's no video ad\navailable at this time :(");
            yield break;
        }
        AvaaIkkunaYN("Watch a short video\nand get 1 free Virtual Card?", rndSpritet[15] as Sprite);
        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);
        if (YNVastaus == 1)
            yield break;

        // The video type is set before VideoMainos, presumably so the reward can be matched to the
        // ad.
        nVideoTyyppi = (int)Video.CITIVAN_2FREETIME;
        VideoMainos();
    }

    /// <summary>
    /// Same hourly cap and yes/no flow as the card ad, but the offer skips the room worker's rest
    /// and names that worker.
    /// </summary>
    IEnumerator WatchAD_maid()
    {
        TarkistaTunninKatsotut();
        if (PlayerPrefs.GetInt("TunninKatsotutVideot") >= sallitutTunninVideot)
        {
            AvaaIkkuna("There's no video ad\navailable at this time :(");
            yield break;
        }
        string nimi = tc.HaeHuoneenTyontekijanNimi();
        AvaaIkkunaYN("Watch a short video\nand skip " + nimi + "'s rest\nfor free?");
        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);
        if (YNVastaus == 1)
            yield break;

        nVideoTyyppi = (int)Video.MAID_2NOREST;
        VideoMainos();
    }
}
