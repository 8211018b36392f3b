/*
 * Tallennettu writes a saved game during one start and loads it with a second start on the same
 * prefs file, so every test plays from a chosen level with 100000 coins and 20 cards. The helpers
 * handle the game's pop-up windows: Kylla waits for the Yes button, checks the start of the
 * question and taps it, while Sulje closes each window with Continue until one starts with the
 * wanted text. Odota and Sulje count frames at 30 per second of game time. Prices and prizes are
 * then checked against those 20 cards and 100000 coins.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The minigames and the garage's machines, played by taps on a saved game.
public class MinigameTests
{
	// A returning player: the tutorial done, the given level, 100 000 coins and 20 Virtual Cards.
	static PeliController Tallennettu(int level, Action lisaa = null)
	{
		string prefs = Game.Start();
		Engine.Frame();	// the day's start (UNBAika) runs a frame after Start
		PlayerPrefs.SetInt("Tutorial", 50);
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("Setelit", 20);
		// Slices is stored as a long, so it goes through Tietoja.TallennaLong rather than SetInt.
		Tietoja.TallennaLong("Slices", 100000L);
		// lisaa runs after the defaults and before the save, so it can add keys or overwrite the
		// defaults.
		if (lisaa != null) lisaa();
		PlayerPrefs.Save();
		// The second start keeps the file and loads the written values; three seconds of frames
		// follow before the controller is read.
		Game.Start(prefs, true);
		Engine.Run(3f);
		return Game.Get<PeliController>("PeliController");
	}

	// Opens the shop's Specials tab.
	static void Kauppa()
	{
		// Opens the shop, then its KauppaNakyma3 tab.
		Engine.Click("ShopNappi", "OnMouse");
		Engine.Click("KauppaNakyma3", "OnMouse");
	}

	static string Teksti() { return GameObject.Find("tausta_teksti").GetComponent<TextMesh>().text; }

	static void Odota(Func<bool> ehto, float sekunnit)
	{
		// Runs at most sekunnit × 30 frames and stops as soon as ehto holds, e.g. 3 seconds gives
		// at most 90 frames; it returns quietly on timeout, so callers assert afterwards.
		for (int i = 0; i < sekunnit * 30 && !ehto(); i++) Engine.Frame();
	}

	// Answers Yes to the question that begins with alku.
	static void Kylla(string alku)
	{
		// Fails the test when the question on screen does not start with alku.
		Odota(() => GameObject.Find("Y_nappi") != null, 3f);
		Assert.StartsWith(alku, Teksti());
		Engine.Click("Y_nappi", "OnMouse");
	}

	// Closes the game's windows until the one that begins with alku; returns its text.
	static string Sulje(string alku, float sekunnit = 20f)
	{
		for (int i = 0; i < sekunnit * 30; i++)
		{
			Engine.Frame();
			// The text is read before the tap because tapping Continue closes the window; windows
			// with other texts are closed and passed over.
			if (GameObject.Find("Continue_nappi") == null) continue;
			string teksti = Teksti();
			Engine.Click("Continue_nappi", "OnMouse");
			if (teksti.StartsWith(alku)) return teksti;
		}
		// Reached when no window with that start appears within sekunnit × 30 frames.
		throw new Xunit.Sdk.XunitException("no window \"" + alku + "\"");
	}

	/// <summary>
	/// Keeps only the digits and parses them, e.g. "You received 1,250" gives 1250; a text with no
	/// digits throws.
	/// </summary>
	static long Luku(string teksti) { return long.Parse(new string(teksti.Where(char.IsDigit).ToArray())); }

	[Fact]
	public void ScratchCardIsBoughtScratchedAndItsThreeOfAKindPaid()
	{
		PeliController pc = Tallennettu(4);
		Kauppa();
		Engine.Click("KauppaObject_Special0", null);
		Kylla("Buy a Scratch card for\n1 Virtual Card?");
		Engine.Frame();
		// One card of the 20 is paid for the ticket.
		Assert.Equal(19, pc.setelit);
		Uhkapelit arpa = Game.Get<Uhkapelit>("Arpa1");
		Engine.Frame();

		// the first ticket never loses: three equal symbols show the win class
		int luokka = Enumerable.Range(0, 13).Single(l => arpa.sRends.Count(r => r.sprite == arpa.voittoluokkaSpritet[l]) == 3);
		// voittoLuokat and voittoOnkoSetelit share the win class index: the prize amount and
		// whether it is paid in cards.
		long voitto = arpa.voittoLuokat[luokka];
		bool vc = arpa.voittoOnkoSetelit[luokka];
		long kolikot = pc.slices;
		// All nine squares are scratched, which finishes the ticket.
		for (int ruutu = 0; ruutu < 9; ruutu++) arpa.RaaputaRuutu(ruutu);

		Sulje("Congratulations");
		Engine.Run(3f);
		// A card prize adds to the 19 left; a coin prize is checked as a lower bound of the class
		// value × 5000 × the exchange multiplier.
		if (vc) Assert.Equal(19 + voitto, pc.setelit);
		else Assert.True(pc.slices >= kolikot + voitto * 5000 * pc.HaeVaihtocoinsKerroin());
		// Unity's overloaded == reports a destroyed component as null, so this checks the ticket
		// was removed.
		Assert.True(arpa == null);
	}

	[Fact]
	public void WheelOfFortuneTakesTheStakeAndPaysTheSegment()
	{
		PeliController pc = Tallennettu(10);
		Kauppa();
		Engine.Click("KauppaObject_Special3", null);
		Kylla("Play Spin 2 win?");
		Engine.Run(0.5f);
		// Two cards were paid for the play in the shop, 20 to 18.
		Assert.Equal(18, pc.setelit);
		TextMesh panos = GameObject.Find("OnnenPyoraManager").GetComponent<TextMesh>();
		Assert.Equal("Bet: 2 VC", panos.text);
		// PanosNappi raises the bet from 2 to 5 VC, which the first spin takes.
		Engine.Click("PanosNappi", "OnMouse");
		Assert.Equal("Bet: 5 VC", panos.text);
		Engine.Click("SpinNappi", "OnMouse");
		Engine.Click("SpinNappi", "OnMouse");	// a second tap while it turns takes nothing
		Assert.Equal(15, pc.setelit);	// the first 2 were paid in the shop
		// Waits out the spin time read from the manager, plus half a second.
		Engine.Run(GameObject.Find("OnnenPyoraManager").GetComponent<OnnenPyoraManager>().pyoritysAika + 0.5f);
		Engine.Click("SpinNappi", "OnMouse");	// one spin a wheel
		Assert.Equal(15, pc.setelit);

		long kolikot = pc.slices;
		string voitto = Sulje("Congratulations");
		Engine.Run(3f);
		// Luku takes the amount from the win text; a card prize adds to 15, any other prize must
		// raise coins by at least that much.
		if (voitto.Contains("virtual cards")) Assert.Equal(15 + Luku(voitto), pc.setelit);
		else Assert.True(pc.slices >= kolikot + Luku(voitto));
		Assert.Null(GameObject.Find("OnnenPyora"));
	}

	[Fact]
	public void PongTakesTheStakeAndPaysDoubleWhenTheStrangerMisses()
	{
		PeliController pc = Tallennettu(4);
		Engine.Click("PongStranger", "OnMouse");
		// The stake is 1,400 coins at level 4 and the win window shows twice that, 2,800.
		Kylla("Challenge stranger\nin pong for\n1,400 coins?");
		Engine.Frame();
		Assert.Equal(100000 - 1400, pc.slices);
		// PongKerrat counts the games played, 1 after this first challenge.
		Assert.Equal(1, PlayerPrefs.GetInt("PongKerrat"));

		PongKuula kuula = Game.Get<PongKuula>("PongPeli/Kuula");
		// After 5.5 seconds the ball is in play, and one more frame moves it upward.
		Engine.Run(5.5f);
		Assert.True(kuula.peliAlkanut);
		float y = kuula.transform.position.y;
		Engine.Frame();
		Assert.True(kuula.transform.position.y > y);

		// the engine's 2D physics: the player's paddle returns the ball, which then passes the stranger's back line
		Engine.Message(kuula, "OnCollisionEnter2D", new Collision2D { gameObject = GameObject.Find("PongPeli/P1") });
		// The paddle hit sets the vertical speed to 4 and the speed multiplier to 1.05.
		Assert.Equal(4f, kuula.yNopeus);
		Assert.Equal(1.05f, kuula.nopeusKerroin, 3);
		long kolikot = pc.slices;
		// Entering the Takaraja2 trigger counts as the stranger's miss and ends the game as a win.
		Engine.Message(kuula, "OnTriggerEnter2D", Game.Get<BoxCollider2D>("PongPeli/Takaraja2"));

		Sulje("Congratulations,\nyou won\n2,800 coins!");
		Engine.Run(3f);
		Assert.True(pc.slices >= kolikot + 2800);
		// PongVoitot counts wins, and the pong object is gone after the win window.
		Assert.Equal(1, PlayerPrefs.GetInt("PongVoitot"));
		Assert.Null(GameObject.Find("PongPeli"));
	}

	[Fact]
	public void PongIsLockedBelowLevelFourAndALossPaysNothing()
	{
		Tallennettu(3);
		Engine.Click("PongStranger", "OnMouse");
		// Below level 4 the tap shows the lock window instead of the challenge question.
		Sulje("P0ng unlocks\nat level 4!");

		// A fresh saved game at level 4 replaces the level 3 one.
		PeliController pc = Tallennettu(4);
		Engine.Click("PongStranger", "OnMouse");
		Kylla("Challenge stranger");
		Engine.Run(6f);
		long kolikot = pc.slices;
		// The ball enters Takaraja1, the other back line, which ends the game as a loss.
		Engine.Message(Game.Get<PongKuula>("PongPeli/Kuula"), "OnTriggerEnter2D", Game.Get<BoxCollider2D>("PongPeli/Takaraja1"));
		Engine.Run(6f);
		Assert.Null(GameObject.Find("PongPeli"));
		// A loss pays nothing, adds to PongHaviotPutkeen and leaves PongVoitot unset.
		Assert.Equal(kolikot, pc.slices);
		Assert.Equal(1, PlayerPrefs.GetInt("PongHaviotPutkeen"));
		Assert.False(PlayerPrefs.HasKey("PongVoitot"));
	}

	// The first column of blocks in row r of the stacker's grid, as the player sees it.
	static int Alku(StackerManager sm, int r)
	{
		return sm.GetComponent<TextMesh>().text.Split('\n')[sm.korkeus - 1 - r].IndexOf('#');
	}

	[Fact]
	public void StackerIsFreeTheFirstTimeAndPaysTheMinorPrize()
	{
		PeliController pc = Tallennettu(15);
		Engine.Click("StackerPelaa", "OnMouse");
		Kylla("Play Virtual-Stack\nfor FREE?");
		Engine.Run(3.5f);
		// The first game is free, so the cards stay at 20.
		Assert.Equal(20, pc.setelit);
		StackerManager sm = Game.Get<StackerManager>("StackerManager");
		// After 3.5 seconds the first row is moving.
		Assert.Equal(StackerManager.StackerTilat.liikkuu, sm.tila);

		for (int r = 0; r < sm.minorRivi; r++)
		{
			// Each row after the first is dropped only once its first block lines up with the row
			// below, waiting up to 10 seconds, so the stack keeps its width.
			if (r > 0) Odota(() => Alku(sm, sm.rivi) == Alku(sm, sm.rivi - 1), 10f);
			// Clicking the manager drops the moving row.
			Engine.Click("StackerManager", null);
		}
		// At minorRivi rows the game stops and offers the minor prize.
		Assert.Equal(StackerManager.StackerTilat.minorValinta, sm.tila);
		long kolikot = pc.slices;
		Engine.Click("MinorClaim", "OnMouse");

		Sulje("Congratulations,\nyou won\n25,000 Coins!");
		Engine.Run(3f);
		Assert.True(pc.slices >= kolikot + 25000);
		// Minorvoitot0 marks the first minor prize taken, and StackerKerrat counts the games.
		Assert.Equal(1, PlayerPrefs.GetInt("Minorvoitot0"));
		Assert.Equal(1, PlayerPrefs.GetInt("StackerKerrat"));
		Assert.Null(GameObject.Find("StackerPeli"));
	}

	[Fact]
	public void StackerCostsFiveCardsAfterTheFirstGameAndRestsWhenTheDaysChallengesAreWon()
	{
		// With StackerEkaKerta set the free game is spent, so the price is 5 cards, 20 to 15.
		PeliController pc = Tallennettu(15, () => PlayerPrefs.SetInt("StackerEkaKerta", 1));
		Engine.Click("StackerPelaa", "OnMouse");
		Kylla("Play Virtual-Stack for\n5 Virtual Cards?");
		Engine.Frame();
		Assert.Equal(15, pc.setelit);

		// All three Majorvoitot keys set make the machine turn the player away for the day.
		Tallennettu(15, () => { for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("Majorvoitot" + i, 1); });
		Engine.Click("StackerPelaa", "OnMouse");
		Sulje("Come back tomorrow");
	}

	[Fact]
	public void BegChatAppliesItsEntryRulesAndHandlesTheUnreachableServer()
	{
		// Without OmaID the chat asks for a username before anything else.
		Tallennettu(4);
		Engine.Click("PongOnline", "OnMouse");
		Sulje("Choose your username\nfirst!");

		Tallennettu(4, () => PlayerPrefs.SetString("OmaID", "Pelaaja"));
		Engine.Click("PongOnline", "OnMouse");
		// The first entry shows a warning that must be accepted; BegChatVaroitus then records it
		// as seen.
		Kylla("In BegChat, you're talking");
		Kylla("Chat with\nstrangers?");
		Engine.Frame();
		// The chat object exists until the connection fails, then it is removed.
		Assert.NotNull(GameObject.Find("Pongline"));
		Sulje("Failed to connect.");
		Assert.Null(GameObject.Find("Pongline"));
		Assert.Equal(1, PlayerPrefs.GetInt("BegChatVaroitus"));

		// five entries within 30 seconds: the fifth and the next are turned away for 20 seconds
		for (int kerta = 2; kerta <= 4; kerta++)
		{
			// Entries two to four each pass and fail to connect, filling the count toward the
			// limit.
			Engine.Click("PongOnline", "OnMouse");
			Kylla("Chat with");
			Sulje("Failed to connect.");
		}
		Engine.Click("PongOnline", "OnMouse");
		Kylla("Chat with");
		// The fifth try is refused after its Yes.
		Sulje("Please wait a few seconds");
		Engine.Click("PongOnline", "OnMouse");
		// The next tap is refused before any question is asked.
		Sulje("Please wait a few seconds");
		// Twenty seconds later an entry is allowed again.
		Engine.Run(20f);
		Engine.Click("PongOnline", "OnMouse");
		Kylla("Chat with");
	}

	[Fact]
	public void JumpingJackStartsFromTheGarageMachineAndKeepsTheBestScore()
	{
		PeliController pc = Tallennettu(4);
		// Tapping the garage machine starts the minigame at once and turns on jackCam.
		Engine.Click("JumpingJack", null);
		JumpingJackController jack = Game.Get<JumpingJackController>("JackMinipeli");
		Assert.True(jack.kaynnissa);
		Assert.True(pc.jackCam.activeSelf);

		// the first obstacle comes 2.4 s in and reaches Jack 1.4 s later
		Engine.Run(3.4f);
		// The tap at that moment is the jump over the first obstacle; the run then ends on a later
		// one and the minigame object is destroyed.
		Engine.Click("JackMinipeli", null);
		Odota(() => jack == null, 60f);
		Assert.True(jack == null);
		Assert.False(pc.jackCam.activeSelf);
		// One obstacle cleared is saved as the best score, 1.
		Assert.Equal(1, PlayerPrefs.GetInt("JackOmaScore"));

		Engine.Click("JumpingJack", null);	// no jump: the first obstacle hits, the best stays
		jack = Game.Get<JumpingJackController>("JackMinipeli");
		Odota(() => jack == null, 60f);
		Assert.True(jack == null);
		// JackOmaScore keeps the higher score, so the second run's lower score does not replace 1.
		Assert.Equal(1, PlayerPrefs.GetInt("JackOmaScore"));
	}

	[Fact]
	public void GarageMachinesDoTheirThingsWhenTapped()
	{
		PeliController pc = Tallennettu(4);
		SpriteRenderer taulu = GameObject.Find("Maalaus").GetComponent<SpriteRenderer>();
		// Each tap on the painting changes its sprite, so two taps show different sprites.
		Engine.Click("Maalaus", null);
		Sprite eka = taulu.sprite;
		Engine.Click("Maalaus", null);
		Assert.NotNull(eka);
		Assert.NotSame(eka, taulu.sprite);

		long kolikot = pc.slices;
		// The chest shows its Auki child at once and pays at least 10000 coins within three
		// seconds.
		Engine.Click("TaikaArkku", null);
		Assert.True(GameObject.Find("TaikaArkku/Auki") != null);
		Engine.Run(3f);
		Assert.True(pc.slices >= kolikot + 10000);

		AvaruusMikroToiminta mikro = Game.Get<AvaruusMikroToiminta>("AvaruusMikro");
		SpriteRenderer mikroKuva = mikro.GetComponent<SpriteRenderer>();
		Engine.Click("AvaruusMikro", null);
		// The microwave shows valmisSprite when done, within 21 seconds; the next tap shows
		// loppuSprite and a third pays at least 500 × the exchange multiplier.
		Odota(() => mikroKuva.sprite == mikro.valmisSprite, 21f);
		Assert.Same(mikro.valmisSprite, mikroKuva.sprite);
		Engine.Click("AvaruusMikro", null);
		Assert.Same(mikro.loppuSprite, mikroKuva.sprite);
		kolikot = pc.slices;
		Engine.Click("AvaruusMikro", null);
		Engine.Run(3f);
		Assert.True(pc.slices >= kolikot + 500 * pc.HaeVaihtocoinsKerroin());

		// The first ball of pallot leaves its place after the tap, and its valmis flag is false
		// while it moves and true again once it rests.
		BilisPainallus lyontipallo = Game.Get<BilisMaster>("Biljardi").pallot[0];
		Vector3 alku = lyontipallo.tr.localPosition;
		Engine.Click("Biljardi", null);
		Engine.Run(0.5f);
		Assert.False(lyontipallo.valmis);
		Assert.NotEqual(alku, lyontipallo.tr.localPosition);
		Odota(() => lyontipallo.valmis, 10f);
		Assert.True(lyontipallo.valmis);

		// the clock's minute hand shows the device's minute (read when the scene loaded, a moment ago)
		float viisari = Mathf.Repeat(GameObject.Find("Seinakello/Minuutti").transform.localEulerAngles.z, 360f);
		// Angle for a minute: 360 - minute × 6 + 90, wrapped into 0 to 360, e.g. minute 15 gives
		// 360 - 90 + 90 = 360, which wraps to 0.
		Func<DateTime, float> kulma = aika => Mathf.Repeat(360 - aika.Minute * 6 + 90f, 360f);
		// Both this minute and the previous one are accepted, in case the minute turned between
		// the scene load and this check.
		Assert.Contains(Mathf.Round(viisari), new[] { Mathf.Round(kulma(DateTime.Now)), Mathf.Round(kulma(DateTime.Now.AddMinutes(-1))) });
	}

	[Fact]
	public void TheMagicChestAndTheHackingMachinePayOnceADay()
	{
		PeliController pc = Tallennettu(4);
		// The first hack of the day shows ACCESS GRANTED, and the chest is also used once here.
		Engine.Click("HackingMachine", null);
		Engine.Run(3.5f);
		Assert.Equal("ACCESS GRANTED", GameObject.Find("HackingMachine").GetComponent<TextMesh>().text);
		Engine.Click("TaikaArkku", null);
		Engine.Run(3f);

		long kolikot = pc.slices;
		// Repeat uses on the same day, double taps included, are refused and leave the coins
		// unchanged.
		Engine.Click("HackingMachine", null);
		Engine.Click("HackingMachine", null);
		Engine.Run(3.5f);
		Assert.StartsWith("ACCESS DENIED", GameObject.Find("HackingMachine").GetComponent<TextMesh>().text);
		Engine.Click("TaikaArkku", null);
		Engine.Click("TaikaArkku", null);
		Engine.Run(3f);
		Assert.Equal(kolikot, pc.slices);
	}

	[Fact]
	public void CarTripRunsTheCutscenePaysItsXpAndWaitsSixHours()
	{
		PeliController pc = Tallennettu(4);
		Engine.Click("AutoMouse", "OnMouse");
		Engine.Run(0.5f);
		// Opening the car window shows Ready! when the car can go.
		Assert.Equal("Ready!", GameObject.Find("AutoAika").GetComponent<TextMesh>().text);
		long exp = pc.exp;
		Engine.Click("AutoAja", "OnMouse");
		Engine.Run(1f);
		// The trip's cutscene model exists while it runs.
		Assert.NotNull(GameObject.Find("AjeluMalli(Clone)"));

		// The reward is read from the window text, must equal HaeNPalkinto, and XP must rise by at
		// least that.
		long palkinto = Luku(Sulje("You received "));
		Engine.Run(3f);
		Assert.Equal(pc.varasto.HaeNPalkinto(), palkinto);
		Assert.True(pc.exp >= exp + palkinto);
		Assert.Null(GameObject.Find("AjeluMalli(Clone)"));

		Engine.Click("AutoAja", "OnMouse");
		// A second trip right after shows the wait left, 5h 59m.
		Sulje("Car is not ready!\nPlease wait 5h 59m");
	}
}
