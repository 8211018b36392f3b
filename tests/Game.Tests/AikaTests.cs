/*
 * Tests PeliController's time-away and day-change logic against a clock the test controls. Peli
 * starts the game and swaps the scene's UNBAika for TestiKello, whose HaeAika returns a settable
 * field. Pelattu writes the saved last-played day, year and streak. Each test then calls
 * TarkastaAika itself, or moves the clock and lets Engine.Pause or Engine.Run start the check. It
 * then reads the time away, the continue flag, a timer or the saved keys.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

// The time the player was away and the day change (PeliController.ClockAndDayChange.cs, UNBAika), on a clock of the test's own.
public class AikaTests
{
	public class TestiKello : UNBAika
	{
		/// <summary>
		/// Time moves only when a test assigns this field; nothing advances it on its own.
		/// </summary>
		public DateTime aika;
		public override DateTime HaeAika() { return aika; }
		public override IEnumerator Start() { yield break; } // the test starts the check itself
	}

	static PeliController Peli(DateTime aika, out TestiKello kello)
	{
		Game.Start();
		PeliController pc = Game.Get<PeliController>("PeliController");
		// Removed at once rather than with Destroy, which waits for the end of the frame, so the
		// scene's own clock is gone before the test clock is added.
		UnityEngine.Object.DestroyImmediate(pc.GetComponent<UNBAika>());
		kello = pc.gameObject.AddComponent<TestiKello>();
		kello.aika = aika;
		return pc;
	}

	static void Pelattu(DateTime paiva, int putkeen)
	{
		PlayerPrefs.SetInt("edellinenPaiva", paiva.DayOfYear);
		PlayerPrefs.SetInt("edellinenVuosi", paiva.Year);
		PlayerPrefs.SetInt("paivatPutkeen", putkeen);
	}

	static readonly DateTime Tanaan = new DateTime(2030, 6, 12, 9, 0, 0);

	[Fact]
	public void ReturnFromAPauseGivesTheTimeAwayToTheTimers()
	{
		PeliController pc = Peli(Tanaan, out TestiKello kello);
		pc.TarkastaAika(false);
		// Three hours (10800 s) of double pay are left; two hours away should leave 10800 - 7200 =
		// 3600.
		pc.sarasvuoScript.tuplapalkkaaJaljella = 3 * 3600;

		Engine.Pause(true);
		kello.aika = Tanaan.AddHours(2);
		Engine.Pause(false);

		Assert.Equal(7200, pc.HaeAikaEro());
		Assert.True(pc.JatketaankoPelia());
		Assert.Equal(3600, pc.sarasvuoScript.tuplapalkkaaJaljella);
	}

	[Fact]
	public void StartCountsTheTimeAwayFromTheLastQuit()
	{
		PeliController pc = Peli(Tanaan, out TestiKello kello);
		// The last quit was 30 minutes before the clock, so the time away is 1800 s, and a fresh
		// start does not count as a continued game.
		Tietoja.TallennaLong("ViimeksiPelattu", Tanaan.AddMinutes(-30).Ticks);

		pc.TarkastaAika(false);

		Assert.Equal(1800, pc.HaeAikaEro());
		Assert.False(pc.JatketaankoPelia());
	}

	[Fact]
	public void ClockTurnedBackGivesNoTimeAway()
	{
		PeliController pc = Peli(Tanaan, out TestiKello kello);
		// A last-quit time 5 hours ahead of the clock gives 0 rather than a negative gap.
		Tietoja.TallennaLong("ViimeksiPelattu", Tanaan.AddHours(5).Ticks);

		pc.TarkastaAika(false);

		Assert.Equal(0, pc.HaeAikaEro());
	}

	[Fact]
	public void MissingADayStartsTheStreakAgain()
	{
		PeliController pc = Peli(Tanaan, out TestiKello kello);
		// The player last played two days before, so the streak of 5 drops to 0 instead of
		// growing.
		Pelattu(Tanaan.AddDays(-2), 5);

		pc.TarkastaAika(false);

		Assert.Equal(0, PlayerPrefs.GetInt("paivatPutkeen"));
	}

	[Fact]
	public void ASecondStartOnTheSameDayIsNoNewDay()
	{
		PeliController pc = Peli(Tanaan, out TestiKello kello);
		pc.tutorial = 50;
		// Three hours before 09:00 is 06:00 on the same day, so the streak, the daily tasks and
		// the daily-reward key stay as they were.
		Pelattu(Tanaan.AddHours(-3), 2);
		PlayerPrefs.SetInt("PaivanTaskit", 4);

		pc.TarkastaAika(false);

		Assert.Equal(2, PlayerPrefs.GetInt("paivatPutkeen"));
		Assert.Equal(4, PlayerPrefs.GetInt("PaivanTaskit"));
		Assert.False(PlayerPrefs.HasKey("DailyRewardsOttamatta"));
	}

	[Fact]
	public void MidnightInPlayStartsTheNewDayAlsoOverTheNewYear()
	{
		DateTime ilta = new DateTime(2030, 12, 31, 23, 59, 58);
		PeliController pc = Peli(ilta, out TestiKello kello);
		pc.TarkastaAika(false);
		// Written after the first check, so the streak is 4 and the saved day is 31 December 2030
		// (day 365), whatever that check stored.
		Pelattu(ilta, 4);

		// Three seconds on puts the clock at 00:00:01 on 1 January 2031. Running 3 s of frames
		// lets the game see the change: the streak goes from 4 to 5, and day 1 of 2031 is saved.
		kello.aika = ilta.AddSeconds(3);
		Engine.Run(3f);

		Assert.Equal(5, PlayerPrefs.GetInt("paivatPutkeen"));
		Assert.Equal(1, PlayerPrefs.GetInt("edellinenPaiva"));
		Assert.Equal(2031, PlayerPrefs.GetInt("edellinenVuosi"));
	}
}
