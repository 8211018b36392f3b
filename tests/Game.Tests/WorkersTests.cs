/*
 * Plays the workers' business: founding the company in the tutorial, hiring from the day's list,
 * the work cycle and its wage, rest, training, renaming, firing, buying rooms and floors, and the
 * ready banner and away summary. Helpers build a save, open the hire view and answer the game's
 * yes/no windows frame by frame, closing notices on the way. Room states seen in the asserts: 0 a
 * new floor's room, 1 bought and empty, 2 a worker free, 3 before and after a job, 4 working, 5
 * resting and 6 training.
 */
using System;
using UnityEngine;
using Xunit;

public class WorkersTests
{
	// A returning player on a new day with coins, the tutorial done and room 1 bought but empty; the hire view opens
	// and draws the day's hire list.
	static TyontekijaController Tyopaikka(out PeliController pc, out string prefs)
	{
		prefs = Game.Start();
		PlayerPrefs.DeleteKey("edellinenPaiva");
		PlayerPrefs.SetInt("Tutorial", 50);
		PlayerPrefs.SetInt("Level", 1);
		// TutorialPalkattu set to 1 marks the free tutorial hire as used, so hires here cost their
		// price.
		PlayerPrefs.SetInt("TutorialPalkattu", 1);
		PlayerPrefs.SetInt("Huonetila1", 1);
		Tietoja.TallennaLong("Slices", 10000000L);
		PlayerPrefs.Save();
		Game.Start(prefs, true);
		Engine.Run(1.5f);
		pc = Game.Get<PeliController>("PeliController");
		TyontekijaController tc = Game.Get<TyontekijaController>("TyoController");
		pc.AvaaTyoNakyma(0);
		Engine.Frame();
		// Seven candidates are on offer; hiring one leaves six, and a refresh brings back seven.
		Assert.Equal(7, tc.iMyytavat.Count);
		return tc;
	}

	static TyontekijaController Tyopaikka(out PeliController pc) { return Tyopaikka(out pc, out _); }

	// the first candidate paid in coins (the Businessman, 8, costs Virtual Cards)
	static int EkaKolikoilla(TyontekijaController tc)
	{
		for (int i = 0; i < tc.iMyytavat.Count; i++)
			if (tc.HaeMyytavanAmmatti(i) != 8) return i;
		throw new InvalidOperationException("no candidate");
	}

	static Tyontekija Palkkaa(TyontekijaController tc, int etuliite)
	{
		int n = EkaKolikoilla(tc);
		// The prefix is set before hiring so each test knows how the worker tires: 5 never rests,
		// while 1 rests after etuliitteet[1].vasymysKerrat jobs.
		tc.iMyytavat[n].tyo.etuliite = etuliite;
		tc.PalkkaaTyontekija(n, false);
		SuljeIlmoitukset(); // "Hired into room 1!"
		// The new worker is the last one in iOmat.
		return tc.iOmat[tc.iOmat.Count - 1].tyo;
	}

	static void SuljeIlmoitukset()
	{
		// Runs 30 frames, closing any notice that shows, so later steps find no window in the way.
		for (int i = 0; i < 30; i++)
		{
			Engine.Frame();
			if (GameObject.Find("Continue_nappi") != null) Engine.Click("Continue_nappi", "OnMouse");
		}
	}

	static void Odota(Func<bool> ehto, float sekunnit)
	{
		// Counts the limit as sekunnit * 30 frames and stops as soon as the condition holds;
		// callers assert afterwards to catch a timeout.
		for (int i = 0; i < sekunnit * 30 && !ehto(); i++) Engine.Frame();
	}

	// the player closes the notices in the way and answers the next question, as the window shows it
	static void Vastaa(bool kylla)
	{
		// Up to 300 frames; one more frame after the answer lets the choice take effect before the
		// caller checks it.
		for (int i = 0; i < 300; i++)
		{
			Engine.Frame();
			if (GameObject.Find("Y_nappi") != null) { Engine.Click(kylla ? "Y_nappi" : "N_nappi", "OnMouse"); Engine.Frame(); return; }
			if (GameObject.Find("Continue_nappi") != null) Engine.Click("Continue_nappi", "OnMouse");
		}
		throw new InvalidOperationException("no question asked");
	}

	static string Ikkunassa() { return GameObject.Find("tausta_teksti").GetComponent<TextMesh>().text; }

