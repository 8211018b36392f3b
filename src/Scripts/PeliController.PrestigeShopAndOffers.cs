/*
 * Handles the prestige ("ultimate donation") reset, the beggar screenshot camera, currency
 * exchange and in-app purchases with their time-limited special offer, money text formatting, and
 * info, help and menu panels for PeliController. Prestige runs as a confirmed request
 * (OtaPrestige) that hands off to ResetGamePrestige, with PrestigeOtettu handling the rewards
 * afterwards. The prestige count also feeds the coin multipliers that scale exchanges and offer
 * rewards. Purchases go out by SendMessage and come back through OstaVC, and a saved
 * "TehtyInAppOsto" key lets an unfinished purchase be granted again on a later start. The special
 * offer countdown is kept in specialOfferAikaJaljella and mirrored in PlayerPrefs, with -1 meaning
 * no active offer.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class PeliController : MonoBehaviour
{
    public virtual System.Collections.IEnumerator OtaPrestige()
    {
        // Prestige can only be requested once every prestige point has been placed; otherwise the
        // coroutine ends without showing anything.
        if (prestigeAlusta.PisteitaJaljella() != 0) yield break;
        AsetaIkkunanLayer(200);
        ikkunaScript.AsetaNapitEteen(true);

        string kohdeTeksti = null;
        // The placed points are read before the dialogs open and passed unchanged to the reset
        // process at the end.
        int[] asetetutpisteet = prestigeAlusta.HaeAsetetutPisteet();
        Tietoja.TulostaRiville(asetetutpisteet);
        AvaaIkkunaYN("Donate your fortune to\nthese causes?");
        while (YNVastaus == 0) yield return new WaitForSeconds(0);
        // YNVastaus stays 0 while the dialog waits for an answer, and 1 is the "no" answer, which
        // restores the window layers and button order before leaving.
        if (YNVastaus == 1)
        {
            ikkunaScript.MuutaLayeritAlkuun();
            ikkunaScript.AsetaNapitEteen(false);
            yield break;
        }

        // A second confirmation is needed, and "no" here backs out the same way as the first
        // dialog.
        AvaaIkkunaYN("Are you\nreally sure?");
        while (YNVastaus == 0) yield return new WaitForSeconds(0);
        if (YNVastaus == 1)
        {
            ikkunaScript.MuutaLayeritAlkuun();
            ikkunaScript.AsetaNapitEteen(false);
            yield break;
        }

        ((ResetGamePrestige)GameObject.Find("PrestigeObj").GetComponent(typeof(ResetGamePrestige))).AloitaProsessi(asetetutpisteet);
    }

    public virtual void PrestigeOtettu()
    {
        // Runs after the reset completes and hands out the prestige rewards, messages, achievement
        // and task progress, then triggers a cloud save three seconds later.
        AloitaYmparistoElokuva();
        tc.ArvoTyoObjektit();
        GeneerinenIkkuna.LukitseAjaksi(2.0f);
        StartCoroutine(GeneerinenIkkuna.Viesti("The Ultimate Donation", "You've made the ultimate donation!", 5.0f));
        // Only the first prestige (count 1) shows the badge message; later ones show only the
        // general message.
        if(HaePrestigeKerrat() == 1) StartCoroutine(GeneerinenIkkuna.Viesti("The Ultimate Donation", "You've unlocked a new badge\nthat will be displayed in begchat!", 5.0f));
        ((Satunnaisuutta)GameObject.Find("Satunnaisuutta").GetComponent(typeof(Satunnaisuutta))).ArvoRuokalista();
        // The first prestige also unlocks decoration (1, 14) and calls AvaaVaate with false, while
        // later prestiges call it with true.
        if (HaePrestigeKerrat() == 1)
        {
            AvaaVaate("paita", 95, false);
            varasto.AvaaSisustus(1, 14);
        }
        else
        {
            AvaaVaate("paita", 95, true);
        }
        SoitaAani(17);
        StartCoroutine(AsetaAchievementKunYhdistetty(42));
        TaskPiste(TaskTyyppi.UltimateDonation, (long)HaePrestigeKerrat(), true);
        AsetaFBTietojaPaivitetty();
        StartCoroutine(CloudAutoSave(3f));

    }
    public virtual PrestigeUnlock HaePrestigeUnlock()
    {
        PrestigeUnlock palautus;
        // Prestige counts below the table size use the table entry at that index, so prestige
        // number n needs prestigeUnlocks[n].
        if (HaePrestigeKerrat() < prestigeUnlocks.Length) palautus = prestigeUnlocks[HaePrestigeKerrat()];
        else
        {
            // Beyond the table the level requirement keeps rising by one per prestige from 93,
            // clamped to maxLevel, with the last location as the environment requirement. Example:
            // table of 5 and 7 prestiges gives 93 + 7 - 5 = 95.
            int asetettuUnlockLevel = Mathf.Clamp((93 + HaePrestigeKerrat() - prestigeUnlocks.Length), 0, maxLevel);
            palautus = new PrestigeUnlock(paikka.Length - 1, asetettuUnlockLevel);
        }
        return palautus;
    }

    public virtual bool VoidaankoOttaaPrestige()
    {
        bool onnistuu;
        PrestigeUnlock prestigeBonus = HaePrestigeUnlock();
        // Both requirements must hold: the environment level check comes first, and the character
        // level is checked only if it passes.
        onnistuu = (ymparistolevel >= prestigeBonus.yLevel);
        if (onnistuu)
        {
            onnistuu = (level >= prestigeBonus.level);
        }
        return onnistuu;
    }
    public virtual int HaePrestigeXpKerroin()
    {
        return prestigeXpKerroin;
    }
    public virtual int HaePrestigeKerrat()
    {
        return prestigetYhteensa;
    }
    public virtual Sprite HaePrestigeMerkki(int _nro)
    {
        // Zero or negative gives no badge, 1 to 9 map to prestigeMerkit[0..8], and 10 or more all
        // reuse prestigeMerkit[9].
        return _nro > 0 ? _nro < 10 ? prestigeMerkit[_nro - 1] : prestigeMerkit[9] : null;
    }
    public virtual void AsetaShareBeggarKamera()
    {
        // The screenshot camera uses the position and orthographic size stored for the current
        // location, at a fixed z of -1.7.
        float x = paikka[swindeksi].scKameraPaikka.x;
        float y = paikka[swindeksi].scKameraPaikka.y;
        float zoomLevel = paikka[swindeksi].scKameraSize;
        Vector3 kamerapaikka = new Vector3(x, y, -1.7f);
        scrKamera.transform.position = kamerapaikka;
        scrKamera.GetComponent<Camera>().orthographicSize = zoomLevel;

    }
    public virtual System.Collections.IEnumerator AloitaBeggarScreenshot()
    {
        AsetaShareBeggarKamera();
        scrObj.SetActive(true);
        while (!Input.GetMouseButtonDown(0)) yield return new WaitForSeconds(0);
        OtaBeggarScreenshot();
        // Swapping the take-picture button for the picture-taken button leaves the view ready for
        // sharing or saving.
        scrNappiOtaKuvaObjt.SetActive(false);
        scrNappiKuvatOtettuObjt.SetActive(true);
    }
    public virtual void OtaBeggarScreenshot()
    {
        // The screenshot, share and save steps are handled by whichever components on this
        // GameObject answer these messages.
        SendMessage("OtaScr");
    }
    public virtual void JaaBeggar()
    {
        SendMessage("JaaKuva");
    }
    public virtual void TallennaBeggarKuva()
    {
        SendMessage("TallennaKuva");
    }
    public virtual int AikaSeteleiksi(int aika)
    {

        // One note per full 900 units plus one, so 0 gives 1 and 1800 gives 3.
        int setelit = (int)(aika / 900);
        return setelit + 1;

    }

    public virtual int AikaSeteleiksi2(int aika)
    {
        long coins = tc.LaskeHuoneenSaatavaPalkka();
        // Notes come from the room's collectable pay at one per 7000 coins, plus one, clamped to
        // 1..200. Example: 70,000 coins gives 11, and 2,000,000 coins gives 286 clamped to 200.
        int setelit = ((int)((coins * 1.0f) / 7000.0f));
        return (int)Mathf.Clamp(setelit + 1, 1, 200);
    }

    public virtual int AikaSeteleiksi2(int aika, bool paikanVaikutus)
    {
        if (!paikanVaikutus) return AikaSeteleiksi2(aika);
        else
        {
            long coins = tc.LaskeHuoneenSaatavaPalkka();
            // With the location effect the divisor grows by the coin exchange multiplier, so
            // higher multipliers yield fewer notes for the same pay.
            long setelit = ((long)((coins * 1.0f) / (7000.0f * HaeVaihtocoinsKerroin())));
            return (int)Mathf.Clamp(setelit + 1, 1, 200);
        }
    }

    public virtual int AikaSeteleiksi3(int aika)
    {
        // One note per full 240 units plus one, so 500 gives 3.
        int setelit = (int)(aika / 240);
        return setelit + 1;
    }

    public virtual int SetelitRahaksi(int aika)
    {
        return 0;
    }
    public virtual int LaskeAikaSeuraavaanPaivaan()
    {
        UNBAika unb = (UNBAika)GetComponent(typeof(UNBAika));

        // Seconds until midnight of the UNBAika clock. Example: at 22:30:15 this gives 1*3600 +
        // 29*60 + 45 = 5385.
        int tunnit = 23 - unb.HaeAika().Hour;
        int minuutit = 59 - unb.HaeAika().Minute;
        int sekunnit = 60 - unb.HaeAika().Second;
        return tunnit * 3600 + minuutit * 60 + sekunnit;
    }

    //Valuutan kertoimet ---
    public virtual int HaeVaihtocoinsKerroin()
    {
        float prestigeKerroin = HaePrestigeCoinsKerroin();
        // Levels past the end of vaihtoCoinsKertoimet reuse its last entry, and the product with
        // the prestige multiplier is truncated to an int.
        return ymparistolevel < vaihtoCoinsKertoimet.Length ? (int)(vaihtoCoinsKertoimet[ymparistolevel] * (prestigeKerroin)) : (int)(vaihtoCoinsKertoimet[vaihtoCoinsKertoimet.Length - 1] * (prestigeKerroin));
    }

    public virtual int HaeVaihtoExpKerroin()
    {
        // Same level lookup as the coin multiplier but without any prestige scaling.
        return ymparistolevel < vaihtoExpKertoimet.Length ? vaihtoExpKertoimet[ymparistolevel] : vaihtoExpKertoimet[vaihtoExpKertoimet.Length - 1];
    }

    public virtual float HaePrestigeCoinsKerroin()
    {
        // Adds 0.5 per prestige, capped at +5, so the result runs from 1 to 6. Example: 3
        // prestiges give 2.5.
        return 1 + Mathf.Clamp(HaePrestigeKerrat()*0.5f, 0, 5);
    }

    public virtual float HaePrestigeCPMKerroin()
    {
        // Prestige count plus one, kept between 1 and 50.
        return Mathf.Clamp(HaePrestigeKerrat() + 1, 1, 50);
    }

    //Valuutta objektit ---
    public virtual System.Collections.IEnumerator Vaihtoraha(int nro)
    {
        // Coin and card amounts use index nro directly, while the splash position object uses
        // vaihtocoinsObjt[nro - 1].
        long _vaihtomaaratCoins = vaihtoMaaratCoins[nro];
        long vaihtoCoins = _vaihtomaaratCoins * HaeVaihtocoinsKerroin();
        int vaihtoVC = vaihtoMaaratVC[nro];
        AvaaIkkunaYN("Change " + vaihtoVC + " Virtual Cards\nto " + MuotoileRahaL(vaihtoCoins) + " coins?");
        while (YNVastaus == 0) yield return new WaitForSeconds(0);
        // Declining ends the exchange without changing anything.
        if (YNVastaus == 1) yield break;
        // Without enough cards the player is offered a card purchase sized to this exchange's
        // price instead.
        if (setelit < vaihtoVC) StartCoroutine(HankiLisaaVC(vaihtoVC));
        else
        {
            setelit -= vaihtoVC;
            // The splash start point is the exchange object's world position relative to the
            // camera position.
            Vector2 vaihtocoinsPos = (Vector2)(((Transform)vaihtocoinsObjt[nro - 1].GetComponent(typeof(Transform))).position - (Vector3)cc.HaeKameranPaikka());
            coinSplash.Aloita(0, vaihtoCoins, vaihtocoinsPos);
            // Cards are deducted before the coin splash starts, and the spend is recorded, texts
            // refreshed and state saved in that order.
            LisaaVCKaytetty(vaihtoVC);
            PaivitaTekstit();
            TallennaOleelliset();
        }
    }

    public virtual string HaeOikeaHinta(int nro)
    {
        return oikeatHinnat[nro];
    }
    public virtual void OstaVC(int nro)
    {
        // Grants the product's card count first; products 6 and up are special offer products, and
        // product 6 also hires a Businessman and adds the offer coin amount.
        LisaaSeteli(ostettavatVC[nro], Vector3.zero, 3);
        if (nro >= 6)
        {
            if (nro == 6)
            {
                PalkkaaSuoraanBusinessman();
                long specialOfferCoins = HaeSpecialOfferCoinsMaara();
                LisaaSiivuAnimaatio(specialOfferCoins, 4);
            }
            // Every special offer purchase increments the bought counter, closes the offer window
            // and ends the offer countdown.
            PlayerPrefs.SetInt("special_offer_1_Ostettu", PlayerPrefs.GetInt("special_offer_1_Ostettu", 0) + 1);
            SuljeIkkuna();
            AvaaSpecialOfferIkkuna(false);
            OnSpecialOfferLopussa();
        }
        PlayerPrefs.SetInt("OnOstettu", 1);
        // The ad-free message is sent only when the AdFree key is not set yet.
        if (!PlayerPrefs.HasKey("AdFree")) GameObject.Find("Mainokset").SendMessage("AsetaAdFree");
        // Clearing the pending purchase key before saving keeps RecoverMahdollinenTehtyOsto from
        // granting the same purchase again on a later start.
        PlayerPrefs.DeleteKey("TehtyInAppOsto");
        TallennaTiedot();
        PlayerPrefs.Save();
        if (ikkunatila == IkkunaTilat.ModalWindow) SuljeIkkuna();
        // The offer reward texts read HaeSpecialOfferCoinsMaara again, so they show the same
        // amount that was added above.
        if (nro == 6)
        {
            AvaaIkkuna("Thanks for your support!\n\nHere's\n" + ostettavatVC[nro] + " Virtual Cards and\n" + Tietoja.MuotoileRahamaara4Long(HaeSpecialOfferCoinsMaara()) + " coins!");
            AvaaIkkuna("Also, a diligent Businessman\nhas been hired to Change Inc!");
            // offeralussa is still set here because the coroutine that clears it has only yielded
            // so far.
            if (offeralussa) subGUI1.SetActive(true);
        }
        else
        {
            AvaaIkkuna("Thanks for your support!\n\nHere's\n" + ostettavatVC[nro] + " Virtual Cards!");
            if (nro > 6 && offeralussa) subGUI1.SetActive(true);
        }
        SendMessage("OnTehtiinOstoDM", nro >= 6);
        PlayerPrefs.SetInt("OstojaYhteensa", PlayerPrefs.GetInt("OstojaYhteensa", 0) + 1);

    }

    public virtual void RecoverMahdollinenTehtyOsto()
    {
        if (PlayerPrefs.HasKey("TehtyInAppOsto"))
        {
            string osto = PlayerPrefs.GetString("TehtyInAppOsto");
            // Matching starts from SKU index 1, so index 0 is never recovered, and only the first
            // matching SKU is granted.
            for (int i = 1; i < tuoteSKUIOS.Length; i++)
                if (osto == tuoteSKUIOS[i])
            {
                OstaVC(i);
                break;
            }

        }
    }
    public virtual void AloitaRecoverMahdollinenTehtyOsto()
    {
        // Runs the recovery check 7 seconds after this call.
        Invoke("RecoverMahdollinenTehtyOsto", 7f);
    }
    public virtual void OstoPyynto(int nro)
    {
        ostetaanJotain = true;
        // ostetaanJotain marks a purchase in progress and is cleared by LopetaOsto after 60
        // seconds whatever the result.
        Invoke("LopetaOsto", 60.0f);
        AvaaIkkuna("Please Wait..", "TYHJA");
        // The generic offer product 6 is remapped by offer type. Example: OfferTyyppi 3 gives 6 +
        // 2 = 8.
        if (nro == 6 && PlayerPrefs.GetInt("OfferTyyppi", 0) >= 2) nro = 6 + (PlayerPrefs.GetInt("OfferTyyppi", 0) - 1);

        string osto = null;
        osto = tuoteSKUIOS[nro];
        // Only SKU indexes 1 and up send a purchase request.
        if(nro >= 1) SendMessage("OstaTavaraDM", osto);
    }

    public virtual void AvaaSpecialOfferIkkuna(bool avaa)
    {
        specialOfferIkkuna.SetActive(avaa);
        AvaaUIBlockPanel(avaa);
        isoCollider.SetActive(avaa);
        if (avaa)
        {
            // Opening sets up the offer contents for the saved offer type, switches the window
            // state and moves the window to the camera position.
            jouluScript.AlustaSpecialOfferIkkuna(PlayerPrefs.GetInt("OfferTyyppi", 0));
            VaihdaIkkunaTila(IkkunaTilat.SpecialOffer);
            ((Transform)specialOfferIkkuna.GetComponent(typeof(Transform))).position = cc.HaeKameranPaikka();
            offerIkkunaAvattuKerran = true;
        }
        else
        {
            // Closing returns to the daily bonus menu state if the scroll menu is still visible,
            // otherwise to no window.
            VaihdaIkkunaTila(scrollMenuObj.activeInHierarchy ? IkkunaTilat.PaivaBonusMenu : IkkunaTilat.eiMikaan);
            StartCoroutine(PoistaOfferAlussaFlag());
        }
    }

    public virtual System.Collections.IEnumerator PoistaOfferAlussaFlag()
    {
        // Waiting one frame and 0.1 seconds keeps offeralussa set through the rest of the current
        // closing sequence.
        yield return null;
        yield return new WaitForSeconds(0.1f);
        offeralussa = false;
    }

    public virtual System.Collections.IEnumerator AloitaSpecialOffer(int initAika, bool ilmoitusIkkuna)
    {
        // The starting time is saved right away so LataaSpecialOffer can resume the countdown
        // after a restart.
        specialOfferAikaJaljella = initAika;
        PlayerPrefs.SetInt("special_offer_1_Aikaa", specialOfferAikaJaljella);
        JatkaSpecialOfferia();
        // Outside the menu view the notice waits, checking every second frame, until no window is
        // open.
        if (ikkunatila != IkkunaTilat.MenuNakyma) while (ikkunaAuki) {
            yield return null;
            yield return null;
        }
        
        if (ilmoitusIkkuna)
        {
            float t = 0;
            // Waits up to about 10 seconds for store prices; in the editor the window can open
            // even without them.
            while (!oikeatHinnatHaettu && t < 10f)
            {
                t += Time.deltaTime;
                yield return null;
            }
            if(oikeatHinnatHaettu || Application.isEditor){
				while(ikkunatila != IkkunaTilat.eiMikaan || paikkatila != PaikkaTilat.Kerjays )yield return null;
				if(!offerIkkunaAvattuKerran) AvaaSpecialOfferIkkuna(true);
			}
        }
    }
    public virtual System.Collections.IEnumerator LataaSpecialOffer()
    {
        specialOfferAikaJaljella = PlayerPrefs.GetInt("special_offer_1_Aikaa");
        while (HaeAikaEro() == -1) yield return null;
        // Waits until HaeAikaEro is no longer -1, then subtracts the elapsed time clamped to
        // 0..100,000,000. Example: 3600 seconds left after 1000 away leaves 2600 and the offer
        // resumes.
        int _aikaero = Mathf.Clamp(HaeAikaEro(), 0, 100000000);
        specialOfferAikaJaljella -= _aikaero;
        if (specialOfferAikaJaljella > 0) JatkaSpecialOfferia();
        else OnSpecialOfferLopussa();
    }
    public virtual void PaivitaAikaeroSpecialOffer(int _aikaero, bool _jatketaankoPelia)
    {
        _aikaero = Mathf.Clamp(_aikaero, 0, 100000000);
        if (_jatketaankoPelia && specialOfferAikaJaljella > 0)
        {
            // Only an active offer during a resumed game loses the elapsed time, and any overshoot
            // is stored as -1.
            specialOfferAikaJaljella -= _aikaero;
            // If TarkistaSpecialOffer is ticking, its next tick finds a non-positive value and
            // ends the offer.
            if (specialOfferAikaJaljella < 0) specialOfferAikaJaljella = -1;
        }

    }
    public virtual void InitSpecialOffer(bool ensimmainenKerta)
    {
        if (PlayerPrefs.HasKey("special_offer_1_Ostettu"))
        {
        }
    }
    public virtual void JatkaSpecialOfferia()
    {
        AvaaValikot(specialOfferMenuObjt, true);
        jouluScript.AsetaSpecialOffer(true);
        jouluScript.AsetaSpecialOfferTekstit(specialOfferAikaJaljella);
        // The countdown ticks first one second after this call and then every second.
        InvokeRepeating("TarkistaSpecialOffer", 1f, 1f);
    }
    public virtual void TarkistaSpecialOffer()
    {

        specialOfferAikaJaljella--;
        jouluScript.AsetaSpecialOfferTekstit(specialOfferAikaJaljella);
        // Reaching zero or below ends the offer and stops this repeating call.
        if (specialOfferAikaJaljella <= 0) OnSpecialOfferLopussa();
    }
    public virtual void OnSpecialOfferLopussa()
    {
        CancelInvoke("TarkistaSpecialOffer");
        // The saved -1 makes a later LataaSpecialOffer end the offer instead of resuming it.
        PlayerPrefs.SetInt("special_offer_1_Aikaa", -1);
        specialOfferAikaJaljella = -1;
        jouluScript.AsetaSpecialOffer(false);
        AvaaValikot(specialOfferMenuObjt, false);
        print("Special offer loppu!");
    }
    public virtual long HaeSpecialOfferCoinsMaara()
    {
        // One million coins times the current coin exchange multiplier. Example: multiplier 12
        // gives 12,000,000.
        long _coinsMaara = 1000000L * HaeVaihtocoinsKerroin();
        return _coinsMaara;
      
    }


    public virtual void LopetaOsto()
    {
        ostetaanJotain = false;
    }
    public virtual void OstoEpaonnistui()
    {
        // Closes the modal "Please Wait.." window if it is still the active window state.
        if (ikkunatila == IkkunaTilat.ModalWindow) SuljeIkkuna();
    }
    public virtual void PaivitaRealistisetOstoHinnat(string[] _oikeatHinnat)
    {
        // Copies the received prices over the start of oikeatHinnat, which must be at least as
        // long as the input, and then marks prices as fetched for AloitaSpecialOffer.
        for (int i = 0; i < _oikeatHinnat.Length; i++) oikeatHinnat[i] = _oikeatHinnat[i];
        oikeatHinnatHaettu = true;
    }
    public virtual System.Collections.IEnumerator HankiLisaaVC(int hinta)
    {
        AvaaIkkunaYN("You don't have enough\nVirtual Cards to do that.\n\nGet Virtual Cards?");
        while (YNVastaus == 0) yield return new WaitForSeconds(0);
        if (YNVastaus == 1) yield break;

        // Picks the card package by the missing price: up to 280 uses product 2, up to 600 product
        // 3, up to 2000 product 4, and anything larger product 5.
        if (hinta <= 280) OstoPyynto(2);
        else if (hinta <= 600) OstoPyynto(3);
        else if (hinta <= 2000) OstoPyynto(4);
        else OstoPyynto(5);
    }
    public virtual string MuotoileRaha(int rahamaara)
    {
        String palauta = String.Empty;
        // From 100,000,000 up, shows whole millions with "m", so 123,456,789 becomes "123m"; below
        // that it uses group separators, such as "1,234,567".
        if (rahamaara >= 100000000)
        {
            palauta += (rahamaara / 1000000);
            palauta += "m";
        }
        else
        {
            palauta += String.Format("{0:#,###0}", rahamaara);
        }
        return palauta;
    }
    public virtual string MuotoileRahaL(long rahamaara)
    {
        String palauta = String.Empty;
        if (rahamaara >= 100000000)
        {
            // From 10,000,000,000 the value is shown in billions with two decimals, such as
            // 12,345,678,901 as "12.35B"; from 100,000,000 it shows whole millions with "M".
            if (rahamaara >= 10000000000)
            {
                palauta += ((rahamaara * 1.0f) / 1000000000f).ToString("F2");
                palauta += "B";
            }
            else{
                palauta += (rahamaara / 1000000);
                palauta += "M";
            }
        }
        else
        {
            palauta += String.Format("{0:#,###0}", rahamaara);
        }
        return palauta;
    }
    public virtual string MuotoileRaha2(int rahamaara)
    {
        String palauta = String.Empty;
        if (rahamaara >= 1000000)
        {
            // From one million up the float quotient is appended in its default float text form,
            // so 1,500,000 gives "1.5m".
            palauta += (rahamaara * 1.0f) / 1000000.0f;
            palauta += "m";
        }
        else
        {
            palauta += String.Format("{0:#,###0}", rahamaara);
        }
        return palauta;
    }

    public virtual string MuotoileRaha2L(long rahamaara)
    {
        String palauta = String.Empty;
        if (rahamaara >= 1000000)
        {
            // From one billion up, billions are shown with two decimals and "b"; from one million,
            // millions are shown as a plain float with "m".
            if (rahamaara >= 1000000000)
            {
                palauta += ((rahamaara * 1.0f) / 1000000000f).ToString("F2");
                palauta += "b";
            }
            else{
                palauta += (rahamaara * 1.0f) / (1000000.0f);
                palauta += "m";
            }
        }
        else
        {
            palauta += String.Format("{0:#,###0}", rahamaara);
        }
        return palauta;
    }

    public virtual string MuotoileRaha3(int rahamaara)
    {
        String palauta = String.Empty;
        if (rahamaara >= 100000000)
        {
            // From 100,000,000 up, millions are shown with two decimals, such as 250,000,000 as
            // "250.00m".
            palauta += ((rahamaara * 1.0f) / (1000000.0f)).ToString("F2");
            palauta += "m";
        }
        else
        {
            palauta += String.Format("{0:#,###0}", rahamaara);
        }
        return palauta;
    }

    public virtual string MuotoileRaha3Long(long rahamaara)
    {
        String palauta = String.Empty;
        if (rahamaara >= 100000000)
        {
            if (rahamaara >= 1000000000)
            {
                // "t" starts only at 10,000,000,000,000, so values from one billion up to that
                // stay in "b". Example: 5,000,000,000,000 gives "5000.00b".
                if (rahamaara >= 10000000000000)
                {
                    palauta += ((rahamaara * 1.0f) / (1000000000000.0f)).ToString("F2");
                    palauta += "t";
                }
                else
                {
                    palauta += ((rahamaara * 1.0f) / (1000000000.0f)).ToString("F2");
                    palauta += "b";
                }
            }
            else
            {
                palauta += ((rahamaara * 1.0f) / (1000000.0f)).ToString("F2");
                palauta += "m";
            }
        }
        else
        {
            palauta += String.Format("{0:#,###0}", rahamaara);
        }
        return palauta;
    }

    public virtual string HaeMonikkopaate(int rahamaara)
    {
        // Any amount other than exactly 1, including 0, gets the plural "s".
        return rahamaara != 1 ? "s" : String.Empty;
    }
    public virtual void SoitaAani(int aaniNro)
    {
        // Sound, music and effects settings are passed on to musicManager.
        musicManager.SoitaAani(aaniNro);
    }
    public virtual void AsetaMusiikki(int paalla)
    {
        musicManager.AsetaMusiikki(paalla);
    }
    public virtual void AsetaSfx(int paalla)
    {
        musicManager.AsetaSfx(paalla);
    }
    public virtual void AsetaNotification1(int paalla)
    {
        // Notification settings go to whichever components on this GameObject handle these
        // messages.
        SendMessage("Notification1Paalle", paalla);
    }
    public virtual void AsetaNotification2(int paalla)
    {
        SendMessage("Notification2Paalle", paalla);
    }
    public virtual void InfoIkkuna(int nro)
    {
        // Numbers 0 to 11 each show one info text, numbers 7 to 11 also show rndSpritet[20], and
        // any other number opens nothing.
        if (nro == 0)
        {
            AvaaIkkuna("Throw coins quickly to\ntemporarily increase\nthe coin-multiplier.\nMultiplier-upgrade increases\nthe maximum multiplier you\ncan get.");
        }
        else if (nro == 1)
        {
            AvaaIkkuna("Throw several coins in a row to\nget a Mighty Toss, which\nthrows multiple coins\ninstead of one. This upgrade\nincreases your chances to\nget a Mighty Toss.");
        }
        else if (nro == 2)
        {
            AvaaIkkuna("Coin|min-upgrades\nboost your passive income that\nyou receive\nwhile you're playing");
        }
        else if (nro == 3)
        {
            AvaaIkkuna("During the rush hour,\nstreets will be filled\nwith money!");
        }
        else if (nro == 4)
        {
            AvaaIkkuna("Tap and hold the screen to\nrapidly shoot coins\nto the beggar!");
        }
        else if (nro == 5)
        {
            AvaaIkkuna("Workers will make more\nmoney during the payday!");
        }
        else if (nro == 6)
        {
            AvaaIkkuna("Boosts your workers' and\nbeggar's experience!");
        }
        else if (nro == 7)
        {
            AvaaIkkuna("Blimp ride gives\na small amount of\nexperience to\nthe beggar", rndSpritet[20]);
        }
        else if (nro == 8)
        {
            AvaaIkkuna("Caribbean trip gives\na medium amount of\nexperience to\nthe beggar", rndSpritet[20]);
        }
        else if (nro == 9)
        {
            AvaaIkkuna("Space travel gives\na huge amount of\nexperience", rndSpritet[20]);
        }
        else if (nro == 10)
        {
            AvaaIkkuna("Submarine gives\na substantial amount of\nexperience to\nthe beggar", rndSpritet[20]);
        }
        else if (nro == 11)
        {
            AvaaIkkuna("This trip gives\na massive amount of\nexperience", rndSpritet[20]);
        }
    }
    public virtual void AvaaHelp(int nro)
    {
        // Hides the sub menu at index 5 and shows the help panel at index 6 before filling the
        // text.
        alaMenut[5].SetActive(false);
        alaMenut[6].SetActive(true);
        TextMesh teksti = (TextMesh)GameObject.Find("MenuInfotekstia").GetComponent(typeof(TextMesh));
        if (nro == 0)
        {
            // The help texts use TextMesh rich text color tags for section headings; a number
            // outside 0 to 5 leaves the previous text in place.
            teksti.text = "<color=#958d85>Multiplier</color>\nThrow coins quickly to temporarily\nincrease the coin-multiplier.\nMultiplier-upgrade increases the maximum\nmultiplier you can get.\n\n<color=#958d85>Mighty toss</color>\nThrow several coins in a row to get\na Mighty Toss, which throws multiple coins\ninstead of one. This upgrade increases\nyour chances to get a Mighty Toss.\n\n<color=#958d85>Coin|min-upgrades</color>\nCoin|min-upgrades boosts your passive income.\nYou'll only benefit from it\nwhile playing the game.";
        }
        else if (nro == 1)
        {
            teksti.text = "You can get powerups from\nthe powerup-balloon."
                + "\n\n<color=#958d85>Rush hour</color>" +
                "\nDuring the rush hour, lots of\npeople move around the streets." +
                "\nGreat chance to get some nice loot." +
                "\n\n<color=#958d85>Coin cannon</color>" +
                "\nTap and hold the screen to\nrapidly shoot coins to the beggar!" +
                "\n\n<color=#958d85>Payday</color>" +
                "\nWorkers will make more money\nduring the payday!" +
                "\n\n<color=#958d85>Xp-boost</color>" +
                "\nBoosts your workers' and beggar's\nexperience!";
        }
        else if (nro == 2)
        {
            teksti.text = "Workers have their own rooms (offices),\nwhere they can be sent to work at." +
                "\nThey'll get their work done even\nif you're away from this game." +
                "\n\nEvery worker has three unique assignments\ndepending on his/her profession," + " first\nunlocked once you hire the worker." +
                "\nYou can unlock the second assignment\nwhen the worker reaches level 3," +
                "\nand the last assignment at level 8." +
                "\n\nLeveling up worker also gives\n+4% increase of the profit they make." +
                "\n\nThere are two ways to train your workers:" +
                "\n1. Working the assignments (slow)" +
                "\n2. Studying at library (fast but expensive)";
        }
        else if (nro == 3)
        {
            teksti.text = "Sometimes workers get tired and\nthey need some time to recover." +
                "\n\nWorker's endurance has a huge effect\non this; when lazy workers need rest\n" +
                "really often, tireless workers\nnever get tired." +
                "\n\nWorker endurance affects the money they\nmake and the time spent on every\nassignment." +
                " High endurance workers are\nhappier to come back to work -\nthey'll run to the office." +
                "\nWorkers with higher\nendurance take more time to train." +
                "\n\nAt worker level 10, there's\nan endurance-upgrade available." +
            "";
        }
        else if (nro == 4)
        {
            teksti.text = "<color=#958d85>Beggar's place</color>\nGo to beggar's place to start\nbegging money." +
                " There you can also throw\ncoins to the beggar and visit the shop." +
                "\n\n<color=#958d85>Working-view</color>" +
                "\nYou can expand your business in\nthe work-view by buying new rooms and\nfloors." +
                " You can also hire\nand manage your workers." +
                "\n\n<color=#958d85>Library</color>" +
                "\nYou can train your workers in the library\nand play some minigames." +
                "\n\n<color=#958d85>Clothes-store</color>" +
                "\nNavigate to clothes-store from\nmain menu." +
                " There you can buy new clothes\n" +
                "and wear the clothes you already own." + "";
        }
        else if (nro == 5)
        {
            teksti.text = "Play every day to receive a daily reward." +
                "\n\nPlay up to 6 days in a row\nto receive even better rewards." +
                "";
        }

    }
    public virtual System.Collections.IEnumerator AvaaRuokalista()
    {
        // Acts as a toggle: a hidden menu is filled from Satunnaisuutta and animated in, and a
        // visible one is animated back and hidden.
        if (!ruokaListaObj.activeInHierarchy)
        {
            ruokaListaObj.SetActive(true);
            string ruokalista = ((Satunnaisuutta)GameObject.Find("Satunnaisuutta").GetComponent(typeof(Satunnaisuutta))).HaeRuokalista();
            TextMesh ruokaListaTeksti = (TextMesh)ruokaListaObj.GetComponentInChildren(typeof(TextMesh));
            ruokaListaTeksti.text = RuntimeServices.op_Addition(String.Empty, ruokalista);
            ((LoopClamp)ruokaListaObj.GetComponent(typeof(LoopClamp))).Kaynnista();

        }
        else
        {
            ((LoopClamp)ruokaListaObj.GetComponent(typeof(LoopClamp))).Takaisin();
            // Deactivation waits 0.125 seconds so LoopClamp's Takaisin animation has time to run.
            yield return new WaitForSeconds(0.125f);
            ruokaListaObj.SetActive(false);
        }

    }
    public virtual void SeuraavaTopWorkerSivu(bool seuraava)
    {
        // Moves the page index using Tietoja.SeuraavanIndeksi over the number of pages, then
        // reopens the top worker view on that page.
        nTopWorkerSivu = Tietoja.SeuraavanIndeksi(topWorkerSivu.Length, nTopWorkerSivu, true);
        StartCoroutine(AvaaTopWorkers(true, nTopWorkerSivu));
    }

    public virtual void AvaaTopWorkers()
    {
        // Reopens the top worker view on the current page.
        StartCoroutine(AvaaTopWorkers(true, nTopWorkerSivu));
    }
}
