/*
 * Handles the player's actions for clothes, the workplace screen, rooms, floors and workers. Most
 * actions are coroutines that open a yes/no window and poll YNVastaus until it is nonzero. They
 * then spend slices (shown as coins) or setelit (shown as Virtual Cards) and pass the change on to
 * pec or tc. Purchases follow a fixed order: check the balance, deduct, record the spend, refresh
 * texts with PaivitaTekstit, and only then apply the effect. Screen switches toggle tyoObject,
 * huoneObject and kerrosNakyma together with cc.tila, cc2.paalla, subGUI1 and the window state, so
 * opening and closing a view must keep those shared flags in step.
 */
using UnityEngine;
using System.Collections;

public partial class PeliController : MonoBehaviour
{
    public virtual void VaihdaVaatekappaleValinta(string uusiKappale)
    {
        pec.VaihdaVaatekappaleValinta(uusiKappale);
    }

    public virtual void VaihdaVaate(int suunta)
    {
        pec.VaihdaVaate(suunta);
    }

    /// <summary>
    /// After the outfit changes through pec, AsetaFBTietojaPaivitetty marks the data as changed,
    /// the same call OstaVaate makes after a purchase.
    /// </summary>
    public virtual void PueVaate()
    {
        pec.PueVaate();
        AsetaFBTietojaPaivitetty();
    }

    public virtual IEnumerator OstaVaate()
    {
        // Name and price are read before the dialog opens, so the prompt text and the amount later
        // deducted come from the same snapshot.
        string nimi = pec.HaeNVaateNimi();
        long hinta = pec.HaeNVaateHinta();

        AvaaIkkunaYN("Buy " + nimi + "\nfor " + MuotoileRahaL(hinta) + " coins?");

        // WaitForSeconds(0) resumes on a later frame, so this loop waits without blocking until
        // the window sets a nonzero answer. A value of 1 cancels, and any other nonzero value goes
        // ahead.
        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
            yield break;

        // When coins are short, only a message appears. Neither slices nor pec changes in that
        // case.
        if (slices >= hinta)
        {

            slices -= hinta;
            LisaaRahaaKaytetty(hinta);
            PaivitaTekstit();


            // pec is told to mark the item bought only after the coins are taken and the spend is
            // recorded.
            pec.OstaVaate();
            SoitaAani(1);
            AsetaAchievement(29);
            AsetaFBTietojaPaivitetty();

        }
        else
            AvaaIkkuna("You don't have\nenough coins to buy\n" + nimi + ".");
    }
    /// <summary>
    /// Returns at once if the item is already unlocked, so repeated calls for the same item neither
    /// unlock it twice nor show the popup again. eiIlmoitusta true unlocks silently.
    /// </summary>
    public virtual void AvaaVaate(string vaateKNimi, int vaateInd, bool eiIlmoitusta)
    {
        if (pec.OnkoVaatettaAvattu(vaateKNimi, vaateInd))
            return;

        pec.AvaaVaate(vaateKNimi, vaateInd);
        string vaateNimi = pec.HaeVaatteenNimi(vaateKNimi, vaateInd);
        Sprite vaateSprite = pec.HaeVaatteenSprite(vaateKNimi, vaateInd);

        if (!eiIlmoitusta)
            AvaaIkkuna("You unlocked\n" + vaateNimi + "!", vaateSprite);

    }
    /// <summary>
    /// This convenience overload always shows the unlock window.
    /// </summary>
    public virtual void AvaaVaate(string vaateKNimi, int vaateInd)
    {
        AvaaVaate(vaateKNimi, vaateInd, false);
    }

    /// <summary>
    /// Toggles the workplace based on whether tyoObject is currently active in the hierarchy.
    /// </summary>
    public virtual void AvaaTyo()
    {
        if (tyoObject.activeInHierarchy)
            AvaaTyo(false);
        else
            AvaaTyo(true);

        palkkausHuoneeseen = false;
    }

