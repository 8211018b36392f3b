/*
 * Drives Change on Tour, the garage and the wardrobe through taps on named objects, with a few
 * direct calls to open views. Each test builds a save with Pelaaja, restarts the game from it and
 * then checks coins, Virtual Cards, saved keys and shown texts after each tap. Two tests quit and
 * restart to check what was saved or what happened while the player was away.
 */
using System;
using UnityEngine;
using Xunit;

// Change on Tour, the garage, the wardrobe: taps as the player makes them.
public class TourGarageTests
{
	// A returning player at level 30 with the tutorial done, coins and Virtual Cards; location level as given.
	static PeliController Pelaaja(int ymparistolevel, out string prefs, bool tourOstettu = false)
	{
		// A first start only to learn the prefs file; the keys below are written to it and the
		// second start loads them.
		prefs = Game.Start();
		if (tourOstettu) // bought earlier, its tutorial done, one beggar on board
		{
			PlayerPrefs.SetInt("ImperiumOstettu", 1);
			PlayerPrefs.SetInt("ImperiumTutorial", 50);
			PlayerPrefs.SetString("ImperiumVKoodi0", "57,17,29,0,-1,1,5,0");
		}
		PlayerPrefs.SetInt("Tutorial", 50);
		PlayerPrefs.SetInt("Level", 30);
		PlayerPrefs.SetInt("Ymparistolevel", ymparistolevel);
		PlayerPrefs.SetInt("Setelit", 500);
		Tietoja.TallennaLong("Slices", 5000000L);
		PlayerPrefs.Save();
		Game.Start(prefs, true);
		Engine.Run(2f);
		return Game.Get<PeliController>("PeliController");
	}

	static void Tap(string name, string component = "OnMouse")
	{
		// Fails with the object's name when no active object took the tap, then lets half a second
		// run so the answer can appear.
		Assert.True(Engine.Click(name, component), "no active " + name);
		Engine.Run(0.5f);
	}

