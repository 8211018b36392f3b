/*
 * Drives single game components directly after a plain Game.Start. Each test calls a component's
 * public methods (one also sets a private field by reflection), advances time with Engine.Run, and
 * checks fields, TextMesh texts or sprite colours. Peli returns the started PeliController,
 * Powerup sets the balloon up to start a known power-up, and IkkunanTeksti reads the message
 * window's text.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// Rules of the game's own components that the jobs' tests do not reach: the power-up timer on time away, the tutorial
// finger, the wheel's stakes, the Virtual-Stack's misses and major prize, the pong paddles.
public class ComponentTests
{
	static PeliController Peli()
	{
		Game.Start();
		Engine.Frame();	// the day's start (UNBAika) runs a frame after Start
		return Game.Get<PeliController>("PeliController");
	}

	static string IkkunanTeksti() { return Game.Get<TextMesh>("tausta_teksti").text; }

	// ---- power-ups ----

	static PowerupControl Powerup(PeliController pc, int aika)
	{
		pc.tutorial = 50;
		PowerupControl puc = Game.Get<PowerupControl>("powerup");
		// Four power-ups, of which only index 3 has a name and a duration. The private
		// seuraavaPowerup is set to 3 by reflection so the tap starts that one, from the liikkuu
		// state.
		puc.pUps = new PowerUP[] { new PowerUP(), new PowerUP(), new PowerUP(), new PowerUP { nimi = "Xp-boost", aika = aika } };
		typeof(PowerupControl).GetField("seuraavaPowerup", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(puc, 3);
		puc.puTila = puTilat.liikkuu;
		puc.OnMouseDown();	// the balloon is tapped
		return puc;
	}

	[Fact]
	public void TimeAwayShortensTheRunningPowerup()
	{
		PeliController pc = Peli();
		PowerupControl puc = Powerup(pc, 60);
		Engine.Run(2f);
		Assert.Single(puc.iLaskimet);

		// A 60 s power-up has 58 s left after the 2 s run. 57 s away leaves 1 s, so 1.5 s more
		// ends it and removes its counter.
		puc.PaivitaAikaero(57, true);
		Engine.Run(1.5f);

		Assert.False(puc.pUps[3].paalla);
		Assert.Empty(puc.iLaskimet);
	}

	// ---- tutorial finger ----

	[Fact]
	public void TutorialFingerPointsAtTheStreetAndFadesOutAfterThreeCoins()
	{
		PeliController pc = Peli();
		Engine.Run(0.5f);
		Assert.Equal(1, pc.tutorial);
		Transform sormi = Game.Get<Transform>("TutorialSormi");
		// In a freshly started game the tutorial is at step 1 and the finger is at (0.52, -2.48);
		// its z is left unchecked.
		Assert.True(sormi.position == new Vector3(0.52f, -2.48f, sormi.position.z));

		// Four coins reaching the beggar fade the finger to alpha 0 within a second, while the
		// tutorial stays at step 1.
		for (int i = 0; i < 4; i++) pc.KolikkoPerilla();
		Engine.Run(1f);

		Assert.Equal(0f, Game.Get<SpriteRenderer>("TutorialSormi").color.a);
		Assert.Equal(1, pc.tutorial);
	}

	// ---- wheel of fortune ----

	[Fact]
	public void StakeStepsOnlyThroughStakesThePlayerCanPay()
	{
		Peli();
		OnnenPyoraManager pyora = Game.Get<OnnenPyoraManager>("OnnenPyoraManager");
		// With multipliers {1, 3}, the stake shows 2, goes to 5, then wraps back to 2 instead of
		// going higher.
		pyora.AsetaYmparistoKerroin(new int[] { 1, 3 });
		Assert.Equal("Bet: 2 VC", pyora.panosTeksti.text);
		pyora.MuutaPanos();
		Assert.Equal("Bet: 5 VC", pyora.panosTeksti.text);
		pyora.MuutaPanos();
		Assert.Equal("Bet: 2 VC", pyora.panosTeksti.text);
		// Slot 6 with a stake of 5 gives -10; slot 0 pays 2500 × 5 × 1 = 12500.
		Assert.Equal(-10L, pyora.HaeVoitto(6, 5));
		Assert.Equal(2500L * 5 * 1, pyora.HaeVoitto(0, 5));
	}

	// ---- Virtual-Stack ----

	[Fact]
	public void BlocksOffTheRowBelowFallAndAMissEndsTheGame()
	{
		Peli();
		StackerManager stacker = Game.Get<StackerManager>("StackerManager");
		stacker.AsetaYmparistoLevel(0);
		stacker.PysaytaRivi();				// row 0: columns 0-2
		Engine.Run(0.6f);					// row 1 moves two steps: columns 2-4
		stacker.PysaytaRivi();
		// Rows 0-2 and 2-4 overlap only in column 2, so row 1 keeps a single block there, as the
		// seven-column row text shows.
		Assert.Contains("..#....", Game.Get<TextMesh>("StackerManager").text);
		Engine.Run(0.25f);					// row 2 (one block) moves one step: column 1, nothing below
		stacker.PysaytaRivi();

		Assert.Equal(StackerManager.StackerTilat.loppu, stacker.tila);
		// The game ends with rivi at 2, the row that missed.
		Assert.Equal(2, stacker.rivi);
	}

	[Fact]
	public void MajorPrizeIsWonOncePerChallengeAndTheNextChallengeFollows()
	{
		PeliController pc = Peli();
		// With the major prize taken in challenge 0 and the minor prize in challenge 1, challenge
		// 1 becomes the current one at level 2.
		PlayerPrefs.SetInt("KirjastossaVierailtu", 1);
		PlayerPrefs.SetInt("Majorvoitot0", 1);
		PlayerPrefs.SetInt("Minorvoitot1", 1);
		StackerManager stacker = Game.Get<StackerManager>("StackerManager");
		stacker.AsetaYmparistoLevel(2);
		Assert.Equal(1, stacker.haaste);

		for (int i = 0; i < stacker.korkeus; i++) stacker.PysaytaRivi();	// minor prize already taken: no stop at the minor row
		Assert.Equal(StackerManager.StackerTilat.majorValinta, stacker.tila);
		stacker.ClaimMajorPrize();
		Engine.Frame();

		Assert.Equal(1, PlayerPrefs.GetInt("Majorvoitot1"));
		// The major prize is majorPalkinnot[1] times the level-2 multiplier, and it is recorded
		// once as Majorvoitot1.
		Assert.Equal("Congratulations,\nyou won\n" + pc.MuotoileRahaL(stacker.majorPalkinnot[1] * stacker.ymparistoKertoimet[2]) + " Coins!", IkkunanTeksti());
	}

	// ---- pong ----

	[Fact]
	public void PaddleMovesInsideTheFieldAndTheStrangersPaddleFollowsTheBall()
	{
		Peli();
		Pong oma = new GameObject("P1").AddComponent<Pong>();
		for (int i = 0; i < 60; i++) oma.LiikuVasemmalle();
		// Sixty moves to the left stop at -rajaX, the edge of the field.
		Assert.Equal(-oma.rajaX, oma.transform.localPosition.x);

		PongKuula kuula = new GameObject("Kuula").AddComponent<PongKuula>();
		kuula.transform.localPosition = new Vector3(1.5f, 0f, 0f);
		kuula.peliAlkanut = true;
		Pong vieras = new GameObject("P2").AddComponent<Pong>();
		vieras.tekoaly = true;
		vieras.kuula = kuula;
		Engine.Run(0.3f);
		// The stranger's paddle moves toward the ball at x 1.5 at tekoalyNopeus per second. After
		// 0.3 s it is at speed × 0.3, and after another second it rests at 1.5.
		Assert.Equal(vieras.tekoalyNopeus * 0.3f, vieras.transform.localPosition.x, 2);
		Engine.Run(1f);
		Assert.Equal(1.5f, vieras.transform.localPosition.x, 3);
	}
}
