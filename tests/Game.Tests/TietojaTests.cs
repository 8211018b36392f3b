/*
 * Checks Tietoja's helpers against worked values: the three long money formats at each threshold,
 * the time texts, the coloured texts and Roman numerals, longs saved through a temporary
 * PlayerPrefs file, and the edge cases of the array and draw helpers.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TietojaTests
{
	/// <summary>
	/// 9999999999 is 9999 whole millions. Cut rather than rounded, it is 9.99b, and with 9 whole
	/// the four-digit form keeps three decimals: 9.999B. 1e18 is past the last unit of the first
	/// format, giving 1000.00Q, and past the last unit of the four-digit format, whose 1000 whole
	/// get no decimals.
	/// </summary>
	[Theory]
	[InlineData(99999999L, "99,999,999", "99.99m", "99.99M")]
	[InlineData(100000000L, "100M", "100m", "100M")]
	[InlineData(9999999999L, "9999M", "9.99b", "9.999B")]
	[InlineData(10000000000L, "10.00B", "10b", "10B")]
	[InlineData(12345678901234L, "12.34T", "12.34t", "12.34T")]
	[InlineData(1000000000000000000L, "1000.00Q", "1Q", "1000Q")]
	[InlineData(-5L, "-5", "-5", "-5")]
	public void RahamaaratThresholdsAndSuffixes(long maara, string muoto, string muoto2, string muoto4)
	{
		Assert.Equal(muoto, Tietoja.MuotoileRahamaaraLong(maara));
		Assert.Equal(muoto2, Tietoja.MuotoileRahamaara2Long(maara));
		Assert.Equal(muoto4, Tietoja.MuotoileRahamaara4Long(maara));
	}

	[Fact]
	public void SmallAmountsAndTaskProgressText()
	{
		Assert.Equal("999,999", Tietoja.MuotoileRahamaara2Long(999999));
		Assert.Equal("1m", Tietoja.MuotoileRahamaara2Long(1000000));
		Assert.Equal("1M", Tietoja.MuotoileRahamaara4Long(1000000));
		// 999 whole millions leave one decimal, so 999.999 is cut to 999.9M.
		Assert.Equal("999.9M", Tietoja.MuotoileRahamaara4Long(999999999));
		Assert.Equal("2147m", Tietoja.MuotoileRahamaara(int.MaxValue));
		SuoritettavaTask task = new SuoritettavaTask("t", "d", default(TaskTyyppi), 2000000, null, null);
		task.nPisteet = 3000000;
		// 3,000,000 points show as 2m of 2m, so the progress is capped at the goal.
		Assert.Equal("2m/2m", task.HaeOsuusTeksti());
		task.nPisteet = 1500000;
		Assert.Equal("1.5m/2m", task.HaeOsuusTeksti());
	}

	/// <summary>
	/// 90061 = 86400 + 3600 + 61. The clock form lets the hours pass 24, and negative seconds count
	/// as 0.
	/// </summary>
	[Theory]
	[InlineData(90061, "1d 1h", "25:01:01")]
	[InlineData(3661, "1h 1m", "01:01:01")]
	[InlineData(61, "1m 1s", "00:01:01")]
	[InlineData(5, "5s", "00:00:05")]
	[InlineData(-3, "0s", "00:00:00")]
	public void Times(int sekunnit, string aika, string digitaalinen)
	{
		Assert.Equal(aika, Tietoja.HaeAika(sekunnit));
		Assert.Equal(digitaalinen, Tietoja.HaeAikaDigitaalinen(sekunnit));
	}

	[Fact]
	public void ColouredTextsAndRomanNumbers()
	{
		Assert.Equal("1<color=#4C965FFF>m</color> 5<color=#4C965FFF>s</color>", Tietoja.HaeMuotoiltuAikaCustom(65, "4C965FFF"));
		Assert.Equal("2<color=#dec789>h</color> 0<color=#dec789>m</color>", Tietoja.HaeMuotoiltuAikaKulta(7200));
		Assert.Equal("Beggar<color=#404040FF>42</color>", Tietoja.MuotoileNumeroTekstit("Beggar42", "404040FF"));
		Assert.Equal("XIV", Tietoja.RoomalainenNumero(14));
		Assert.Equal("MCMXCIV", Tietoja.RoomalainenNumero(1994));
	}

	[Fact]
	public void LongSurvivesSaveAndLoadInInts()
	{
		string tiedosto = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		// Pointing PLAYERPREFS_PATH at a fresh temp file before Load keeps this test away from any
		// other save, and Save followed by Load makes the values come back from the file.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", tiedosto);
		PlayerPrefs.Load();
		Tietoja.TallennaLong("Slices", 12345678901234L);
		// -3000000007 splits into -3 billions and a remainder of -7, both negative, which add back
		// to the original.
		Tietoja.TallennaLong("TaskPisteet1", -3000000007L);
		// This is 3,000,000,000 billions: 0 goes under Kertomat, 3 under Triljoonat and 1 under
		// the key.
		Tietoja.TallennaLong("RahaaKaytetty", 3000000000000000001L); // more billions than an int holds
		PlayerPrefs.SetInt("Exp", 5000); // a save from before, a plain int
		PlayerPrefs.Save();
		PlayerPrefs.Load();
		Assert.Equal(12345678901234L, Tietoja.LataaLong("Slices"));
		Assert.Equal(-3000000007L, Tietoja.LataaLong("TaskPisteet1"));
		Assert.Equal(3000000000000000001L, Tietoja.LataaLong("RahaaKaytetty"));
		Assert.Equal(5000L, Tietoja.LataaLong("Exp"));
		Assert.True(PlayerPrefs.HasKey("Slices"));
		// A key that was never set loads as 0.
		Assert.Equal(0L, Tietoja.LataaLong("EiOle"));
		File.Delete(tiedosto);
	}

	[Fact]
	public void ArrayHelpersEdgeCases()
	{
		Assert.Empty(Tietoja.PuraStrTaulukko(""));
		Assert.Equal(new[] { 3, 0, 12 }, Tietoja.PuraStrTaulukko("3,x,12"));
		Assert.Equal("3,0,12", Tietoja.RakennaStrTaulukko(new[] { 3, 0, 12 }));
		Assert.Equal(0, Tietoja.SeuraavanIndeksi(3, 2, true));
		Assert.Equal(2, Tietoja.SeuraavanIndeksi(3, 0, false));
		Assert.Equal(0, Tietoja.SeuraavanIndeksi(0, 5, true));
		Assert.Equal(0.75f, Tietoja.TaulukonSumma(new[] { 0.5f, 0.25f, 0.25f }, 1));
		// An end index past the table stops the sum at the table's length.
		Assert.Equal(1f, Tietoja.TaulukonSumma(new[] { 0.5f, 0.25f, 0.25f }, 9));
		for (int i = 0; i < 20; i++) Assert.Equal(1, Tietoja.ArvoEiParam(3, 0, 2));
		// With no index left, the draw falls back to Random.Range(0, 1), which gives 0.
		Assert.Equal(0, Tietoja.ArvoEiParam(1, 0)); // nothing else left: no endless draw
	}
}
