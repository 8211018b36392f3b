using System.Linq;
using UnityEngine;
using Xunit;

// The game's start: PeliController's Awake and Start on a new and on a saved game, and the tutorial's first steps.
public class StartTests
{
	static PeliController Pc() { return Game.Get<PeliController>("PeliController"); }
	static string Teksti(string nimi) { return Engine.FindAny(nimi).GetComponent<TextMesh>().text; }

	// a tap on the screen throws a coin (the full-screen "Bansku" collider), a few times, as the tutorial asks
	static void HeitaKolikoita(int kerrat)
	{
		// 0.3 s between taps gives each thrown coin time to land.
		for (int i = 0; i < kerrat; i++) { Engine.Click("Bansku", null); Engine.Run(0.3f); }
	}

	// taps each coin that a passer-by has thrown (once), until the tutorial moves on
	static void KeraaKolikoita(PeliController pc, int vaihe)
	{
		var napautetut = new System.Collections.Generic.HashSet<GameObject>();
		// At most 120 rounds of 0.5 s, that is 60 s. It stops as soon as the tutorial leaves the
		// step.
		for (int t = 0; t < 120 && pc.tutorial == vaihe; t++)
		{
			// ToArray takes a snapshot, since a tap may remove coins from Engine.Live.
			foreach (GameObject kolikko in Engine.Live.Where(g => g.name == "HeittoKolikko(Clone)" && g.activeInHierarchy).ToArray())
				if (napautetut.Add(kolikko)) kolikko.GetComponent<OnMouse>().OnMouseDown();
			Engine.Run(0.5f);
		}
	}

	[Fact]
	public void NewGameStartsTheTutorialAndRunsMinutesWithoutException()
	{
		Game.Start();
		Engine.Run(150f);

		Assert.Empty(Engine.Errors);
		PeliController pc = Pc();
		Assert.Equal(1, pc.tutorial);
		Assert.Equal("1|12", Teksti("tutTekstia"));
		Assert.Equal("Tap the screen to throw some coins", Teksti("tutTekstia3"));
		Assert.False(pc.kauppaObject.activeSelf);              // AlustaKauppaObjektit found the lock panels and closed the shop
		Assert.False(Engine.FindAny("CPMLocked9").activeSelf);
		Assert.Equal(pc.paikka[0].lemmikinPaikka, GameObject.Find("Lemmikki").transform.position);   // VaihdaYmparisto(0)
		Assert.False(PlayerPrefs.HasKey("Level"));              // nothing is saved before the tutorial lets it
	}

	[Fact]
	public void SavedGameLoadsAndQuitSavesItAgain()
	{
		string prefs = Game.Start();
		foreach (var (avain, arvo) in new[] { ("Tutorial", 50), ("Level", 5), ("Exp", 5100), ("Slices", 12345), ("Setelit", 7),
			("Ymparistolevel", 1), ("ElainLevel", 2), ("KauppaCPM1", 3), ("KauppaPowerup0", 1), ("KauppaPowerup1", 2), ("KauppaYmparisto0", 2), ("KolikoitaHeitetty", 321) })
			PlayerPrefs.SetInt(avain, arvo);
		PlayerPrefs.Save();

		Game.Start(prefs, true);
		Engine.Run(5f);
		PeliController pc = Pc();
		Assert.Empty(Engine.Errors);
		Assert.Equal(5, pc.level);
		Assert.Equal("5", Teksti("LevelTeksti"));
		Assert.True(pc.slices >= 12345);
		Assert.Equal(7, pc.setelit);
		Assert.Equal(1, pc.ymparistolevel);
		Assert.Equal(2, pc.elainlevel);
		Assert.Equal(3, pc.cpmUpgrades[1].level);
		Assert.Equal(10 + 20 + 40, pc.slicesMin);              // the recycling levels bought: coins a minute
		Assert.Equal(1, pc.powerupUpgrades[0].level);          // the duration upgrade is saved as "KauppaPowerup0" too
		Assert.Equal(2, pc.powerupUpgrades[1].level);
		Assert.Equal(2, pc.ymparistoUpgrades[0].level);
		Assert.Null(GameObject.Find("TutorialSormi"));          // the finished tutorial's finger is gone

		HeitaKolikoita(3);
		Engine.Run(3f);
		long kolikot = pc.slices;
		// Quitting saves. The restart below reads only what was saved here.
		Engine.Quit();

		Game.Start(prefs, true);                                // its first frame runs Start and LataaTiedot
		pc = Pc();
		Assert.Equal(kolikot, pc.slices);
		// The 3 throws above add to the saved 321.
		Assert.Equal(324, PlayerPrefs.GetInt("KolikoitaHeitetty"));
		Assert.Equal(3, pc.cpmUpgrades[1].level);
		Assert.Equal(1, pc.ymparistolevel);
		Engine.Run(60f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TutorialFirstStepsAdvanceAsTheTextsSay()
	{
		Game.Start();
		Engine.Run(3f);
		PeliController pc = Pc();

		HeitaKolikoita(11);                                     // 1: "Tap the screen to throw some coins"
		Engine.Run(2f);
		Assert.Equal(2, pc.tutorial);
		Assert.Equal("Tap the coins to collect them", Teksti("tutTekstia3"));

		KeraaKolikoita(pc, 2);                                  // 2: two coins from the passers-by
		Assert.Equal(3, pc.tutorial);
		Assert.Equal("Open the shop", Teksti("tutTekstia3"));

		Engine.Click("ShopNappi", null);                        // 3
		Engine.Run(1f);
		Assert.Equal(4, pc.tutorial);
		Assert.True(pc.kauppaObject.activeSelf);
		Assert.Equal("Buy a recycling-upgrade", Teksti("tutTekstia3"));

		long kolikot = pc.slices;
		Engine.Click("KauppaObject_CPM1", null);                // 4: buy it, yes
		Engine.Run(1f);
		Engine.Click("Y_nappi", null);
		Engine.Run(1f);
		Assert.Equal(1, pc.subTutorial);
		Assert.Equal(1, pc.cpmUpgrades[1].level);
		// One recycling level gives 10 coins a minute.
		Assert.Equal(10f, pc.slicesMin);
		Assert.True(pc.slices < kolikot);

		Engine.Click("Kauppa", null);                           // a tap anywhere, then "Now close the shop"
		Engine.Run(1f);
		Assert.Equal("Now close the shop", Teksti("tutTekstia3"));
		Engine.Click("ShopNappi", null);
		Engine.Run(1f);
		Assert.Equal(5, pc.tutorial);
		Assert.Equal("Wait for the powerup-balloon", Teksti("tutTekstia3"));
		Assert.Empty(Engine.Errors);
	}
}
