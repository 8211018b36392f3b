/*
 * Runs the worker controller's slide-in notification banners, random worker chatter, the
 * away-earnings popup and achievement checks, along with wage, work-time, price and time-text
 * calculations. Each banner type has its own busy flag. A wrapper coroutine plays a sound and
 * waits while that flag is set, then starts a show coroutine that sets the flag, slides the banner
 * in, holds it and slides it back out. Wage and work-time results combine per-room base values
 * with room multipliers, the worker level factor from LaskeHuoneenLevelKerroin and
 * prestigePalkkaKerroin. Wages are rounded up to a multiple of ten. Worker prices come from tables
 * indexed by prefix times seven plus tier.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public partial class TyontekijaController : MonoBehaviour
{
    #region NOTIFICATION STUFF
    /// <summary>
    /// Has no wait loop of its own: it sets valmisviestiPaalla on entry and clears it only after
    /// the slide-out wait. The banner moves in with offset -3.6, stays 2.5 seconds, then moves back
    /// with +3.6.
    /// </summary>
    public IEnumerator KaynnistaValmisViesti(int nro)
    {
        valmisviestiPaalla = true;

        string tyoNimi = iOmat[nro].tyo.nimi;
        valmisviestiTeksti.text = tyoNimi + " is ready";


        // The offset is set first and LaskeKohdat is called before Kaynnista, in that order, for
        // both the slide-in and the reverse slide below.
        valmisviesti.muutos1.x = -3.6f;
        valmisviesti.LaskeKohdat();
        valmisviesti.Kaynnista();

        yield return new WaitForSeconds(2.5f);
        valmisviesti.muutos1.x = 3.6f;
        valmisviesti.LaskeKohdat();
        valmisviesti.Kaynnista();

        // The 0.4 second wait keeps the busy flag set while the slide-out plays, so a queued
        // message cannot start on top of it.
        yield return new WaitForSeconds(0.4f);
        valmisviestiPaalla = false;
    }

    /// <summary>
    /// The sound plays at once, even if the banner must wait. Polling continues while a rest banner
    /// is showing or while viestitAlustettu is still false.
    /// </summary>
    public IEnumerator LepoViesti(int nro)
    {
        pc.SoitaAani(10);
        while (lepoviestiPaalla || !viestitAlustettu)
        {
            // A zero-second wait resumes on a later frame, so this loop checks the flags about
            // once per frame.
            yield return new WaitForSeconds(0.0f);
        }
        // StartCoroutine runs KaynnistaLepoViesti up to its first yield right away, so
        // lepoviestiPaalla is already true before any other waiting LepoViesti resumes. Queued
        // rest messages therefore appear one at a time.
        StartCoroutine(KaynnistaLepoViesti(nro));
    }

    public IEnumerator KaynnistaLepoViesti(int nro)
    {
        lepoviestiPaalla = true;

        string tyoNimi = iOmat[nro].tyo.nimi;
        // Range(0, 3) returns 0, 1 or 2. A 0 gives "is resting", a 2 gives "got tired", and a 1
        // falls through to "fell asleep", so each wording has a one-in-three chance.
        int rndNro = UnityEngine.Random.Range(0, 3);
        if      (rndNro == 0)  {lepoviestiTeksti.text = tyoNimi + " is resting";}
        else if (rndNro == 2)  {lepoviestiTeksti.text = tyoNimi + " got tired";}
        else                   {lepoviestiTeksti.text = tyoNimi + " fell asleep";}

        lepoviesti.muutos1.x = -4.45f;
        lepoviesti.LaskeKohdat();
        lepoviesti.Kaynnista();

        yield return new WaitForSeconds(2.5f);
        lepoviesti.muutos1.x = 4.45f;
        lepoviesti.LaskeKohdat();
        lepoviesti.Kaynnista();

        yield return new WaitForSeconds(0.4f);
        lepoviestiPaalla = false;
    }

    /// <summary>
    /// Follows the same queueing as LepoViesti, but with levelviestiPaalla. A level banner and a
    /// rest banner can therefore be on screen at the same time.
    /// </summary>
    public IEnumerator LevelViesti(int nro, int nLevel)
    {
        pc.SoitaAani(8);
        while (levelviestiPaalla || !viestitAlustettu)
        {
            yield return new WaitForSeconds(0.0f);
        }
        StartCoroutine(KaynnistaLevelViesti(nro, nLevel));
    }

    public IEnumerator KaynnistaLevelViesti(int nro, int nLevel)
    {
        levelviestiPaalla = true;

        string tyoNimi = iOmat[nro].tyo.nimi;
        // Range(0, 2) returns 0 or 1, so each wording is picked half the time.
        if (UnityEngine.Random.Range(0, 2) == 0) { levelviestiTeksti.text = tyoNimi + " reached level " + nLevel + "!"; }
        else {                                     levelviestiTeksti.text = tyoNimi + " is now level " + nLevel + "!"; }

        levelviesti.muutos1.x = -4.45f;
        levelviesti.LaskeKohdat();
        levelviesti.Kaynnista();

        yield return new WaitForSeconds(2.5f);
        levelviesti.muutos1.x = 4.45f;
        levelviesti.LaskeKohdat();
        levelviesti.Kaynnista();

        yield return new WaitForSeconds(0.4f);
        levelviestiPaalla = false;
    }

    /// <summary>
    /// Queues on omaLevelviestiPaalla only and does not wait for viestitAlustettu, unlike the
    /// worker rest and level banners.
    /// </summary>
    public IEnumerator OmaLevelViesti(int nLevel, bool uusilevel)
    {
        pc.SoitaAani(6);
        while (omaLevelviestiPaalla)
        {
            yield return new WaitForSeconds(0.0f);
        }
        StartCoroutine(KaynnistaOmaLevelViesti(nLevel, uusilevel));
    }

    public IEnumerator KaynnistaOmaLevelViesti(int nLevel, bool uusilevel)
    {
        omaLevelviestiPaalla = true;

        // uusilevel true selects levelviestiSpritet[0] and false selects [1], so the array needs
        // at least two entries.
        if (!uusilevel) { levelviestiSr.sprite = levelviestiSpritet[1]; }
        else { levelviestiSr.sprite = levelviestiSpritet[0]; }

        if (UnityEngine.Random.Range(0, 2) == 0) { omaLevelviestiTeksti.text = "You reached level " + nLevel + "!"; }
        else { omaLevelviestiTeksti.text = "You are now level " + nLevel + "!"; }

        omaLevelviesti.muutos1.x = -4.45f;
        omaLevelviesti.LaskeKohdat();
        omaLevelviesti.Kaynnista();

        yield return new WaitForSeconds(2.5f);
        omaLevelviesti.muutos1.x = 4.45f;
        omaLevelviesti.LaskeKohdat();
        omaLevelviesti.Kaynnista();

        yield return new WaitForSeconds(0.4f);
        omaLevelviestiPaalla = false;
    }

    /// <summary>
    /// The imperium light is switched on only after any earlier imperium banner has cleared, just
    /// before the new one starts.
    /// </summary>
    public IEnumerator ImperiumViesti()
    {
        pc.SoitaAani(7);
        while (imperiumviestiPaalla)
        {
            yield return new WaitForSeconds(0.0f);
        }
        ImperiumValoPaalle(true);
        StartCoroutine(KaynnistaImperiumViesti());
    }

    public IEnumerator KaynnistaImperiumViesti()
    {
        imperiumviestiPaalla = true;
        imperiumviestiTeksti.text = "The bus has returned!";

        imperiumviesti.muutos1.x = -4.45f;
        imperiumviesti.LaskeKohdat();
        imperiumviesti.Kaynnista();

        yield return new WaitForSeconds(2.5f);
        imperiumviesti.muutos1.x = 4.45f;
        imperiumviesti.LaskeKohdat();
        imperiumviesti.Kaynnista();

        yield return new WaitForSeconds(0.4f);
        imperiumviestiPaalla = false;
    }

    /// <summary>
    /// Shows the caller's text as given, using the same one-at-a-time queue on taskviestiPaalla.
    /// </summary>
    public IEnumerator TaskViesti(string teksti)
    {
        pc.SoitaAani(6);
        while (taskviestiPaalla)
        {
            yield return new WaitForSeconds(0.0f);
        }
        StartCoroutine(KaynnistaTask(teksti));
    }

    public IEnumerator KaynnistaTask(string teksti)
    {
        taskviestiPaalla = true;
        taskviestiteksti.text = string.Empty + teksti;

        taskviesti.muutos1.x = -4.45f;
        taskviesti.LaskeKohdat();
        taskviesti.Kaynnista();

        yield return new WaitForSeconds(2.5f);
        taskviesti.muutos1.x = 4.45f;
        taskviesti.LaskeKohdat();
        taskviesti.Kaynnista();

        yield return new WaitForSeconds(0.4f);
        taskviestiPaalla = false;
    }

    /// <summary>
    /// Switches the whole light GameObject on or off, unlike the methods below, which only toggle
    /// its Sr and Bc members.
    /// </summary>
    public void ImperiumValoPaalle(bool avaa)
    {
        imperiumvalo.SetActive(avaa);
    }
    public void TaskValoPaalle(bool avaa)
    {
        taskvalo.SetActive(avaa);
    }

    /// <summary>
    /// Sets the Sr and Bc members of the room, imperium and task lights to the same value, so all
    /// three show or hide together while their GameObjects keep their active state.
    /// </summary>
    public void NotificationValotPaalle(bool onkoSailyt)
    {
        bool avaa = onkoSailyt;
        huonevaloSr.enabled = avaa;
        imperiumvaloSr.enabled = avaa;
        taskvaloSr.enabled = avaa;

        huonevaloBC.enabled = avaa;
        imperiumvaloBc.enabled = avaa;
        taskvaloBc.enabled = avaa;
    }

    /// <summary>
    /// Touches only the task light's Sr and Bc members; the other two lights keep their state.
    /// </summary>
    public void TaskValoKokonaanPaalle(bool avaa)
    {
        taskvaloSr.enabled = avaa;
        taskvaloBc.enabled = avaa;
    }
    #endregion


    /// <summary>
    /// Goes floor by floor, from 0 up to and including kerrokset, and may let one working worker
    /// per floor say a random comment for its profession.
    /// </summary>
    public void RandPuhe()
    {
        for (int kNro = 0; kNro < kerrokset + 1; kNro++)
        {
            // 3 huonetta per kerros
            List<int> onkoTyoaikaa = new List<int>();
            // Rooms are numbered from 1, three per floor: floor 0 covers rooms 1 to 3 and floor 1
            // covers rooms 4 to 6.
            for (int h = 1 + kNro * 3; h < 4 + kNro * 3; h++)
            {
                if (huoneet[h].huonetila == 4)
                {
                    // A room counts only when its huonetila is 4 and its worker has more than 4
                    // units of work time left.
                    if (iOmat[HaeHuoneenTyontekijaNro(h)].tyo.tyoAikaJaljella > 4)
                    { onkoTyoaikaa.Add(h); }
                }
            }
            // A floor with no such room ends the whole method, so floors above it get no chatter
            // on this call.
            if (onkoTyoaikaa.Count == 0) { return; }

            bool puhetta = false;
            // A full floor (3 candidates) speaks with a 1-in-2 chance. One or two candidates give
            // a 1-in-3 chance.
            if (onkoTyoaikaa.Count > 2) { if (UnityEngine.Random.Range(0, 2) == 0) { puhetta = true; } }
            else { if (UnityEngine.Random.Range(0, 3) == 0) { puhetta = true; } }

            if (puhetta)
            {
                int nro = HaeHuoneenTyontekijaNro(onkoTyoaikaa[UnityEngine.Random.Range(0, onkoTyoaikaa.Count)]);
                int aNro = HaeOmanAmmatti(nro);
                // The speech bubble stays for 5 seconds, and the text is picked from the speaker's
                // profession number.
                StartCoroutine(iOmat[nro].Puhu(Tietoja.ArvoTyontekijanKommentti(aNro), 5f));
            }
        }
    }

    #region tilasto

    /// <summary>
    /// Batches away earnings. Every call adds its amount to kokTilastoRahamaara, but only the first
    /// call in a one-second window runs past the flag check. That call then reports the combined
    /// total once and resets it.
    /// </summary>
    public IEnumerator TilastoLisaaRahamaaraAway(long rahamaara)
    {
        kokTilastoRahamaara += rahamaara;
        if (rahamaaraTilastoAvattu) { yield break; }
        rahamaaraTilastoAvattu = true;

        yield return new WaitForSeconds(1);

        // The popup needs a positive total and pc.HaeAikaEro() above 40. Otherwise the sum is
        // still reported for the task and then cleared without any window.
        if (kokTilastoRahamaara > 0 && pc.HaeAikaEro() > 40)
        {
            pc.AvaaIkkuna("While you were away,\nyour workers gained\n" + pc.MuotoileRahaL(kokTilastoRahamaara) + " coins", pc.rndSpritet[21]);
        }
        pc.TaskPiste(TaskTyyppi.TeeRahaaTyopaikasta, kokTilastoRahamaara);

        kokTilastoRahamaara = 0;
        rahamaaraTilastoAvattu = false;
    }
    #endregion

    /// <summary>
    /// Finds the largest tyoAikaJaljella among workers whose toissa is set, with 0 when none are
    /// working. The value goes out through SendMessage to the object named "PeliController", whose
    /// receiving method must be called AsetaPisinTyoAika.
    /// </summary>
    public void TarkistaPisinTyoaika()
    {
        int tP = 0;
        for (int i = 0; i < iOmat.Count; i++)
        {
            if (iOmat[i].tyo.toissa)
            {
                int t = iOmat[i].tyo.tyoAikaJaljella;
                if (t > tP) { tP = t; }
            }
        }
        GameObject.Find("PeliController").SendMessage("AsetaPisinTyoAika", tP);
    }

    public void TarkistaAchievementit()
    {
        huoneMaara = pc.HaeHuonemaara();
        // Both thresholds are checked independently, so eight or more rooms award both
        // achievements.
        if (huoneMaara >= 8) { pc.AsetaAchievement(14); }
        if (huoneMaara >= 3) { pc.AsetaAchievement(13); }

        // The loop returns at the first profession with zero own workers. Achievement 24 is set
        // only when every profession index has at least one worker, and never when ammatit is
        // empty.
        int[] tm = HaeOmienAmmatit();
        for (int i = 0; i < tm.Length; i++)
        {
            if (tm[i] == 0) { return; }
            if (i == tm.Length - 1) { pc.AsetaAchievement(24); }
        }
    }

    // PALKKA & AIKA
    #region palkka & aika

    // huoneen työaika
    public int LaskeHuoneenTyoaika(int huoneNro, int tehtavaNro)
    {
        // The task's base time is scaled by the room's time factor and truncated. For example, 100
        // × 0.75 gives 75, and 99.9 would give 99.
        float tyoAika = HaeHuoneenTietynTehtavanTyoaika(huoneNro, tehtavaNro);
        float aikaKerroin = HaeHuoneenTyoaikaKerroin(huoneNro);
        float loppuTyoaika = tyoAika * aikaKerroin;
        return (int)loppuTyoaika;
    }
    public int LaskeHuoneenTyoaika(int huoneNro)
    {
        float tyoAika = HaeHuoneenTyoaika(huoneNro);
        float aikaKerroin = HaeHuoneenTyoaikaKerroin(huoneNro);
        float loppuTyoaika = tyoAika * 1 * aikaKerroin;
        return (int)loppuTyoaika;
    }

    /// <summary>
    /// Scales the caller's base wage by the worker level factor, the room's money factor and
    /// prestigePalkkaKerroin, truncates to long and rounds up to tens.
    /// </summary>
    public long LaskeHuoneenPalkkaPohjapalkalla(int huoneNro, long pohjapalkka)
    {
        float rahaKerroin = HaeHuoneenPalkkaKerroin(huoneNro);
        float levelKerroin = LaskeHuoneenLevelKerroin(huoneNro);
        long loppuPalkka = (long)(pohjapalkka * levelKerroin * 1 * rahaKerroin * prestigePalkkaKerroin);
        // Steps up one at a time to the next multiple of ten. With base 100, level 5 (factor 1.16)
        // and other factors 1, the product is about 116, which becomes 120. A value already ending
        // in 0 stays unchanged.
        for (; loppuPalkka % 10 != 0;) { loppuPalkka++; }
        return loppuPalkka;
    }
    public long LaskeHuoneenPalkka(int huoneNro, int tehtavaNro)
    {
        // Uses the wage of the given task in the room rather than the room's current task; the
        // scaling and rounding match the overloads above and below.
        long palkka = HaeHuoneenTietynTehtavanPalkka(huoneNro, tehtavaNro);

        float rahaKerroin = HaeHuoneenPalkkaKerroin(huoneNro);
        float levelKerroin = LaskeHuoneenLevelKerroin(huoneNro);

        // lisääntyy esim 0.04f per level
        long loppuPalkka = (long)(palkka * levelKerroin * 1 * rahaKerroin * prestigePalkkaKerroin);
        for (; loppuPalkka % 10 != 0;) { loppuPalkka++; }

        return loppuPalkka;
    }
    public long LaskeHuoneenPalkka(int huoneNro)
    {
        // Uses the room's current task wage, scaled and rounded to tens in the same way.
        long palkka = HaeHuoneenTehtavaPalkka(huoneNro);
        float rahaKerroin = HaeHuoneenPalkkaKerroin(huoneNro);
        float levelKerroin = LaskeHuoneenLevelKerroin(huoneNro);
        long loppuPalkka = (long)(palkka * levelKerroin * 1 * rahaKerroin * prestigePalkkaKerroin);
        for (; loppuPalkka % 10 != 0;) { loppuPalkka++; }
        return loppuPalkka;
    }
    public void LaskeHuoneenTyoaika()
    {
        LaskeHuoneenTyoaika(nHuoneNro);
    }

    public long LaskeHuoneenPalkka()
    {
        LaskeHuoneenPalkka(nHuoneNro);
        return 0;
    }

    public long LaskeHuoneenSaatavaPalkka()
    {
        // Takes the room in nHuoneNro, so that field must be set first, and leaves the sum to the
        // worker's own LaskeAnsaittavaRahamaara.
        int tyoNro = HaeHuoneenTyontekijaNro(nHuoneNro);
        return iOmat[tyoNro].tyo.LaskeAnsaittavaRahamaara();
    }
    #endregion



    #region HOKO

    /// <summary>
    /// Prices a worker from the for-sale list iMyytavat, using its profession's tier and its
    /// etuliite.
    /// </summary>
    public long LaskeTyontekijanHinta(int tyoNro)
    {
        int aNro = iMyytavat[tyoNro].tyo.ammattiNro;
        int tier = ammatit[aNro].tier;
        int etuliite = iMyytavat[tyoNro].tyo.etuliite;
        
        long uusiHinta = 0;
        
        // These two fixed prices are above the int range, so they are set directly as long values
        // instead of coming from the int table.
        if (tier == 5 && etuliite == 5) { uusiHinta = 5800000000l; }
        else if (tier == 6 && etuliite == 5) { uusiHinta = 48000000000l; }
        else
        {
            // The table holds seven entries per etuliite, indexed by tier. For example, etuliite 2
            // with tier 3 reads entry 17.
            int hinta = tyoHinnasto[etuliite * 7 + tier];
            uusiHinta = hinta;
        }

        return uusiHinta;
    }

    /// <summary>
    /// Rehire price for the worker in room nHuoneNro, taken from endrUpgradeHinnasto with the same
    /// etuliite × 7 + tier layout.
    /// </summary>
    public int LaskeTyontekijanEndrHinta()
    {
        int tNro = HaeHuoneenTyontekijaNro(nHuoneNro);
        
        int aNro = iOmat[tNro].tyo.ammattiNro;
        int tier = ammatit[aNro].tier;
        int etuliite = iOmat[tNro].tyo.etuliite;
        int lev = iOmat[tNro].tyo.level;
        
        int uudestaanRekryaamisenHinta = endrUpgradeHinnasto[etuliite * 7 + tier];
        if (tier != 4 && lev > 10)
        {
            // Each level above 10 takes 5% off, rounded up, unless tier is 4. A base of 400 at
            // level 14 gives 400 × 0.8 = 320. From level 30 up the factor is zero or negative, and
            // the clamp lifts the price to 1. The clamp also caps it at 2000.
            uudestaanRekryaamisenHinta = Mathf.CeilToInt(uudestaanRekryaamisenHinta * (1 - (lev - 10) * 0.05f));
            uudestaanRekryaamisenHinta = Mathf.Clamp(uudestaanRekryaamisenHinta, 1, 2000);
        }
        return uudestaanRekryaamisenHinta;
    }

    /// <summary>
    /// The price is 0 unless _goldenFreeKaytetty is true. In that case it is goldenWorkerHinnat at
    /// the tier of own worker tyoNro.
    /// </summary>
    public int LaskeGoldenWorkerHinta(int tyoNro, bool _goldenFreeKaytetty)
    {
        int _goldenFreeKaytettyHinta = 0;

        if (_goldenFreeKaytetty)
        {
            int aNro = iOmat[tyoNro].tyo.ammattiNro;
            int tier = ammatit[aNro].tier;
            _goldenFreeKaytettyHinta = goldenWorkerHinnat[tier];
        }
        return _goldenFreeKaytettyHinta;
    }

    public string HaeGoldenWorkerHintateksti(int tyoNro, bool _goldenFreeKaytetty)
    {
        int goldenFreeS = LaskeGoldenWorkerHinta(tyoNro, _goldenFreeKaytetty);
        // Any price of zero or less shows as "FREE".
        return string.Empty + (goldenFreeS <= 0 ? "FREE" : goldenFreeS.ToString());
    }

    /// <summary>
    /// Floor price for the room in nHuoneNro: from huoneHinnasto while the floor index is inside
    /// it, and from a formula beyond that.
    /// </summary>
    public float LaskeHuoneenHinta()
    {
        float hinta;
        // Subtracting 0.1 maps rooms 1 to 3 to index 0 and rooms 4 to 6 to index 1. Room 3 gives
        // 0.9 and room 4 gives about 1.23, and both are truncated.
        int huoneNumero = (int)(nHuoneNro * 1f / 3 - 0.1f);
        if (huoneNumero < huoneHinnasto.Length)
        {
            hinta = huoneHinnasto[huoneNumero];
        }
        else
        {
            if (huoneNumero > 1350)
            {
                hinta = 100000000;
            }
            else
            {
                // This is the step between consecutive values of 80000 × n^1.9. For index 10 it is
                // 80000 × (11^1.9 − 10^1.9), about 1.26 million. Indexes above 1350 use the fixed
                // price instead.
                hinta = 80000 * Mathf.Pow(huoneNumero + 1, 1.9f) - 80000 * Mathf.Pow(huoneNumero, 1.9f);
            }
        }
        return hinta;
    }
    // HOKO


    public float LaskeHuoneenLevelKerroin(int huoneNro)
    {
        int tyoNumero = HaeHuoneenTyontekijaNro(huoneNro);
        int tyoLevel = iOmat[tyoNumero].tyo.level;

        // Level 1 gives 1.0 and each further level adds 0.04, so level 10 gives 1.36.
        return 0.96f + (tyoLevel * 0.04f);
    }

    /// <summary>
    /// Shows only the two largest nonzero units. For example, 90061 seconds gives "1d 1h" with the
    /// minutes and seconds dropped, and 125 gives "2m 5s".
    /// </summary>
    public string LaskeAika(int sekunnit)
    {
        int paivat =   Mathf.FloorToInt(sekunnit / 86400);
        sekunnit -= paivat * 86400; int tunnit =   Mathf.FloorToInt(sekunnit / 3600);
        sekunnit -= tunnit * 3600;  int minuutit = Mathf.FloorToInt(sekunnit / 60);
        sekunnit -= minuutit * 60;
        string palaute = null;
        if (paivat > 0)
        {
            palaute = string.Empty + paivat + "d " + tunnit + "h";
        }
        else if (tunnit > 0)
        {
            palaute = string.Empty + tunnit + "h " + minuutit + "m";
        }
        else if (minuutit > 0)
        {
            palaute = string.Empty + minuutit + "m " + sekunnit + "s";
        }
        else
        {
            palaute = string.Empty + sekunnit + "s";
        }
        return palaute;
    }

    /// <summary>
    /// Splits the time exactly like LaskeAika, but wraps each unit letter in a rich-text color tag.
    /// The numbered variants below differ from this one only in the color value.
    /// </summary>
    public string LaskeMuotoiltuAika(int sekunnit)
    {
        int paivat = Mathf.FloorToInt(sekunnit / 86400);
        sekunnit -= paivat * 86400; int tunnit = Mathf.FloorToInt(sekunnit / 3600);
        sekunnit -= tunnit * 3600; int minuutit = Mathf.FloorToInt(sekunnit / 60);
        sekunnit -= minuutit * 60;
        string palaute = null;
        if (paivat > 0)
        {
            palaute = string.Empty + paivat + "<color=#6899bf>d</color> " + tunnit + "<color=#6899bf>h</color>";
        }
        else if (tunnit > 0)
        {
            palaute = string.Empty + tunnit + "<color=#6899bf>h</color> " + minuutit + "<color=#6899bf>m</color>";
        }
        else if (minuutit > 0)
        {
            palaute = string.Empty + minuutit + "<color=#6899bf>m</color> " + sekunnit + "<color=#6899bf>s</color>";
        }
        else
        {
            palaute = string.Empty + sekunnit + "<color=#6899bf>s</color>";
        }
        return palaute;
    }

    public string LaskeMuotoiltuAika2(int sekunnit)
    {
        int paivat = Mathf.FloorToInt(sekunnit / 86400);
        sekunnit -= paivat * 86400; int tunnit = Mathf.FloorToInt(sekunnit / 3600);
        sekunnit -= tunnit * 3600; int minuutit = Mathf.FloorToInt(sekunnit / 60);
        sekunnit -= minuutit * 60;
        string palaute = null;
        if (paivat > 0)
        {
            palaute = string.Empty + paivat + "<color=#d9cca8>d</color> " + tunnit + "<color=#d9cca8>h</color>";
        }
        else if (tunnit > 0)
        {
            palaute = string.Empty + tunnit + "<color=#d9cca8>h</color> " + minuutit + "<color=#d9cca8>m</color>";
        }
        else if (minuutit > 0)
        {
            palaute = string.Empty + minuutit + "<color=#d9cca8>m</color> " + sekunnit + "<color=#d9cca8>s</color>";
        }
        else
        {
            palaute = string.Empty + sekunnit + "<color=#d9cca8>s</color>";
        }
        return palaute;
    }

    public string LaskeMuotoiltuAika3(int sekunnit)
    {
        int paivat = Mathf.FloorToInt(sekunnit / 86400);
        sekunnit -= paivat * 86400; int tunnit = Mathf.FloorToInt(sekunnit / 3600);
        sekunnit -= tunnit * 3600; int minuutit = Mathf.FloorToInt(sekunnit / 60);
        sekunnit -= minuutit * 60;
        string palaute = null;
        if (paivat > 0)
        {
            palaute = string.Empty + paivat + "<color=#dec789>d</color> " + tunnit + "<color=#dec789>h</color>";
        }
        else if (tunnit > 0)
        {
            palaute = string.Empty + tunnit + "<color=#dec789>h</color> " + minuutit + "<color=#dec789>m</color>";
        }
        else if (minuutit > 0)
        {
            palaute = string.Empty + minuutit + "<color=#dec789>m</color> " + sekunnit + "<color=#dec789>s</color>";
        }
        else
        {
            palaute = string.Empty + sekunnit + "<color=#dec789>s</color>";
        }
        return palaute;
    }
    public string LaskeMuotoiltuAika4(int sekunnit)
    {
        int paivat = Mathf.FloorToInt(sekunnit / 86400);
        sekunnit -= paivat * 86400; int tunnit = Mathf.FloorToInt(sekunnit / 3600);
        sekunnit -= tunnit * 3600; int minuutit = Mathf.FloorToInt(sekunnit / 60);
        sekunnit -= minuutit * 60;
        string palaute = null;
        if (paivat > 0)
        {
            palaute = string.Empty + paivat + "<color=#8fb383>d</color> " + tunnit + "<color=#8fb383>h</color>";
        }
        else if (tunnit > 0)
        {
            palaute = string.Empty + tunnit + "<color=#8fb383>h</color> " + minuutit + "<color=#8fb383>m</color>";
        }
        else if (minuutit > 0)
        {
            palaute = string.Empty + minuutit + "<color=#8fb383>m</color> " + sekunnit + "<color=#8fb383>s</color>";
        }
        else
        {
            palaute = string.Empty + sekunnit + "<color=#8fb383>s</color>";
        }
        return palaute;
    }
    public string LaskeMuotoiltuAika5(int sekunnit)
    {
        int paivat = Mathf.FloorToInt(sekunnit / 86400);
        sekunnit -= paivat * 86400; int tunnit = Mathf.FloorToInt(sekunnit / 3600);
        sekunnit -= tunnit * 3600; int minuutit = Mathf.FloorToInt(sekunnit / 60);
        sekunnit -= minuutit * 60;
        string palaute = null;
        if (paivat > 0)
        {
            palaute = string.Empty + paivat + "<color=#ab8f79>d</color> " + tunnit + "<color=#ab8f79>h</color>";
        }
        else if (tunnit > 0)
        {
            palaute = string.Empty + tunnit + "<color=#ab8f79>h</color> " + minuutit + "<color=#ab8f79>m</color>";
        }
        else if (minuutit > 0)
        {
            palaute = string.Empty + minuutit + "<color=#ab8f79>m</color> " + sekunnit + "<color=#ab8f79>s</color>";
        }
        else
        {
            palaute = string.Empty + sekunnit + "<color=#ab8f79>s</color>";
        }
        return palaute;
    }
    #endregion


    // AMMATIT (+ NIIDEN TASOT JA SKILLIT)
    #region Ominaisuudet

    public AmmattiTehtava ArvoOmienTyotehtavista()
    {
        AmmattiTehtava tehtavaPalaute;

        // With no own workers it returns (-1, -1) as a no-task result.
        if (iOmat.Count == 0) { tehtavaPalaute = new AmmattiTehtava(-1, -1); return tehtavaPalaute; }
        int[] SuurimmatTehtavanNrot = HaeOmienSuurimmatTyotehtavat();
        List<int> validitAmmatitNrot = new List<int>();
        // Lists only the profession indexes that own at least one worker, because an owned worker
        // always lifts its profession's entry to 1 or more.
        for (int i = 0; i < SuurimmatTehtavanNrot.Length; i++) { if (SuurimmatTehtavanNrot[i] != 0) { validitAmmatitNrot.Add(i); } }

        int ammattiNro  = validitAmmatitNrot[UnityEngine.Random.Range(0, validitAmmatitNrot.Count)];
        // Range's upper bound is exclusive, so the task runs from 1 up to the highest unlocked
        // one. A level 5 worker gives a maximum of 2, so the task is 1 or 2.
        int tehtavaNro  = UnityEngine.Random.Range(1, SuurimmatTehtavanNrot[ammattiNro] + 1);
        tehtavaPalaute  = new AmmattiTehtava(ammattiNro, tehtavaNro);
        return tehtavaPalaute;
    }

    public void AsetaMallinVaatteet(string malliNimi, int omaNro)
    {
        GameObject malliObj         = GameObject.Find(malliNimi);
        AsetaMallinVaatteet(malliObj, omaNro);
    }
    /// <summary>
    /// Copies own worker omaNro's clothing code onto the Ihminen component of the given model
    /// object.
    /// </summary>
    public void AsetaMallinVaatteet(GameObject malliObj, int omaNro)
    {
        string koodi                = iOmat[omaNro].HaeVaateKoodi();
        Ihminen mallinIhminen       = (Ihminen)malliObj.GetComponent(typeof(Ihminen));
        mallinIhminen.VaihdaVaatteetKoodilla(koodi);
    }

    public void AsetaNTyoNro(int hNro)
    {
        nTyoNro = HaeHuoneenTyontekijaNro(hNro);
    }

    public void AsetaTyontekijoilleSarasvuoKerroin(float kerroin)
    {
        for (int i = 0; i < iOmat.Count; i++) { iOmat[i].tyo.AsetaSarasvuoKerroin(kerroin); }
    }

    public int HaeAmmattiNro(string aNimi)
    {
        // A linear search by exact name that returns the first match, or -1 when none matches.
        for (int i = 0; i < ammatit.Length; i++)
        {
            if (ammatit[i].nimi == aNimi) { return i; }
        }
        return -1; // Ei löytynyt
    }
    public string HaeAmmattiNimi(int aNro)
    {
        return ammatit[aNro].nimi;
    }
    public string HaeAmmattiNimiMuotoiltu(int aNro)
    {
        return ammatit[aNro].nimi;
    }
    public int[] HaeOmienAmmatit()
    {
        int[] oAmmatit = new int[ammatit.Length];
        // The counts are indexed by ammattiNro, so each worker's profession number must be below
        // ammatit.Length.
        for (int i = 0; i < iOmat.Count; i++)   { oAmmatit[iOmat[i].tyo.ammattiNro]++; }
        return oAmmatit;
    }
    public int[] HaeOmienSuurimmatTyotehtavat()
    {
        int[] sTehtavat = new int[ammatit.Length];
        for (int i = 0; i < iOmat.Count; i++)
        {
            int nTehtava = 1;
            // The highest task for a worker is 3 at level 8 or more, 2 at levels 3 to 7, and
            // otherwise 1. Each profession keeps the maximum over its workers.
            if (iOmat[i].tyo.level >= 8) { nTehtava = 3; }
            else if (iOmat[i].tyo.level >= 3)  { nTehtava = 2; }

            if (sTehtavat[iOmat[i].tyo.ammattiNro] < nTehtava) { sTehtavat[iOmat[i].tyo.ammattiNro] = nTehtava; }
        }
        return sTehtavat;
    }

    /// <summary>
    /// Runs three passes over iOmat. Each pass picks the highest rahaaTehty among workers not
    /// chosen in an earlier pass.
    /// </summary>
    public Tyontekija[] HaeParhaitenTienaavat()
    {
        Tyontekija[] parhait = new Tyontekija[3];
        int[] ykkos = {-1, -1, -1};

        long rTmp = new long();
        rTmp = 0;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < iOmat.Count; j++)
            {
                // Because of >=, ties go to the later index. Earnings [50, 80, 80] give the order
                // index 2, then 1, then 0.
                if (iOmat[j].tyo.rahaaTehty >= rTmp && j != ykkos[0] && j != ykkos[1])
                {
                    rTmp = iOmat[j].tyo.rahaaTehty;
                    ykkos[i] = j;
                }
            }
            rTmp = 0;
            // With fewer than three workers, the unused slots of the result stay null.
            if (i < iOmat.Count) { parhait[i] = iOmat[ykkos[i]].tyo; }
        }
        return parhait;
    }
    /// <summary>
    /// Returns up to haettavienMaara workers ordered by rahaaTehty from highest down, so the array
    /// is shorter when there are fewer workers.
    /// </summary>
    public Tyontekija[] HaeParhaitenTienaavat2(int haettavienMaara)
    {
        Dictionary<int, int> nrot = new Dictionary<int, int>();
        List<int> tarkkis = new List<int>();
        List<Tyontekija> parhait = new List<Tyontekija>();

        for (int i = 0; i < iOmat.Count; i++)
        {
            nrot.Add(i, (int)iOmat[i].tyo.rahaaTehty);
            tarkkis.Add(i);
        }
        // Sorts worker indexes in descending order of their stored earnings. List.Sort is not
        // stable, so workers with equal earnings may come out in any order.
        tarkkis.Sort((a, b) => nrot[b].CompareTo(nrot[a]));

        for (int i = 0; i < (tarkkis.Count >= haettavienMaara ? haettavienMaara : tarkkis.Count); i++)
        {
            int numero = tarkkis[i];
            parhait.Add(iOmat[numero].tyo);
        }
        return parhait.ToArray();
    }
    #endregion
}