    public virtual void AvaaTyo(bool avaa)
    {
        // The tutorial gate only applies once peliAlustettu is true, so calls made while the game
        // is still initialising open or close the workplace without the check.
        if (tutorial < 8 && peliAlustettu)
        {
            AvaaIkkuna("Complete the tutorial first!");
        }
        else
        {
            // At exactly tutorial stage 8, opening or closing the workplace advances the tutorial.
            if (tutorial == 8)
                SeuraavaVaihde();

            tyoObject.SetActive(avaa);

            // Every open or close clears palkkausHuoneeseen, so a caller that wants a hire into a
            // specific room must set it after this call (see PaivitaTyhja).
            palkkausHuoneeseen = false;

            if (avaa)
            {
                if (tyoNakymat[0].activeInHierarchy)
                    cc.tila = 2;
            }


            if (!avaa)
            {
                // cc.tila goes back to 1 only when the camera X is exactly -40. Otherwise it is
                // left as it was.
                if (cc.HaeKameranPaikkaX() == -40)
                    cc.tila = 1;

                // Closing restores cc2, subGUI1 and the window state, mirroring the open branch
                // below. Any new view should keep both branches symmetrical.
                cc2.paalla = true;
                subGUI1.SetActive(true);
                tyonapit[2].SetActive(false);
                koulutusValintaPaalla = false;
                VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
            }
            else
            {
                cc2.paalla = false;
                subGUI1.SetActive(false);
                tyonapit[2].SetActive(true);

                if (tyoNakymat[0].activeInHierarchy)
                {
                    cc.tila = 2;
                }
                else if(tyoNakymat[1].activeInHierarchy)
                    cc.tila = 3;

                // The workplace object is moved vertically to follow the current camera Y, with a
                // fixed offset, so it appears wherever the camera is.
                float zPaikka = cc.HaeKameranPaikkaY() - 0.07439644f;
                Vector3 temp = tyoObject.transform.position;
                temp.y = zPaikka;
                tyoObject.transform.position = temp;
                // The new camera limits scale with floor count. For example, 4 floors passes 12 to
                // LaskeUudetRajat.
                cc.LaskeUudetRajat(tc.kerrokset * 3);

                if (tyoNakymat[0].activeInHierarchy)    //Hire
                {   
                    // At tutorial stage 9, cc.minY2 and the hire target's Y are pinned to -2
                    // regardless of camera position.
                    if (tutorial == 9)
                    {
                        cc.minY2 = -2f;

                        float alaosanY = -2f;
                        Vector3 tempZ = cc.hireTarget.position;
                        tempZ.y = alaosanY;
                        cc.hireTarget.position = tempZ;
                    }

                    // Starts the refresh countdown. It stops by itself once the countdown text is
                    // no longer active.
                    StartCoroutine(AloitaRefreshTekstinPaivitys());

                    // uudetTyontekijat is a one-shot pending flag. It is cleared before the
                    // refresh, so the worker list is regenerated once per set of new workers.
                    if (uudetTyontekijat)
                    {
                        uudetTyontekijat = false;
                        tc.TyontekijaRefresh();
                    }
                }


                // The three workplace buttons stay hidden while view 2 is showing. AvaaTarkastelu
                // hides them, and TarkasteluBack restores them.
                if (!tyoNakymat[2].activeInHierarchy)
                {
                    tyonapit[0].SetActive(true);
                    tyonapit[1].SetActive(true);
                    tyonapit[2].SetActive(true);
                }

                VaihdaIkkunaTila(IkkunaTilat.Tyo);   
            }

            // Moves the tutorial arrow under the "Hire" object when that object exists.
            // GameObject.Find is called twice, once to test and once to parent.
            if (tutorial == 9 && GameObject.Find("Hire") != null)
				tutNuoli.gameObject.transform.parent = GameObject.Find("Hire").GetComponent<Transform>();
		}
    }
    /// <summary>
    /// Unlike AvaaTyo(bool), this gate ignores peliAlustettu and blocks whenever the tutorial stage
    /// is below 8.
    /// </summary>
    public virtual void AvaaTyoMenusta()
    {
        if (tutorial < 8)
        {
            AvaaIkkuna("Complete the tutorial first!");
        }
        else
        {
            StartCoroutine(AvaaMenu());
            SiirraKamera("Tyot");
            // The delays order the steps: the camera move starts first, the workplace toggle
            // follows after 0.11 s, and VarmistaNapit runs after 0.2 s, so it sees the workplace
            // already open and can hide subGUI1.
            Invoke("AvaaTyo", 0.11f);
            Invoke("VarmistaNapit", 0.2f);
        }
    }
    /// <summary>
    /// Hides subGUI1 if the workplace or shop is open or the player is in the Varasto location. It
    /// never turns subGUI1 back on.
    /// </summary>
    public virtual void VarmistaNapit()
    {
        if (tyoObject.activeInHierarchy || kauppaObject.activeInHierarchy || paikkatila == PaikkaTilat.Varasto)
            subGUI1.SetActive(false);
    }

    /// <summary>
    /// Opens the workplace first and then makes exactly one view visible. nakyma must be a valid
    /// index into tyoNakymat. AvaaTyo(true) picks cc.tila from the previously active view, so the
    /// assignments below overwrite it for the new one.
    /// </summary>
    public virtual void AvaaTyoNakyma(int nakyma)
    {
        AvaaTyo(true);

        for (int i = 0; i < tyoNakymat.Length; i++)
            tyoNakymat[i].SetActive(false);

        tyoNakymat[nakyma].SetActive(true);

        if (nakyma == 0)
        {
            cc.tila = 2;
            koulutusValintaPaalla = false;
        }
        else if (nakyma == 1)
        {
            // View 1 rebuilds the player's worker objects through tc. View 2 starts tc's
            // PaivitaTarkastelu coroutine.
            tc.PaivitaOmatTyoObjektit();
            cc.tila = 3;
        }
        else if (nakyma == 2)
        {
            StartCoroutine(tc.PaivitaTarkastelu());
            cc.tila = 0;
        }   
    }

