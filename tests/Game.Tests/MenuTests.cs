/*
 * Each test loads a returning player through Game.Returning, then drives the scene by clicks,
 * frame runs and direct calls on PeliController. It checks the controller's fields, the saved
 * PlayerPrefs and the texts on screen. Engine and PlayerPrefs path are shared process-wide state
 * that every Game.Start resets, which is why the assembly attribute in Game.cs runs the tests one
 * at a time. Teksti and UITeksti read the string of a named object's TextMesh or UI Text, found
 * through Engine.FindAny.
 */
using UnityEngine;
using Xunit;

// Friends, stats, saving, seasons, social extras, menus and the author's test components, as the player reaches them.
public class MenuTests
{
	/// <summary>
	/// Used for world-space TextMesh texts such as tausta_teksti, the text of the game's pop-up
	/// windows.
	/// </summary>
	static string Teksti(string nimi) { return Engine.FindAny(nimi).GetComponent<TextMesh>().text; }
	/// <summary>
	/// The stats page labels are UI Text components, so they need this second reader.
	/// </summary>
	static string UITeksti(string nimi) { return Engine.FindAny(nimi).GetComponent<UnityEngine.UI.Text>().text; }

	[Fact]
	public void FriendsGiftIsTakenOnceThenTheFriendsGarageIsVisited()
	{
		PeliController pc = Game.Returning();
		FriendsControl fc = Game.Get<FriendsControl>("FriendControl");
		// Feeds the friend data the way the server's reply would arrive; the asserts below check
		// that exactly one friend was parsed and which fields landed in vKoodi and elainLevel.
		pc.VastaanotaOmatTiedot("k7|Matti|3,0,5|57,17,29,0,-1,1,5|12|4|1|2#1#0");
		KaveriJ kaveri = Assert.Single(fc.kaverit);
		Assert.Equal(new[] { 57, 17, 29, 0, -1, 1, 5 }, kaveri.vKoodi);
		Assert.Equal(2, kaveri.elainLevel);
		Assert.True(fc.OnkoKaverina("Matti"));
		// Both balances are taken before the tap because the gift may pay in coins or in cards;
		// the assert below accepts a rise in either.
		long kolikot = pc.slices;
		int vc = pc.setelit;

		// First tap on the friend's entry takes the pending gift; four seconds cover its pop-up
		// and payout.
		pc.OnKaveriKohtaPainettu(0);
		Engine.Run(4f);
		// The taken gift is saved per friend id, as KaveriGiftOtettu plus the id, and the friend's
		// giftattu drops to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("KaveriGiftOtettuk7"));
		Assert.Equal(0, fc.kaverit[0].giftattu);
		Assert.True(pc.slices > kolikot || pc.setelit > vc);
		Assert.Equal("Connection error!", Teksti("tausta_teksti")); // the server did not hear of it
		// Dismisses the error window so the next tap acts on the friend list.
		Engine.Click("Continue_nappi", "OnMouse");

		// With giftattu now 0 the same tap opens kaverivalintaikkuna instead of paying again.
		pc.OnKaveriKohtaPainettu(0); // no gift now: the friend's window
		Assert.True(pc.kaverivalintaikkuna.activeSelf);
		Assert.Equal("Matti", fc.valintaNimiTeksti.text);
		Engine.Click("ylaPalkkiVCTarkastelu", "OnMouse"); // the top bar opens no menu over the friend's window
		Assert.False(pc.alaMenut[2].activeSelf);
		// Visiting goes through the wrapper; after a second paikkatila is VarastoKaveri, and the
		// leave button brings it back to Kerjays.
		pc.VieraileKaverinGaragessaWrapper();
		Engine.Run(1f);
		Assert.Equal(PaikkaTilat.VarastoKaveri, pc.paikkatila);
		Engine.Click("VarastoPoistuKaveri", "OnMouse");
		Engine.Run(1f);
		Assert.Equal(PaikkaTilat.Kerjays, pc.paikkatila);
	}

