/*
 * Each test loads a returning player with Game.Returning, sometimes with extra saved keys, and
 * drives one feature by clicks and direct calls, checking PlayerPrefs, controller fields and
 * TextMesh texts. Kylla waits half a second, taps Yes and waits again so the answered window can
 * finish. TestiKello replaces the game's clock component, so the daily reward reads a chosen time.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

// Motivator Mike, the daily reward, the Ultimate Donation (prestige), the special offer and the birds, as the player reaches them.
public class ProgressTests
{
	static string Teksti(string nimi) { return GameObject.Find(nimi).GetComponent<TextMesh>().text; }

	static void Kylla()
	{
		Engine.Run(0.5f);
		Engine.Click("Y_nappi", "OnMouse");
		Engine.Run(0.5f);
	}

	[Fact]
	public void MotivatorMikeIsUpgradedWithVirtualCardsAndNoAdGivesNoDoublePay()
	{
		// The saved prestige keys and 50 cards set up the Mike upgrade.
		PeliController pc = Game.Returning(("Setelit", 50), ("UudetPrestiget", 1), ("PrestigetYht", 1), ("Prestige0", 1));

		Engine.Click("Sarasvuo_Avaa", "OnMouse");
		Assert.Equal("1 HOUR!", Teksti("SarasvuoKestoTeksti"));
		// The upgrade costs 5 cards, 50 to 45, and raises the duration text from 1 hour to 2
		// hours.
		Engine.Click("SarasvuoUpgrade", "OnMouse");
		Kylla();
		Assert.Equal(1, PlayerPrefs.GetInt("SarasvuoLevel"));
		Assert.Equal(45, pc.setelit);
		Assert.Equal("2 HOURS", Teksti("SarasvuoKestoTeksti"));

		// With no ad available the double pay counter stays 0.
		Engine.Click("VideoTuplapalkka", "OnMouse");
		Kylla();
		Engine.Run(1f);
		Assert.Equal("There's no video ad\navailable at this time :(", Teksti("tausta_teksti"));
		Assert.Equal(0, pc.sarasvuoScript.tuplapalkkaaJaljella);
	}

	/// <summary>
	/// A clock whose HaeAika returns the fixed aika and whose Start does nothing.
	/// </summary>
	public class TestiKello : UNBAika
	{
		public DateTime aika;
		public override DateTime HaeAika() { return aika; }
		public override IEnumerator Start() { yield break; }
	}

	// The 11th day in a row is the fifth box of the second round: 60000 coins ×2 and a card (the box the d%5 cycle skipped).
	[Fact]
	public void DailyRewardOfTheDayIsPaidOnTheNextDayAndTheStreakSaved()
	{
		PeliController pc = Game.Returning();
		DateTime tanaan = new DateTime(2030, 6, 12, 9, 0, 0);
		// The scene's clock is destroyed at once, before TestiKello is added, so the controller
		// keeps a single UNBAika.
		UnityEngine.Object.DestroyImmediate(pc.GetComponent<UNBAika>());
		pc.gameObject.AddComponent<TestiKello>().aika = tanaan;
		// Yesterday is saved as the previous day with a streak of 9; the new day shows as 11 and
		// the streak is saved as 10 after claiming.
		PlayerPrefs.SetInt("edellinenPaiva", tanaan.AddDays(-1).DayOfYear);
		PlayerPrefs.SetInt("edellinenVuosi", tanaan.Year);
		PlayerPrefs.SetInt("paivatPutkeen", 9);
		// A task count and a major win are set so the asserts can show that the day change clears
		// them.
		PlayerPrefs.SetInt("PaivanTaskit", 4);
		PlayerPrefs.SetInt("Majorvoitot2", 1);
		long kolikot = pc.slices;
		int kortit = pc.setelit;

		pc.TarkastaAika(false);
		Assert.Equal(tanaan.DayOfYear, PlayerPrefs.GetInt("edellinenPaiva"));
		Assert.Equal(0, PlayerPrefs.GetInt("PaivanTaskit"));
		Assert.False(PlayerPrefs.HasKey("Majorvoitot2"));
		Assert.Equal("11", Teksti("Paiva"));
		Engine.Click("RewardLaatikkoGrafiikka", "OnMouse");
		Engine.Run(3f);
		Assert.Equal("Day 11", Teksti("RewardsNPaiva"));
		// The arrow stands over rewardboksi4, the fifth box.
		Assert.Equal(GameObject.Find("rewardboksi4").transform.position.x, GameObject.Find("rewardsnuoli").transform.position.x);
		Engine.Click("PainaTastaReward", "OnMouse");
		Engine.Run(4f);

		Assert.Equal(kolikot + 120000L * pc.HaeVaihtocoinsKerroin(), pc.slices);
		// The card gain may be 1 or 2.
		Assert.InRange(pc.setelit - kortit, 1, 2);
		Assert.Equal(10, PlayerPrefs.GetInt("paivatPutkeen"));
		// No unclaimed reward key remains, and the reward box object is removed.
		Assert.False(PlayerPrefs.HasKey("DailyRewardsOttamatta"));
		Assert.Null(GameObject.Find("RewardLaatikkoGrafiikka"));
	}

	[Fact]
	public void UltimateDonationReloadsTheGameWithItsBonusesAndKeptKeys()
	{
		// Level 44 with environment level 4 and 500 cards; the garage window that opens is closed
		// first.
		Game.Returning(("Level", 44), ("Ymparistolevel", 4), ("Setelit", 500), ("SarasvuoLevel", 1));
		Engine.Click("Continue_nappi", "OnMouse"); // "Garage unlocked!"
		Engine.Click("ShopNappi", "OnMouse");
		Engine.Click("KauppaNakyma3", "OnMouse");
		Engine.Click("KauppaObject_Special4", null);
		Engine.Run(0.5f);
		// Points go one to choice 0, two to choice 1 after buying a point, and one to choice 3,
		// leaving 0, which gives prestiget 1, 2, 0, 1.
		Engine.Click("PrestigeNext", "OnMouse");
		Engine.Click("PrestigeValinta0", "OnMouse");
		Engine.Click("PrestigeValinta1", "OnMouse");
		Engine.Click("PrestigeValinta1", "OnMouse");
		Engine.Click("PrestigeOstaPisteita", "OnMouse");
		Kylla();
		Engine.Click("PrestigeValinta3", "OnMouse");
		Assert.Equal("0", Teksti("PointsLeft"));
		Engine.Click("PrestigeDonate", "OnMouse");
		// Two confirmations, after which the game reloads.
		Kylla();
		Kylla();
		Engine.Run(3f);

		// Fetched anew after the reload.
		PeliController pc = Game.Get<PeliController>("PeliController");
		Assert.Equal(1, pc.HaePrestigeKerrat());
		Assert.Equal(new[] { 1, 2, 0, 1 }, pc.prestiget);
		Assert.Equal(5, pc.HaePrestigeXpKerroin());
		Assert.Equal(1.9f, Game.Get<TyontekijaController>("TyoController").prestigePalkkaKerroin);
		// Level and cards are reset to 1 and 200, while SarasvuoLevel, AiempiLevel and the max
		// points are kept.
		Assert.Equal(1, pc.level);
		Assert.Equal(200, pc.setelit);
		Assert.Equal(4, PlayerPrefs.GetInt("PrestigeMaxPoints"));
		Assert.Equal(1, PlayerPrefs.GetInt("SarasvuoLevel"));
		Assert.Equal(44, PlayerPrefs.GetInt("AiempiLevel"));
		Assert.False(PlayerPrefs.HasKey("PrestigeOtettuAsken"));
		Assert.True(pc.GetComponent<PelaajaController>().OnkoVaatettaAvattu("paita", 95));
	}

	[Fact]
	public void SpecialOfferIsNotGrantedUnpaidAndEndsWhenItsTimeRunsOut()
	{
		// special_offer_1_Aikaa at 6 keeps the offer button shown until its time runs down.
		PeliController pc = Game.Returning(("special_offer_1_Aikaa", 6), ("Setelit", 5));
		JouluMuutokset joulu = Game.Get<JouluMuutokset>("JouluScript");
		Assert.True(joulu.specialOfferNappi.activeSelf);

		pc.AvaaSpecialOfferIkkuna(true);
		Assert.Equal("6.99", Teksti("SpecialOfferIkkuna/Hinta"));
		// No store reply is paid, so buying grants nothing: cards stay 5, coins 0, OnOstettu unset
		// and no window open.
		Engine.Click("SpecialOfferOstaOikea", "OnMouse");
		Engine.Run(1f);
		Assert.Equal(5, pc.setelit);
		Assert.Equal(0L, pc.slices);
		Assert.False(PlayerPrefs.HasKey("OnOstettu"));
		Assert.False(pc.OnkoIkkunaAuki());
		Engine.Click("SpecialOfferPoistu", "OnMouse");
		// After five more seconds the time has run out: the button hides and the key holds -1.
		Engine.Run(5f);

		Assert.False(joulu.specialOfferNappi.activeSelf);
		Assert.Equal(-1, PlayerPrefs.GetInt("special_offer_1_Aikaa"));
	}

	[Fact]
	public void TappedBirdPaysOnceAndFliesAway()
	{
		PeliController pc = Game.Returning();
		LintuControl lc = Game.Get<LintuControl>("LintuControl");
		lc.lintuObj.GetComponent<Lintu>().vcLintuTn = 1f; // a card bird
		int kortit = pc.setelit;

		lc.LahetaLintu(); // its timer's call
		Engine.Run(4f);
		// Lintu0 is the first bird sent; it lands on one of lc's stop points.
		Lintu lintu = GameObject.Find("Lintu0").GetComponent<Lintu>();
		Assert.Equal(LintuTilat.laskeutunut, lintu.tila);
		Assert.Contains(lintu.HaeKohdePiste(), lc.pysahdysPisteet);
		Assert.True(lintu.transform.position == lintu.HaeKohdePiste());
		// The double tap checks that the bird pays once: cards grow by 1 and the bird leaves.
		Engine.Click("Lintu0", null);
		Engine.Click("Lintu0", null);
		Engine.Run(5f);

		Assert.Equal(kortit + 1, pc.setelit);
		Assert.Null(GameObject.Find("Lintu0"));
	}
}