    public virtual IEnumerator AloitaRefreshTekstinPaivitys()
    {
        TextMesh refreshTeksti = (TextMesh)GameObject.Find("RefreshAikaTeksti").GetComponent(typeof(TextMesh));
        // When ymparistolevel runs past the end of refreshHinnat, a fixed text is shown instead of
        // indexing the array.
        string hintateksti = (ymparistolevel >= refreshHinnat.Length) ? "8" : (string)(string.Empty + refreshHinnat[ymparistolevel]);
        ((TextMesh)GameObject.Find("RefreshHintaTeksti").GetComponent(typeof(TextMesh))).text = (string)(string.Empty + hintateksti);
        // The remaining seconds are fetched once and then counted down locally, once per second,
        // clamped at zero. The loop exits as soon as the countdown text's object becomes inactive.
        int alkuAika = LaskeAikaSeuraavaanPaivaan();

        while (refreshTeksti.gameObject.activeInHierarchy)
        {
            refreshTeksti.text = (string)(string.Empty + tc.LaskeMuotoiltuAika3(alkuAika));
            yield return new WaitForSeconds(1);
            alkuAika--;

            if (alkuAika < 0)
                alkuAika = 0;
        }
    }

    /// <summary>
    /// Ignored while the camera is moving. While a training choice is active, the call goes to the
    /// library instead of the inspection view.
    /// </summary>
    public virtual void AvaaTarkastelu(bool huoneesta)
    {
        if (kameraLiikkunut)
            return;

        if (koulutusValintaPaalla)
        {
            AvaaKirjastoObjektitJosVoi();
        }
        else
        {
            if (huoneesta)
            {
                // avattuHuoneesta records where the inspection was opened from, so TarkasteluBack
                // knows whether to return to the room or to view 1.
                avattuHuoneesta = true;
                AvaaHuoneObjektit(false);
                AvaaTyoNakyma(2);
            }
            else
            {
                avattuHuoneesta = false;
                AvaaTyoNakyma(2);
            }

            tyonapit[0].SetActive(false);
            tyonapit[1].SetActive(false);
            tyonapit[2].SetActive(false);
        }
    }

    /// <summary>
    /// Restores buttons 0 and 1 in both cases. Button 2 comes back only on the non-room path,
    /// because the room path closes the workplace entirely.
    /// </summary>
    public virtual void TarkasteluBack()
    {
        tyonapit[0].SetActive(true);
        tyonapit[1].SetActive(true);

        if (avattuHuoneesta)
        {
            // Switching to view 0 before closing leaves the hire view selected for the next time
            // the workplace opens.
            AvaaTyoNakyma(0);   
            AvaaTyo(false);
            AvaaHuoneObjektit(true);
            // If the current room's huonetila is 4, that room view is reopened so it refreshes.
            if (tc.huoneet[tc.nHuoneNro].huonetila == 4)
                AvaaHuoneNakyma(4);
        }
        else
        {
            tyonapit[2].SetActive(true);
            AvaaTyoNakyma(1);
        }
    }

    public virtual IEnumerator RefreshJobs()
        {
        // Refresh only runs from the hire view, which is view 0.
        if (tyoNakymat[0].activeInHierarchy == false)
            yield break;

        if (ymparistolevel >= refreshHinnat.Length)
        {
            AvaaIkkunaYN("Refresh	 costs 1.6e19\neither way!");
            while (YNVastaus == 0)
                yield return new WaitForSeconds(0);

            if (YNVastaus == 1)
                yield break;

            yield break;
        }

        // The cost is shown as a percentage of TallennaOletus.GRaha, using the refreshHinnat entry
        // for the current ymparistolevel.
        AvaaIkkunaYN("Refresh workers for " + refreshHinnat[ymparistolevel] + "% of " + MuotoileRaha(ANimettyRaha(TallennaOletus.GRaha)) + " Virtual Cards?");

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
            yield break;

        // Integer maths truncates the cost. For example, GRaha 250 with 20 gives 50, and GRaha 250
        // with 3 gives 7, not 7.5.
        int temp = (TallennaOletus.GRaha * refreshHinnat[ymparistolevel]) / 100;

        if (setelit >= temp)
        {
            setelit -= temp;
            LisaaVCKaytetty(temp);
            PaivitaTekstit();

            tc.TyontekijaRefresh();
        }
        else
        {
            // When cards are short, HankiLisaaVC is started with the full cost, and nothing is
            // deducted.
            StartCoroutine(HankiLisaaVC(temp));
        }
    }

