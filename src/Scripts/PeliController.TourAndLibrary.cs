/*
 * Drives the library-study and "Change on tour" screens of PeliController: confirmation dialogs,
 * payment, opening and closing of UI panels, and steps of the tour tutorial. Each purchase
 * coroutine calls AvaaIkkunaYN and then polls YNVastaus every frame. A value of 1 stops the
 * purchase, and any other non-zero value goes on to charge slices (coins) or setelit (Virtual
 * Cards). When Virtual Cards run short, HankiLisaaVC is started instead. Tour state lives in
 * imperium and in PlayerPrefs keys such as "ImperiumTutorial" and "ImperiumUpgrade" + n, which are
 * saved immediately so progress survives restarts. valittuImperiumPaikka is set by
 * AvaaImperiumPaikka and read later by the journey and skip coroutines.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class PeliController : MonoBehaviour
{
	/// <summary>
	/// koulutustehtava is 1-based: 1, 2 and each other value pick the three prompt texts, and the
	/// price comes from koulutustehtavat[koulutustehtava - 1]. Only one study session per room is
	/// allowed, tracked by the per-room "Koulutettu" + room flag. That flag is set only after
	/// payment succeeds.
	/// </summary>
	public virtual IEnumerator AloitaKoulutus(int koulutustehtava)
	{
		int tyoNro = tc.nTyoNro;
		int huoneNro = tc.HaeTyontekijanHuone(tyoNro);
		string tyoNimi = tc.HaeHuoneenTyontekijanNimi(huoneNro);
		if (PlayerPrefs.HasKey("Koulutettu" + huoneNro) && PlayerPrefs.GetInt("Koulutettu" + huoneNro) == 1)
		{
			AvaaIkkuna(string.Empty + tyoNimi + " is exhausted\nfrom studying too\nmuch today.");
			yield break;
		}
		int hinta = tc.koulutustehtavat[koulutustehtava - 1].hinta;
		if (koulutustehtava == 1)
		{
			AvaaIkkunaYN("Study for\n" + MuotoileRaha(hinta) + " coins?");
		}
		else if (koulutustehtava == 2)
		{
			AvaaIkkunaYN("Study hard for\n" + MuotoileRaha(hinta) + " coins?");
		}
		else
		{
			AvaaIkkunaYN("Start book marathon for\n" + MuotoileRaha(hinta) + " coins?");
		}
		// WaitForSeconds(0) resumes on a later frame, so this loop waits for the player's answer
		// without blocking the game.
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0.0f);
		}
		if (YNVastaus == 1)
		{
			yield break;
		}
		// Payment happens before tc.AloitaKoulutus, so a failed check leaves both the coins and
		// the room flag untouched.
		if (slices >= hinta)
		{
			slices -= hinta;
			LisaaRahaaKaytetty(hinta);
			PaivitaTekstit();
			tc.AloitaKoulutus(koulutustehtava);
			PlayerPrefs.SetInt("Koulutettu" + huoneNro, 1);
		}
		else
		{
			AvaaIkkuna("You don't have\nenough coins\nto do that.");
		}
	}

	public virtual void LopetaKoulutus()
	{
		TaskPiste(TaskTyyppi.KirjastoStudy, 1L);
	}

	public virtual void AvaaKirjastoObjektitJosVoiKirjastossa()
	{
		// On first entry, minigame 3 is recorded as played and its "pongmerkki3" marker is
		// destroyed, so this happens once per save.
		if (!PlayerPrefs.HasKey("MinipeliPelattu" + 3))
		{
			PlayerPrefs.SetInt("MinipeliPelattu" + 3, 1);
			UnityEngine.Object.Destroy(GameObject.Find("pongmerkki" + 3));
		}
		// When a session is already running, the library opens straight onto its progress.
		// Otherwise koulutusValintaPaalla puts the game into worker-pick mode on the workers
		// camera.
		if (tc.OnkoKoulutuksessa())
		{
			AvaaKirjastoObjektit(true);
			StartCoroutine_Auto(tc.PaivitaKoulutuksessa());
		}
		else
		{
			koulutusValintaPaalla = true;
			AvaaKirjastoObjektit(false);
			SiirraKamera("Tyot");
			AvaaTyoNakyma(1);
			AvaaIkkuna("Choose a worker\nyou want to upgrade.");
			subGUI1.SetActive(false);
		}
	}

	public virtual void AvaaKirjastoObjektitJosVoi()
	{
		int nTyontekija = tc.HaeTyontekijanHuone(tc.nTyoNro);
		// Checks run in order: the tutorial must have reached 50 (the value used here as
		// finished), only one worker may study at a time, and the worker's room must be in
		// huonetila 2. Only then do the worker and library views open at page 0.
		if (tutorial < 50)
		{
			AvaaIkkuna("Complete the tutorial first!");
		}
		else if (tc.OnkoKoulutuksessa())
		{
			AvaaIkkuna("Someone is already\nstudying in the library!");
		}
		else if (tc.huoneet[nTyontekija].huonetila == 2)
		{
			AvaaTyoNakyma(0);
			AvaaKirjastoNakyma(0);
		}
		else
		{
			AvaaIkkuna("Worker must be ready\nin order he/she\ncan study.", tc.tyotilaSpritet[2]);
		}
	}

	/// <summary>
	/// Toggles the library scene. Opening hides room and work objects, sets cc.tila to 0, disables
	/// cc2 and sets the TyontekijaOpiskelee window state. Closing restores cc2, subGUI1 and the
	/// eiMikaan state.
	/// </summary>
	public virtual void AvaaKirjastoObjektit(bool avaa)
	{
		kirjastoObject.SetActive(avaa);
		if (avaa)
		{
			SiirraKamera("Kirjasto");
			AvaaHuoneObjektit(false);
			AvaaTyo(false);
			cc.tila = 0;
			cc2.paalla = false;
			subGUI1.SetActive(false);
			VaihdaIkkunaTila(IkkunaTilat.TyontekijaOpiskelee);
		}
		else
		{
			cc2.paalla = true;
			subGUI1.SetActive(true);
			VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
		}
	}

	public virtual void AvaaKirjastoNakyma(int uusiNakyma)
	{
		AvaaKirjastoObjektit(true);
		// Every page is hidden before the chosen one is shown, so exactly one page stays active.
		// uusiNakyma must be a valid index of kirjastoNakymat. Page 0 is the setup page and page 1
		// the running-study page.
		for (int i = 0; i < kirjastoNakymat.Length; i++)
		{
			kirjastoNakymat[i].SetActive(false);
		}
		kirjastoNakymat[uusiNakyma].SetActive(true);
		nKirjastoNakyma = uusiNakyma;
		if (uusiNakyma == 0)
		{
			AvaaTyo(false);
			tc.PaivitaAsetetaanKoulutus();
			cc.tila = 0;
		}
		else if (uusiNakyma == 1)
		{
			cc.tila = 0;
			StartCoroutine_Auto(tc.PaivitaKoulutuksessa());
		}
	}

	/// <summary>
	/// The endurance upgrade is paid in Virtual Cards. Essentials are saved before
	/// tc.NostaEndurance runs and the library closes.
	/// </summary>
	public virtual IEnumerator EndrKoulutus()
	{
		int hinta = tc.LaskeTyontekijanEndrHinta();
		string nimi = tc.HaeHuoneenTyontekijanNimi();
		AvaaIkkunaYN("Upgrade " + nimi + "'s endurance\nfor " + MuotoileRaha(hinta) + " Virtual Cards?", rndSpritet[23]);
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0.0f);
		}
		if (YNVastaus != 1)
		{
			if (setelit >= hinta)
			{
				setelit -= hinta;
				LisaaVCKaytetty(hinta);
				PaivitaTekstit();
				TallennaOleelliset();
				tc.NostaEndurance();
				AvaaKirjastoObjektit(false);
				TaskPiste(TaskTyyppi.EnduranceUpgrade, 1L);
				SoitaAani(8);
			}
			else
			{
				StartCoroutine_Auto(HankiLisaaVC(hinta));
			}
		}
	}

	public virtual void NostaKultaiseksi()
	{
		StartCoroutine_Auto(NostaKultaiseksi(tc.nTyoNro));
	}

	public virtual IEnumerator NostaKultaiseksi(int tyoNro)
	{
		// The first promotion can use a free price: the flag is passed to both the price and the
		// price text. The prompt ending changes to warn that this happens only once.
		bool goldenFreeKaytetty = PlayerPrefs.GetInt("GoldenFreeUsed", 0) == 1;
		int hinta = tc.LaskeGoldenWorkerHinta(tyoNro, goldenFreeKaytetty);
		string tyoNimi = tc.HaeTyontekijanNimi(tyoNro);
		string lopputeksti = ((!goldenFreeKaytetty) ? "?\n\n(NOTE: You can only promote\nfor free once)" : " Virtual Cards?");
		AvaaIkkunaYN("Promote " + tyoNimi + "\ninto a golden worker\nfor " + tc.HaeGoldenWorkerHintateksti(tyoNro, goldenFreeKaytetty) + lopputeksti);
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0.0f);
		}
		if (YNVastaus != 1)
		{
			if (setelit >= hinta)
			{
				setelit -= hinta;
				LisaaVCKaytetty(hinta);
				PaivitaTekstit();
				TallennaOleelliset();
				tc.NostaKultaiseksi(tyoNro);
				SoitaAani(8);
				// GoldenFreeUsed is set only after a successful payment, so cancelling or lacking
				// cards keeps the free promotion available.
				if (!goldenFreeKaytetty)
				{
					PlayerPrefs.SetInt("GoldenFreeUsed", 1);
				}
				// The golden-worker list is rebuilt only when its canvas is visible, so an open
				// list shows the new status at once.
				if (tc.goldenWorkerCanvas.activeInHierarchy)
				{
					tc.RakennaPrestigeGoldenWorkers();
				}
			}
			else
			{
				StartCoroutine_Auto(HankiLisaaVC(hinta));
			}
		}
	}

	public virtual void OnMyytavaKultareunaPainettu()
	{
		// kameraLiikkunut filters out camera drags, so only a real tap shows the hint.
		if (!kameraLiikkunut)
		{
			AvaaIkkuna("Golden workers will be kept\nafter the ultimate donation");
		}
	}

	public virtual IEnumerator OstaImperium(bool seteleilla)
	{
		// Unlocking the tour has fixed prices: 20 Virtual Cards or 3,000,000 coins. Lacking coins
		// shows a message, while lacking cards opens HankiLisaaVC; both stop before anything is
		// unlocked.
		int hintaVC = 20;
		int hintaCoins = 3000000;
		if (seteleilla)
		{
			AvaaIkkunaYN("Buy Change on tour\nfor " + MuotoileRaha(hintaVC) + " Virtual Cards?");
		}
		else
		{
			AvaaIkkunaYN("Buy Change on tour\nfor " + MuotoileRaha(hintaCoins) + " Coins?");
		}
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0.0f);
		}
		if (YNVastaus == 1)
		{
			yield break;
		}
		if (!seteleilla)
		{
			if (slices >= hintaCoins)
			{
				slices -= hintaCoins;
				LisaaRahaaKaytetty(hintaCoins);
				PaivitaTekstit();
				TallennaOleelliset();
			}
			else
			{
				AvaaIkkuna("You don't have\nenough coins\nto buy that.");
				yield break;
			}
		}
		else if (setelit >= hintaVC)
		{
			setelit -= hintaVC;
			LisaaVCKaytetty(hintaVC);
			PaivitaTekstit();
			TallennaOleelliset();
		}
		else
		{
			StartCoroutine_Auto(HankiLisaaVC(hintaVC));
			yield break;
		}
		imperium.OstaImperium();
		imperiumLukittuUI.SetActive(false);
		SoitaAani(17);
		AvaaImperiumKauppa(false);
		// If the tour had been bought before a prestige, the tutorial is skipped by setting 50.
		// The passenger count saved before prestige is restored into upgrade slot 1 as count minus
		// one, so a saved 4 becomes level 3. Otherwise the first passenger choice opens and the
		// tutorial advances.
		if (PlayerPrefs.GetInt("ImperiumOstettuEnnenPrestigea", 0) == 1)
		{
			imperiumTutorial = 50;
			PlayerPrefs.SetInt("ImperiumTutorial", imperiumTutorial);
			int kerjMaara = PlayerPrefs.GetInt("KerjalaistenMaaraEnnenPrestigea", 0);
			if (kerjMaara >= 1)
			{
				PlayerPrefs.SetInt("ImperiumUpgrade" + 1, kerjMaara - 1);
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
		AsetaAchievement(37);
	}

	public virtual void AvaaOstaImperium(bool avaa)
	{
		imperiumOstaUI.SetActive(avaa);
		subGUI1.SetActive(!avaa);
		if (avaa)
		{
			VaihdaIkkunaTila(IkkunaTilat.ImperiumOstetaan);
		}
		else
		{
			VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
		}
	}

	public virtual void ImperiumTutorialSeuraavaVaihde()
	{
		// Advances one step, resets the tutorial box and shows that step's text. Step 9 hides the
		// box. Step 10 hides it again when place 0 is already fully recovered (palautumisPr at
		// least 1). Step 11 ends the tutorial by jumping to 50. Every call persists the step
		// immediately.
		imperiumTutorial++;
		tutBoksi.YlimaaraisetPoisPaalta();
		tutBoksiObj.SetActive(true);
		GameObject.Find("tutTekstia").GetComponent<TextMesh>().text = string.Empty;
		Vector3 localPosition = tutBoksi.tekstiObj.transform.localPosition;
		localPosition.y = 0.031f;
		tutBoksi.tekstiObj.transform.localPosition = localPosition;
		tutBoksi.tekstitaustaObj.SetActive(false);
		tutBoksi.SiirraAlas();
		SoitaAani(7);
		tutTeksti3.text = string.Empty;
		switch (imperiumTutorial)
		{
		case 1:
			tutTeksti2.text = "Choose your first beggar\nof change on tour";
			break;
		case 2:
			tutTeksti2.text = "Open the map to see the destinations";
			break;
		case 3:
			tutTeksti2.text = "Select Penny Village";
			break;
		case 4:
			tutTeksti2.text = "Start your journey\nto Penny Village";
			break;
		case 5:
			tutTeksti2.text = "You've just sent your crew\nto beg some money!";
			break;
		case 6:
			tutTeksti2.text = "Now open the map and skip\nthe journey to Penny Village!";
			break;
		case 7:
			tutTeksti2.text = "Wait for the bus\nto arrive";
			break;
		case 8:
			tutTeksti2.text = "Collect your prize!";
			break;
		case 9:
			tutBoksiObj.SetActive(false);
			break;
		case 10:
			tutTeksti2.text = "Penny Village is running low on\nresources since your crew recently\nwas there. Fill the resources";
			if (!(imperium.paikka[0].palautumisPr < 1f))
			{
				tutBoksiObj.SetActive(false);
			}
			break;
		case 11:
			tutBoksiObj.SetActive(false);
			imperiumTutorial = 50;
			break;
		}
		PlayerPrefs.SetInt("ImperiumTutorial", imperiumTutorial);
		PlayerPrefs.Save();
	}

	public virtual int HaeImperiumTutorial()
	{
		return imperiumTutorial;
	}

	public virtual void AvaaImperiumKartta(bool avaa)
	{
		// The map cannot open while a reward is waiting to be taken. During a journey the
		// in-transit panel is shown instead. Opening the map at tutorial step 2 advances to step
		// 3.
		if (imperium.palkintoObj.activeInHierarchy)
		{
			return;
		}
		if (imperium.matkalla)
		{
			AvaaImperiumMatkalla(avaa);
			return;
		}
		karttaUI.SetActive(avaa);
		subGUI1.SetActive(!avaa);
		if (avaa)
		{
			VaihdaIkkunaTila(IkkunaTilat.ImperiumKartta);
			imperium.PaivitaKarttaIkkuna();
			if (imperiumTutorial == 2)
			{
				ImperiumTutorialSeuraavaVaihde();
			}
		}
		else
		{
			VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
		}
	}

	public virtual void AvaaImperiumMatkalla(bool avaa)
	{
		matkallaUI.SetActive(avaa);
		subGUI1.SetActive(!avaa);
		if (avaa)
		{
			StartCoroutine_Auto(imperium.PaivitaMatkallaIkkuna());
			VaihdaIkkunaTila(IkkunaTilat.ImperiumKartta);
		}
		else
		{
			VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
		}
	}

	public virtual void AvaaImperiumPaikka(bool avaa, int imperiumPaikka)
	{
		// A place opens only at or above its unlockLvl. Until tutorial step 4 only place 0 may be
		// chosen. The chosen index is stored for the journey and skip coroutines.
		int unlockLvl = imperium.paikka[imperiumPaikka].unlockLvl;
		if (level < unlockLvl)
		{
			AvaaIkkuna("Unlocked at\nlevel " + unlockLvl);
		}
		else if (imperiumTutorial <= 4 && imperiumPaikka != 0)
		{
			AvaaIkkuna("Please select the\nPenny Village");
		}
		else
		{
			paikkaImperiumUI.SetActive(avaa);
			if (avaa)
			{
				valittuImperiumPaikka = imperiumPaikka;
				StartCoroutine_Auto(imperium.PaivitaPaikkaIkkuna(imperiumPaikka));
				VaihdaIkkunaTila(IkkunaTilat.ImperiumPaikkaValinta);
			}
			else
			{
				VaihdaIkkunaTila(IkkunaTilat.ImperiumKartta);
			}
		}
	}

	public virtual IEnumerator AloitaImperiumMatka()
	{
		ImperiumPaikka nPaikka = imperium.paikka[valittuImperiumPaikka];
		// palautumisPr below 1 means the place has not fully recovered, and the prompt warns that
		// no Virtual Cards will be earned.
		if (nPaikka.palautumisPr < 1f)
		{
			AvaaIkkunaYN("Start your journey\nto " + nPaikka.nimi + "?\n\n" + "You won't get any\nVirtual Cards since the place\nisn't fully recovered.");
		}
		else
		{
			AvaaIkkunaYN("Start your journey\nto " + nPaikka.nimi + "?");
		}
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0.0f);
		}
		// After confirming, the place and map panels close, the journey starts and the tour light
		// turns off. At step 4, going to place 0 advances the tutorial. Choosing another place at
		// step 3 or 4 only hides the box and leaves the step unchanged.
		if (YNVastaus != 1)
		{
			AvaaImperiumPaikka(false, 0);
			AvaaImperiumKartta(false);
			imperium.AloitaMatka(valittuImperiumPaikka);
			tc.ImperiumValoPaalle(false);
			if (imperiumTutorial == 4 && valittuImperiumPaikka == 0)
			{
				ImperiumTutorialSeuraavaVaihde();
			}
			else if ((imperiumTutorial == 4 || imperiumTutorial == 3) && valittuImperiumPaikka != 0)
			{
				tutBoksiObj.SetActive(false);
			}
		}
	}

	public virtual IEnumerator SkippaaImperiumPalautuminen()
	{
		int hinta = imperium.LaskeSkipMaara(valittuImperiumPaikka);
		// At tutorial step 10, refilling place 0 is free, which matches the step-10 prompt.
		if (imperiumTutorial == 10 && valittuImperiumPaikka == 0)
		{
			hinta = 0;
		}
		AvaaIkkunaYN("Fill " + imperium.paikka[valittuImperiumPaikka].nimi + "'s\nResources for\n" + MuotoileRaha(hinta) + " Virtual Card" + HaeMonikkopaate(hinta) + "?");
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0.0f);
		}
		if (YNVastaus != 1)
		{
			if (setelit >= hinta)
			{
				setelit -= hinta;
				LisaaVCKaytetty(hinta);
				PaivitaTekstit();
				imperium.SkippaaPalautuminen(valittuImperiumPaikka);
				TallennaOleelliset();
				SoitaAani(1);
			}
			else
			{
				StartCoroutine_Auto(HankiLisaaVC(hinta));
			}
		}
	}

	public virtual IEnumerator SkippaaImperiumMatka()
	{
		int hinta = imperium.LaskeMatkanSkipMaara();
		int nMatkaPaikka = imperium.HaeNMatkaPaikka();
		// Skipping is free during tutorial steps 5 and 6. The in-transit panel closes after a
		// successful skip.
		if (imperiumTutorial == 5 || imperiumTutorial == 6)
		{
			hinta = 0;
		}
		AvaaIkkunaYN("Skip journey to\n" + imperium.paikka[nMatkaPaikka].nimi + "\nfor " + MuotoileRaha(hinta) + " Virtual Card" + HaeMonikkopaate(hinta) + "?");
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0.0f);
		}
		if (YNVastaus != 1)
		{
			if (setelit >= hinta)
			{
				setelit -= hinta;
				LisaaVCKaytetty(hinta);
				PaivitaTekstit();
				imperium.SkippaaMatka();
				AvaaImperiumMatkalla(false);
				TallennaOleelliset();
				SoitaAani(1);
			}
			else
			{
				StartCoroutine_Auto(HankiLisaaVC(hinta));
			}
		}
	}

	public virtual void OtaImperiumPalkinto()
	{
		// Runs only while the reward object is shown, so repeated taps cannot take one reward
		// twice. The coroutine is started by name so that PysaytaPalkintoAnimaatiot can stop it
		// with StopCoroutine.
		if (imperium.palkintoObj.activeInHierarchy)
		{
			imperium.palkintoObj.SetActive(false);
			imperium.bussi.TyhjennaBussinSisalto();
			AvaaImperiumPalkintoUI(true);
			StartCoroutine("PalkintoUIAnimaatio");
			PlayerPrefs.SetInt("ImperiumPalkintoSaatavilla", 0);
			PlayerPrefs.Save();
			SoitaAani(18);
			if (imperiumTutorial == 8)
			{
				ImperiumTutorialSeuraavaVaihde();
			}
		}
	}

	public virtual void AvaaImperiumPalkintoUI(bool avaa)
	{
		imperiumPalkintoUI.SetActive(avaa);
		subGUI1.SetActive(!avaa);
	}

	public virtual IEnumerator PalkintoUIAnimaatio()
	{
		AvaaHaluttuValikko(imperiumPalkintoIkkunat, 0);
		imperium.InitXpRewardIkkuna();
		float tempTimer = 0f;
		bussiExpTimerSkip = 0;
		long bussiExpGain = imperium.LaskeMatkanXpGain();
		// The XP bar animation is longer for bigger gains: under 200 it takes 1.3 s, under 2500 it
		// takes 1.5 s, and otherwise 1.7 s.
		float animKesto = 1.7f;
		if (bussiExpGain < 200)
		{
			animKesto = 1.3f;
		}
		else if (bussiExpGain < 2500)
		{
			animKesto = 1.5f;
		}
		StartCoroutine_Auto(imperium.LisaaImperiumExpAnimaatio(bussiExpGain, animKesto, 0.2f));
		// Page 0 stays up for at most 10 s, until two skip taps arrive, or past 4.5 s if
		// imperium.levelsUpTemp is 0.
		while (!(tempTimer >= 10f) && bussiExpTimerSkip < 2)
		{
			tempTimer += Time.deltaTime;
			yield return null;
			if (!(tempTimer <= 4.5f) && imperium.levelsUpTemp == 0)
			{
				break;
			}
		}
		yield return null;
		AvaaHaluttuValikko(imperiumPalkintoIkkunat, 1);
		long palkintoCoins = imperium.HaeNPalkintoCoins();
		int palkintoVC = imperium.HaeNPalkintoVC();
		TekstiIncrement palkintoCoinsTeksti = GameObject.Find("PalkintoCoinsTeksti").GetComponent<TekstiIncrement>();
		TekstiIncrement palkintoVCTeksti = GameObject.Find("PalkintoVCTeksti").GetComponent<TekstiIncrement>();
		palkintoCoinsTeksti.AsetaTeksti(string.Empty);
		palkintoVCTeksti.AsetaTeksti(string.Empty);
		GameObject.Find("PalkintoPaikkaKuva").GetComponent<SpriteRenderer>().sprite = imperium.HaeDestinationKuva();
		GameObject.Find("PalkintoDestination").GetComponent<TextMesh>().text = string.Empty + imperium.HaeDestination();
		GameObject.Find("PalkintoDistance").GetComponent<TextMesh>().text = string.Empty + imperium.HaePXDistance() + "px";
		GameObject.Find("PalkintoPassengers").GetComponent<TextMesh>().text = string.Empty + imperium.HaeKerjalaistenMaara();
		// The journey's px distance is added to the lifetime "BussimatkaYhteensa" total. Coins and
		// Virtual Cards then count up one after the other, and only then is the reward marked
		// collectible.
		PlayerPrefs.SetInt("BussimatkaYhteensa", PlayerPrefs.GetInt("BussimatkaYhteensa", 0) + imperium.HaePXDistance());
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine_Auto(palkintoCoinsTeksti.AloitaAnimaatio2Long(palkintoCoins));
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine_Auto(palkintoVCTeksti.AloitaAnimaatio2Long(palkintoVC));
		voidaanKerataImperiumPalkinto = true;
	}

	public virtual void BussiExpTimerSkip()
	{
		bussiExpTimerSkip++;
	}

	public virtual int HaeBussiExpTimerSkip()
	{
		return bussiExpTimerSkip;
	}

	public virtual void PysaytaPalkintoAnimaatiot()
	{
		// Stops the named coroutine and jumps both counters to their final values, so the reward
		// becomes collectible at once.
		if (!voidaanKerataImperiumPalkinto)
		{
			StopCoroutine("PalkintoUIAnimaatio");
			GameObject.Find("PalkintoCoinsTeksti").GetComponent<TekstiIncrement>().PysaytaAnimaatio(imperium.HaeNPalkintoCoins());
			GameObject.Find("PalkintoVCTeksti").GetComponent<TekstiIncrement>().PysaytaAnimaatio(imperium.HaeNPalkintoVC());
			voidaanKerataImperiumPalkinto = true;
		}
	}

	public virtual void KeraaImperiumPalkinto()
	{
		// A tap before the animations finish only completes them. Collecting needs a second tap,
		// and the flag is cleared first so that a reward pays out once.
		if (!voidaanKerataImperiumPalkinto)
		{
			PysaytaPalkintoAnimaatiot();
			return;
		}
		voidaanKerataImperiumPalkinto = false;
		long palkintoCoins = imperium.HaeNPalkintoCoins();
		int palkintoVC = imperium.HaeNPalkintoVC();
		coinSplash.Aloita(0, palkintoCoins, new Vector2(0f, 0f));
		if (palkintoVC > 0)
		{
			coinSplash.Aloita(1, palkintoVC, new Vector2(0f, 0f));
		}
		AvaaImperiumPalkintoUI(false);
		int nMatkaPaikka = imperium.HaeNMatkaPaikka();
		// The third splash scales the coins by the destination index, which must be 0–4. For
		// example, 9000 coins at place 0 divide by 3 to give 3000, and at place 4 they divide by 4
		// to give 2250.
		float[] jakajat = new float[5] { 3f, 3.25f, 3.5f, 3.75f, 4f };
		long splashMaara = Mathf.FloorToInt(palkintoCoins / jakajat[nMatkaPaikka]);
		coinSplash.Aloita(2, splashMaara, new Vector2(0f, 0f));
		if (palkintoVC == 0)
		{
			SoitaAani(12);
		}
		TaskPiste(TaskTyyppi.TeeRahaaBussilla, palkintoCoins);
		TallennaOleelliset();
	}

	public virtual void AvaaImperiumKauppa()
	{
		if (imperiumKauppaUI.activeInHierarchy)
		{
			AvaaImperiumKauppa(false);
		}
		else
		{
			AvaaImperiumKauppa(true);
		}
	}

	public virtual void AvaaImperiumKauppa(bool avaa)
	{
		// Opening needs the tour to be unlocked and bought, and the first missing condition is
		// reported. cc.tila is 8 while the shop is open and 0 after it closes.
		if (avaa && !imperium.OnkoAvattu())
		{
			AvaaIkkuna("Change on Tour is unlocked\nat level 25!");
			return;
		}
		if (avaa && !imperium.OnkoOstettu())
		{
			AvaaIkkuna("You have to buy the\n'change on tour' first!");
			return;
		}
		imperiumKauppaUI.SetActive(avaa);
		subGUI1.SetActive(!avaa);
		if (avaa)
		{
			imperium.PaivitaKauppa();
			cc.tila = 8;
			VaihdaIkkunaTila(IkkunaTilat.ImperiumKauppa);
		}
		else
		{
			cc.tila = 0;
			VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
		}
	}

	public virtual IEnumerator OstaImperiumTavara(int nro)
	{
		// Taps that end a camera drag are ignored. Max-level and locked upgrades are rejected
		// silently, with only a log line.
		if (kameraLiikkunut)
		{
			yield break;
		}
		ImperiumUpgrade nUpgrade = imperium.HaeUpgrade(nro);
		if (nUpgrade.OnkoMaxLevel())
		{
			Debug.Log("Tavara on max level!");
			yield break;
		}
		if (nUpgrade.unlockLvl > level)
		{
			Debug.Log("Upgrade on lukittu!");
			yield break;
		}
		// Upgrade 1 is the passenger slot, and it cannot be bought while the bus is away.
		if (nro == 1 && imperium.matkalla)
		{
			AvaaIkkuna("You have to wait until the bus\nis at the waiting area!");
			yield break;
		}
		long hinta = nUpgrade.HaeNLvlTiedot().hinta;
		bool onkoVC = nUpgrade.HaeNLvlTiedot().onkoVC;
		bool onkoTilaUpgrade = nro == 1;
		if (!onkoVC)
		{
			// After at least one prestige, coin upgrades costing up to 999,999 skip the dialog:
			// YNVastaus is set to 2, so the wait loop is passed and the purchase goes on.
			if (HaePrestigeKerrat() == 0 || hinta > 999999)
			{
				AvaaIkkunaYN("Upgrade " + nUpgrade.nimi + "\nfor " + MuotoileRahaL(hinta) + " coins?");
			}
			else
			{
				YNVastaus = 2;
			}
		}
		else if (!onkoTilaUpgrade)
		{
			// Virtual Card prices are cast to int for display and payment.
			AvaaIkkunaYN("Upgrade " + nUpgrade.nimi + "\nfor " + MuotoileRaha((int)hinta) + " Virtual Card" + HaeMonikkopaate((int)hinta) + "?");
		}
		else
		{
			AvaaIkkunaYN("Buy a " + nUpgrade.nimi + "\nfor " + MuotoileRaha((int)hinta) + " Virtual Card" + HaeMonikkopaate((int)hinta) + "?");
		}
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0.0f);
		}
		if (YNVastaus == 1)
		{
			yield break;
		}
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
		else if (setelit >= hinta)
		{
			setelit -= (int)hinta;
			LisaaVCKaytetty((int)hinta);
			PaivitaTekstit();
			TallennaOleelliset();
		}
		else
		{
			StartCoroutine_Auto(HankiLisaaVC((int)hinta));
			yield break;
		}
		nUpgrade.LevelUp();
		imperium.PaivitaKauppa();
		// The new level is saved under "ImperiumUpgrade" + nro, the same key that OstaImperium
		// restores after a prestige.
		PlayerPrefs.SetInt("ImperiumUpgrade" + nro, nUpgrade.level);
		PlayerPrefs.Save();
		SoitaAani(1);
		// Buying a passenger slot closes the shop and opens passenger selection. When the count
		// reaches 2, a notice says passengers are kept after the ultimate donation.
		if (nro == 1)
		{
			AvaaImperiumKauppa(false);
			AvaaImperiumValinta(true);
			imperium.SpawnaaValittavat();
			TaskPiste(TaskTyyppi.PassengersYhteensa, imperium.HaeKerjalaistenMaara(), true);
			if (imperium.HaeKerjalaistenMaara() == 2)
			{
				StartCoroutine_Auto(GeneerinenIkkuna.Viesti("Change on tour passengers", "You'll keep the passengers\nafter the ultimate donation", 5f));
			}
		}
	}

	public virtual void AvaaImperiumValinta(bool avaa)
	{
		imperiumValintaUI.SetActive(avaa);
		subGUI1.SetActive(!avaa);
		if (avaa)
		{
			VaihdaIkkunaTila(IkkunaTilat.ImperiumValinta);
		}
		else
		{
			VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
		}
	}

	public virtual void ValitseImperiumKerjalainen(int nro)
	{
		imperium.ValitseKerjalainen(nro);
		AvaaImperiumValinta(false);
		// Picking the first passenger at tutorial step 1 moves on to the map step.
		if (imperiumTutorial == 1)
		{
			ImperiumTutorialSeuraavaVaihde();
		}
	}

	public virtual void ImperiumViesti()
	{
		StartCoroutine_Auto(tc.ImperiumViesti());
	}

	public virtual void AsetaImperiumValo(bool avaa)
	{
		tc.ImperiumValoPaalle(avaa);
	}
}
