/*
 * Runs shop purchases and the minigame and gift flows of the game controller. OstaTavara picks an
 * item from one of four upgrade arrays, waits on the yes/no window through YNVastaus, charges
 * coins (slices) or virtual cards (setelit), applies the effect and stores the new level in
 * PlayerPrefs. Each minigame loader hides the shop or sub GUI, instantiates a prefab, names it and
 * moves the camera. The matching Lopeta wrapper starts a coroutine that restores the UI and
 * destroys that object by name, then waits until the modal window closes before playing the coin
 * splash and adding task points.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public partial class PeliController : MonoBehaviour
{
	/// <summary>
	/// nro is the index inside a category, and tyyppiNro picks the category: 0 cpmUpgrades, 1
	/// powerupUpgrades, 2 ymparistoUpgrades, 3 specials. Any other tyyppiNro leaves nTavara null,
	/// and the call fails at the max-level check.
	/// </summary>
	public virtual IEnumerator OstaTavara(int nro, int tyyppiNro)
	{
		if (kameraLiikkunut)
		{
			yield break;
		}
		// While the tutorial is at step 4, only item 1 may be bought; every other purchase shows a
		// prompt instead.
		if (tutorial == 4 && nro != 1)
		{
			AvaaIkkuna("Please buy\nthe recycling-upgrade!");
			yield break;
		}
		if (palkkaBoost && nro == 3 && tyyppiNro == 1)
		{
			AvaaIkkuna("You can't\nupgrade that\nduring the payday");
			yield break;
		}
		// Special 4 is not bought here. It only opens the prestige confirmation, and only when a
		// prestige is allowed.
		if (nro == 4 && tyyppiNro == 3)
		{
			if (VoidaankoOttaaPrestige())
			{
				AvaaPrestigeUI(ottopreVarmistus: true);
			}
			yield break;
		}
		KauppaTavara nTavara = null;
		if (tyyppiNro == 0)
		{
			nTavara = cpmUpgrades[nro];
		}
		else if (tyyppiNro == 1)
		{
			nTavara = powerupUpgrades[nro];
		}
		else if (tyyppiNro == 2)
		{
			nTavara = ymparistoUpgrades[nro];
		}
		else if (tyyppiNro == 3)
		{
			nTavara = specials[nro];
		}
		// An item already at max level is ignored without any message.
		if (nTavara.OnkoMaxLevel())
		{
			yield break;
		}
		long hinta = nTavara.HaeHinta();
		string nimi = nTavara.nimi;
		bool luottokortteina = nTavara.luottokortteina;
		if (nro == 1 && tyyppiNro == 2)
		{
			nimi = nTavara.HaeNimi();
		}
		// Once elainlevel reaches 6, the animal upgrade is charged in virtual cards instead of
		// coins.
		if (nro == 0 && tyyppiNro == 2 && elainlevel >= 6)
		{
			luottokortteina = true;
		}
		string teksinAlku = "Buy a";
		if (tyyppiNro == 0)
		{
			teksinAlku = "Buy";
		}
		else if (tyyppiNro == 1)
		{
			teksinAlku = "Upgrade";
		}
		if (!luottokortteina)
		{
			// The coin confirmation is skipped for a prestiged player when the price is at most
			// 999000 and the item is not an environment item. Setting YNVastaus to 2 then counts
			// as yes. Example: one prestige, price 50000, tyyppiNro 0 → no window.
			if (HaePrestigeKerrat() == 0 || hinta > 999000 || tyyppiNro == 2)
			{
				AvaaIkkunaYN(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(teksinAlku, " "), nimi), "\nfor "), MuotoileRaha2L(hinta)), " coins?"));
			}
			else
			{
				YNVastaus = 2;
			}
		}
		else if (tyyppiNro == 3 && nro == 3)
		{
			if (setelit >= 2)
			{
				AvaaIkkunaYN("Play Spin 2 win?");
			}
			else
			{
				StartCoroutine(HankiLisaaVC(2));
				yield break;
			}
		}
		else if (hinta == 1)
		{
			AvaaIkkunaYN(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(teksinAlku, " "), nimi), " for\n"), MuotoileRaha2L(hinta)), " Virtual Card?"));
		}
		else
		{
			AvaaIkkunaYN(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(teksinAlku, " "), nimi), " for\n"), MuotoileRaha2L(hinta)), " Virtual Cards?"));
		}
		// Polls every frame until the answer is nonzero. A value of 1 means No; any other value
		// goes on to payment.
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0f);
		}
		if (YNVastaus == 1)
		{
			yield break;
		}
		// The balance is checked only after the answer, so the amount held at confirmation time
		// decides the purchase.
		if (!luottokortteina && slices >= hinta)
		{
			slices -= hinta;
			LisaaRahaaKaytetty(hinta);
		}
		else if (!luottokortteina && slices < hinta)
		{
			AvaaIkkuna("You don't have\nenough coins\nto buy that");
			yield break;
		}
		// Card prices are cast to int for setelit. The balance is saved right away with
		// TallennaOleelliset.
		if (luottokortteina && ((long)setelit >= hinta))
		{
			setelit -= (int)hinta;
			LisaaVCKaytetty((int)hinta);
			TallennaOleelliset();
		}
		else if (luottokortteina && ((long)setelit < hinta))
		{
			StartCoroutine(HankiLisaaVC((int)hinta));
			yield break;
		}
		if (tyyppiNro == 0)
		{
			if (nro == 0)
			{
				// Item 0 replaces maxKolikkoKerroin with the value from HaeLisa instead of adding
				// to it.
				maxKolikkoKerroin = (int)nTavara.HaeLisa();
			}
			else if (nro == 9)
			{
				AsetaCoinTossLevel(nTavara.level + 1);
			}
			else
			{
				// Other coin items add their increment, scaled by the prestige CPM multiplier, to
				// both rate fields. Example: HaeLisa 10 with multiplier 1.5 adds 15 to each.
				slicesMin += (float)nTavara.HaeLisa() * HaePrestigeCPMKerroin();
				cpmUpgradeSpm += (float)nTavara.HaeLisa() * HaePrestigeCPMKerroin();
			}
			if (tutorial == 4 && subTutorial == 0 && nro == 1)
			{
				SeuraavaVaihde();
			}
			// The level is raised only after the effect is applied, so HaeLisa above reads the
			// pre-purchase level. The stored key "KauppaCPM"+nro lets the level be restored later.
			nTavara.LevelUp();
			PlayerPrefs.SetInt(RuntimeServices.op_Addition("KauppaCPM", nro), nTavara.level);
			if (nTavara.OnkoMaxLevel())
			{
				AsetaAchievement(26);
			}
		}
		else if (tyyppiNro == 1)
		{
			// Here LevelUp runs first, so the new level is passed on. Item 0 sets the shared
			// powerup level; item n sets powerup index n-1.
			nTavara.LevelUp();
			if (nro == 0)
			{
				puc.AsetaPowerupYleisLevel(nTavara.level);
			}
			else
			{
				puc.AsetaPowerupLevel(nro - 1, nTavara.level);
				AsetaPowerUpLevel(nro - 1, nTavara.level);
			}
			PlayerPrefs.SetInt(RuntimeServices.op_Addition("KauppaPowerup", nro), nTavara.level);
			if (nTavara.OnkoMaxLevel())
			{
				AsetaAchievement(27);
			}
			// Reports the lowest level among the individual powerups to the task system.
			TaskPiste(TaskTyyppi.KaikkiPowerupitLevelilla, KaikkiPowerupitLevel(), true);
		}
		else if (tyyppiNro == 2)
		{
			// Only items 0 and 1 have levels. Items 2–6 only start a movie and are neither leveled
			// nor saved.
			if (nro == 0 || nro == 1)
			{
				nTavara.LevelUp();
			}
			if (nro == 0)
			{
				ElainUpgrade();
			}
			else if (nro == 1)
			{
				StartCoroutine(YmparistoUpgrade());
				// After the environment upgrade, entries 0, 1 and 3 of kauppaPaivitetty are set to
				// 0.
				kauppaPaivitetty[0] = 0;
				kauppaPaivitetty[1] = 0;
				kauppaPaivitetty[3] = 0;
			}
			else if (nro == 2)
			{
				StartCoroutine(AloitaElokuva(1));
			}
			else if (nro == 3)
			{
				StartCoroutine(AloitaElokuva(0));
			}
			else if (nro == 4)
			{
				StartCoroutine(AloitaElokuva(2));
			}
			else if (nro == 5)
			{
				StartCoroutine(AloitaElokuva(3));
			}
			else if (nro == 6)
			{
				StartCoroutine(AloitaElokuva(4));
			}
			if (nro == 0 || nro == 1)
			{
				TallennaTiedot();
				PlayerPrefs.SetInt(RuntimeServices.op_Addition("KauppaYmparisto", nro), nTavara.level);
				PlayerPrefs.Save();
			}
		}
		else if (tyyppiNro == 3)
		{
			if (nro == 0)
			{
				LataaArpa(animalFever: false);
			}
			else if (nro == 2)
			{
				LataaArpa(animalFever: true);
			}
			else if (nro == 3)
			{
				StartCoroutine(LataaOnnenPyora());
			}
		}
		// No purchase sound plays for Spin 2 win.
		if (tyyppiNro != 3 || nro != 3)
		{
			musicManager.SoitaAani(1);
		}
		PaivitaKauppa(tyyppiNro);
		PaivitaTekstit();
	}
	/// <summary>
	/// Returns the lowest level among powerupUpgrades, skipping index 0, which is the shared level.
	/// Example: levels [5,3,4,2] give 2. The array needs at least two entries, or levelit[0] is out
	/// of range.
	/// </summary>
	public virtual int KaikkiPowerupitLevel()
	{
		int[] levelit = new int[powerupUpgrades.Length - 1];
		for (int i = 1; i < powerupUpgrades.Length; i++)
		{
			levelit[i - 1] = powerupUpgrades[i].level;
		}
		int pienin = levelit[0];
		for (int j = 1; j < levelit.Length; j++)
		{
			if (levelit[j] < pienin)
			{
				pienin = levelit[j];
			}
		}
		return pienin;
	}
	public virtual void LataaArpa(bool animalFever)
	{
		kauppaObject.SetActive(false);
		GameObject gameObject = null;
		// The animal-fever flag selects Arpa2 instead of Arpa. Both appear at the same fixed
		// position near the "Arpa" camera spot.
		gameObject = ((!animalFever) ? ((GameObject)UnityEngine.Object.Instantiate(Arpa, new Vector3(118.85f, -0.5f, -1f), base.transform.rotation)) : ((GameObject)UnityEngine.Object.Instantiate(Arpa2, new Vector3(118.85f, -0.5f, -1f), base.transform.rotation)));
		SiirraKamera("Arpa");
		gameObject.gameObject.name = "Arpa1";
		subGUI1.SetActive(value: false);
		tc.NotificationValotPaalle(onkoSailyt: false);
	}
	public virtual void AloitaArpaValmis(long voitto, bool voittoOnSeteli)
	{
		StartCoroutine(ArpaValmis(voitto, voittoOnSeteli));
	}
	public virtual IEnumerator ArpaValmis(long voitto, bool voittoOnSeteli)
	{
		string voittoTeksti = null;
		string monikkopaate = ((voitto == 1) ? string.Empty : "s");
		// Builds the result text. A zero win gives "Better luck next time!", a negative win gives
		// null, and a positive win is phrased as coins or cards. Example: 1 card gives "You won 1
		// virtual card!" with no plural "s".
		voittoTeksti = (((int)voitto != 0) ? ((voitto <= 0) ? null : ((!voittoOnSeteli) ? RuntimeServices.op_Addition(RuntimeServices.op_Addition("You won\n", MuotoileRahaL(voitto)), " coins!") : RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("You won ", MuotoileRaha((int)voitto)), " virtual card"), monikkopaate), "!"))) : "Better luck next time!");
		yield return new WaitForSeconds(1.5f);
		SpawnTeksti(voittoTeksti, new Vector3(120f, -3.5f, -2f), 2);
		yield return new WaitForSeconds(3f);
		if (voitto > 0)
		{
			if (voittoOnSeteli)
			{
				if (voitto == 1)
				{
					AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\n\nyou won ", MuotoileRaha((int)voitto)), "\nvirtual card!"));
				}
				else
				{
					AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\n\nyou won ", MuotoileRaha((int)voitto)), "\nvirtual cards!"));
				}
			}
			else
			{
				AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\n\nyou won\n", MuotoileRahaL(voitto)), " Coins!"));
			}
			SoitaAani(6);
			TaskPiste(TaskTyyppi.VoitaArvasta, 1L);
		}
		// rewardArpa decides whether the shop or the sub GUI comes back. It is cleared so the next
		// ticket defaults to the shop.
		if (!rewardArpa)
		{
			kauppaObject.SetActive(value: true);
		}
		else
		{
			AvaaSubGUI1(kauppaVisible: true);
		}
		SiirraKamera("Home");
		tc.NotificationValotPaalle(onkoSailyt: true);
		rewardArpa = false;
		// The splash and task points wait until the congratulation window has been closed.
		while (ikkunatila == IkkunaTilat.ModalWindow)
		{
			yield return null;
		}
		if (voitto > 0)
		{
			if (voittoOnSeteli)
			{
				coinSplash.Aloita(1, voitto, Vector2.zero);
				TaskPiste(TaskTyyppi.VcMinipeleista, voitto);
			}
			else
			{
				coinSplash.Aloita(0, voitto, Vector2.zero);
				TaskPiste(TaskTyyppi.KolikoitaMinipeleista, voitto);
			}
		}
		PaivitaTekstit();
	}
	public virtual IEnumerator LataaOnnenPyora()
	{
		kauppaObject.SetActive(value: false);
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(onnenPyora, new Vector3(120f, 0f, -1f), base.transform.rotation);
		instance.name = "OnnenPyora";
		// Waits one frame before looking up OnnenPyoraManager. It is then sent a two-int array:
		// the environment coin multiplier and the current card count.
		yield return null;
		int[] alkutiedot = new int[2]
		{
			HaeVaihtocoinsKerroin(),
			setelit
		};
		GameObject.Find("OnnenPyoraManager").SendMessage("AsetaYmparistoKerroin", alkutiedot);
		SiirraKamera("Arpa");
		subGUI1.SetActive(value: false);
		tc.NotificationValotPaalle(onkoSailyt: false);
	}
	/// <summary>
	/// Takes the wheel stake in cards, records it as spent and saves at once.
	/// </summary>
	public virtual void HyvaksyOnnenpyoraPanos(int _vcPanos)
	{
		setelit -= _vcPanos;
		LisaaVCKaytetty(_vcPanos);
		TallennaOleelliset();
		PaivitaTekstit();
	}
	public virtual void LopetaOnnenPyoraWrapper(long voitto)
	{
		StartCoroutine(LopetaOnnenPyora(voitto));
	}
	public virtual IEnumerator LopetaOnnenPyora(long voitto)
	{
		bool onkoVC = false;
		// The sign of voitto carries the currency: negative means virtual cards. Example: -3
		// becomes a win of 3 cards.
		if (voitto < 0)
		{
			onkoVC = true;
		}
		if (onkoVC)
		{
			voitto *= -1;
		}
		yield return new WaitForSeconds(1.5f);
		SiirraKamera("Home");
		tc.NotificationValotPaalle(onkoSailyt: true);
		if (onkoVC)
		{
			AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\n\nyou won ", Tietoja.MuotoileRahamaaraLong(voitto)), "\nvirtual cards!"));
		}
		else
		{
			AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\n\nyou won\n", Tietoja.MuotoileRahamaaraLong(voitto)), " Coins!"));
		}
		kauppaObject.SetActive(value: true);
		// Destroys the wheel by the name set in LataaOnnenPyora.
		UnityEngine.Object.Destroy(GameObject.Find("OnnenPyora"));
		SoitaAani(6);
		while (ikkunatila == IkkunaTilat.ModalWindow)
		{
			yield return null;
		}
		if (onkoVC)
		{
			coinSplash.Aloita(1, voitto, Vector2.zero);
			TaskPiste(TaskTyyppi.VcMinipeleista, voitto);
		}
		else
		{
			coinSplash.Aloita(0, voitto, Vector2.zero);
			TaskPiste(TaskTyyppi.KolikoitaMinipeleista, voitto);
		}
		PaivitaTekstit();
	}
	public virtual IEnumerator LataaPong()
	{
		// The stake is 150·level^1.58, truncated, then raised to the next multiple of 100.
		// Example: level 4 gives 1340, which becomes 1400. pongPanos is stored before the unlock
		// check.
		int hinta = (int)((float)150 * Mathf.Pow(level, 1.58f));
		while (hinta % 100 != 0)
		{
			hinta++;
		}
		pongPanos = hinta;
		if (level < 4 && HaePrestigeKerrat() == 0)
		{
			AvaaIkkuna("P0ng unlocks\nat level 4!");
			yield break;
		}
		AvaaIkkunaYN(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Challenge stranger\nin pong for\n", MuotoileRaha(hinta)), " coins?"), rndSpritet[6]);
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0f);
		}
		if (YNVastaus == 1)
		{
			yield break;
		}
		if ((long)hinta <= slices)
		{
			slices -= hinta;
			LisaaRahaaKaytetty(hinta);
		}
		else
		{
			AvaaIkkuna("You don't have\nenough coins\nto play pong.");
			yield break;
		}
		PaivitaTekstit();
		int pongKerrat = PlayerPrefs.GetInt("PongKerrat");
		PlayerPrefs.SetInt("PongKerrat", pongKerrat + 1);
		// MinipeliPelattu/pongmerkki suffix 0 is pong, 1 is BegChat and 2 is stacker. The first
		// play removes that game's marker object.
		if (!PlayerPrefs.HasKey(RuntimeServices.op_Addition("MinipeliPelattu", 0)))
		{
			PlayerPrefs.SetInt(RuntimeServices.op_Addition("MinipeliPelattu", 0), 1);
			UnityEngine.Object.Destroy(GameObject.Find(RuntimeServices.op_Addition("pongmerkki", 0)));
		}
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(pong, new Vector3(-120f, 0f, 0f), base.transform.rotation);
		instance.gameObject.name = "PongPeli";
		subGUI1.SetActive(value: false);
		tc.NotificationValotPaalle(onkoSailyt: false);
		SiirraKamera("Pong");
		// A one-second countdown of 3, 2, 1, GO, shown over the pong arena.
		yield return new WaitForSeconds(1f);
		SpawnTeksti("3", new Vector3(-120f, 1f, -1f), 3);
		yield return new WaitForSeconds(1f);
		SpawnTeksti("2", new Vector3(-120f, 1f, -1f), 3);
		yield return new WaitForSeconds(1f);
		SpawnTeksti("1", new Vector3(-120f, 1f, -1f), 3);
		yield return new WaitForSeconds(1f);
		SpawnTeksti("GO", new Vector3(-120f, 1f, -1f), 3);
	}
	public virtual void LopetaPongWrapper(bool voitto)
	{
		StartCoroutine(LopetaPong(voitto));
	}
	public virtual IEnumerator LopetaPong(bool voitto)
	{
		if (voitto)
		{
			SpawnTeksti("You won!", new Vector3(-120f, 0f, -1f), 1);
		}
		else
		{
			SpawnTeksti("Stranger\nwon!", new Vector3(-120f, 0f, -1f), 1);
		}
		yield return new WaitForSeconds(4f);
		subGUI1.SetActive(value: true);
		tc.NotificationValotPaalle(onkoSailyt: true);
		SiirraKamera("Kirjasto");
		UnityEngine.Object.Destroy(GameObject.Find("PongPeli"));
		if (voitto)
		{
			// A win pays back twice the stored stake, pongPanos.
			int todellinenvoitto = pongPanos * 2;
			AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\nyou won\n", MuotoileRaha(todellinenvoitto)), " coins!"));
			SoitaAani(6);
			TaskPiste(TaskTyyppi.VoitaPongissa, 1L);
			PlayerPrefs.SetInt("PongVoitot", PlayerPrefs.GetInt("PongVoitot", 0) + 1);
			while (ikkunatila == IkkunaTilat.ModalWindow)
			{
				yield return null;
			}
			coinSplash.Aloita(0, todellinenvoitto, Vector2.zero);
			TaskPiste(TaskTyyppi.KolikoitaMinipeleista, todellinenvoitto);
			PlayerPrefs.SetInt("PongHaviotPutkeen", 0);
		}
		else
		{
			// A loss fails the current task only when nTask is 3 and pong has been played at least
			// 3 times.
			if (nTask == 3 && PlayerPrefs.GetInt("PongKerrat") >= 3)
			{
				TaskEpaonnistui();
			}
			PlayerPrefs.SetInt("PongHaviotPutkeen", PlayerPrefs.GetInt("PongHaviotPutkeen", 0) + 1);
		}
	}
	public virtual IEnumerator AloitaStacker()
	{
		int hinta = 5;
		// After any prestige, the stacker has no level requirement.
		int stackerUnlockLevel = ((HaePrestigeKerrat() == 0) ? Tietoja.stackerUnlockLevel : 0);
		// The level gate applies only until StackerEkaKerta exists. That key is written after the
		// first free play.
		if (level < stackerUnlockLevel && !PlayerPrefs.HasKey("StackerEkaKerta"))
		{
			AvaaIkkuna(RuntimeServices.op_Addition("Stacker is unlocked\nat level ", stackerUnlockLevel));
			yield break;
		}
		// When all three Majorvoitot keys are set, play is refused. PoistaStackerKeyt deletes them
		// along with the Minorvoitot keys.
		if (OnkoKaikkiStackeritPelattu())
		{
			AvaaIkkuna("Come back tomorrow\nfor more challenges!");
			yield break;
		}
		if (PlayerPrefs.HasKey("StackerEkaKerta"))
		{
			AvaaIkkunaYN(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Play Virtual-Stack for\n", MuotoileRaha(hinta)), " Virtual Cards?"), rndSpritet[9]);
			while (YNVastaus == 0)
			{
				yield return new WaitForSeconds(0f);
			}
			if (YNVastaus == 1)
			{
				yield break;
			}
			if (setelit >= hinta)
			{
				setelit -= hinta;
				LisaaVCKaytetty(hinta);
			}
			else
			{
				// When the player lacks the 5 cards, they are sent to get more cards and the game
				// is not started.
				StartCoroutine(HankiLisaaVC(hinta));
				yield break;
			}
		}
		else
		{
			AvaaIkkunaYN("Play Virtual-Stack\nfor FREE?", rndSpritet[9]);
			while (YNVastaus == 0)
			{
				yield return new WaitForSeconds(0f);
			}
			if (YNVastaus == 1)
			{
				yield break;
			}
			PlayerPrefs.SetInt("StackerEkaKerta", 1);
		}
		PaivitaTekstit();
		int stackerKerrat = PlayerPrefs.GetInt("StackerKerrat");
		PlayerPrefs.SetInt("StackerKerrat", stackerKerrat + 1);
		if (!PlayerPrefs.HasKey(RuntimeServices.op_Addition("MinipeliPelattu", 2)))
		{
			PlayerPrefs.SetInt(RuntimeServices.op_Addition("MinipeliPelattu", 2), 1);
			UnityEngine.Object.Destroy(GameObject.Find(RuntimeServices.op_Addition("pongmerkki", 2)));
		}
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(stacker, new Vector3(0f, 0f, -20f), base.transform.rotation);
		instance.gameObject.name = "StackerPeli";
		subGUI1.SetActive(value: false);
		SiirraKamera("Stacker");
		// The stacker gets ymparistolevel only after a 3-second delay, through
		// LahetaStackeriinViesti.
		StartCoroutine(LahetaStackeriinViesti());
	}
	public virtual void LopetaStackerWrapper(long voitto)
	{
		StartCoroutine(LopetaStacker(voitto));
	}
	public virtual IEnumerator LopetaStacker(long voitto)
	{
		subGUI1.SetActive(value: true);
		SiirraKamera("Kirjasto");
		UnityEngine.Object.Destroy(GameObject.Find("StackerPeli"));
		// -10 marks the consolation prize, worth 10000 coins times the environment multiplier.
		// Example: a multiplier of 3 pays 30000 coins.
		bool lohdutuspalkinto = voitto == -10;
		if (lohdutuspalkinto)
		{
			voitto = 10000 * HaeVaihtocoinsKerroin();
		}
		if (voitto > 0)
		{
			// Amounts up to 500 are paid as virtual cards and larger ones as coins.
			bool onkoVC = voitto <= 500;
			if (lohdutuspalkinto)
			{
				AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\nyou won\n", MuotoileRahaL(voitto)), " Coins\nfrom the bonus coin!"));
			}
			else if (!onkoVC)
			{
				AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\nyou won\n", MuotoileRahaL(voitto)), " Coins!"));
			}
			else
			{
				AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\nyou won\n", MuotoileRahaL(voitto)), " Virtual Cards!"));
			}
			SoitaAani(6);
			while (ikkunatila == IkkunaTilat.ModalWindow)
			{
				yield return null;
			}
			if (onkoVC)
			{
				coinSplash.Aloita(1, voitto, Vector2.zero);
				TaskPiste(TaskTyyppi.VcMinipeleista, voitto);
			}
			else
			{
				coinSplash.Aloita(0, voitto, Vector2.zero);
				TaskPiste(TaskTyyppi.KolikoitaMinipeleista, voitto);
			}
			TaskPiste(TaskTyyppi.StackerAnyPrize, 1L);
		}
	}
	public virtual void StackerMinorPrize()
	{
	}
	public virtual void StackerMajorPrze()
	{
	}
	public virtual void PoistaStackerKeyt()
	{
		PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("Minorvoitot", 0));
		PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("Minorvoitot", 1));
		PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("Minorvoitot", 2));
		PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("Majorvoitot", 0));
		PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("Majorvoitot", 1));
		PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("Majorvoitot", 2));
	}
	public virtual bool OnkoKaikkiStackeritPelattu()
	{
		return PlayerPrefs.HasKey(RuntimeServices.op_Addition("Majorvoitot", 0)) && PlayerPrefs.HasKey(RuntimeServices.op_Addition("Majorvoitot", 1)) && PlayerPrefs.HasKey(RuntimeServices.op_Addition("Majorvoitot", 2));
	}
	public virtual IEnumerator LahetaStackeriinViesti()
	{
		yield return new WaitForSeconds(3f);
		GameObject.Find("StackerManager").SendMessage("AsetaYmparistoLevel", ymparistolevel);
	}
	public virtual IEnumerator AvaaPonglineIkkuna()
	{
		if (level < 4 && HaePrestigeKerrat() == 0)
		{
			AvaaIkkuna("BegChat is unlocked\nat level 4!");
			yield break;
		}
		// A username is required. It is loaded from PlayerPrefs when known; otherwise the menu
		// opens at view 10.
		if (omaID == null || omaID == string.Empty)
		{
			if (!PlayerPrefs.HasKey("OmaID"))
			{
				StartCoroutine(AvaaMenu());
				AvaaMenuNakyma(10);
				AvaaIkkuna("Choose your username\nfirst!");
				yield break;
			}
			omaID = PlayerPrefs.GetString("OmaID");
		}
		// The warning is shown until accepted once; declining leaves the key unset, so it shows
		// again next time.
		if (!PlayerPrefs.HasKey("BegChatVaroitus"))
		{
			AvaaIkkunaYN("In BegChat, you're talking\nwith real people.\n\nDo not share any private\ninformation and please\nbe polite!");
			while (YNVastaus == 0)
			{
				yield return new WaitForSeconds(0f);
			}
			if (YNVastaus == 1)
			{
				yield break;
			}
			PlayerPrefs.SetInt("BegChatVaroitus", 1);
		}
		if (begChatCooldown)
		{
			AvaaIkkuna("Please wait a few seconds\nbefore entering the begchat\nagain!");
			yield break;
		}
		AvaaIkkunaYN("Chat with\nstrangers?", rndSpritet[7]);
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0f);
		}
		// Any answer other than 1 enters the chat.
		if (YNVastaus != 1)
		{
			LataaPongline();
		}
	}
	public virtual void LataaPongline()
	{
		// The entry time is recorded before the cooldown check, so blocked attempts also count
		// toward the rate limit.
		LisaaBegchatKerta();
		SoitaAani(24);
		if (begChatCooldown)
		{
			LopetaPongline(lopetettuVarastosta: false);
			AvaaIkkuna("Please wait a few seconds\nbefore entering the begchat\nagain!");
			return;
		}
		if (!PlayerPrefs.HasKey(RuntimeServices.op_Addition("MinipeliPelattu", 1)))
		{
			PlayerPrefs.SetInt(RuntimeServices.op_Addition("MinipeliPelattu", 1), 1);
			UnityEngine.Object.Destroy(GameObject.Find(RuntimeServices.op_Addition("pongmerkki", 1)));
		}
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(pongline, new Vector3(-120f, 0f, 0f), base.transform.rotation);
		instance.gameObject.name = "Pongline";
		subGUI1.SetActive(value: false);
		SiirraKamera("BegChat");
		// Clears the gift flag so each chat session allows one gift.
		giftLahetetty = false;
	}
	public virtual void LopetaPongline(bool lopetettuVarastosta)
	{
		UnityEngine.Object.Destroy(GameObject.Find("Pongline"));
		// Only an exit from the storage view restores that view, the notification lights and the
		// window layers.
		if (lopetettuVarastosta)
		{
			varasto.MuutaTakaisinNormaaliksi();
			tc.NotificationValotPaalle(onkoSailyt: true);
			ikkunaScript.MuutaLayeritAlkuun();
		}
		SiirraKamera("Kirjasto");
		AvaaSubGUI1(kauppaVisible: true);
	}
	/// <summary>
	/// Moves to the next stranger after one second. It goes through LataaPongline, so the move
	/// counts toward the rate limit.
	/// </summary>
	public virtual IEnumerator SeuraavaPongline()
	{
		UnityEngine.Object.Destroy(GameObject.Find("Pongline"));
		yield return new WaitForSeconds(1f);
		LataaPongline();
	}
	public virtual IEnumerator LopetaPongLineVarmistus()
	{
		AvaaIkkunaYN("Quit BegChat?");
		while (YNVastaus == 0)
		{
			yield return new WaitForSeconds(0f);
		}
		if (YNVastaus != 1)
		{
			GameObject.Find("Network").SendMessage("AloitaLopetaPeli");
		}
	}
	public virtual void PongLineEpaonnistui()
	{
		AvaaIkkuna("Failed to connect.\n\nPlease check your\ninternet connection\nand try again.");
		LopetaPongline(lopetettuVarastosta: false);
	}
	public virtual void LahetaGift()
	{
		// Sends one card at most once per session, and only when the player has a card.
		if (setelit > 0 && !giftLahetetty)
		{
			giftLahetetty = true;
			setelit--;
			TallennaOleelliset();
			if (GameObject.Find("Network") != null)
			{
				GameObject.Find("Network").SendMessage("LahetaGift");
			}
			AsetaAchievement(35);
		}
	}
	public virtual void GiftVastaanotettu()
	{
		LisaaSeteli(1);
		TallennaOleelliset();
	}
	public virtual int HaeStrangerinPrestigeKerrat()
	{
		return strangerinPrestigeKerrat;
	}
	public virtual void LisaaBegchatKerta()
	{
		begchatajat.Add(Time.time);
		// Keeps the last five entry times. Five entries within less than 30 seconds start a
		// 20-second cooldown. Example: times 0, 5, 10, 15, 20 span 20 s, so the cooldown starts.
		// The oldest entry is then dropped, so each later entry checks a new five-entry window.
		if (begchatajat.Count == 5 && !(begchatajat[4] - begchatajat[0] >= 30f))
		{
			StartCoroutine(BegChatCooldown());
		}
		if (begchatajat.Count >= 5)
		{
			begchatajat.RemoveAt(0);
		}
	}
	public virtual IEnumerator BegChatCooldown()
	{
		print("COOLDOWN!");
		begChatCooldown = true;
		yield return new WaitForSeconds(20f);
		begChatCooldown = false;
	}
	public virtual void BegChatOmaInviteHyvaksytty()
	{
		StartCoroutine(AvaaVarastoBegchatista(omaVarasto: true));
	}
	public virtual void BegchatInviteHyvaksytty(string[] strangerinVarastoStr)
	{
		// Layout of the array: [0] is the encoded storage, [1] the stranger's animal level and [2]
		// their prestige count, which HaeStrangerinPrestigeKerrat later returns.
		strangerinVarastoKoodi = Tietoja.PuraStrTaulukko(strangerinVarastoStr[0]);
		strangerinElainLevel = UnityScript.Lang.UnityBuiltins.parseInt(strangerinVarastoStr[1]);
		strangerinPrestigeKerrat = UnityScript.Lang.UnityBuiltins.parseInt(strangerinVarastoStr[2]);
		StartCoroutine(AvaaVarastoBegchatista(omaVarasto: false));
	}
}