    public virtual IEnumerator PalkkaaTyontekija(int nro)
        {
        // Ignored while the camera is moving. A free room is required before any dialog or price
        // is shown.
        if (kameraLiikkunut)
            yield break;

        int a = 0;

        if (tc.OnkoVapaataHuonetta() == false)
        {
            AvaaIkkuna("There are no empty\nrooms available...");
            yield break;
        }

        // All data for the offered worker is read before the dialog, so the slot's price and
        // profession are fixed for this purchase.
        long hinta = tc.LaskeTyontekijanHinta(nro);
        string nimi = tc.HaeMyytavanNimi(nro);
        int ammattiNro = tc.HaeMyytavanAmmatti(nro);
        bool onkoNainen = tc.OnkoMyytavaNainen(nro);

        // At tutorial stage 9 only slot 0 can be hired. It is free because hinta is set to a,
        // which is 0, so the coin check below always passes. Stage progress and the
        // TutorialPalkattu PlayerPrefs flag are saved before payment runs.
        if (tutorial == 9)
            if (nro == 0)
            {
                AvaaIkkunaYN("Hire " + nimi + " for\n" + "free?");
                tutorialNimi = nimi;

                while (YNVastaus == 0)
                    yield return new WaitForSeconds(0);

                if (YNVastaus == 1)
                    yield break;

                hinta = a;
                SeuraavaVaihde();

                PlayerPrefs.SetInt("TutorialPalkattu", 1);
                tc.AsetaTutorialPalkattu();
            }
            else
            {
                AvaaIkkuna("Complete the tutorial first!");
                yield break;
            }
        else
        {
            // Profession number 8 is priced and paid in Virtual Cards. Every other profession is
            // paid in coins.
            if (ammattiNro != 8)
                AvaaIkkunaYN("Hire " + nimi + " for\n" + MuotoileRahaL(hinta) + " coins?");
            else
                AvaaIkkunaYN("Hire " + nimi + " for\n" + MuotoileRaha((int)hinta) + " Virtual Cards?");

            while (YNVastaus == 0)
                yield return new WaitForSeconds(0);

            if (YNVastaus == 1)
                yield break;
        }
        
        if (ammattiNro != 8)
        {
            if (slices >= hinta)
            { 

                slices -= hinta;
                LisaaRahaaKaytetty(hinta);
                PaivitaTekstit();

                // palkkausHuoneeseen is passed so tc can place the worker into the room chosen
                // through PaivitaTyhja.
                tc.PalkkaaTyontekija(nro, palkkausHuoneeseen);

                // The first hire of each profession unlocks a matching clothing item, with a
                // different index table for female workers. AvaaVaate skips items already
                // unlocked, so later hires show no popup.
                if (onkoNainen == false)
                {
                    if (ammattiNro == (int)Ammatit.Customer)
                        AvaaVaate("hattu", 0);
                    else if (ammattiNro == (int)Ammatit.InventorySpecialist)
                        AvaaVaate("hattu", 10);
                    else if (ammattiNro == (int)Ammatit.Distributor)
                        AvaaVaate("hattu", 9);
                    else if (ammattiNro == (int)Ammatit.HRWorker)
                        AvaaVaate("hattu", 40);
                    else if (ammattiNro == (int)Ammatit.Trainer)
                        AvaaVaate("hattu", 36);
                    else if (ammattiNro == (int)Ammatit.Mailman)
                        AvaaVaate("hattu", 19);
                    else if (ammattiNro == (int)Ammatit.CasinoEmployee)
                        AvaaVaate("paita", 36);
                    else if (ammattiNro == (int)Ammatit.LegalSpecialist)
                        AvaaVaate("hattu", 43);
                    else if (ammattiNro == (int)Ammatit.Detective)
                        AvaaVaate("paita", 66);
                    else if (ammattiNro == (int)Ammatit.ITSupport)
                        AvaaVaate("paita", 30);
                    else if (ammattiNro == (int)Ammatit.MathMan)
                        AvaaVaate("hattu", 44);
                    else if (ammattiNro == (int)Ammatit.MediaSpecialist)
                        AvaaVaate("hattu", 46);
                    else if (ammattiNro == (int)Ammatit.SocialMediaSpecialist)
                        AvaaVaate("hattu", 56);
                    else if (ammattiNro == (int)Ammatit.Businessman)
                        AvaaVaate("hattu", 66);
                    else if (ammattiNro == (int)Ammatit.EmperorWorker)
                        AvaaVaate("hattu", 70);
                    }
                else
                {
                    if (ammattiNro == (int)Ammatit.Customer)
                        AvaaVaate("hattu", 26);
                    else if (ammattiNro == (int)Ammatit.InventorySpecialist)
                        AvaaVaate("hattu", 18);
                    else if (ammattiNro == (int)Ammatit.Distributor)
                        AvaaVaate("hattu", 30);
                    else if (ammattiNro == (int)Ammatit.HRWorker)
                        AvaaVaate("hattu", 41);
                    else if (ammattiNro == (int)Ammatit.Trainer)
                        AvaaVaate("hattu", 37);
                    else if (ammattiNro == (int)Ammatit.Mailman)
                        AvaaVaate("hattu", 20);
                    else if (ammattiNro == (int)Ammatit.CasinoEmployee)
                        AvaaVaate("paita", 36);
                    else if (ammattiNro == (int)Ammatit.LegalSpecialist)
                        AvaaVaate("hattu", 42);
                    else if (ammattiNro == (int)Ammatit.Detective)
                        AvaaVaate("paita", 66);
                    else if (ammattiNro == (int)Ammatit.MathMan)
                        AvaaVaate("hattu", 45);
                    else if (ammattiNro == (int)Ammatit.MediaSpecialist)
                        AvaaVaate("hattu", 47);
                    else if (ammattiNro == (int)Ammatit.SocialMediaSpecialist)
                        AvaaVaate("hattu", 57);
                    else if (ammattiNro == (int)Ammatit.Businessman)
                        AvaaVaate("hattu", 67);
                    else if (ammattiNro == (int)Ammatit.EmperorWorker)
                        AvaaVaate("hattu", 69);
                }

                // Task progress adds one hire and also reports the current total worker count from
                // tc with the flag set to true.
                TaskPiste(TaskTyyppi.PalkkaaTyontekija, 1);
                TaskPiste(TaskTyyppi.TyontekijatYhteensa, tc.HaeTyontekijoidenMaara(), true);
            }
            else
                AvaaIkkuna("You don't have\nenough coins\nto do that.");
        }
        else if (setelit >= hinta)
        {
            // The card-priced path also saves immediately with TallennaOleelliset, which the coin
            // path does not do here.
            setelit -= (int)hinta;
            LisaaVCKaytetty((int)hinta);
            PaivitaTekstit();
            TallennaOleelliset();

            tc.PalkkaaTyontekija(nro, palkkausHuoneeseen);
            BusinessmanPalkattuJutut();
        }
        else
        {
            StartCoroutine(HankiLisaaVC((int)hinta));
        }
    }