	[Fact]
	public void StatsPageShowsTheSavedRecordsAndUnsignedLeaderboardsAskToConnect()
	{
		// Each tuple is written to PlayerPrefs before the second start, so the stats page reads
		// them as records of an earlier session.
		PeliController pc = Game.Returning(("KolikoitaHeitetty", 1500), ("VCKaytetty", 30), ("Taskeja", 4), ("PongVoitot", 3), ("BussimatkaYhteensa", 5200), ("JackOmaScore", 77));
		Engine.Click("MenuNappi", "OnMouse");
		Engine.Run(0.5f);
		Engine.Click("Menu_Stats", "OnMouse");

		// Numbers are shown with thousands separators and the bus distance with a px suffix, e.g.
		// 5200 is shown as 5,200 px.
		Assert.Equal("1,500", UITeksti("KolikoitaHeitetty"));
		Assert.Equal("30", UITeksti("ennatysVCKaytetty"));
		Assert.Equal("4", UITeksti("ennatysTasks"));
		Assert.Equal("3", UITeksti("ennatysPong"));
		Assert.Equal("5,200 px", UITeksti("ennatysBussimatka"));
		Assert.Equal("77", UITeksti("ennatysJackScore"));

		// With no signed-in account the leaderboard button ends in a question asking to connect
		// rather than in the boards.
		Engine.Click("AvaaLeaderboards", "OnMouse");
		Engine.Run(1f);
		Assert.Equal("Connect to Google Play?", Teksti("tausta_teksti"));
	}

	[Fact]
	public void PauseSavesCloudSaveNeedsSignInAndResetStartsANewGame()
	{
		PeliController pc = Game.Returning();
		string prefs = PlayerPrefs.FilePath;
		// Only the in-memory balance is raised; the pause round trip is what writes it to Setelit.
		pc.setelit += 7;
		Engine.Pause(true);
		Engine.Pause(false);
		Assert.Equal(pc.setelit, PlayerPrefs.GetInt("Setelit"));
		int vc = pc.setelit;

		// A further start on the same prefs file proves the saved value survives a reload.
		Game.Start(prefs, true);
		Engine.Run(1.5f);
		pc = Game.Get<PeliController>("PeliController");
		Assert.Equal(vc, pc.setelit);

		// Cloud save asks to connect first; answering yes with no account available leaves no
		// window open after a second.
		pc.StartCoroutine(pc.SaveToCloudUI());
		Engine.Run(1f);
		Assert.Equal("Connect to Google Play?", Teksti("tausta_teksti"));
		pc.AsetaYNVastaus(true);
		Engine.Run(1f);
		Assert.False(pc.OnkoIkkunaAuki());

		// Reset asks two questions, each answered yes half a second apart; afterwards Level is
		// gone and the tutorial counter is below 50 again.
		pc.StartCoroutine(pc.ResetGame());
		Engine.Run(0.5f);
		pc.AsetaYNVastaus(true);
		Engine.Run(0.5f);
		pc.AsetaYNVastaus(true);
		Engine.Run(1f);
		Assert.False(PlayerPrefs.HasKey("Level"));
		// The controller is fetched anew here rather than read from pc.
		Assert.True(Game.Get<PeliController>("PeliController").tutorial < 50);
	}

	[Fact]
	public void SeasonGiftIsGivenOnceAndTheSaleLayoutSet()
	{
		PeliController pc = Game.Returning();
		// Each pair brackets a season's edge by month and day, e.g. month 12 day 24 is inside the
		// Christmas window while day 19 is not.
		Assert.True(pc.OnkoJouluAika(12, 24));
		Assert.False(pc.OnkoJouluAika(12, 19));
		Assert.True(pc.OnkoYstavanpaivanAika(2, 14));
		Assert.False(pc.OnkoYstavanpaivanAika(2, 20));
		Assert.True(pc.OnkoHalloweenAika(11, 2));
		Assert.False(pc.OnkoHalloweenAika(11, 4));
		int vc = pc.setelit;

		// Called twice, yet cards grow by 2 and not 4: the second greeting adds nothing and
		// JouluToivotus holds 1.
		pc.HyvaaJoulua();
		pc.HyvaaJoulua();
		// Setting the prices switches the current sale in jouluScript; the Halloween call then
		// replaces it.
		pc.AsetaJouluHinnatjaObjektit();
		Assert.Equal(vc + 2, pc.setelit);
		Assert.Equal(1, PlayerPrefs.GetInt("JouluToivotus"));
		Assert.Equal(Alennukset.Joulu, pc.jouluScript.HaeNykyinenAle());

		pc.AsetaHalloweenHinnatjaObjektit();
		Assert.Equal(Alennukset.Halloween, pc.jouluScript.HaeNykyinenAle());
	}