	/// <summary>
	/// GameObject.Find only finds active objects, so a hidden text fails here with a null
	/// reference.
	/// </summary>
	static string Teksti(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	[Fact]
	public void ChangeOnTourIsBoughtAndATripToPennyVillagePaysTheLoot()
	{
		PeliController pc = Pelaaja(0, out _);
		Imperium imperium = Game.Get<Imperium>("Imperium");

		// Buying Change on Tour costs 20 of the 500 cards.
		Tap("ImperiumOstaNappi"); Tap("OstaImperiumVc"); Tap("Y_nappi");
		Assert.Equal(480, pc.setelit);
		Assert.Equal("Choose your first beggar\nof change on tour", Teksti("tutTekstia2"));
		// The first passenger is chosen and its clothing code saved to slot 0.
		Tap("Valittava1");
		Assert.Equal(1, imperium.HaeKerjalaistenMaara());
		Assert.NotEqual("", PlayerPrefs.GetString("ImperiumVKoodi0"));

		Tap("AvaaKartta");
		Tap("Kaupunki2", "OnMouseImperium");
		// A town above the player's level only shows its unlock level.
		Assert.Equal("Unlocked at\nlevel 35", Teksti("tausta_teksti"));
		Tap("Continue_nappi");
		Tap("Kaupunki0", "OnMouseImperium");
		Assert.Equal("Penny Village", Teksti("ImperiumPaikka/Nimi"));
		Tap("Imperium_AloitaMatka"); Tap("Y_nappi");
		Assert.True(imperium.matkalla);
		// The trip's loot is fixed and saved when it starts.
		Assert.Equal(20000L, Tietoja.LataaLong("nSaatavaRahamaara"));
		Assert.Equal(4, PlayerPrefs.GetInt("nSaatavaVC")); // the tutorial's first trip

		Engine.Run(12f);
		Tap("AvaaKartta"); Tap("SkippaaMatka"); Tap("Y_nappi"); // free in the tutorial
		Assert.Equal(480, pc.setelit);
		Engine.Run(20f);
		Assert.False(imperium.matkalla);
		Assert.Equal("Collect your prize!", Teksti("tutTekstia2"));
		Assert.Equal(0.1f, imperium.paikka[0].palautumisPr, 2); // Penny Village recovers from 10 %

		Tap("Imperium_PalkintoObj");
		Engine.Run(10f);
		Tap("CollectNappi");
		Engine.Run(4f);
		// 5,000,000 plus the 20,000 of the trip; the cards rise from 480 to 484.
		Assert.Equal(5020000L, pc.slices);
		Assert.Equal(484, pc.setelit);
		Assert.Equal(100, imperium.imperiumExp);

		// the recovery: free in the tutorial, then the tutorial ends
		Tap("AvaaKartta"); Tap("Kaupunki0", "OnMouseImperium");
		Assert.Equal("Penny Village is running low on\nresources since your crew recently\nwas there. Fill the resources", Teksti("tutTekstia2"));
		// Skipping the refill is free here and fills the town to 1; the tutorial then stores 50 as
		// done.
		Tap("ImperiumSkipPalautuminen"); Tap("Y_nappi");
		Assert.Equal(1f, imperium.paikka[0].palautumisPr);
		Assert.Equal(50, PlayerPrefs.GetInt("ImperiumTutorial"));
	}

	[Fact]
	public void UpgradesCostTheirPriceAndLockedOnesAreRefused()
	{
		PeliController pc = Pelaaja(0, out _, true);
		Imperium imperium = Game.Get<Imperium>("Imperium");
		// Opens the shop directly rather than by tapping.
		pc.AvaaImperiumKauppa(true);

		Tap("Upgrade0", "OnMouseImperium"); Tap("Y_nappi");
		// The first upgrade takes 3,000,000 of the 5,000,000 coins.
		Assert.Equal(2000000L, pc.slices);
		Assert.Equal(1, PlayerPrefs.GetInt("ImperiumUpgrade0"));
		Assert.Equal(499, imperium.LaskeMatkaAika(0)); // 600 s / 1.2, cut to whole seconds

		Tap("Upgrade5", "OnMouseImperium"); // Dollar City recovery: level 40
		Assert.Equal("Unlocked at\nlevel 40", Teksti("ImperiumKauppa/Upgrade5/Kuvaus"));
		// A locked upgrade is refused: no level saved and the coins unchanged.
		Assert.Equal(0, PlayerPrefs.GetInt("ImperiumUpgrade5"));
		Assert.Equal(2000000L, pc.slices);

		Tap("Upgrade1", "OnMouseImperium"); Tap("Y_nappi"); // a second passenger, chosen like the first
		// The second passenger costs 5 cards.
		Assert.Equal(495, pc.setelit);
		Tap("Valittava0");
		Assert.Equal(2, imperium.HaeKerjalaistenMaara());
		Assert.NotNull(GameObject.Find("ImperiumKerjalainen1"));
		// The chosen candidate's code is copied into slot 1.
		Assert.Equal(PlayerPrefs.GetString("ValittavanVKoodi0"), PlayerPrefs.GetString("ImperiumVKoodi1"));
	}

	[Fact]
	public void ATripEndsAndTheTownRecoversWhileThePlayerIsAway()
	{
		PeliController pc = Pelaaja(0, out string prefs, true);
		Imperium imperium = Game.Get<Imperium>("Imperium");
		// Opens Penny Village directly.
		pc.AvaaImperiumPaikka(true, 0);
		Tap("Imperium_AloitaMatka"); Tap("Y_nappi");
		// The trip started before quitting is what the next start has to finish.
		Engine.Quit();

		Tietoja.TallennaLong("ViimeksiPelattu", DateTime.Now.AddHours(-1).Ticks); // away for an hour: the 10 min trip is over
		PlayerPrefs.Save();
		Game.Start(prefs, true);
		Engine.Run(25f);
		imperium = Game.Get<Imperium>("Imperium");
		Assert.False(imperium.matkalla);
		// The loot waits to be collected, and the town has started to recover from its low level.
		Assert.True(GameObject.Find("Imperium_PalkintoObj") != null);
		Assert.True(imperium.paikka[0].palautumisPr < 0.2f);
		Engine.Quit();
		Assert.True(PlayerPrefs.GetInt("PalautumisAjastin0") > 3000); // 3600 s * 90 % left

		// Two hours away covers the rest of the recovery, so the town is full on the next start.
		Tietoja.TallennaLong("ViimeksiPelattu", DateTime.Now.AddHours(-2).Ticks);
		PlayerPrefs.Save();
		Game.Start(prefs, true);
		Engine.Run(2f);
		Assert.Equal(1f, Game.Get<Imperium>("Imperium").paikka[0].palautumisPr);
	}

	[Fact]
	public void TheGarageTutorialLeadsInAndAnItemIsBoughtAndShown()
	{
		PeliController pc = Pelaaja(1, out _);
		VarastoControl varasto = Game.Get<VarastoControl>("Varasto");
		// Location level 1 unlocks the garage, and its tutorial starts at 1.
		Assert.Equal("Garage unlocked!", Teksti("tausta_teksti"));
		Tap("Continue_nappi");
		Assert.Equal(1, PlayerPrefs.GetInt("VarastoTutorial"));

		// The first tap has no wait after it; the second moves the view into the garage.
		Engine.Click("NuoliOikea", "OnMouse"); // the right arrow, tapped twice
		Tap("NuoliOikea");
		Assert.Equal(PaikkaTilat.Varasto, pc.paikkatila);
		Assert.Equal(2, PlayerPrefs.GetInt("VarastoTutorial"));
		Tap("AvaaDecorateValinta");
		Tap("Decorate+");
		// Decorate+ steps to the next car in category 0.
		Assert.Equal("Car 2", Teksti("VarastoTarkastelu/Nimi"));
		Tap("DecorateOsta"); Tap("Y_nappi");
		// Car 2 costs 5 cards; ownership is saved per category and item, and the bought car
		// becomes the current one.
		Assert.Equal(495, pc.setelit);
		Assert.Equal(1, PlayerPrefs.GetInt("Sisustus_0_1"));
		Assert.Equal(1, varasto.HaeNykyisetSisustukset()[0]);
		SpriteRenderer auto = Game.Get<SpriteRenderer>("Varasto/Kategoria0");
		Assert.Same(varasto.kategoriat[0].valinnat[1].kuva, auto.sprite);   // the bought car is drawn

		Tap("Decorate+"); // Car 3 needs the bungalow
		Assert.Equal("You need a Bungalow to\nunlock this", Teksti("VarastoTarkastelu/Kuvaus"));
		// No buy button shows for an item whose condition isn't met.
		Assert.Null(GameObject.Find("VarastoTarkastelu/DecorateOsta"));
		Tap("Decorate-"); Tap("Decorate-"); Tap("DecorateVaihda"); // back to the first car, owned
		Assert.Equal(0, PlayerPrefs.GetInt("NykyinenSisustus_0"));
		Assert.Same(varasto.kategoriat[0].valinnat[0].kuva, auto.sprite);

		Tap("SuljeDecorateValinta"); Tap("PoistuVarastosta");
		// Leaving the garage ends its tutorial.
		Assert.Equal(50, PlayerPrefs.GetInt("VarastoTutorial"));
	}

	[Fact]
	public void WardrobeBuysAndWearsAndKeepsRewardClothesLocked()
	{
		PeliController pc = Pelaaja(0, out string prefs);
		// Opening the wardrobe shows the shirt worn now.
		Tap("Aloita_Vaatevaihto");
		Assert.Equal("Shirt 57", Teksti("Vaatevaihto_Nimiteksti"));
		Tap("Vaate+");
		Assert.Equal("Shirt 6", Teksti("Vaatevaihto_Nimiteksti")); // the cheapest for sale: shirts 1-5 are level rewards
		Assert.Equal("3,500", Teksti("Vaatevaihto_Hintateksti"));
		Tap("buynappi"); Tap("Y_nappi");
		// Shirt 6 costs 3,500 coins, so 5,000,000 becomes 4,996,500, and the beggar wears it at
		// once.
		Assert.Equal(4996500L, pc.slices);
		Assert.Equal(1, PlayerPrefs.GetInt("paita6"));
		Assert.Equal(6, Game.Get<Ihminen>("Kerjalainen").HaeVaateKoodiInt()[0]);

		Tap("hattuV");
		Tap("AvaaVaateGrid");
		PelaajaController pec = Game.Get<PelaajaController>("PeliController");
		// Picked through the grid's handler, as a tap on that element would.
		pec.OnGridElementPainettu(71); // the last, locked: a hire reward
		Assert.Equal("???", Teksti("Vaatevaihto_Hintateksti"));
		Assert.Null(GameObject.Find("buynappi"));

		pc.AvaaVaate("hattu", 70); // what hiring a male Emperor Worker does
		Engine.Run(0.5f);
		Assert.Equal("You unlocked\nHat 70!", Teksti("tausta_teksti"));
		// Unlocking shows a notice and marks the hat owned without any payment.
		Assert.True(pec.OnkoVaatettaAvattu("hattu", 70));
		Tap("Continue_nappi");

		pc.AvaaVaateGrid(false);
		Tap("Lopeta_Vaatevaihto");
		Engine.Quit();
		// Leaving the wardrobe and quitting saves the worn clothes; the leading 6 is the shirt
		// bought above.
		Assert.Equal("6,17,29,0,-1,1,5,0", PlayerPrefs.GetString("KerjalaisenVaatekoodi"));
	}
}