    /// <summary>
    /// Unlocks hat 2 on each call. The informational message appears only while tc reports at most
    /// one such worker, so typically only on the first. The task updates match the coin hiring
    /// path.
    /// </summary>
    public virtual void BusinessmanPalkattuJutut()
    {
        AvaaVaate("hattu", 2);

        if (tc.HaeBusinessManienMaara() <= 1)
            StartCoroutine(GeneerinenIkkuna.Viesti("Golden workers", "You can keep golden workers\nafter the ultimate donation", 5f));

        TaskPiste(TaskTyyppi.PalkkaaTyontekija, 1);
        TaskPiste(TaskTyyppi.TyontekijatYhteensa, tc.HaeTyontekijoidenMaara(), true);
    }

    /// <summary>
    /// Places this worker without any payment here. If no room is free, a room is bought; if no
    /// unbought room exists either, a floor is built first so that a room can then be bought.
    /// </summary>
    public virtual void PalkkaaSuoraanBusinessman()
    {
        if (tc.OnkoVapaataHuonetta() == false)
        {          
            if (tc.OnkoOstamatontaHuonetta() == false)
            {
                print("Yhtaan vapaata tai ostamatonta huonetta ei loytynyt - Rakennetaan kerros!");
                tc.OstaKerros();
                KerrosOstettuJutut();
            }

            print("Ostetaan huone!");
            int nro = tc.HaeOstamattomanHuoneenInd();
            tc.OstaHuone(nro);
            HuoneOstettuJutut();
        }

        // After the hire, the workplace and room objects are closed and subGUI1 is hidden.
        tc.PalkkaaSuoraanBusinessman();

        AvaaTyo(false);
        AvaaHuoneObjektit(false);
        subGUI1.SetActive(false);
    }

    public virtual void AsetaPalkkausHuoneeseen(bool valinta)
    {
        palkkausHuoneeseen = valinta;
    }

    /// <summary>
    /// Acts on the worker currently selected in tc.nTyoNro. Firing is allowed only when that
    /// worker's room state is 2 or 5; otherwise an explanatory window with a sprite is shown.
    /// </summary>
    public virtual IEnumerator ErotaTyontekija()
    {
        int nNro = tc.nTyoNro;
        int nHuone = tc.HaeTyontekijanHuone(nNro);
        int nHuoneTila = tc.HaeHuoneenTila(nHuone);
        string nimi = tc.HaeHuoneenTyontekijanNimi(nHuone);

        if (nHuoneTila == 2 || nHuoneTila == 5)
        {
            AvaaIkkunaYN("Fire " + nimi + "?");

            while (YNVastaus == 0)
                yield return new WaitForSeconds(0);

            if (YNVastaus == 1)
                yield break;

            // The workplace closes before tc removes the worker.
            AvaaTyo(false);

            tc.ErotaTyontekija(nNro);
        }
        else
            AvaaIkkuna("Worker must be ready\nin order you\ncan fire him/her.", tc.tyotilaSpritet[2]);
    }

    public virtual void NimeaTyontekija()
    {
        // Opens the KeyboardNimea component found on the object named "RenameWorker".
        KeyboardNimea tempKey = (KeyboardNimea)GameObject.Find("RenameWorker").GetComponent(typeof(KeyboardNimea));
        tempKey.AvaaKeyboard();
    }

    public virtual IEnumerator NimeaminenValmis(string uusiNimi)
    {
        // An empty name is ignored.
        if (uusiNimi == string.Empty)
            yield break;

        // These exact names trigger other actions instead of a rename. Each one returns without
        // charging a card or renaming anyone.
        if (uusiNimi == "Mainostest")
        {
            Invoke("NaytaIntersitialMainos", 5);
            yield break;
        }

        if (uusiNimi == "Mainosload")
        {
            LataaIntersitial();
            yield break;
        }

        if (uusiNimi == "Offer-test")
        {
            PlayerPrefs.SetInt("PaivatSeuraavaanOfferiin", 0);
            yield break;
        }

        if (uusiNimi == "AdID-test")
        {
            SendMessage("LahetaUnityAdsLataus");
            yield break;
        }

        if (uusiNimi == "Next_song")
        {
            musicManager.NextSong();
            yield break;
        }

        if (uusiNimi == "Cloud_UI")
        {
            GameObject.Find("CloudManager").SendMessage("ShowOldUI");
            yield break;
        }

        if (uusiNimi == "iC_Meta")
        {
            SendMessage("LoadAvailableCloudSavesDM");
            yield break;
        }

        if (uusiNimi == "iC_Last")
        {
            SendMessage("LoadFromCloudDM");
            yield break;
        }

        if (uusiNimi == "iC_Save")
        {
            SendMessage("CloudSaveDM");
            yield break;
        }

        // The current name is looked up through the selected worker's room, so the prompt shows
        // the name before the rename.
        int nNro = tc.nTyoNro;
        int nHuone = tc.HaeTyontekijanHuone(nNro);
        string nNimi = tc.HaeHuoneenTyontekijanNimi(nHuone);

        AvaaIkkunaYN("Rename " + nNimi +
            " to\n" + uusiNimi + "\n for 1 virtual card?");

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
            yield break;

        // A rename costs exactly one card. The worker is renamed through tc.iOmat[nNro].tyo, the
        // game is saved, and the UI returns to the hire view with the workplace closed and subGUI1
        // shown.
        if (setelit >= 1)
        {
            setelit--;
            LisaaVCKaytetty(1);
            PaivitaTekstit();

            tc.iOmat[nNro].tyo.NimeaTyontekija(uusiNimi);
            TallennaOleelliset();
            AvaaTyoNakyma(0);
            AvaaTyo(false);
            AvaaSubGUI1(true);
        }
        else
            StartCoroutine(HankiLisaaVC(1));
    }