	[Fact]
	public void FacebookLikePaysTwoCardsOnReturnAndTheTelescopeMovesTheBeggar()
	{
		PeliController pc = Game.Returning();
		int vc = pc.setelit;
		// Confirming the like saves FBTykkays as 1; the two cards come on the resume after a
		// pause, which raises the key to 2.
		Engine.Click("LikeUsFB", "OnMouse");
		Engine.Run(0.5f);
		pc.AsetaYNVastaus(true);
		Engine.Run(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("FBTykkays"));
		Engine.Pause(true);
		Engine.Pause(false);
		Engine.Run(2f);
		Assert.Equal(vc + 2, pc.setelit);
		Assert.Equal(2, PlayerPrefs.GetInt("FBTykkays"));

		Transform kerjalainen = GameObject.Find("Kerjalainen").transform;
		float y = kerjalainen.position.y;
		// Each telescope tap toggles the beggar 100 units up and back; the third argument compares
		// to 3 decimal places.
		Engine.Click("Kaukoputki", "OnMouse");
		Assert.Equal(y + 100, kerjalainen.position.y, 3);
		Engine.Click("Kaukoputki", "OnMouse");
		Assert.Equal(y, kerjalainen.position.y, 3);
	}

	[Fact]
	public void MenuOptionsAreSavedAndTheArrowsMoveTheCamera()
	{
		PeliController pc = Game.Returning();
		Engine.Click("MenuNappi", "OnMouse");
		Engine.Run(0.5f);
		// alaMenut holds the menu pages; as the clicks show, 0 is the main page, 3 options and 4
		// the exchange page.
		Assert.True(pc.alaMenut[0].activeSelf);
		Engine.Click("Menu_Options", "OnMouse");
		Assert.True(pc.alaMenut[3].activeSelf);
		Assert.False(pc.alaMenut[0].activeSelf);
		// Each checkbox tap turns its setting off, saving 0, and the sound flag reaches
		// MusicManager at once.
		Engine.Click("SfxCB", "OnMouse");
		Engine.Click("Notification1CB", "OnMouse");
		Assert.Equal(0, PlayerPrefs.GetInt("Sfx"));
		Assert.Equal(0, PlayerPrefs.GetInt("Notification1"));
		Assert.False(Game.Get<MusicManager>("MusicManager").kaytaSfx);
		Engine.Click("MenuBackNappi", "OnMouse");
		Assert.True(pc.alaMenut[0].activeSelf);
		Engine.Click("MenuNappi", "OnMouse");
		Engine.Run(0.5f);
		// Pressing MenuNappi on an open menu closes it and leaves ikkunatila at eiMikaan.
		Assert.Equal(IkkunaTilat.eiMikaan, pc.ikkunatila);
		Engine.Click("ylaPalkkiCoinsTarkastelu", "OnMouse"); // the top bar's shortcut opens the menu at the exchange page
		Engine.Run(0.5f);
		Assert.True(pc.alaMenut[4].activeSelf);
		Engine.Click("MenuNappi", "OnMouse");
		Engine.Run(0.5f);

		Transform kamera = GameObject.Find("Main Camera").transform;
		// The arrows move the camera 40 units per step: left goes to x -40 with paikkatila
		// Tyopaikka, right back to 0.
		Engine.Click("NuoliVasen", "OnMouse");
		Assert.Equal(-40f, kamera.position.x);
		Assert.Equal(PaikkaTilat.Tyopaikka, pc.paikkatila);
		Engine.Click("NuoliOikea", "OnMouse");
		Assert.Equal(0f, kamera.position.x);
	}

	[Fact]
	public void TestComponentStoresALongInTwoInts()
	{
		Game.Returning();
		// Sends the message xx to the Testit object; 3.5 seconds let its routine run to the end.
		Engine.Click("Testit", "xx");
		Engine.Run(3.5f);
		// The long is written as two int keys, and both are checked for their exact values.
		Assert.Equal(5, PlayerPrefs.GetInt("kertomatInt"));
		Assert.Equal(100000000, PlayerPrefs.GetInt("ylijaama"));
	}
}