	[Fact]
	public void TutorialFoundsTheCompanyAndHiresTheFirstWorkerForFree()
	{
		Game.Start();
		Engine.Run(2f);
		PeliController pc = Game.Get<PeliController>("PeliController");
		TyontekijaController tc = Game.Get<TyontekijaController>("TyoController");
		// The tutorial is put at step 6 and advanced once instead of playing the earlier steps.
		pc.tutorial = 6;
		pc.SeuraavaVaihde(); // step 7: "Found Change Inc."
		pc.slices = 110;
		pc.SiirraKamera("Tyot");

		Assert.True(Engine.Click("perustayritys", "OnMouse"));
		Vastaa(true);
		// Founding the company costs 99 of the 110 coins.
		Assert.Equal(11L, pc.slices);
		Assert.Equal(8, pc.tutorial);

		Assert.True(Engine.Click("TyoIkkunaNappi", "OnMouse")); // the hire list of the day is drawn when it opens
		Engine.Frame();
		// Opening the window moves the tutorial on to 9.
		Assert.Equal(9, pc.tutorial);
		Assert.Equal(7, tc.iMyytavat.Count);
		string nimi = tc.HaeMyytavanNimi(0);
		Assert.True(Engine.Click("TyontekijaObject0/Palkkaa", null));
		Vastaa(true);

		// The tutorial's first hire is free: coins stay at 11, the worker takes room 1, the
		// tutorial reaches 10 and TutorialPalkattu is set.
		Assert.Equal(11L, pc.slices);
		Assert.Equal(2, tc.HaeHuoneenTila(1));
		Assert.Equal(nimi, tc.HaeHuoneenTyontekijanNimi(1));
		Assert.Equal(10, pc.tutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialPalkattu"));
	}

	[Fact]
	public void HiringPaysThePriceAndPutsTheWorkerIntoTheEmptyRoomAndRefreshCostsCards()
	{
		TyontekijaController tc = Tyopaikka(out PeliController pc);
		int n = EkaKolikoilla(tc);
		long hinta = tc.LaskeTyontekijanHinta(n);
		string nimi = tc.HaeMyytavanNimi(n);
		long ennen = pc.slices;

		Assert.True(Engine.Click("TyontekijaObject" + n + "/Palkkaa", null));
		Vastaa(true);

		// The coins drop by exactly LaskeTyontekijanHinta, the room goes to state 2 and the saved
		// keys show one worker hired.
		Assert.Equal(ennen - hinta, pc.slices);
		Assert.Equal(2, tc.HaeHuoneenTila(1));
		Assert.Equal(nimi, tc.HaeHuoneenTyontekijanNimi(1));
		Assert.Equal(6, tc.iMyytavat.Count);
		Assert.Equal(1, PlayerPrefs.GetInt("OmatTyontekijat"));
		Assert.Equal(1, PlayerPrefs.GetInt("Palkattu0"));

		pc.setelit = 10;
		pc.AvaaTyoNakyma(0);
		pc.StartCoroutine(pc.RefreshJobs());
		Vastaa(true);
		Assert.Equal(7, pc.setelit); // 3 % of 100 cards at the first location
		Assert.Equal(7, tc.iMyytavat.Count);
		Assert.Equal(7, PlayerPrefs.GetInt("MyynnissaOlevat"));
	}

	[Fact]
	public void WorkCyclePaysTheWageWhileWorkingAndEnds()
	{
		TyontekijaController tc = Tyopaikka(out PeliController pc);
		Tyontekija tyo = Palkkaa(tc, 5);
		tc.nHuoneNro = 1;
		pc.AloitaTyot(1);
		// Starting a job puts the room in state 3 while the worker walks in, as the room view's
		// text shows.
		Assert.Equal(3, tc.HaeHuoneenTila(1));
		Assert.True(Engine.Click("huone1", null));   // the room of the worker walking in
		Assert.Equal("Waiting " + tyo.nimi + "\nto arrive", Game.Get<TextMesh>("ToArriveTeksti").text);
		Engine.Click("Huone_Exit", "OnMouse");

		Odota(() => tc.HaeHuoneenTila(1) == 4, 30f);
		Assert.Equal(4, tc.HaeHuoneenTila(1));
		long palkka = tc.LaskeHuoneenPalkka(1);
		// The wage a minute is the job's wage spread over its time: palkka * 60 / tyoAika.
		Assert.Equal(palkka * 60f / tyo.tyoAika, pc.palkatMin, 1);
		long ennen = pc.slices;
		Engine.Click("huone1", null);
		TextMesh aika = Game.Get<TextMesh>("aikaTeksti");
		string alussa = aika.text;
		Engine.Run(2f);
		Assert.NotEqual(alussa, aika.text);   // the time left counts while the room is open
		Engine.Click("Huone_Exit", "OnMouse");
		string suljettu = aika.text;
		Engine.Run(2f);
		Assert.Equal(suljettu, aika.text);    // and stops when it closes

		Odota(() => tc.HaeHuoneenTila(1) != 4, tyo.tyoAika + 5f);
		Assert.Equal(3, tc.HaeHuoneenTila(1));
		// At the end the wage a minute falls back to 0, and about the room's wage, within 5 %, has
		// been earned.
		Assert.Equal(0f, pc.palkatMin, 1);
		Assert.InRange(tyo.rahaaTehty, palkka * 95 / 100, palkka * 105 / 100);
		Assert.True(pc.slices - ennen >= palkka * 95 / 100);

		Odota(() => tc.HaeHuoneenTila(1) != 3, 30f);
		Assert.Equal(2, tc.HaeHuoneenTila(1)); // the tireless prefix never rests
	}

	[Fact]
	public void WorkerRestsWhenHisJobsBeforeRestRunOutAndTheRestIsSkippedForCards()
	{
		TyontekijaController tc = Tyopaikka(out PeliController pc);
		Tyontekija tyo = Palkkaa(tc, 1);
		// Jobs before a rest; the loop runs one fewer, each ending back at state 2, so the last
		// job ends in rest (5).
		int kerrat = tc.etuliitteet[1].vasymysKerrat;
		tc.nHuoneNro = 1;
		for (int i = 1; i < kerrat; i++)
		{
			pc.AloitaTyot(1);
			Odota(() => tc.HaeHuoneenTila(1) == 2, 120f);
			Assert.Equal(2, tc.HaeHuoneenTila(1));
		}
		pc.AloitaTyot(1);
		Odota(() => tc.HaeHuoneenTila(1) == 5, 120f);
		Assert.Equal(5, tc.HaeHuoneenTila(1));
		Assert.True(tyo.lepaa);

		pc.setelit = 10;
		// Skipping the rest costs cards and sets the jobs left before rest back to the full count.
		pc.StartCoroutine(pc.SkippaaLepo());
		Vastaa(true);
		Assert.True(pc.setelit < 10);
		Assert.Equal(2, tc.HaeHuoneenTila(1));
		Assert.False(tyo.lepaa);
		Assert.Equal(kerrat, tyo.kerratLepoon);
	}

	[Fact]
	public void TrainingGivesExpThenEnduranceAndGoldenAreBoughtWithCards()
	{
		TyontekijaController tc = Tyopaikka(out PeliController pc);
		Tyontekija tyo = Palkkaa(tc, 0);
		tc.nHuoneNro = 1;
		tc.nTyoNro = 0;
		pc.setelit = 1000;
		long ennen = pc.slices;

		pc.StartCoroutine(pc.AloitaKoulutus(2)); // "Study hard": 120 exp
		Vastaa(true);
		// Option 2 charges the coin price of koulutustehtavat[1] and puts the room in training
		// (6); the skip returns it to 2 with the exp applied.
		Assert.Equal(ennen - tc.koulutustehtavat[1].hinta, pc.slices);
		Assert.Equal(6, tc.HaeHuoneenTila(1));
		pc.StartCoroutine(pc.SkippaaKoulutus());
		Vastaa(true);
		Assert.Equal(2, tc.HaeHuoneenTila(1));
		Assert.Equal(3, tyo.level); // 120 exp: 21 + 42 to level 3 for the lazy

		int kortit = pc.setelit;
		pc.StartCoroutine(pc.EndrKoulutus());
		Vastaa(true);
		// The endurance price comes from endrUpgradeHinnasto, row 0 of 7 columns, one per tier of
		// the worker's job; the worker gets prefix 1 and starts again at level 1.
		Assert.Equal(kortit - tc.endrUpgradeHinnasto[0 * 7 + tc.ammatit[tyo.ammattiNro].tier], pc.setelit);
		Assert.Equal(1, tyo.etuliite);
		Assert.Equal(1, tyo.level);

		pc.NostaKultaiseksi(); // the first promotion is free
		Vastaa(true);
		Assert.True(tyo.OnkoGoldenWorker());
		// The free promotion is marked as used in the save.
		Assert.Equal(1, PlayerPrefs.GetInt("GoldenFreeUsed"));
	}

	[Fact]
	public void RenamingCostsACardAndFiringEmptiesTheRoom()
	{
		TyontekijaController tc = Tyopaikka(out PeliController pc);
		Tyontekija tyo = Palkkaa(tc, 0);
		tc.nTyoNro = 0;
		pc.setelit = 1;

		Assert.True(Engine.Click("RenameWorker", "OnMouse"));
		Game.Get<KeyboardNimea>("RenameWorker").KirjoitusValmis("Bobby");
		Vastaa(true);
		Assert.Equal("Bobby", tc.HaeHuoneenTyontekijanNimi(1));
		Assert.Equal("Bobby", PlayerPrefs.GetString("Nimi0"));
		// Renaming takes the only card and saves the name under the worker's key.
		Assert.Equal(0, pc.setelit);

		pc.StartCoroutine(pc.ErotaTyontekija());
		Vastaa(true);
		Assert.Equal(1, tc.HaeHuoneenTila(1));
		Assert.Empty(tc.iOmat);
		Assert.Equal(0, PlayerPrefs.GetInt("OmatTyontekijat"));
		Assert.Equal(0, PlayerPrefs.GetInt("Palkattu0"));
		// Firing destroys the worker, which Unity's == null reports, and empties room 1 and the
		// saved counts.
		Assert.True(tyo == null);
	}

	[Fact]
	public void BoughtRoomsAndFloorsAreSavedAndBuiltAgainOnLoad()
	{
		TyontekijaController tc = Tyopaikka(out PeliController pc, out string prefs);
		long ennen = pc.slices;
		// The next room's price, read before buying.
		long hinta = (long)tc.LaskeHuoneenHinta();
		Assert.True(Engine.Click("huone2", null));
		Vastaa(true);
		Assert.Equal(ennen - hinta, pc.slices);
		Assert.Equal(1, tc.HaeHuoneenTila(2));
		Vastaa(false); // "Hire a worker into this room?"

		// Exactly the first floor's card price, so 0 cards are left.
		pc.setelit = tc.kerroshinnatVC[0];
		pc.StartCoroutine(pc.OstaKerros(true));
		Vastaa(true);
		Assert.Equal(0, pc.setelit);
		Assert.Equal(1, tc.kerrokset);
		// A bought floor adds rooms from huone4 on, in state 0.
		Assert.NotNull(GameObject.Find("huone4"));
		Assert.Equal(0, tc.HaeHuoneenTila(4));

		Engine.Quit();
		Game.Start(prefs, true);
		Engine.Run(1.5f);
		tc = Game.Get<TyontekijaController>("TyoController");
		Assert.Equal(1, tc.kerrokset);
		// The restart builds the floor and its rooms again: 7 rooms, room 2 still bought and
		// huone6 present.
		Assert.Equal(7, tc.huoneet.Count);
		Assert.Equal(1, tc.HaeHuoneenTila(2));
		Assert.NotNull(GameObject.Find("huone6"));
	}

	[Fact]
	public void ReadyBannerLightTopWorkersAndTheAwaySummary()
	{
		TyontekijaController tc = Tyopaikka(out PeliController pc);
		Tyontekija tyo = Palkkaa(tc, 5);
		tc.nHuoneNro = 1;
		pc.AloitaTyot(1);
		Odota(() => tc.HaeHuoneenTila(1) == 4, 30f);
		Odota(() => tc.HaeHuoneenTila(1) == 2, 60f);
		Engine.Run(1f);
		// When the job ends the banner names the ready worker and the room light is on.
		Assert.Equal(tyo.nimi + " is ready", tc.valmisviestiTeksti.text);
		Assert.True(tc.huonevalo.activeSelf);

		pc.AvaaTopWorkers();
		Engine.Frame();
		Assert.Equal(tyo.nimi, tc.topWorkerKohdat[0].nimi.text);
		// The top workers list shows the earnings through MuotoileRaha3Long.
		Assert.Equal(pc.MuotoileRaha3Long(tyo.rahaaTehty), tc.topWorkerKohdat[0].rahateksti.text);

		pc.AloitaTyot(1);
		Odota(() => tc.HaeHuoneenTila(1) == 4, 30f);
		Engine.Pause(true);
		// Written while paused, so resuming reads a last-played time a minute back and the away
		// summary opens.
		Tietoja.TallennaLong("ViimeksiPelattu", DateTime.Now.AddMinutes(-1).Ticks); // the player comes back a minute later
		Engine.Pause(false);
		Engine.Run(2f);
		Assert.StartsWith("While you were away,\nyour workers gained", Ikkunassa());
	}
}
