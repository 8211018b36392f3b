using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Aika: the clock (UNBAika on this object), the time the player was away and the day change; the night;
// the other members that the parts call and no part holds; the missing halves of the Boo generators.
// PlayerPrefs: "ViimeksiPelattu" when the game was last seen running (set on pause and quit),
// "edellinenPaiva"/"edellinenVuosi" the day last played, "paivatPutkeen" the days played in a row (0 on the first).
public partial class PeliController : MonoBehaviour
{
	List<GameObject> yoSiivut = new List<GameObject>(); // LisaaYoSiivu: the night slices of the floors built

	/// <summary>
	/// Night runs from 22:00 to 05:59, so hour 22 or 5 is night and 6 is day. Slices added later by
	/// LisaaYoSiivu take onYo when they are made.
	/// </summary>
	public virtual void Aika() { //Awake, and PaivaJatkuu after a return: night or day by the clock
		int tunti = ((UNBAika)GetComponent(typeof(UNBAika))).HaeAika().Hour;
		onYo = tunti >= 22 || tunti < 6;
		for (int i = 0; i < yoObjt.Length; i++) yoObjt[i].SetActive(onYo);
		for (int i = 0; i < yoSiivut.Count; i++) yoSiivut[i].SetActive(onYo);
	}

	public virtual bool OnkoYo() {
		return onYo;
	}

	public virtual bool JatketaankoPelia() { //false at the start of a game, true after a return from a pause
		return jatketaankoPelia;
	}

	public virtual int HaeAikaEro() { //seconds the player was away; -1 until TarkastaAika has measured it
		return aikaEro;
	}

	// UNBAika: at the start of a game and on a return from a pause
	public virtual void TarkastaAika(bool peliaJatketaan) {
		// Every part below gets the same aikaEro, measured once.
		aikaEro = LaskeAikaEro();
		// Read before UusiPaiva runs, because UusiPaiva overwrites the keys this compares against.
		bool uusiPaiva = OnkoUusiPaiva();
		PaivaJatkuu(peliaJatketaan);
		puc.PaivitaAikaero(aikaEro, peliaJatketaan);
		imperium.PaivitaAikaEro(aikaEro, peliaJatketaan);
		varasto.PaivitaAikaEro(aikaEro, peliaJatketaan);
		sarasvuoScript.PaivitaAikaEro(aikaEro, peliaJatketaan);
		cloudHelper.PaivitaAikaero(aikaEro, peliaJatketaan);
		PaivitaAikaeroSpecialOffer(aikaEro, peliaJatketaan);
		if (uusiPaiva) UusiPaiva(); // after PaivaJatkuu, which spawns the saved hire list and the own workers
	}

	public virtual int LaskeAikaEro() { //0 on the first game, and when the clock has been turned back
		// With no stored time the player has never left, so nothing is owed.
		if (!PlayerPrefs.HasKey("ViimeksiPelattu")) return 0;
		double sekunnit = (((UNBAika)GetComponent(typeof(UNBAika))).HaeAika() - new DateTime(Tietoja.LataaLong("ViimeksiPelattu"))).TotalSeconds;
		// Clamped to 0..int.MaxValue, so a clock turned back gives 0. Last seen at 10:00 and now
		// 12:30 gives 9000.
		return (int)Math.Max(0, Math.Min(sekunnit, int.MaxValue));
	}

	public virtual void TallennaAika() { //UNBAika: the player leaves (pause, quit)
		// Stored as ticks through Tietoja, since PlayerPrefs holds only int, float and string.
		Tietoja.TallennaLong("ViimeksiPelattu", ((UNBAika)GetComponent(typeof(UNBAika))).HaeAika().Ticks);
		PlayerPrefs.Save();
	}

	public virtual bool OnkoUusiPaiva() {
		DateTime nyt = ((UNBAika)GetComponent(typeof(UNBAika))).HaeAika();
		// The -1 defaults match no real day or year, so the first game is a new day. The year is
		// compared too, so the same day number a year later still counts.
		return PlayerPrefs.GetInt("edellinenPaiva", -1) != nyt.DayOfYear || PlayerPrefs.GetInt("edellinenVuosi", -1) != nyt.Year;
	}

	public virtual void UusiPaiva() { //the first start on a day, or midnight in play
		DateTime nyt = ((UNBAika)GetComponent(typeof(UNBAika))).HaeAika();
		// January 1 of the stored year plus the stored day number is the day after the one played,
		// so day 59 gives day 60, also across a year end. The year check guards the first game,
		// where year 0 would make the DateTime constructor throw.
		bool eilen = PlayerPrefs.GetInt("edellinenVuosi", 0) > 0
			&& new DateTime(PlayerPrefs.GetInt("edellinenVuosi"), 1, 1).AddDays(PlayerPrefs.GetInt("edellinenPaiva")) == nyt.Date;
		// The streak grows only on the very next day. Any gap, and the first game, restart it at
		// 0.
		int putki = eilen ? PlayerPrefs.GetInt("paivatPutkeen") + 1 : 0;
		PlayerPrefs.SetInt("edellinenPaiva", nyt.DayOfYear);
		PlayerPrefs.SetInt("edellinenVuosi", nyt.Year);
		PlayerPrefs.SetInt("paivatPutkeen", putki);
		PlayerPrefs.SetInt("PaivanTaskit", 0);
		PlayerPrefs.SetInt("PaivanIntersitial", 0);
		PlayerPrefs.SetInt("paivapelattu", nyt.DayOfYear); // read at load: a day has been played, so the ads are scheduled
		// Written at once, so a quit before the next save cannot replay the day change.
		PlayerPrefs.Save();
		NollaaKirjastoTiedot(); // one training a room a day
		PoistaStackerKeyt(); // the Stacker's three daily challenges
		if (tutorial >= 50) { // in the tutorial EnsimmainenDailyReward gives the first box
			AsetaDailyRewardsLaatikko(putki);
			StartCoroutine(TarkastaDailyTask());
		}
		uudetTyontekijat = true; // a new hire list when the hire view opens next (AvaaTyo; RefreshAikaTeksti counts down to it)
	}

