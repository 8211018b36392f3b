/*
 * Runs the purchase and confirmation flows for training, endurance and golden-worker upgrades, and
 * the bus-trip ("Change on tour") actions, as coroutines. Most of them follow one pattern: open a
 * yes/no dialog with a price, wait until YNVastaus is nonzero, do nothing on 1, and treat any
 * other value as confirmation. After confirmation they check the matching balance (slices for
 * coins, setelit for Virtual Cards), deduct it, record the spending, refresh the texts and then
 * apply the effect. A coin shortfall opens a message; a card shortfall starts HankiLisaaVC and
 * ends the coroutine. The last coroutine plays the end-of-trip XP and reward sequence and only
 * then allows the reward to be collected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class PeliController : MonoBehaviour {

	/// <summary>
	/// The PlayerPrefs key "Koulutettu" plus the room number is a per-room flag that this method
	/// sets to 1 after a paid training. While it is 1, every call only shows the exhausted message,
	/// and nothing here clears it.
	/// </summary>
	public IEnumerator Koulutustehtava(int tehtavaNro)
	{
		var tyoNro = tc.nTyoNro;
		var HuoneNro = tc.HaeTyontekijanHuone(tyoNro);

		var tyontekijanNimi = tc.HaeHuoneenTyontekijanNimi(HuoneNro);

		// HasKey is checked together with the value, so a missing key and a stored 0 both allow
		// training.
		if (PlayerPrefs.HasKey("Koulutettu" + HuoneNro) && PlayerPrefs.GetInt("Koulutettu" + HuoneNro) == 1)
		{
			AvaaIkkuna(string.Empty + tyontekijanNimi + " is exhausted\nfrom studying too\nmuch today.");
		}
		else
		{
            // tehtavaNro is 1-based: task 1 reads element 0, so a value of 0 or less would index
            // out of range.
            var hinta = tc.koulutustehtavat[tehtavaNro-1].hinta;

            // Only 1 and 2 have their own wording; 3 or any higher number gets the book-marathon
            // text.
            if (tehtavaNro == 1)
                AvaaIkkunaYN("Study for\n" + MuotoileRaha(hinta) +" coins?");
            else if (tehtavaNro == 2)
                AvaaIkkunaYN("Study hard for\n" + MuotoileRaha(hinta) + " coins?");
            else
                AvaaIkkunaYN("Start book marathon for\n" + MuotoileRaha(hinta) + " coins?");

            // Polls once per frame, because WaitForSeconds(0) resumes on the next frame; the
            // dialog's buttons must set YNVastaus to a nonzero value or this loop never ends.
            while (YNVastaus == 0) {
				yield return new WaitForSeconds(0);
			}

			// 1 is the decline answer and leaves everything untouched; any other nonzero value
			// counts as yes.
			if (YNVastaus == 1)
			{

			}
			else
			{
                // Training is paid in coins. If the price is too high, the room flag stays unset,
                // so the player can try again.
                if (slices >= hinta)
                {
                    slices -= hinta;
                    LisaaRahaaKaytetty(hinta);
                    PaivitaTekstit();

                    tc.AloitaKoulutus(tehtavaNro);
                    // The flag is written only after the purchase succeeds, which blocks a second
                    // training for this room.
                    PlayerPrefs.SetInt("Koulutettu" + HuoneNro, 1);
                }
                else
                {
                    AvaaIkkuna("You don't have\nenough coins\nto do that.");
                }

            }
		}
	}

	/// <summary>
	/// Endurance upgrade paid in Virtual Cards. The price comes from LaskeTyontekijanEndrHinta at
	/// the moment the dialog opens.
	/// </summary>
	public IEnumerator puheUpgradeNapps()
	{
		int hinta = tc.LaskeTyontekijanEndrHinta();

		var tyontekijanNimi = tc.HaeHuoneenTyontekijanNimi();

		AvaaIkkunaYN("Upgrade " + tyontekijanNimi +"'s endurance\nfor "+MuotoileRaha(hinta)+" Virtual Cards?" , rndSpritet[23]);
		

			while (YNVastaus == 0) {
				yield return new WaitForSeconds(0);
			}

			if (YNVastaus == 1)
			{
				
			}
			else
			{
				// On a shortfall, HankiLisaaVC is started and this coroutine finishes without
				// waiting for it, so the upgrade is not applied even if cards are obtained
				// afterwards.
				if (setelit >= hinta)
			{
				setelit -= hinta;
				LisaaVCKaytetty(hinta);
				PaivitaTekstit();
				TallennaOleelliset();
				
				// Saving happens before NostaEndurance, then the library objects close, a task
				// point is counted and sound 8 plays.
				tc.NostaEndurance();
				AvaaKirjastoObjektit(false);
				TaskPiste(TaskTyyppi.EnduranceUpgrade, 1);
				SoitaAani(8);
			}
			else
            {
			StartCoroutine(HankiLisaaVC(hinta));

            }


            }


		
			
	}

	 /// <summary>
	 /// eka is true once "GoldenFreeUsed" is 1, meaning the one-time free promotion has already
	 /// been used. While it is false, the dialog ends with a note about the single free promotion
	 /// instead of "Virtual Cards". Both the price and the price text are computed with this flag.
	 /// </summary>
	 public IEnumerator HankiGoldenWorker(int tyoNro)
	{
		bool eka = (PlayerPrefs.GetInt("GoldenFreeUsed", 0) == 1);

        int hinta = tc.LaskeGoldenWorkerHinta(tyoNro, eka);

        var tyontekijanNimi = tc.HaeTyontekijanNimi(tyoNro);

		string vc = !eka ? "?\n\n" + "(NOTE: You can only promote\nfor free once)" : " Virtual Cards?";

        AvaaIkkunaYN("Promote " + tyontekijanNimi +"\ninto a golden worker\nfor "+ tc.HaeGoldenWorkerHintateksti(tyoNro, eka) + vc);
		

			while (YNVastaus == 0) {
				yield return new WaitForSeconds(0);
			}

			if (YNVastaus == 1)
			{
				
			}
			else
			{
			

				// The balance check still applies on the free path; with a price of 0 it passes
				// for any non-negative card count.
				if (setelit >= hinta)
			{
				setelit -= hinta;
				LisaaVCKaytetty(hinta);
				PaivitaTekstit();
				TallennaOleelliset();
				
				tc.NostaKultaiseksi(tyoNro);
				
				SoitaAani(8);
				// Marks the free promotion as used, so later calls pass eka = true and get the
				// normal price.
				if (!eka) PlayerPrefs.SetInt("GoldenFreeUsed", 1);
                // The prestige golden-worker list is rebuilt only when its canvas is currently
                // visible in the hierarchy.
                if (tc.goldenWorkerCanvas.activeInHierarchy)
                    tc.RakennaPrestigeGoldenWorkers();
			}
			else
            {
			StartCoroutine(HankiLisaaVC(hinta));

            }


            }


		
			
	}

    /// <summary>
    /// Unlocks "Change on tour" for a fixed price of 20 Virtual Cards or 3,000,000 coins, depending
    /// on seteleilla.
    /// </summary>
    public IEnumerator OstaNDungeonButton(bool seteleilla)
    {
        int vcHinta = 20;
        int rahaHinta = 3000000;

        if (seteleilla)
            AvaaIkkunaYN("Buy Change on tour\nfor " + MuotoileRaha(vcHinta) + " Virtual Cards?");
        else
            AvaaIkkunaYN("Buy Change on tour\nfor " + MuotoileRaha(rahaHinta) + " Coins?");

        while (YNVastaus == 0) {
            yield return new WaitForSeconds(0);
        }

        if (YNVastaus == 1)
        {

        }
        else
        {
            // Both payment branches use yield break on a shortfall, so none of the unlock steps
            // below run without payment.
            if (!seteleilla)
            {
                if (slices >= rahaHinta)
                {
                    slices -= rahaHinta;
                    LisaaRahaaKaytetty(rahaHinta);
                    PaivitaTekstit();
                    TallennaOleelliset();

                }
                else
                {
                    AvaaIkkuna("You don't have\nenough coins\nto buy that.");
                    yield break;
                }
            }
            else
            {
                if (setelit >= vcHinta)
                {
                    setelit -= vcHinta;
                    LisaaVCKaytetty(vcHinta);
                    PaivitaTekstit();
                    TallennaOleelliset();

                }
                else
                {
                    StartCoroutine(HankiLisaaVC(vcHinta));
                    yield break;
                }
            }

            imperium.OstaImperium();
            imperiumLukittuUI.SetActive(false);
            SoitaAani(17);
            AvaaImperiumKauppa(false);

            // If the feature was bought before a prestige, the tutorial jumps to step 50 and the
            // earlier passenger count is restored. Otherwise the selection screen opens and the
            // tutorial advances.
            if (PlayerPrefs.GetInt("ImperiumOstettuEnnenPrestigea",0) == 1)
            {
                imperiumTutorial = 50;
                PlayerPrefs.SetInt("ImperiumTutorial", imperiumTutorial);

                // The saved count maps to upgrade level count minus one. For example, 3 stored
                // passengers set "ImperiumUpgrade1" to 2, and 0 leaves the key untouched.
                var upgradenGain = PlayerPrefs.GetInt("KerjalaistenMaaraEnnenPrestigea", 0);
                if (upgradenGain >= 1)
                {
                    // "ImperiumUpgrade" + 1 concatenates to "ImperiumUpgrade1", the same key that
                    // UpgradeNapps writes for upgrade 1. Save flushes PlayerPrefs to disk before
                    // KasittelePrestigenJalkeen runs.
                    PlayerPrefs.SetInt("ImperiumUpgrade" + 1, upgradenGain - 1);
                    PlayerPrefs.Save();
                    imperium.KasittelePrestigenJalkeen();
                }

                TaskPiste(TaskTyyppi.PassengersYhteensa, imperium.HaeKerjalaistenMaara(), true);
                
            }
            else
            {
                AvaaImperiumValinta(true);
                imperium.SpawnaaValittavat();
                ImperiumTutorialSeuraavaVaihde();
            }

            // Achievement 37 is granted on both branches after a successful purchase.
            AsetaAchievement(37);
        }
        
    }

    /// <summary>
    /// Starting a trip costs nothing. When palautumisPr is below 1 (for example 0.8), the dialog
    /// adds the warning that no Virtual Cards will be earned.
    /// </summary>
    public IEnumerator AloitaNDungeonButton()
    {
        var paikka = imperium.paikka[valittuImperiumPaikka];

        if (paikka.palautumisPr >= 1f)
        AvaaIkkunaYN("Start your journey\nto " + paikka.nimi + "?");
        else
        AvaaIkkunaYN("Start your journey\nto " + paikka.nimi + "?\n\n" +
                      "You won't get any\nVirtual Cards since the place\nisn't fully recovered.");

        while (YNVastaus == 0) {
            yield return new WaitForSeconds(0);
        }

        if (YNVastaus == 1)
        {

        }
        else
        {
            AvaaImperiumPaikka(false, 0);
            AvaaImperiumKartta(false);
            imperium.AloitaMatka(valittuImperiumPaikka);

            tc.ImperiumValoPaalle(false);

            

            // At tutorial step 4, choosing place 0 advances the tutorial. At step 3 or 4, choosing
            // any other place only hides the tutorial box.
            if ((imperiumTutorial == 4) && (valittuImperiumPaikka == 0))
                ImperiumTutorialSeuraavaVaihde();
            else if ((imperiumTutorial == 4) || (imperiumTutorial == 3))
                if (valittuImperiumPaikka != 0)
                    tutBoksiObj.SetActive(false);

        }

    }

    /// <summary>
    /// Pays Virtual Cards to fill the resources of the selected place.
    /// </summary>
    public IEnumerator SkipNBussiMatkasta()
    {
        var hinta = imperium.LaskeSkipMaara(valittuImperiumPaikka);
        
        // At tutorial step 10, the first place is free.
        if (imperiumTutorial == 10 && valittuImperiumPaikka == 0)
        {
            hinta = 0;
        }

        AvaaIkkunaYN("Fill "+ imperium.paikka[valittuImperiumPaikka].nimi + "'s\nResources for\n" + MuotoileRaha(hinta) + " Virtual Card"+ HaeMonikkopaate(hinta) +"?");

        while (YNVastaus == 0) {
            yield return new WaitForSeconds(0);
        }

        if (YNVastaus == 1)
        {

        }
        else
        {
            if (setelit >= hinta)
            {
                setelit -= hinta;
                LisaaVCKaytetty(hinta);
                PaivitaTekstit();

                // The recovery is skipped before saving, so the saved state already includes it.
                imperium.SkippaaPalautuminen(valittuImperiumPaikka);
                
                TallennaOleelliset();
                SoitaAani(1);
            }
            else
            {
                StartCoroutine(HankiLisaaVC(hinta));
                yield break;
            }

        }

    }

    /// <summary>
    /// Skips the trip currently in progress. The place comes from HaeNMatkaPaikka, not
    /// valittuImperiumPaikka, so the dialog names the actual destination.
    /// </summary>
    public IEnumerator SkipNBussiMatkaltaPalauttajaan()
    {
        int hinta = imperium.LaskeMatkanSkipMaara();
        int valittu = imperium.HaeNMatkaPaikka();
        
        // Tutorial steps 5 and 6 make the skip free.
        if (imperiumTutorial == 5 || imperiumTutorial == 6)
        {
            hinta = 0;
        }

        AvaaIkkunaYN("Skip journey to\n" + imperium.paikka[valittu].nimi + "\nfor " + MuotoileRaha(hinta) + " Virtual Card" + HaeMonikkopaate(hinta) + "?");

        while (YNVastaus == 0) {
            yield return new WaitForSeconds(0);
        }

        if (YNVastaus == 1)
        {

        }
        else
        {
            if (setelit >= hinta)
            {
                setelit -= hinta;
                LisaaVCKaytetty(hinta);
                PaivitaTekstit();

                imperium.SkippaaMatka();

                // The in-trip view is closed after SkippaaMatka, then the state is saved.
                AvaaImperiumMatkalla(false);
                TallennaOleelliset();
                SoitaAani(1);
            }
            else
            {
                StartCoroutine(HankiLisaaVC(hinta));
                yield break;
            }

        }

    }

    /// <summary>
    /// Buys the next level of upgrade nro, paid in coins or cards depending on that level's data.
    /// The guards exit silently, without a dialog, when the camera has moved, when the item is at
    /// max level or when its unlockLvl is above the player's level.
    /// </summary>
    IEnumerator UpgradeNapps(int nro)
    {
        ImperiumUpgrade tavara;

        if (kameraLiikkunut)
            yield break;

        tavara = imperium.HaeUpgrade(nro);

        if (tavara.OnkoMaxLevel())
        {
            Debug.Log("Tavara on max level!");
            yield break;
        }

        if (tavara.unlockLvl > level)
        {
            Debug.Log("Upgrade on lukittu!");
            yield break;
        }


        // Upgrade 1 cannot be bought while the bus is away on a trip.
        if (nro == 1)
        {
            if (imperium.matkalla)
            {
                AvaaIkkuna("You have to wait until the bus\nis at the waiting area!");
                yield break;
            }
        }

        

        long hinta = tavara.HaeNLvlTiedot().hinta;
        var onkoVC = tavara.HaeNLvlTiedot().onkoVC;
        bool palkintoUpgrade = (nro == 1);

        if (!onkoVC)
        {
            // After at least one prestige, coin prices up to 999,999 skip the dialog. Setting
            // YNVastaus to 2 makes the wait loop fall through and buy at once. For example,
            // 500,000 buys instantly, while 1,200,000 still asks.
            if (HaePrestigeKerrat() == 0 || hinta > 999999L)
                AvaaIkkunaYN("Upgrade " + tavara.nimi + "\nfor " + MuotoileRahaL(hinta) + " coins?");
            else
            {
                YNVastaus = 2;
            }
        }
        else
        {
            // Upgrade 1 is worded as buying an item rather than upgrading.
            if (!palkintoUpgrade)
                AvaaIkkunaYN("Upgrade " + tavara.nimi + "\nfor " + MuotoileRaha((int)hinta) + " Virtual Card" + HaeMonikkopaate((int)hinta) + "?");
            else
                AvaaIkkunaYN("Buy a " + tavara.nimi + "\nfor " + MuotoileRaha((int)hinta) + " Virtual Card" + HaeMonikkopaate((int)hinta) + "?");
        }

        while (YNVastaus == 0)
        {
            yield return new WaitForSeconds(0);
        }

        if (YNVastaus == 1)
        {
            yield break;
        }
        else
        {
            if (!onkoVC)
            {
                if (slices >= hinta)
                {
                    slices -= hinta;
                    LisaaRahaaKaytetty(hinta);
                    PaivitaTekstit();
                    TallennaOleelliset();
                }
                else
                {
                    AvaaIkkuna("You don't have\nenough coins\nto buy that.");
                    yield break;
                }
            }
            else
            {
                if (setelit >= hinta)
                {
                    // Card prices are held as long but are cast to int for the balance and the
                    // spending record.
                    setelit -= (int)hinta;
                    LisaaVCKaytetty((int)hinta);
                    PaivitaTekstit();
                    TallennaOleelliset();
                }
                else
                {
                    StartCoroutine(HankiLisaaVC((int)hinta));
                    yield break;
                }
            }

            tavara.LevelUp();
            imperium.PaivitaKauppa();

            // The new level is stored under "ImperiumUpgrade" plus nro and flushed at once.
            PlayerPrefs.SetInt("ImperiumUpgrade"+ nro, tavara.level);
            PlayerPrefs.Save();

            SoitaAani(1);

            // Buying upgrade 1 also reopens the passenger selection and reports the new passenger
            // total. When that total is exactly 2, a 5-second notice is shown.
            if (nro == 1)
            {
                AvaaImperiumKauppa(false);
                AvaaImperiumValinta(true);

                imperium.SpawnaaValittavat();

                TaskPiste(TaskTyyppi.PassengersYhteensa, imperium.HaeKerjalaistenMaara(), true);

                if (imperium.HaeKerjalaistenMaara() == 2)
                    StartCoroutine(GeneerinenIkkuna.Viesti("Change on tour passengers", "You'll keep the passengers\nafter the ultimate donation", 5f));
            }
        }
    }

    /// <summary>
    /// Shows the end-of-trip XP panel, then the reward panel. voidaanKerataImperiumPalkinto becomes
    /// true only after both count-up animations finish.
    /// </summary>
    public IEnumerator AvaaImperiumMatkastaKarttaan()
    {
        AvaaHaluttuValikko(imperiumPalkintoIkkunat, 0);
        imperium.InitXpRewardIkkuna();

        float aika = 0;
        bussiExpTimerSkip = 0;

        // The animation length depends on the XP gain: under 200 gives 1.3 s, under 2,500 gives
        // 1.5 s, and anything else gives 1.7 s. For example, 1,000 XP gives 1.5 s.
        long xpGain = imperium.LaskeMatkanXpGain();
        float animaationPituus = 1.7f;
        if (xpGain < 200) animaationPituus = 1.3f;
        else if (xpGain < 2500) animaationPituus = 1.5f;

        StartCoroutine(imperium.LisaaImperiumExpAnimaatio(xpGain, animaationPituus, 0.2f));

        // The panel stays for at least 4.5 s and longer while levelsUpTemp is nonzero. The loop is
        // capped at 10 s and ends early once bussiExpTimerSkip, reset above, reaches 2.
        while (aika <= 4.5f || imperium.levelsUpTemp != 0)
        {
            aika += Time.deltaTime;
            yield return null;
            if (aika >= 10f || bussiExpTimerSkip >= 2)
                break;
        }

        yield return null;


        // Panel 1 must be open before the GameObject.Find calls, because Find returns only active
        // objects.
        AvaaHaluttuValikko(imperiumPalkintoIkkunat, 1);

        long coinsX = imperium.HaeNPalkintoCoins();
        int vcX = imperium.HaeNPalkintoVC();

        TekstiIncrement palkintoCoins = GameObject.Find("PalkintoCoinsTeksti").GetComponent(typeof(TekstiIncrement)) as TekstiIncrement;
        TekstiIncrement palkintoVC = GameObject.Find("PalkintoVCTeksti").GetComponent(typeof(TekstiIncrement)) as TekstiIncrement;

        palkintoCoins.AsetaTeksti("");
        palkintoVC.AsetaTeksti("");


        var paikka = GameObject.Find("PalkintoPaikkaKuva").GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
        paikka.sprite = imperium.HaeDestinationKuva();

        TextMesh destinNimi = GameObject.Find("PalkintoDestination").GetComponent(typeof(TextMesh)) as TextMesh;
        destinNimi.text = string.Empty + imperium.HaeDestination();

        TextMesh matkanPituus = GameObject.Find("PalkintoDistance").GetComponent(typeof(TextMesh)) as TextMesh;
        matkanPituus.text = string.Empty + imperium.HaePXDistance() + "px";

        TextMesh passengers = GameObject.Find("PalkintoPassengers").GetComponent(typeof(TextMesh)) as TextMesh;
        passengers.text = string.Empty + imperium.HaeKerjalaistenMaara();
       
        // Adds this trip's pixel distance to the running total stored in "BussimatkaYhteensa".
        PlayerPrefs.SetInt("BussimatkaYhteensa", PlayerPrefs.GetInt("BussimatkaYhteensa", 0) + imperium.HaePXDistance());

        yield return new WaitForSeconds(0.5f);

        // yield return on StartCoroutine waits for each count-up, so the coins finish before the
        // cards start.
        yield return StartCoroutine(palkintoCoins.AloitaAnimaatio2Long(coinsX));

        yield return new WaitForSeconds(0.5f);

        yield return StartCoroutine(palkintoVC.AloitaAnimaatio2Long(vcX));

        voidaanKerataImperiumPalkinto = true;

        

    }
}
