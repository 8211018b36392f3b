/*
 * Plays the "peli" scene through the Engine harness the way a player would: it taps objects,
 * accepts the price dialog with Y_nappi and advances simulated seconds. It then checks
 * PeliController's coins, Virtual Cards, xp and upgrade levels, the saved PlayerPrefs keys and the
 * shown TextMesh texts. Every test starts with Palaava, which writes a returning player's keys,
 * saves them, resets the engine, seeds the random generator and loads the scene before it hands
 * back the controller. Osta wraps a tap and its confirm, and Odota waits on a condition frame by
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinsShopTests
{
	// A returning player (tutorial done) with the given level, coins, Virtual Cards and further saved keys.
	static PeliController Palaava(int level, long kolikot, params (string, int)[] avaimet)
	{
		// Seed 1 is the seed Game.Start uses, so these tests draw the same way a plain start
		// would.
		return Palaava(1, level, kolikot, avaimet);
	}

	// ... started on the given random seed (Game.Start always uses seed 1)
	static PeliController Palaava(int siemen, int level, long kolikot, params (string, int)[] avaimet)
	{
		Game.Start();
		PlayerPrefs.SetInt("Tutorial", 50);
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("TutorialPalkattu", 1);
		// Coins go through Tietoja.TallennaLong, which spreads a long over the key, key+"Kertomat"
		// and key+"Triljoonat", the layout LataaLong reads back.
		Tietoja.TallennaLong("Slices", kolikot);
		PlayerPrefs.SetInt("Setelit", 10);
		// These keys are written after the defaults above, so passing "Level" or "Setelit" here
		// overrides them.
		foreach (var (avain, arvo) in avaimet) PlayerPrefs.SetInt(avain, arvo);
		// Every key is saved before Engine.Reset and LoadScene, so the newly loaded scene starts
		// from them.
		PlayerPrefs.Save();
		Engine.Reset();
		// Seeding after the reset and before the load makes the scene's first draws depend only on
		// siemen, and the power-up test steps through seeds to get each kind.
		UnityEngine.Random.InitState(siemen);
		Engine.LoadScene("peli");
		Engine.Run(1.5f);
		return Game.Get<PeliController>("PeliController");
	}

	static string Teksti(string nimi) { return GameObject.Find(nimi).GetComponent<TextMesh>().text; }

	static void Odota(Func<bool> ehto, float sekunnit)
	{
		// The loop runs thirty frames per simulated second, so Odota(..., 300f) runs at most 9,000
		// frames and stops at the first frame where the condition holds. Odota never fails by
		// itself; the asserts after it do.
		for (int i = 0; i < sekunnit * 30 && !ehto(); i++) Engine.Frame();
	}

	// a shop item tapped as the player does (OnMouseKauppa), the price accepted
	static void Osta(PeliController pc, string kohde)
	{
		Engine.Click(kohde, null);
		// One frame lets the price dialog open before its Y_nappi is tapped.
		Engine.Frame();
		Engine.Click("Y_nappi", "OnMouse");
		Engine.Run(0.5f);
	}

	[Fact]
	public void ThrownCoinsReachTheBeggarAndTheComboDoublesThem()
	{
		PeliController pc = Palaava(3, 0);
		// At level 3 with no coins the first pile's aVari is 0, and the burst of throws below must
		// raise it.
		Assert.Equal(0f, pc.rahapinot[0].aVari());

		for (int i = 0; i < 12; i++) Engine.Click("Bansku", null);
		Engine.Run(1.5f);
		Assert.Equal(2, pc.HaeKolikkoKerroin());   // 10 coins within 5 s double the next ones

		long ennen = pc.slices;
		Engine.Click("Bansku", null);
		Engine.Run(1.5f);
		// With the multiplier at 2, a single throw adds 2 coins.
		Assert.Equal(ennen + 2, pc.slices);
		Assert.Equal("" + pc.slices, Teksti("sText"));

		for (int i = 0; i < 12; i++) Engine.Click("Bansku", null);
		Engine.Run(2f);
		Assert.True(pc.rahapinot[0].aVari() > 0);   // over 20 coins in a row: the first money pile

		// After twelve seconds with no throws, the multiplier drops back to 1.
		Engine.Run(12f);
		Assert.Equal(1, pc.HaeKolikkoKerroin());

		Game.Get<CoinDetector>("Bansku").mightyTossTn = 0;
		Engine.Pause(true);
		int heitetty = PlayerPrefs.GetInt("KolikoitaHeitetty");
		Engine.Pause(false);
		for (int i = 0; i < 50; i++) Engine.Click("Bansku", null);   // more coins in the air than the pool of 40
		Engine.Run(3f);
		Engine.Pause(true);
		// The saved throw count must rise by exactly 50, one per tap, with none lost to the pool.
		Assert.Equal(heitetty + 50, PlayerPrefs.GetInt("KolikoitaHeitetty"));
	}

	[Fact]
	public void APasserBysCoinIsCollectedWithATap()
	{
		PeliController pc = Palaava(3, 0);
		// The test waits up to 300 simulated seconds for a passer-by to throw, then half a second
		// more before the coin is tapped.
		Odota(() => GameObject.Find("HeittoKolikko(Clone)") != null, 300f);   // thrown by a passer-by
		Engine.Run(0.5f);
		long kolikot = pc.slices, setelit = pc.setelit;

		Assert.True(Engine.Click("HeittoKolikko(Clone)", "OnMouse"));
		Engine.Frame();
		// The tapped coin may pay coins or a Virtual Card, so a rise in either total passes.
		Assert.True(pc.slices > kolikot || pc.setelit > setelit);
	}

	[Fact]
	public void CoinsPerMinuteAndWagesArePaidTwiceASecond()
	{
		PeliController pc = Palaava(3, 0, ("KauppaCPM1", 2));
		// Level 2 of the first coins-per-minute upgrade gives 30 a minute, while level 1 gives 10,
		// as the shop test shows.
		Assert.Equal(30f, pc.slicesMin);
		pc.LisaaPalkka(30f, 0);   // as Tyohuone does while a worker works
		Engine.Run(1f);
		// The shown rate is the upgrade plus the wage: 30 + 30 = 60.
		Assert.Equal("60", Teksti("sMinText"));

		long ennen = pc.slices;
		Engine.Run(60f);
		// 60 a minute over 60 seconds is about 60 coins; one coin either way allows for where the
		// twice-a-second payments fall at the ends.
		Assert.InRange(pc.slices - ennen, 59, 61);
	}

	[Fact]
	public void LevelUpPaysAVirtualCardAndUnlocksTheLevelsClothes()
	{
		// The three throws must add enough xp to take 998 to the 1,001 of level 3.
		PeliController pc = Palaava(2, 0, ("Exp", 998));   // level 3 at 1,001 xp
		Engine.Click("Bansku", null);
		Engine.Click("Bansku", null);
		Engine.Click("Bansku", null);
		Engine.Run(4f);

		Assert.Equal(3, pc.level);
		Assert.Equal("3", Teksti("LevelTeksti"));
		// The level-up card: the 10 Virtual Cards from Palaava plus 1.
		Assert.Equal(11, pc.setelit);
		Assert.Equal("hattu", pc.lvlUnlock[3].vaatekappale);
		// Level 3 unlocks a hat, saved under "hattu" plus its index.
		Assert.Equal(1, PlayerPrefs.GetInt("hattu" + pc.lvlUnlock[3].vaateInd));

		Engine.Click("Continue_nappi", "OnMouse");
		Engine.Click("ylaPalkkiLevelTarkastelu", "OnMouse");
		Engine.Run(0.5f);
		// The progress window then counts from 0 toward the 1,400 xp of the next level.
		Assert.StartsWith("Level Progress:\n0/1,400", Teksti("Ikkuna/tausta_teksti"));
	}

	[Fact]
	public void ALevelReachedBeforePaysCoinsInsteadOfACard()
	{
		PeliController pc = Palaava(2, 0, ("Exp", 998), ("AiempiLevel", 10));
		// This is read before the throws: the coins level 3 pays to a player who reached level 10
		// before.
		long palkinto = pc.HaeLevelUpCoinsmaara(3);
		Engine.Click("Bansku", null);
		Engine.Click("Bansku", null);
		Engine.Click("Bansku", null);
		Engine.Run(4f);

		Assert.Equal(3, pc.level);
		Assert.Equal(10, pc.setelit);
		// The total is the three thrown coins plus the reward, and the cards stay at 10.
		Assert.Equal(3 + palkinto, pc.slices);
	}

	[Fact]
	public void BuyingACoinsPerMinuteUpgradeTakesItsPriceAndIsSaved()
	{
		PeliController pc = Palaava(1, 70);
		Engine.Click("ShopNappi", "OnMouse");
		// At level 1 the second upgrade waits for level 2 and the fifth waits for a Motel.
		Assert.Equal("Unlocked at\nlevel 2", Teksti("CPMLocked2/Teksti"));
		Assert.Equal("You need a Motel\nto unlock this", Teksti("CPMLocked5/Teksti"));

		Osta(pc, "KauppaObject_CPM1");
		// The first level costs 70 - 50 = 20. It also sets the rate to 10 a minute and raises the
		// next price to 60.
		Assert.Equal(50, pc.slices);
		Assert.Equal(10f, pc.slicesMin);
		Assert.Equal(1, PlayerPrefs.GetInt("KauppaCPM1"));
		Assert.Equal("1", Teksti("KauppaObject_CPM1/Level"));
		Assert.Equal("60", Teksti("KauppaObject_CPM1/Cost"));

		Osta(pc, "KauppaObject_CPM1");   // 60 coins, 50 left
		Assert.Equal("You don't have\nenough coins\nto buy that", Teksti("Ikkuna/tausta_teksti"));
		// A refused purchase leaves the coins and the upgrade level as they were.
		Assert.Equal(50, pc.slices);
		Assert.Equal(1, pc.cpmUpgrades[1].level);
	}

	[Fact]
	public void EachPowerupFromTheBalloonRunsOutAndEndsItsEffect()
	{
		var nahdyt = new HashSet<int>();
		// Seeds are tried until each of the four power-ups has been drawn once. A seed that set no
		// PowerupNahty key, or whose power-up was already checked, is skipped.
		for (int siemen = 0; siemen < 60 && nahdyt.Count < 4; siemen++)
		{
			PeliController pc = Palaava(siemen, 3, 0);
			Engine.Click("powerup", null);
			Engine.Run(2f);
			int n = -1;
			for (int i = 0; i < 4; i++) if (PlayerPrefs.HasKey("PowerupNahty" + i)) n = i;
			if (n < 0 || !nahdyt.Add(n)) continue;

			PowerupControl puc = Game.Get<PowerupControl>("powerup");
			SpawnIhmiset sIhmiset = Game.Get<SpawnIhmiset>("Spawner");
			CoinDetector bansku = Game.Get<CoinDetector>("Bansku");
			// paalla reports whether power-up n's effect is on: rush hour for 0, the cannon for 1,
			// and more than the 10 xp added for 3. For 2 it reports whether buying the PayDay
			// upgrade is refused; the dialog is closed with Continue or declined with N, so
			// nothing is bought.
			Func<bool> paalla = () =>
			{
				if (n == 0) return sIhmiset.rushHour;
				if (n == 1) return bansku.cannonPaalla;
				if (n == 3) { long exp = pc.exp; pc.LisaaExp(10); return pc.exp - exp > 10; }
				if (!pc.kauppaObject.activeSelf) { Engine.Click("ShopNappi", "OnMouse"); Engine.Click("KauppaNakyma1", null); }
				Engine.Click("KauppaObject_Powerup3", null);   // the PayDay upgrade is refused while PayDay runs
				Engine.Run(0.5f);
				bool estetty = Teksti("Ikkuna/tausta_teksti").Contains("during the payday");
				Engine.Click(estetty ? "Continue_nappi" : "N_nappi", "OnMouse");
				Engine.Run(0.5f);
				return estetty;
			};
			Assert.True(puc.pUps[n].paalla);
			// Two seconds have already run, so an aika of 30, for example, shows 28 as "0:28".
			int jaljella = puc.pUps[n].aika - 2;   // the counter shows the time left
			Assert.Equal(jaljella / 60 + ":" + (jaljella % 60).ToString("00"), Assert.Single(puc.iLaskimet).aikaTeksti.text);
			Assert.True(paalla());
			Assert.NotNull(GameObject.Find("PowerupLaskin(Clone)"));

			// After its full time has run, the effect, the flag and the counter object are all
			// gone.
			Engine.Run(puc.pUps[n].aika);
			Assert.False(puc.pUps[n].paalla);
			Assert.False(paalla());
			Assert.Null(GameObject.Find("PowerupLaskin(Clone)"));
		}
		Assert.Equal(4, nahdyt.Count);

		Palaava(3, 0);
		PowerupControl kori = Game.Get<PowerupControl>("powerup");
		// A tap while x is under -5.3 must still start exactly one power-up and set only that
		// power-up's PowerupNahty key.
		Odota(() => kori.transform.position.x < -5.3f, 300f);   // tapped just before the basket leaves
		Engine.Click("powerup", null);
		Engine.Run(2f);
		int aloitettu = Array.FindIndex(kori.pUps, p => p.paalla);
		Assert.True(PlayerPrefs.HasKey("PowerupNahty" + aloitettu));
		Assert.Single(Enumerable.Range(0, 4), i => PlayerPrefs.HasKey("PowerupNahty" + i));
	}

	[Fact]
	public void PowerupUpgradesAreBoughtAndStillThereAfterARestart()
	{
		PeliController pc = Palaava(3, 10000);
		Engine.Click("ShopNappi", "OnMouse");
		Engine.Click("KauppaNakyma1", null);
		Osta(pc, "KauppaObject_Powerup0");
		Osta(pc, "KauppaObject_Powerup1");
		// The two power-up upgrades cost 1000 and 800.
		Assert.Equal(10000 - 1000 - 800, pc.slices);
		Assert.Equal(1, PlayerPrefs.GetInt("KauppaPowerup0"));
		Assert.Equal(1, PlayerPrefs.GetInt("KauppaPowerup1"));
		Assert.Equal(1, Game.Get<PowerupControl>("powerup").yleisLevel);
		PowerupKestaa50ProsenttiaKauemmin();

		Engine.Quit();
		// The game restarts from the same prefs file, so the levels and the longer duration must
		// come back from the saved keys alone.
		Game.Start(PlayerPrefs.FilePath, true);
		Engine.Run(1.5f);
		pc = Game.Get<PeliController>("PeliController");
		Assert.Equal(1, pc.powerupUpgrades[0].level);
		Assert.Equal(1, pc.powerupUpgrades[1].level);
		PowerupKestaa50ProsenttiaKauemmin();
	}

	// the balloon's next power-up runs its time and half as long again ("+50% duration")
	static void PowerupKestaa50ProsenttiaKauemmin()
	{
		PowerupControl puc = Game.Get<PowerupControl>("powerup");
		Engine.Click("powerup", null);
		Engine.Run(2f);
		Poweruplaskin laskin = Assert.Single(puc.iLaskimet);
		// The duration is half as long again, less the 2 s already run, in integer seconds: an
		// aika of 25 gives 37 - 2 = 35, shown as "0:35".
		int jaljella = puc.pUps[laskin.nro].aika * 3 / 2 - 2;
		Assert.Equal(jaljella / 60 + ":" + (jaljella % 60).ToString("00"), laskin.aikaTeksti.text);
	}

	[Fact]
	public void PetAndLocationUpgradesAreSavedAndTheLocationBannerShown()
	{
		PeliController pc = Palaava(3, 10000);
		Engine.Click("ShopNappi", "OnMouse");
		Engine.Click("KauppaNakyma2", null);
		Osta(pc, "KauppaObject_Ymparisto0");
		// The pet upgrade costs 500 and the location 1000, and each also sets its shown index
		// (SWIndeksi2, SWIndeksi) to the new level.
		Assert.Equal(1, pc.elainlevel);
		Assert.Equal(1, PlayerPrefs.GetInt("ElainLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("SWIndeksi2"));
		Assert.Equal(1, PlayerPrefs.GetInt("KauppaYmparisto0"));

		Osta(pc, "KauppaObject_Ymparisto1");
		Assert.Equal(10000 - 500 - 1000, pc.slices);
		Assert.Equal(1, pc.ymparistolevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Ymparistolevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("SWIndeksi"));
		// The black bar shows at once and is gone 8 s later, when the motel message is up.
		Assert.True(pc.mustaPalkkiControl.mainObjt.activeSelf);
		Assert.Same(pc.OnkoYo() ? pc.paikka[1].yoSprite : pc.paikka[1].sprite, Game.Get<SpriteRenderer>("YmparistoTausta").sprite); // the night background from 22 to 6
		Engine.Run(8f);
		Assert.False(pc.mustaPalkkiControl.mainObjt.activeSelf);
		Assert.StartsWith("You bought the motel!", Teksti("Ikkuna/tausta_teksti"));
	}

	[Fact]
	public void ATripPaysItsXpWhenItEnds()
	{
		PeliController pc = Palaava(3, 1000);
		long exp = pc.exp;
		Engine.Click("ShopNappi", "OnMouse");
		Engine.Click("KauppaNakyma2", null);
		Osta(pc, "KauppaObject_Ymparisto2");
		Engine.Run(2f);
		// The trip costs 300 of the 1000 coins.
		Assert.Equal(700, pc.slices);
		Assert.Equal(1, PlayerPrefs.GetInt("ElokuvaKayty1"));
		// The camera stays at x -120 during the trip and is back at 0 once its kesto has run.
		Assert.Equal(-120f, GameObject.Find("Main Camera").transform.position.x);

		Engine.Run(pc.elokuva[1].myPrefab.GetComponent<ElokuvaKohtaus>().kesto);
		long palkinto = 500;   // the cinema, the cheapest trip, pays the least (the zoo, elokuva[0], more)
		Assert.True(palkinto < pc.elokuva[0].palkintoExp);
		Assert.Equal("You gained\n" + Tietoja.MuotoileRahamaaraLong(palkinto) + " xp!", Teksti("Ikkuna/tausta_teksti"));
		Assert.Equal(0f, GameObject.Find("Main Camera").transform.position.x);
		Engine.Click("Continue_nappi", "OnMouse");
		Engine.Run(3f);
		// The xp is added only after Continue and the 3 s that follow it.
		Assert.Equal(exp + palkinto, pc.exp);
	}

	[Fact]
	public void SwitchingTheShownLocationAndPetKeepsToWhatIsOwned()
	{
		// The player owns location level 2 and pet level 3, and both are shown at their highest.
		PeliController pc = Palaava(12, 0, ("Ymparistolevel", 2), ("ElainLevel", 3), ("SWIndeksi", 2), ("SWIndeksi2", 3));
		Engine.Click("MenuNappi", "OnMouse");
		Engine.Run(1f);
		Engine.Click("Menu_Switch", "OnMouse");
		Engine.Run(1f);
		Engine.Click("Switch_Ymparisto+", "OnMouse");
		Engine.Click("Switch_Ymparisto-", "OnMouse");
		Engine.Click("Switch_Elain-", "OnMouse");
		Engine.Click("Switch_Elain-", "OnMouse");
		// Expecting index 1 after + then - means that + from location 2, the highest owned, does
		// not move it; the pet goes from 3 to 1.
		Assert.Same(pc.paikka[1].pikkuKuva, Game.Get<SpriteRenderer>("VaihtuvaYmparistoKuva").sprite);
		Engine.Click("Switch_HyvaksyValinta", "OnMouse");

		Assert.Equal(1, PlayerPrefs.GetInt("SWIndeksi"));
		Assert.Equal(1, PlayerPrefs.GetInt("SWIndeksi2"));
		Assert.Same(pc.OnkoYo() ? pc.paikka[1].yoSprite : pc.paikka[1].sprite, Game.Get<SpriteRenderer>("YmparistoTausta").sprite); // the night background from 22 to 6
		// Switching changes only what is shown, not the owned level.
		Assert.Equal(2, pc.ymparistolevel);
	}

	[Fact]
	public void VirtualCardsAreExchangedForCoinsOnlyWhenThereAreEnough()
	{
		PeliController pc = Palaava(3, 0);
		Engine.Click("MenuNappi", "OnMouse");
		Engine.Run(1f);
		Engine.Click("Menu_Coins", "OnMouse");
		Engine.Run(1f);
		Engine.Click("Vaihtoraha1", "OnMouse");
		Engine.Frame();
		Engine.Click("Y_nappi", "OnMouse");
		Engine.Run(3f);
		Assert.Equal(9, pc.setelit);
		// One card buys 5000 coins times the exchange multiplier.
		Assert.Equal(5000L * pc.HaeVaihtocoinsKerroin(), pc.slices);

		long kolikot = pc.slices;
		Engine.Click("Vaihtoraha2", "OnMouse");   // 5 cards, 9 held
		Engine.Frame();
		Engine.Click("Y_nappi", "OnMouse");
		Engine.Run(3f);
		Engine.Click("Vaihtoraha3", "OnMouse");   // 20 cards, 4 held
		Engine.Frame();
		Engine.Click("Y_nappi", "OnMouse");
		Engine.Run(3f);
		// Only the 5-card exchange goes through: 9 - 5 = 4 cards and 30000 coins times the
		// multiplier, while the 20-card exchange is refused.
		Assert.Equal(4, pc.setelit);
		Assert.Equal(kolikot + 30000L * pc.HaeVaihtocoinsKerroin(), pc.slices);
	}
}