    public virtual IEnumerator SkippaaTyot()
    {
        // The price comes from the remaining work time through AikaSeteleiksi2. Rest and training
        // skips use different conversion methods, so equal remaining times can cost different
        // amounts.
        int aikaJaljella = tc.HaeTyontekijanJaljellaOlevaTyoaika();
        int hinta = AikaSeteleiksi2(aikaJaljella, true);
        string tyoNimi = tc.HaeHuoneenTyontekijanNimi();

        // HaeMonikkopaate supplies the plural ending for the card count in the prompt.
        AvaaIkkunaYN("Skip " + tyoNimi + "'s work\n for " + hinta + " Virtual Card" + HaeMonikkopaate(hinta) + "?");

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
            yield break;

        if (setelit >= hinta)
        {
            setelit -= hinta;
            LisaaVCKaytetty(hinta);
            PaivitaTekstit();
            TallennaOleelliset();

            // tc.SkippaaTyot receives the price actually paid.
            tc.SkippaaTyot(hinta);

            // At tutorial stage 11, the tutorial arrow is moved to the Default sorting layer with
            // order -500 after a successful skip.
            if (tutorial == 11)
            {
                tutNuoli.AsetaSortingLayer("Default");
                tutNuoli.sr.sortingOrder = -500;
            }
        }
        else
            StartCoroutine(HankiLisaaVC(hinta));
    }

    public virtual IEnumerator SkippaaLepo()
    {
        int lepoJaljella = tc.HaeHuoneenTyontekijanJaljellaOlevaLepoaika();
        // Rest time is converted with AikaSeteleiksi. The flow otherwise matches SkippaaTyot, but
        // without the tutorial step.
        int hinta = AikaSeteleiksi(lepoJaljella);
        string tyoNimi = tc.HaeHuoneenTyontekijanNimi();

        AvaaIkkunaYN("Skip " + tyoNimi + "'s rest\n for " + hinta + " Virtual Card" + HaeMonikkopaate(hinta) + "?");

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
            yield break;

        if (setelit >= hinta)
        {
            setelit -= hinta;
            LisaaVCKaytetty(hinta);
            PaivitaTekstit();
            TallennaOleelliset();

            tc.SkippaaLepo();
        }
        else
            StartCoroutine(HankiLisaaVC(hinta));
    }

