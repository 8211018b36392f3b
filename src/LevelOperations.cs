/*
 * Tracks player experience and levels and runs the shop screen, as part of PeliController.
 * Experience enters through LisaaExp, which applies the prestige and boost multipliers.
 * TarkastaLevelUp then measures progress against expTaulukko, the per-level cost table that
 * InitExpTaulukko builds, with aiempienExpSumma caching the summed cost of levels already passed.
 * A level-up grants rewards, unlocks and achievements, and clears kauppaPaivitetty so that
 * AvaaKauppaNakyma rebuilds each shop view through PaivitaKauppa the next time it is shown.
 * AlustaKauppaObjektit has to run before PaivitaKauppa, because it fills the locked-overlay lists
 * that PaivitaKauppa indexes, and the wage helpers keep palkatMin and the workers' per-second
 * rates in step.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class PeliController : MonoBehaviour
{
	/// <summary>
	/// Adds experience, turning a negative amount into 0. The base gain is maara times
	/// prestigeXpKerroin. With the boost on, that gain is multiplied again by
	/// expBoostKertoimet[expBoostLevel], added as whole extra copies plus a fractional part.
	/// Example: maara 50, prestigeXpKerroin 2, factor 2.5 gives a base of 100, the loop adds one
	/// more 100, and the 0.5 remainder adds floor(25) * 2 = 50, for 250 in total. Task progress
	/// counts only the base gain.
	/// </summary>
	public virtual void LisaaExp(long maara)
	{
		if (maara < 0)
		{
			maara = 0;
		}
		exp += maara * prestigeXpKerroin;
		// The boost applies only to gains below 100000 times (prestige count + 1), so below 100000
		// before any prestige and below 200000 after one. Larger gains get only the base.
		if (expBoost && maara < 100000 * (HaePrestigeKerrat() + 1))
		{
			float kerroin = expBoostKertoimet[expBoostLevel];
			int i;
			for (i = 0; i < Mathf.FloorToInt(kerroin) - 1; ++i)
			{
				exp += maara * prestigeXpKerroin;
			}

			// This is the fractional part of the factor, such as 0.5 for 2.5. A whole-number
			// factor leaves 0 here and adds nothing.
			float jaannos = kerroin % Mathf.FloorToInt(kerroin);
			if (!(jaannos <= 0) && !(jaannos >= 1))
				exp += Mathf.FloorToInt(maara * 1f * jaannos) * prestigeXpKerroin;
		}
		TaskPiste(TaskTyyppi.HankiXp, maara * prestigeXpKerroin);
		// Checking after every gain lets one large gain cross several levels.
		TarkastaLevelUp();
	}

	/// <summary>
	/// Fills the per-level cost table. Entries up to expTaulukko59's length are copied. From index
	/// 60, each level costs the previous one times a growth factor: 1.4 for 60–64, 1.45 for 65–69,
	/// 1.5 for 70–89, 1.6 for 90–94 and 2 from 95 on. Example: a cost of 1000 at index 59 gives
	/// 1400 at 60 and 1960 at 61. Results are truncated to long.
	/// </summary>
	public virtual void InitExpTaulukko()
	{
		int i = 0;
		for (; i < expTaulukko59.Length; ++i)
			expTaulukko[i] = expTaulukko59[i];
		for (i = 60; i < expTaulukko.Length; ++i)
		{
			float kerroin = 1.4f;
			// (i - 60) / 5 is integer division, so the step rises by 0.05 every five levels. The
			// branches below replace this value from index 70 up.
			kerroin = 1.4f + Mathf.FloorToInt((i - 60) / 5) * 0.05f;
			if (i >= 95) kerroin = 2f;
			else if (i >= 90) kerroin = 1.6f;
			else if (i >= 70) kerroin = 1.5f;
			expTaulukko[i] = (long) (expTaulukko[i - 1] * kerroin);
		}
	}

	/// <summary>
	/// Compares progress within the current level, exp minus aiempienExpSumma, against
	/// expTaulukko[level]; reaching it exactly counts. Example: earlier costs summing to 300, a
	/// current cost of 200 and exp of 520 give progress 220, which levels up. The sum becomes 500,
	/// and the recursive call checks the remaining 20 against the next cost. The method then
	/// redraws the level bar and the amount text.
	/// </summary>
	public virtual void TarkastaLevelUp()
	{
		// A cached sum of zero above level 1 is read as not yet computed, so it is rebuilt before
		// the comparison.
		if ((int) aiempienExpSumma == 0 && level != 1)
		{
			LaskeAiempienExpSumma();
		}

		if (level < maxLevel && exp - aiempienExpSumma > expTaulukko[level] - 1)
		{
			level++;
			((TextMesh) GameObject.Find("LevelTeksti").GetComponent(typeof(TextMesh)))
				.text = string.Empty + level;
			// Moves the fireworks to a random x within 2 units of the camera's position before
			// playing them.
			GameObject ilotuli = GameObject.Find("Ilotulitukset");
			float targetPaikkaX = cc.HaeKameranPaikkaX() + UnityEngine.Random.Range(-2f, 2f);
			Vector3 targetObjPaikka = ilotuli.transform.position;
			targetObjPaikka.x = targetPaikkaX;
			ilotuli.transform.position = targetObjPaikka;
			((ParticleSystem) ilotuli.GetComponent(typeof(ParticleSystem))).Play();

			// A level above the stored AiempiLevel value starts the splash with (1, 1) and flags
			// the message true. A level at or below it starts the splash with 0 and the
			// HaeLevelUpCoinsmaara amount, and flags the message false.
			if (level > PlayerPrefs.GetInt("AiempiLevel", 0))
			{
				coinSplash.Aloita(1, 1, new Vector2(2.062f, -0.902f));
				StartCoroutine(tc.OmaLevelViesti(level, true));
			}
			else
			{
				coinSplash.Aloita(0, HaeLevelUpCoinsmaara(level), new Vector2(2.062f, -0.902f));
				StartCoroutine(tc.OmaLevelViesti(level,false));
			}
			// This must run before the recursive check below, or the next level's progress would
			// be measured from the old sum.
			LaskeAiempienExpSumma();
			// Clearing these flags marks every shop view stale, so AvaaKauppaNakyma rebuilds its
			// lock states for the new level when the view is next shown.
			kauppaPaivitetty[0] = 0;
			kauppaPaivitetty[1] = 0;
			kauppaPaivitetty[2] = 0;
			kauppaPaivitetty[3] = 0;

			// lvlUnlock can hold one clothing unlock per level. An empty vaatekappale means none,
			// and an item that is already open shows no window.
			if (lvlUnlock[level].vaatekappale == string.Empty)
			{
			}
			else
			{
				string tyyppi = lvlUnlock[level].vaatekappale;
				int ind = lvlUnlock[level].vaateInd;
				string nimi = pec.HaeVaatteenNimi(tyyppi, ind);
				Sprite sprite = pec.HaeVaatteenSprite(tyyppi, ind);
				if (!pec.OnkoVaatettaAvattu(tyyppi, ind))
				{
					pec.AvaaVaate(tyyppi, ind);
					AvaaIkkuna("You unlocked\n" + nimi + "!", sprite);
				}
			}

			if(level == 10)
				StartCoroutine(AsetaAchievementKunYhdistetty(30));
			else if(level == 25)
				StartCoroutine(AsetaAchievementKunYhdistetty(31));
			else if(level == 40)
				StartCoroutine(AsetaAchievementKunYhdistetty(32));
			else if(level == 50)
				StartCoroutine(AsetaAchievementKunYhdistetty(36));
			
			if (level == imperium.HaeVaadittavaLevel())
				imperium.PaivitaLukittuIkkuna();
			// Both unlock hints below are given only while HaePrestigeKerrat returns 0.
			if (level == 25 && HaePrestigeKerrat() == 0)
				imperiumUusiNuoli.SetActive(true);
            else if(level == Tietoja.stackerUnlockLevel && HaePrestigeKerrat() == 0 && !PlayerPrefs.HasKey("MinipeliPelattu" + 2))
            {
                PlayerPrefs.SetInt("StackerAvattu",1);
                if(GameObject.Find("pongmerkki" + 2) != null)
                    GameObject.Find("pongmerkki" + 2).SendMessage("AsetaPaalle", true);
            }
					
			TaskPiste(TaskTyyppi.SaavutaLevel, level, true);
			// The recursion handles gains that span several levels. Each nested call grants its
			// own rewards and redraws the bar.
			TarkastaLevelUp();
			
			AsetaFBTietojaPaivitetty();
		}

		// At or above maxLevel the divisor is 1 and the bar is forced full, so the table is never
		// read past the cap.
		long levelExpMaara = level >= maxLevel ? 1 : expTaulukko[level];
		long omaLevelExpMaara = exp - aiempienExpSumma;
		float barLeveys = (1f * omaLevelExpMaara) / levelExpMaara;

		if (level == maxLevel)
			barLeveys = 1f;

		LevelBar.AsetaPituus(barLeveys);
		expMaaraText.text = string.Empty + MuotoileRaha3Long(omaLevelExpMaara);
	}

	/// <summary>
	/// Coroutine that shows a level progress window tagged "LevelTarkastelu". It rewrites the text
	/// every 0.2 seconds while tagiTeksti still holds that tag, so gains show live, and stops once
	/// another window changes the tag. It does nothing while the camera is at x -120 or one of the
	/// listed windows is open, and at max level it shows total exp instead.
	/// </summary>
	public virtual IEnumerator LevelTarkastelu()
	{
		if (cc.HaeKameranPaikkaX() == -120f || ikkunaAuki || ikkunatila == IkkunaTilat.SpecialOffer ||
		    ikkunatila == IkkunaTilat.VaateGrid || ikkunatila == IkkunaTilat.VarastoMinipeli)
		{
			yield break;
		}

		long levelExpMaara = level >= maxLevel ? 1 : expTaulukko[level];
		long omaLevelExpMaara = exp - aiempienExpSumma;
		if (level == maxLevel)
		{
			AvaaIkkuna("You're at\nMax level!\n\nTotal exp gained:\n" + MuotoileRaha3Long(exp));
			yield break;
		}

		// The boost line is appended only when the prestige multiplier is above 1.
		string lopputeksti = prestigeXpKerroin <= 1
			? string.Empty
			: "\n\n" + Tietoja.MuutaTekstiVarikoodi("" + prestigeXpKerroin, "6C96B5FF")
			  	+ Tietoja.MuutaTekstiVarikoodi("x", "537799")
			  	+ Tietoja.MuutaTekstiVarikoodi(" Boost", "6C96B5FF");
		AvaaIkkuna("Level Progress:\n" + MuotoileRaha3Long(HaeOmaLevelExpMaara()) + "/" +
		           MuotoileRaha3Long(HaeLevelExpMaara()) + lopputeksti, "LevelTarkastelu");
		while (tagiTeksti == "LevelTarkastelu")
		{
			ikTeksti.text = "Level Progress:\n" + MuotoileRaha3Long(HaeOmaLevelExpMaara()) + "/" +
			                MuotoileRaha3Long(HaeLevelExpMaara()) + lopputeksti;
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Returns the cost of the current level, or 1 at or above maxLevel, matching the divisor that
	/// TarkastaLevelUp uses.
	/// </summary>
	public virtual long HaeLevelExpMaara()
	{
		return level >= maxLevel ? 1 : expTaulukko[level];
	}

	public virtual long HaeOmaLevelExpMaara() => exp - aiempienExpSumma;


	/// <summary>
	/// Caches the summed cost of levels 0 to level - 1, the exp already used up by earlier levels.
	/// Example: costs 0, 100 and 200 at level 3 give 300. A zero at index 98 is read as an unbuilt
	/// table, which is built first.
	/// </summary>
	public virtual void LaskeAiempienExpSumma()
	{
		if ((int) expTaulukko[98] == 0)
			InitExpTaulukko();
		aiempienExpSumma = 0;
		for (int i = 0; i < level; ++i)
			aiempienExpSumma += expTaulukko[i];
	}

	/// <summary>
	/// Computes the same sum for any level, without caching it or building the table. It returns 0
	/// for a targetLevel of 0 or less.
	/// </summary>
	public virtual long HaeAiempienSumma(int targetLevel)
	{
		long aiempiSumma = 0;
		for (int i = 0; i < targetLevel; ++i)
			aiempiSumma += expTaulukko[i];
		return aiempiSumma;
	}

	/// <summary>
	/// The coin reward grows with the level to the power 2.5. Level 4 gives 40 * 32 = 1280 and
	/// level 9 gives 40 * 243 = 9720, before the prestige coin multiplier is applied.
	/// </summary>
	public virtual long HaeLevelUpCoinsmaara(int targetLevel)
		=> (long) ((40 * Mathf.Pow(targetLevel, 2.5f)) * HaePrestigeCoinsKerroin());

    /// <summary>
    /// Adds a per-minute wage to palkatMin and gives the worker the same rate per second, so 30 per
    /// minute becomes 0.5 per second. An index past the end of tc.iOmat changes only the total.
    /// </summary>
    public virtual void LisaaPalkka(float minuuttiLisa, int tyontekijaNro)
    {
        palkatMin += minuuttiLisa;
        if (tyontekijaNro < tc.iOmat.Count)
            tc.iOmat[tyontekijaNro].tyo.MuutaSekuntiLisa(minuuttiLisa / 60f);
    }

    public virtual void PoistaPalkka(float minuuttiLisa, int tyontekijaNro)
    {
        palkatMin -= minuuttiLisa;
        // Clamps the total at 0. The negated test also resets a NaN value.
        if (!(palkatMin >= 0)) palkatMin = 0;
        if (tyontekijaNro < tc.iOmat.Count)
            tc.iOmat[tyontekijaNro].tyo.MuutaSekuntiLisa(-minuuttiLisa / 60f);
    }

    /// <summary>
    /// Starts a power-up only when none is running. It adds cMaaraPowerUp through LisaaSiivu at the
    /// origin and sets the timer to 60, since the int cast drops the half second.
    /// </summary>
    public virtual void
        PowerUp()
    {
        float aika = 60.5f;
        if (powerUpAika <= 0)
        {
            LisaaSiivu(cMaaraPowerUp, new Vector3(0, 0, 0));
            powerUpAika = (int) aika;
        }
    }

    /// <summary>
    /// Toggles the shop according to whether it is currently active in the hierarchy.
    /// </summary>
    public virtual void AvaaKauppa()
    {
        if (kauppaObject.activeInHierarchy)
            AvaaKauppa(false);
        else AvaaKauppa(true);
    }

    /// <summary>
    /// Opening is refused until tutorial reaches 3, and at step 3 either action advances the
    /// tutorial. Opening hides subGUI1, shows view 0 with its category buttons reset and turns cc2
    /// off. Closing reverses that and advances the tutorial at step 4, substep 2.
    /// </summary>
    public virtual void AvaaKauppa(bool avaa)
    {
        if (tutorial < 3)
            AvaaIkkuna("Complete the tutorial first!");
        else
        {
            if (tutorial == 3)
                SeuraavaVaihde();
            kauppaObject.SetActive(avaa);
            if (avaa)
            {
                kauppaObject.SetActive(true);
                subGUI1.SetActive(false);
                AvaaKauppaNakyma(0);
                kauppaKategoriaObj0.MuutaPainetuksi();
                kauppaKategoriaObj0.MuutaMuutTakaisinAlkuun();
                cc2.paalla = false;
                VaihdaIkkunaTila(IkkunaTilat.Kauppa);
            }
            else
            {
                kauppaObject.SetActive(false);
                subGUI1.SetActive(true);
                cc2.paalla = true;
                if (tutorial == 4 && subTutorial == 2)
                    SeuraavaVaihde();
                VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
            }
        }
    }

    /// <summary>
    /// Opens the shop from the menu. The menu coroutine and the camera move start first, the shop
    /// toggles after 0.11 seconds and VarmistaNapit runs after 0.2 seconds, so the steps happen in
    /// that order.
    /// </summary>
    public virtual void
        AvaaKauppaMenusta()
    {
        if (tutorial < 3)
            AvaaIkkuna("Complete the tutorial first!");
        else
        {
            StartCoroutine(AvaaMenu());
            SiirraKamera("Home");
            Invoke("AvaaKauppa", 0.11f);
            Invoke("VarmistaNapit", 0.2f);
        }
    }

    /// <summary>
    /// Shows one shop view and hides the others. From tutorial step 3 through 49, only view 0 may
    /// be chosen. PaivitaKauppa rebuilds a view only while its kauppaPaivitetty flag is 0 and then
    /// sets the flag, so switching back and forth reuses the content until a level-up clears the
    /// flags. Views 0 to 3 set cc.tila to 4 to 7.
    /// </summary>
    public virtual void AvaaKauppaNakyma(int uusiNakyma)
    {
        if (tutorial < 50 && tutorial > 2 && uusiNakyma != 0)
            AvaaIkkuna("Complete the tutorial first!");
        else
        {
            for (int i = 0; i < kauppaNakymat.Length; ++i)
                kauppaNakymat[i].SetActive(false);
            kauppaNakymat[uusiNakyma].SetActive(true);
            kauppaNakyma = uusiNakyma;
            if (kauppaPaivitetty[uusiNakyma] == 0)
            {
                PaivitaKauppa(uusiNakyma);
                kauppaPaivitetty[uusiNakyma] = 1;
            }

            if (uusiNakyma == 0)
                cc.tila = 4;
            else if (uusiNakyma == 1)
                cc.tila = 5;
            else if (uusiNakyma == 2)
                cc.tila = 6;
            else if (uusiNakyma == 3)
                cc.tila = 7;
        }
    }

    /// <summary>
    /// Collects the locked overlays into lists indexed like the upgrade arrays. GameObject.Find
    /// only returns active objects, so the shop and all its views are switched on during the
    /// search. Afterwards every overlay, every view except 0 and the shop itself are hidden again.
    /// PaivitaKauppa indexes these lists, so this must run first.
    /// </summary>
    public virtual void AlustaKauppaObjektit()
    {
        kauppaObject.SetActive(true);
        for (int i = 0; i < kauppaNakymat.Length; ++i)
            kauppaNakymat[i].SetActive(true);

        for (int i = 0; i < cpmUpgrades.Length; ++i)
        {
            CPMLockedObjektit.Add(GameObject.Find("CPMLocked" + i));
            CPMLockedObjektit[i].SetActive(false);
        }

        for (int i = 0; i < powerupUpgrades.Length; ++i)
        {
            powerupLockedObjektit.Add(GameObject.Find("PowerupLocked" + i));
            powerupLockedObjektit[i].SetActive(false);
        }

        for (int i = 0; i < ymparistoUpgrades.Length; ++i)
        {
            ymparistoLockedObjektit.Add(GameObject.Find("YmparistoLocked" + i));
            ymparistoLockedObjektit[i].SetActive(false);
        }

        // The order matters: index 0 is SpecialLocked3, 1 is SpecialLocked4 and 2 is
        // SpecialLocked2, which is what view 3 of PaivitaKauppa expects.
        specialLockedObjektit.Add(GameObject.Find("SpecialLocked" + 3));
        specialLockedObjektit.Add(GameObject.Find("SpecialLocked" + 4));
        specialLockedObjektit.Add(GameObject.Find("SpecialLocked" + 2));

        for (int i = 0; i < kauppaNakymat.Length; ++i)
            kauppaNakymat[i].SetActive(false);

        kauppaNakymat[0].SetActive(true);
        kauppaObject.SetActive(false);
    }

    /// <summary>
    /// Raises every level's lisa in the CPM upgrades by 20%, truncates it, then rounds up to a
    /// multiple of 5 below 100 or of 10 otherwise. Example: 12 becomes 14.4, then 14, then 15; 90
    /// becomes 108, then 110. Upgrades 0 and 9 are skipped; these are the same two whose shop
    /// description shows HaeTiedot. Each call compounds on the previous one.
    /// </summary>
    public virtual void NostaCPMUpgradejenLisat()
    {
        for (int i = 0; i < cpmUpgrades.Length; ++i)
        {
            switch (i)
            {
                case 0: continue;
                case 9: continue;
            }
            for (int j = 0; j < cpmUpgrades[i].lvlTiedot.Length; j++)
            {
                int lisa = (int) (cpmUpgrades[i].lvlTiedot[j].lisa * 1.2f);
                if (lisa < 100)
                    for (; lisa % 5 != 0; lisa++)
                    {
                    }
                else
                    for (; lisa % 10 != 0; lisa++)
                    {
                    }
                cpmUpgrades[i].lvlTiedot[j].lisa = lisa;
            }
        }
    }

    /// <summary>
    /// Rebuilds one shop view from the upgrade data: 0 is CPM, 1 power-ups, 2 environment and 3
    /// specials. Texts are found by child name (Description, Cost, Level), and teksti keeps the
    /// last Description so it can be blanked or replaced. Three lock checks run in turn: sold out,
    /// player level, then environment level. Each overwrites the text before it, so the environment
    /// message wins. The overlay is cleared only when both requirements are met and the upgrade is
    /// not maxed, and an active overlay empties the description.
    /// </summary>
    public virtual void PaivitaKauppa(int nakyma)
    {
        int j = 0;
        TextMesh[] arr = null;
        SpriteRenderer[] arr2 = null;
        BoxCollider2D[] arr3 = null;
        string comp = null;
        TextMesh teksti = null;

        if (nakyma == 0)
        {
            for (int i = 0; i < cpmUpgrades.Length; ++i)
            {
                arr = GameObject.Find("KauppaObject_CPM" + i).GetComponentsInChildren<TextMesh>();
                for (j = 0; j < arr.Length; j++)
                {
                    comp = arr[j].gameObject.name;
                    if (comp == "Description")
                    {
                        switch (i)
                        {
                            case 0:
                            case 9:
                                arr[j].text = string.Empty + cpmUpgrades[i].HaeTiedot();
                                break;
                            // The other CPM upgrades show their per-minute gain scaled by the
                            // prestige CPM multiplier.
                            default:
                                arr[j].text = "Coins per min +" +
                                              MuotoileRahaL((long) (cpmUpgrades[i].HaeLisa() *
                                                                    HaePrestigeCPMKerroin()));
                                break;
                        }

                        teksti = arr[j];
                    }
                    else if (comp == "Cost")
                        arr[j].text = string.Empty + MuotoileRaha2L(cpmUpgrades[i].HaeHinta());
                    else if (comp == "Level")
                        arr[j].text = string.Empty + (cpmUpgrades[i].level);
                }

                // The image is swapped only for upgrades that define sprites.
                if (cpmUpgrades[i].spritet.Length > 0)
                {
                    arr2 = GameObject.Find("KauppaObject_CPM" + i).GetComponentsInChildren<SpriteRenderer>();
                    for (j = 0; j < arr2.Length; j++)
                        if (arr2[j].gameObject.name == "kuva")
                            arr2[j].sprite = cpmUpgrades[i].HaeSprite();
                }

                if (cpmUpgrades[i].OnkoMaxLevel())
                {
                    CPMLockedObjektit[i].SetActive(true);
                    ((TextMesh) CPMLockedObjektit[i].GetComponentInChildren(typeof(TextMesh))).text = "Sold Out";
                }

                if (cpmUpgrades[i].HaeVaadittavaLevel() > level)
                {
                    CPMLockedObjektit[i].SetActive(true);
                    ((TextMesh) CPMLockedObjektit[i].GetComponentInChildren(typeof(TextMesh))).text =
                        "Unlocked at\nlevel " + cpmUpgrades[i].HaeVaadittavaLevel();
                }

                if (cpmUpgrades[i].HaeVaadittavaYmparistoLevel() > ymparistolevel)
                {
                    CPMLockedObjektit[i].SetActive(true);
                    ((TextMesh) CPMLockedObjektit[i].GetComponentInChildren(typeof(TextMesh))).text =
                        "You need " + paikka[cpmUpgrades[i].HaeVaadittavaYmparistoLevel()].artikkeli +
                        paikka[cpmUpgrades[i].HaeVaadittavaYmparistoLevel()].nimi + "\nto unlock this";
                }

                // Example: an upgrade that needs level 12, checked at level 15 with a high enough
                // environment level and not maxed, has its overlay hidden.
                if (cpmUpgrades[i].HaeVaadittavaYmparistoLevel() <= ymparistolevel &&
                    cpmUpgrades[i].HaeVaadittavaLevel() <= level && !cpmUpgrades[i].OnkoMaxLevel())
                    CPMLockedObjektit[i].SetActive(false);
                if (CPMLockedObjektit[i].activeInHierarchy)
                    teksti.text = string.Empty;
            }

            ((KategoriaManager) kauppaNakymat[0].GetComponent(typeof(KategoriaManager))).AsetaObjt();
        }
        else if (nakyma == 1)
        {
            for (int i = 0; i < powerupUpgrades.Length; ++i)
            {
                arr = GameObject.Find("KauppaObject_Powerup" + i).GetComponentsInChildren<TextMesh>();
                for (j = 0; j < arr.Length; j++)
                {
                    comp = arr[j].gameObject.name;
                    if (comp == "Description")
                    {
                        arr[j].text = string.Empty + powerupUpgrades[i].HaeTiedot();
                        teksti = arr[j];
                    }
                    else if (comp == "Cost")
                        arr[j].text = string.Empty + MuotoileRaha2L(powerupUpgrades[i].HaeHinta());
                    else if (comp == "Level")
                        arr[j].text = string.Empty + (powerupUpgrades[i].level);
                }

                if (powerupUpgrades[i].OnkoMaxLevel())
                {
                    powerupLockedObjektit[i].SetActive(true);
                    ((TextMesh) powerupLockedObjektit[i].GetComponentInChildren(typeof(TextMesh))).text = "Sold Out";
                }

                if (powerupUpgrades[i].HaeVaadittavaLevel() > level)
                {
                    powerupLockedObjektit[i].SetActive(true);
                    ((TextMesh) powerupLockedObjektit[i].GetComponentInChildren(typeof(TextMesh))).text =
                        "Unlocked at\nlevel " + powerupUpgrades[i].HaeVaadittavaLevel();
                }

                if (powerupUpgrades[i].HaeVaadittavaYmparistoLevel() > ymparistolevel)
                {
                    powerupLockedObjektit[i].SetActive(true);
                    ((TextMesh) powerupLockedObjektit[i].GetComponentInChildren(typeof(TextMesh))).text =
                        "You need " + paikka[powerupUpgrades[i].HaeVaadittavaYmparistoLevel()].artikkeli +
                        paikka[powerupUpgrades[i].HaeVaadittavaYmparistoLevel()].nimi + "\nto unlock this";
                }

                if (powerupUpgrades[i].HaeVaadittavaYmparistoLevel() <= ymparistolevel &&
                    powerupUpgrades[i].HaeVaadittavaLevel() <= level && !powerupUpgrades[i].OnkoMaxLevel())
                    powerupLockedObjektit[i].SetActive(false);
                if (powerupLockedObjektit[i].activeInHierarchy)
                    teksti.text = string.Empty;
            }
        }
        else if (nakyma == 2)
        {
            for (int i = 0; i < ymparistoUpgrades.Length; ++i)
            {
                arr = GameObject.Find("KauppaObject_Ymparisto" + i).GetComponentsInChildren<TextMesh>();
                for (j = 0; j < arr.Length; j++)
                {
                    comp = arr[j].gameObject.name;
                    if (comp == "Description")
                    {
                        arr[j].text = string.Empty + ymparistoUpgrades[i].HaeTiedot();
                        teksti = arr[j];
                    }
                    else if (comp == "Cost")
                    {
                        arr[j].text = string.Empty + MuotoileRaha2L(ymparistoUpgrades[i].HaeHinta());
                        // For the first environment upgrade, an elainlevel of 6 or more recolours
                        // the price. If a stored pre-prestige animal level is higher than the
                        // current one, the next step becomes free: its price is set to 0 in the
                        // upgrade data, not only in the text.
                        if (elainlevel >= 6 && i == 0)
                            arr[j].color = new Color32(134, 160, 177, 255);
                        if (elainlevel >= 6 && i == 0 && PlayerPrefs.HasKey("ElainLevelEnnenPrestigea") &&
                            PlayerPrefs.GetInt("ElainLevelEnnenPrestigea") > elainlevel)
                        {
                            arr[j].text = "FREE";
                            ymparistoUpgrades[0].lvlTiedot[elainlevel].hinta = 0;
                        }
                    }
                    else if (comp == "Level")
                        arr[j].text = string.Empty + (ymparistoUpgrades[i].level);
                    else if (comp == "Nimi" || ymparistoUpgrades[i].nimet.Length > 0)
                        arr[j].text = string.Empty + (ymparistoUpgrades[i].HaeNimi());
                }

                if (ymparistoUpgrades[i].spritet.Length > 0)
                {
                    arr2 = GameObject.Find("KauppaObject_Ymparisto" + i).GetComponentsInChildren<SpriteRenderer>();
                    for (j = 0; j < arr2.Length; j++)
                        if (arr2[j].gameObject.name == "kuva")
                            arr2[j].sprite = ymparistoUpgrades[i].HaeSprite();
                }

                if (ymparistoUpgrades[i].OnkoMaxLevel())
                {
                    ymparistoLockedObjektit[i].SetActive(true);
                    ((TextMesh) ymparistoLockedObjektit[i].GetComponentInChildren(typeof(TextMesh))).text =
                        "Sold Out";
                }

                if (ymparistoUpgrades[i].HaeVaadittavaLevel() > level)
                {
                    ymparistoLockedObjektit[i].SetActive(true);
                    ((TextMesh) ymparistoLockedObjektit[i].GetComponentInChildren(typeof(TextMesh))).text =
                        "Unlocked at\nlevel " + ymparistoUpgrades[i].HaeVaadittavaLevel();
                }

                if (ymparistoUpgrades[i].HaeVaadittavaYmparistoLevel() > ymparistolevel)
                {
                    ymparistoLockedObjektit[i].SetActive(true);
                    ((TextMesh) ymparistoLockedObjektit[i].GetComponentInChildren(typeof(TextMesh))).text =
                        "You need " +
                        paikka[ymparistoUpgrades[i].HaeVaadittavaYmparistoLevel()].artikkeli + paikka[
                            ymparistoUpgrades[i].HaeVaadittavaYmparistoLevel()].nimi + "\nto unlock this";
                }

                if (ymparistoUpgrades[i].HaeVaadittavaYmparistoLevel() <= ymparistolevel &&
                    ymparistoUpgrades[i].HaeVaadittavaLevel() <= level && !ymparistoUpgrades[i].OnkoMaxLevel())
                    ymparistoLockedObjektit[i].SetActive(false);
                // The first upgrade's description is fixed text. Once elainlevel reaches 6, it
                // switches to the card wording along with the card sprite, position and scale.
                if (i == 0)
                {
                    teksti.text = "Passers-by are willing to\nthrow more valuable coins";
                    if (elainlevel >= 6)
                    {
                        GameObject card = GameObject.Find("kolikkoelaintavara");
                        card.GetComponent<SpriteRenderer>().sprite = rndSpritet[8];
                        card.transform.localPosition =
                            card.transform.localPosition = new Vector3(-38.89f, card.transform.localPosition.y,
                                card.transform.localPosition.z);
                        card.transform.localScale = new Vector3(0.6469389f, 0.6469389f, 1.753307f);
                        teksti.text = "Passers-by are willing to\nthrow more virtual cards";
                    }
                }
                else
                {
                    // The second upgrade describes the home for the current ymparistolevel, from 0
                    // to 10. Any other value leaves the text that HaeTiedot set.
                    if (i == 1)
                    {
                        if (ymparistolevel == 0)
                            teksti.text = "Warm room, cold water and\na black and white tv";
                        else if (ymparistolevel == 1)
                            teksti.text = "4 rooms,\nWife and three kids";
                        else if (ymparistolevel == 2)
                            teksti.text = "21 rooms, Golden bathtub,\nand 11 servants";
                        else if (ymparistolevel == 3)
                            teksti.text = "It's not a boat.\nIt's a yacht!";
                        else if (ymparistolevel == 4)
                            teksti.text = "Biggest, Fastest, Priciest!";
                        else if (ymparistolevel == 5)
                            teksti.text = "147 floors, 1034 bathrooms\nand one elevator";
                        else if (ymparistolevel == 6)
                            teksti.text = "57 quadrillion grains of\nsand, and lots of salty water";
                        else if (ymparistolevel == 7)
                            teksti.text = "When earth is starting\nto look boring";
                        else if (ymparistolevel == 8)
                            teksti.text = "Is there life on Mars?";
                        else if (ymparistolevel == 9)
                            teksti.text = "What's over there?\nNo one knows.";
                        else if (ymparistolevel == 10)
                            teksti.text = "The most expensive home\nwithin 2430 light-years";
                    }
                    else if (i == 2)
                    {
                        // The third upgrade turns on a marker for each elokuva index saved under
                        // the ElokuvaKayty key.
                        for (j = 0; j < elokuva.Length; j++)
                            if (PlayerPrefs.HasKey("ElokuvaKayty" + j))
                                ((SpriteRenderer) GameObject.Find("matkamerkki" + j).GetComponent(typeof(SpriteRenderer)))
                                    .enabled = true;
                    }
                }

                // This runs after the custom texts, so a locked upgrade still shows an empty
                // description.
                if (ymparistoLockedObjektit[i].activeInHierarchy)
                    teksti.text = string.Empty;
            }

            ((KategoriaManager) kauppaNakymat[2].GetComponent(typeof(KategoriaManager))).AsetaObjt();
        }
        else if (nakyma == 3)
        {
            // Once FBTykkays is saved, the Special1 item is hidden and the remaining items are
            // shifted up. fbObjPoistettu keeps this from repeating.
            if (!fbObjPoistettu && PlayerPrefs.HasKey("FBTykkays"))
            {
                GameObject.Find("KauppaObject_Special1").SetActive(false);
                ((Transform) GameObject.Find("Siirrettavat_SpecialsObjt").GetComponent(typeof(Transform)))
                    .localPosition = new Vector3(-2.440584f, 3.255f, 0);
                fbObjPoistettu = true;
            }

            // Special items 3 and 2 unlock at levels 10 and 7. They change only while still
            // locked, so their texts are set once.
            if (level >= 10 && specialLockedObjektit[0].activeInHierarchy)
            {
                specialLockedObjektit[0].SetActive(false);
                ((TextMesh) GameObject.Find("Special_Description_3").GetComponent(typeof(TextMesh))).text =
                    "Every spin wins!";
            }

            if (level >= 7 && specialLockedObjektit[2].activeInHierarchy)
            {
                specialLockedObjektit[2].SetActive(false);
                ((TextMesh) GameObject.Find("Special_Description_2").GetComponent(typeof(TextMesh))).text =
                    "Match 3 to win!";
            }

            // The prestige item needs both the environment level and the player level from
            // HaePrestigeUnlock. When both fall short, the environment message is the one shown.
            PrestigeUnlock unlock = HaePrestigeUnlock();
            if (ymparistolevel < unlock.yLevel || level < unlock.level)
            {
                specialLockedObjektit[1].SetActive(true);
                if (ymparistolevel < unlock.yLevel)
                {
                    if (GameObject.Find("PrestigeLockedTeksti") != null)
                        ((TextMesh) GameObject.Find("PrestigeLockedTeksti").GetComponent(typeof(TextMesh))).text =
                            "You need " + paikka[unlock.yLevel].artikkeli + paikka[unlock.yLevel].nimi +
                            "\nto unlock this";
                }
                else if (level < unlock.level && GameObject.Find("PrestigeLockedTeksti") != null)
                    ((TextMesh) GameObject.Find("PrestigeLockedTeksti").GetComponent(typeof(TextMesh))).text =
                        "Unlocked at\nlevel " + unlock.level;
            }
            else if (specialLockedObjektit[1].activeInHierarchy)
            {
                specialLockedObjektit[1].SetActive(false);
                ((TextMesh) GameObject.Find("Special_Description_4").GetComponent(typeof(TextMesh))).text =
                    "It's worth it!";
            }
        }
    }
}