	public virtual void TarkastaAikaSeuraavaanPaivaan() { //PaivaJatkuu: the day change at the next midnight
		Invoke("UusiPaivaDM", LaskeAikaSeuraavaanPaivaan());
	}

	/// <summary>
	/// Checked again, so an Invoke that fires before the date has turned changes nothing. It then
	/// schedules the next midnight.
	/// </summary>
	public virtual void UusiPaivaDM() {
		if (OnkoUusiPaiva()) UusiPaiva();
		TarkastaAikaSeuraavaanPaivaan();
		Aika();
	}

	public virtual void LisaaYoSiivu(int kerros) { //TyontekijaController.SpawnaaKerros: the night slice over the new floor
		// Floors are zero-based here while scene names start at Kerros1, so floor 0 finds
		// "Kerros1". GameObject.Find returns null when no active object has that name.
		Transform kerrosTr = GameObject.Find("Kerros" + (kerros + 1)).transform;
		GameObject siivu = (GameObject)Instantiate(yoSiivu, kerrosTr.position, kerrosTr.rotation);
		// Parented to the floor, so it moves with it.
		siivu.transform.parent = kerrosTr;
		siivu.SetActive(onYo);
		yoSiivut.Add(siivu);
	}

	public virtual void LoadFriendsProfilepics() { //Start: the friends' looks come with the player's own data from the friends server
		if (PlayerPrefs.HasKey("OmaID")) LataaOmatTiedotGift();
	}

	public virtual int ANimettyRaha(int raha) { //RefreshJobs: the amount (TallennaOletus.GRaha VC) that the refresh price is a percentage of
		return raha;
	}

	// ---------------- the missing halves of the Boo generators ----------------

	// the half of a Boo copy of a readable coroutine hands over to the readable method
	internal sealed class KopioEnumerator<T> : Boo.Lang.GenericGeneratorEnumerator<T>, IEnumerator
	{
		readonly IEnumerator alkuperainen;

		public KopioEnumerator(IEnumerator alkuperainen) {
			this.alkuperainen = alkuperainen;
		}

		/// <summary>
		/// Steps the coroutine once and ends when it ends. Each value is cast to T, so the
		/// coroutine must yield only T or null, or the cast throws.
		/// </summary>
		public override bool MoveNext() {
			return alkuperainen.MoveNext() && Yield(2, (T)alkuperainen.Current);
		}
	}

	internal sealed partial class StackerPrizeGenerator // LopetaStacker
	{
		internal long voitto;
		internal PeliController controller;

		public StackerPrizeGenerator(long voitto, PeliController owner) {
			this.voitto = voitto;
			controller = owner;
		}

		public override IEnumerator<object> GetEnumerator() {
			// Each enumeration starts a fresh run of LopetaStacker with the stored voitto.
			return new KopioEnumerator<object>(controller.LopetaStacker(voitto));
		}

		internal sealed partial class StackerPrizeEnumerator
		{
			internal PeliController aqa;
			internal bool apx;
			internal bool apy;
			internal long apz;
		}
	}

	internal sealed partial class AloitaTutorialNuolenSaatoGenerator // AloitaTutorialNuolenSaato
	{
		internal PeliController controller;

		public AloitaTutorialNuolenSaatoGenerator(PeliController self_) {
			controller = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator() {
			return new KopioEnumerator<WaitForSeconds>(controller.AloitaTutorialNuolenSaato());
		}

		internal sealed partial class AloitaTutorialNuolenSaatoEnumerator
		{
			internal PeliController aja;
			internal float aiy;
			internal Transform aiz;
		}
	}

	internal sealed partial class LopetaStackerGenerator // LopetaStacker
	{
		internal sealed partial class Enumerator
		{
			KopioEnumerator<object> _kopio;

			public override bool MoveNext() {
				// Created on the first step, so LopetaStacker's body starts only when the
				// enumerator is first moved.
				if (_kopio == null) _kopio = new KopioEnumerator<object>(_self.LopetaStacker(_voitto));
				return _kopio.MoveNext() && Yield(2, _kopio.Current);
			}
		}
	}

	internal sealed partial class BegChatVarastoGenerator // AvaaVarastoBegchatista
	{
		internal bool omaVarasto;
		internal PeliController controller;

		public BegChatVarastoGenerator(bool omaVarasto, PeliController self_) {
			this.omaVarasto = omaVarasto;
			controller = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator() {
			return new KopioEnumerator<WaitForSeconds>(controller.AvaaVarastoBegchatista(omaVarasto));
		}
	}

	internal sealed partial class NumberedGenerator // no readable twin, no body
	{
		internal sealed partial class NumberedEnumerator
		{
			/// <summary>
			/// Ends at once, so enumerating it yields nothing.
			/// </summary>
			public override bool MoveNext() {
				return false;
			}
		}
	}

	internal sealed partial class OdotusGenerator // no readable twin, no body
	{
		internal sealed partial class OdotusEnumerator
		{
			public override bool MoveNext() {
				return false;
			}
		}
	}
}