    public virtual IEnumerator SkippaaKoulutus()
    {
        int koulutustaJaljella = tc.HaeJaljellaOlevaKoulutusAika();
        // Training time is converted with AikaSeteleiksi3, and the prompt does not name a worker.
        int hinta = AikaSeteleiksi3(koulutustaJaljella); 

        AvaaIkkunaYN("Skip education\n for " + hinta + " Virtual Card" + HaeMonikkopaate(hinta) + "?");

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
            yield break;

        if (setelit >= hinta)
        {
            setelit -= hinta;
            LisaaVCKaytetty(hinta);
            PaivitaTekstit();
            TallennaOleelliset();

            tc.SkippaaKoulutus();
        }
        else
            StartCoroutine(HankiLisaaVC(hinta));
    }
    /// <summary>
    /// Toggles the room objects without the camera, GUI and window-state updates that the bool
    /// overload performs.
    /// </summary>
    public virtual void AvaaHuoneObjektit()
    {
        if (huoneObject.activeInHierarchy)
            huoneObject.SetActive(false);
        else
            huoneObject.SetActive(true);
    }
    /// <summary>
    /// Opening moves the room objects to the camera's Y, sets cc.tila to 0 and hides subGUI1.
    /// Closing mirrors how AvaaTyo(false) closes the workplace.
    /// </summary>
    public virtual void AvaaHuoneObjektit(bool avaa)
    {
        huoneObject.SetActive(avaa);
        if (avaa)
        {
            float zPaikka = cc.HaeKameranPaikkaY();
            Vector3 temp = huoneObject.transform.position;
            temp.y = zPaikka;
            huoneObject.transform.position = temp;

            cc.tila = 0;
            cc2.paalla = false;
            subGUI1.SetActive(false);
            SoitaAani(9);
            VaihdaIkkunaTila(IkkunaTilat.Tyohuone);
        }
        else
        {
            if (cc.HaeKameranPaikkaX() == -40)
                cc.tila = 1;

            cc2.paalla = true;
            subGUI1.SetActive(true);
            VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
        }
    }
    /// <summary>
    /// The delay is in whole seconds because viive is an int.
    /// </summary>
    public virtual IEnumerator AvaaHuoneObjektitViiveella(bool avaa, int viive)
    {
        yield return new WaitForSeconds(viive);
        AvaaHuoneObjektit(avaa);
    }
    public virtual void AvaaHuoneNakyma(int huonetila)
    {
        if (kameraLiikkunut)
            return;

        // This gate blocks at tutorial stage 8 as well, unlike the workplace gate, which allows
        // stage 8.
        if (tutorial <= 8)
        {
            AvaaIkkuna("Complete the tutorial first!");
        }
        else
        {
            // The room objects are opened and every room view hidden before the state is checked,
            // so the view for state 3 is rejected and closed again while another window is open.
            AvaaHuoneObjektit(true);

            for (int i = 0; i < huoneNakymat.Length; i++)
                huoneNakymat[i].SetActive(false);

            if (huonetila == 3 && ikkunaAuki)
            {
                AvaaHuoneObjektit(false);
                print("Estettiin huonenakyman avautuminen, koska ikkuna on auki");
            }
            else
            {
                // State 6 has no view of its own here; it routes to library view 1 instead.
                if (huonetila != 6)
                    huoneNakymat[huonetila].SetActive(true);

                if (huonetila == 0)  //Varaa huone
                    StartCoroutine(OstaHuone());
                else if (huonetila == 1)  //Tyhja
                    StartCoroutine(PaivitaTyhja());
                else if (huonetila == 2) //Tyoskentelee
                    tc.PaivitaTehtavat();
                else if (huonetila == 3) //Kavelee
                    StartCoroutine(tc.PaivitaKavellaan());
                else if (huonetila == 4) //Kayttamassa aikaa
                    StartCoroutine(tc.PaivitaAika());
                else if (huonetila == 5)  //Lepaa
                    StartCoroutine(tc.PaivitaLevataan());
                else if (huonetila == 6)  //Kouluttautuu
                    AvaaKirjastoNakyma(1);
            }
        }
    }
    /// <summary>
    /// Reopens the room view only if room huoneNro is still the selected room and the room objects
    /// are visible, so background state changes refresh only what the player is currently looking
    /// at.
    /// </summary>
    public virtual void AvaaHuoneNakymaJosPaalla(int huonetila, int huoneNro)
    {
        if (tc.nHuoneNro != huoneNro)
            return;

        if (huoneObject.activeInHierarchy)
            AvaaHuoneNakyma(huonetila);
    }
    public virtual IEnumerator PaivitaTyhja()
    {
        AvaaIkkunaYN("Hire a worker\ninto this room?");

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        // Both answers close the room objects.
        if (YNVastaus == 1)
        {
            AvaaHuoneObjektit(false);
            yield break;
        }

        AvaaHuoneObjektit(false);
        AvaaTyoNakyma(0);
        // This must come after AvaaTyoNakyma, because that call goes through AvaaTyo(true), which
        // resets palkkausHuoneeseen to false.
        AsetaPalkkausHuoneeseen(true);
    }
    public virtual IEnumerator OstaHuone()
    {
        int hinta = (int)tc.LaskeHuoneenHinta();
        // The room index is captured before waiting for the answer, so the room bought is the one
        // that was selected when the prompt opened.
        int nHuone = tc.nHuoneNro;

        AvaaIkkunaYN("Buy a room for\n" + MuotoileRaha(hinta) + " coins?");

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
        {
            AvaaHuoneObjektit(false);
            yield break;
        }

        if (slices >= hinta)
        {
            slices -= hinta;
            LisaaRahaaKaytetty(hinta);
            PaivitaTekstit();

            tc.OstaHuone(nHuone);
            HuoneOstettuJutut();
        }
        else
        {
            // On a coin shortage, the room view also closes.
            AvaaIkkuna("You don't have\nenough coins\nto do that.");
            AvaaHuoneObjektit(false);
        }
    }

    /// <summary>
    /// ostetutHuoneet is incremented and persisted to PlayerPrefs. The task update instead uses the
    /// purchased-room count from tc.
    /// </summary>
    public virtual void HuoneOstettuJutut()
    {
        ostetutHuoneet++;
        PlayerPrefs.SetInt("OstetutHuoneet", ostetutHuoneet);

        TaskPiste(TaskTyyppi.TyopaikkaHuoneet, HaeHuonemaara(), true);
    }

    public virtual IEnumerator OstaKerros(bool vclla)
    {
        long hinta = 0;
        string naytettavaTeksti = null;

        // vclla selects the currency. The floor price comes from HaeKerrosHinta for cards or
        // HaeKerrosHintaCoins for coins.
        if (vclla)
        {
            hinta = tc.HaeKerrosHinta();
            naytettavaTeksti = "Build a new floor for\n" + MuotoileRaha((int)hinta) + " Virtual Cards?";
        }
        else
        {
            hinta = tc.HaeKerrosHintaCoins();
            naytettavaTeksti = "Build a new floor for\n" + MuotoileRahaL(hinta) + " Coins?";
        }

        tc.TyotutorialSormiPois(1);
        AvaaIkkunaYN(naytettavaTeksti);

        while (YNVastaus == 0)
            yield return new WaitForSeconds(0);

        if (YNVastaus == 1)
            yield break;
        
        if (vclla)
        {
            if (setelit >= hinta)
            {
                setelit -= (int)hinta;
                LisaaVCKaytetty((int)hinta);
                // Experience is based on the floor count read before tc.OstaKerros runs. For
                // example, 2 floors gives 3000 × 3 = 9000.
                LisaaExp(3000 * (tc.kerrokset + 1));
                PaivitaTekstit();
                TallennaOleelliset();

                tc.OstaKerros();
                // AvaaKerrosNakyma toggles the floor view after the purchase.
                AvaaKerrosNakyma();

                // When peliRatettu is 1, RateIkkuna(2) starts after a purchase in either currency.
                if (peliRatettu == 1)
                    StartCoroutine(RateIkkuna(2));

            }
            else
            {
                StartCoroutine(HankiLisaaVC((int)hinta));
            }
        }
        else if (slices >= hinta)
        {
            slices -= hinta;
            LisaaRahaaKaytetty(hinta);
            LisaaExp(3000 * (tc.kerrokset + 1));
            PaivitaTekstit();
            TallennaOleelliset();

            tc.OstaKerros();
            AvaaKerrosNakyma();

            if (peliRatettu == 1)
                StartCoroutine(RateIkkuna(2));
        }
        else
            AvaaIkkuna("You don't have\nenough coins\nto do that.");

        // The task progress reports tc's current floor count as the total.
        KerrosOstettuJutut();
    }

    public virtual void KerrosOstettuJutut()
    {
        TaskPiste(TaskTyyppi.KerroksiaYhteensa, tc.HaeKerroksienMaara(), true);
    }

    public virtual void AvaaKerrosNakyma()
    {
        if (kameraLiikkunut)
            return;
     
        // Toggles the floor view. Closing restores subGUI1 and cc.tila 1. Opening places the view
        // 3.5 below the camera's Y and fills both price texts.
        if (kerrosNakyma.activeInHierarchy)
        {
            kerrosNakyma.SetActive(false);
            AvaaSubGUI1(true);
            cc.tila = 1;
            VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
        }
        else
        {
            AvaaSubGUI1(false);
            kerrosNakyma.SetActive(true);
            cc.tila = 0;
            float zPaikka = cc.HaeKameranPaikkaY() - 3.5f;
            Vector3 temp = kerrosNakyma.transform.position;
            temp.y = zPaikka;
            kerrosNakyma.transform.position = temp;

            ((TextMesh)GameObject.Find("KerrosVCTeksti").GetComponent(typeof(TextMesh))).text = (string)(string.Empty + MuotoileRaha(tc.HaeKerrosHinta()));
            ((TextMesh)GameObject.Find("KerrosCoinsTeksti").GetComponent(typeof(TextMesh))).text = (string)(string.Empty + MuotoileRahaL(tc.HaeKerrosHintaCoins()));

            tc.TyotutorialSormiPois(0);

            VaihdaIkkunaTila(IkkunaTilat.TyoUpgrade);
        }
    }

    /// <summary>
    /// At tutorial stage 10, starting work advances the tutorial. The room view closes before tc
    /// starts the task.
    /// </summary>
    public virtual void AloitaTyot(int tehtavaNro)
    {
        if (tutorial == 10)
            SeuraavaVaihde();

        AvaaHuoneObjektit(false);
        tc.AloitaTyot(tehtavaNro);
    }

    /// <summary>
    /// Camera moves to "Tyot" or "Imperium" only happen when VoidaankoVaihtaaNakymaa allows a view
    /// change.
    /// </summary>
    public virtual void HuonevaloPainettu()
    {
        if (VoidaankoVaihtaaNakymaa())
            SiirraKamera("Tyot");
    }

    public virtual void ImperiumvaloPainettu()
    {
        if (VoidaankoVaihtaaNakymaa())
            SiirraKamera("Imperium");
    }

    /// <summary>
    /// Leaving Varasto always counts as allowed, and PoistuVarastosta runs as a side effect of this
    /// check. Otherwise the change is allowed only if the camera X is not exactly -120, 120 or 40,
    /// and the shop and library are both closed.
    /// </summary>
    public virtual bool VoidaankoVaihtaaNakymaa()
    {
        float tempKameranX = cc.HaeKameranPaikkaX();


        bool paluu = false;

        if (paikkatila == PaikkaTilat.Varasto)
        {
            PoistuVarastosta();
            paluu = true;
        }
        else if (tempKameranX != -120f && tempKameranX != 120f && tempKameranX != 40f && kauppaObject.activeInHierarchy == false && kirjastoObject.activeInHierarchy == false)
            paluu = true;

        return paluu;
    }

    /// <summary>
    /// Delegates to tc's count of purchased rooms, which is also what the task progress in
    /// HuoneOstettuJutut reports.
    /// </summary>
    public virtual int HaeHuonemaara()
    {
        return tc.HaeOstetuttujenHuoneidenMaara();
    }
}
