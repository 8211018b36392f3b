/*
 * Keeps one worker's state in a Unity scene: name, level, experience, and whichever of the
 * working, resting and training timers is running, each ticked once a second by InvokeRepeating.
 * Lasting values go to PlayerPrefs under keys ending in nro, so the save methods and
 * LataaOmanTiedot must agree on nro. On load, the seconds away from pc.HaeAikaEro are taken off
 * the saved timer, and the money and experience earned meanwhile are credited at once through
 * LaskeAnsaittuRahamaara. Room and UI changes are handed to tc and pc, and omaHuone must be found
 * by HaeOmaHuone before the methods that use it can run.
 */
using System.Collections;
using UnityEngine;

// The worker will level up here and the rest of the things are directed to this class

[System.Serializable]
public class Tyontekija : MonoBehaviour {
	/// <summary>
	/// Awake and TallennaTiedot act only when this is set; with it false, pc, tc and ihminen stay
	/// null.
	/// </summary>
	public bool tyonTekija;
	/// <summary>
	/// Suffix of every PlayerPrefs key this worker uses, so two workers with the same nro would
	/// overwrite each other's saves.
	/// </summary>
	public int nro=0;
	public string nimi;
	public int level = 1;
	public int exp = 0;
	/// <summary>
	/// Fraction from 0 to 1 of the experience needed for the next level, recomputed by
	/// TarkastaLevelUp and pinned to 1 at level 20.
	/// </summary>
	public float expPr;
	/// <summary>
	/// Indexes hidastusTaulukko, so it must stay within 0 to 5; NostaEndurance raises it by one.
	/// </summary>
	public int etuliite = 0;
	private bool goldenWorker=false;

	public bool palkattu = false;
	public bool toissa = false;

	public bool koulutuksessa = false;
	public int koulutusAika=0;
	public int koulutustaJaljella=0;

	public bool lepaa = false;
	public int kerratLepoon=0;	
	public int lepoaika = 1;
	public int lepoJaljella = 1;

	public int tyoAika = 1;
	public int tyoAikaJaljella = 1;
	/// <summary>
	/// Share of the work still left, going from 1 at the start down to 0.
	/// </summary>
	public float tehtyTyoP = 0;
	/// <summary>
	/// Extra money per second on top of the room's pay, multiplied by sarasvuoKerroin on each tick.
	/// </summary>
	public float sekuntilisa=0;		
	public int nTyoTehtava=1;
	public System.TimeSpan tyotAloitettu;
	public long rahaaTehty = 0;

	private PeliController pc;
	private TyontekijaController tc;
	private Ihminen ihminen;
	private Tyohuone omaHuone;
	private int omaHuoneNro;

	private float sarasvuoKerroin = 1f;	// Bulkkibonuspalkan kerroin
	public bool jatkettuKunKaveltyToihin=false;
	/// <summary>
	/// Carries the fractional part of the per-second bonus between ticks, so bonuses below 1 still
	/// add up to whole coins.
	/// </summary>
	private float tarkkamaara;

	/// <summary>
	/// Experience granted when the current training ends; saved as SaatavaExp so a reload can still
	/// grant it.
	/// </summary>
	private int saatavaExp=0;

	public bool ensimmainenTyontekija=false;	

	/// <summary>
	/// Experience needed to leave each level, indexed by level; with the level capped at 20, index
	/// 20 is the highest read.
	/// </summary>
	private int[] ttExpTaulukko;
	private float[] hidastusTaulukko;
	/// <summary>
	/// Divisor set by LaskePaaty from tyoAika: each experience roll succeeds with chance 1 in
	/// paaty, so longer jobs give less experience per second.
	/// </summary>
	private int paaty=1;
	/// <summary>
	/// Index into expBTaulukko while a boost runs, -1 when none.
	/// </summary>
	private int expBoostLevel=-1;
	private float[] expBTaulukko;

	/// <summary>
	/// Centre of the idle wandering, set by AloitaRandLiike; nPiste tracks the current position
	/// against it.
	/// </summary>
	private float alkupiste;
	private float nPiste;

	public bool skipattiinViimeksi=false;

	public string ammatti;
	public int ammattiNro=0;

	/// <summary>
	/// Sets the default timers and the lookup tables; Awake later fills the references.
	/// </summary>
	public Tyontekija(){ //Konstruktori
		level=1;
		lepoaika = 1;
		lepoJaljella = 1;
		tyoAika = 1;
		tyoAikaJaljella = 1;
		nTyoTehtava=1;

		//Arrays
		ttExpTaulukko = new int[]{1,25,50,80,125,160,200,220,250,300,380,540,750,1000,1350,1750,2000,2300,2700,3500,1}; // Kuinka paljon exp'ta taulukko tarvitaan eri tasoille
		hidastusTaulukko = new float[]{0.85f,1,1.25f,1.5f,1.75f,2}; // Aluksi mennn 15% nopeammin kuin muut
		expBTaulukko = new float[]{2,2,2.5f,2.5f,3,3,4,4,6,10,12,15,20,30,40,55,80,120};
	}

	public virtual void Awake(){
		if (tyonTekija) {
			// Finds the controllers by object name, so objects named PeliController and
			// TyoController must exist when a worker wakes.
			pc =(PeliController)  GameObject.Find ("PeliController").GetComponent (typeof(PeliController));
			tc = (TyontekijaController)  GameObject.Find("TyoController").GetComponent(typeof(TyontekijaController));
			ihminen= (Ihminen)  GetComponent(typeof(Ihminen));
		}
	}

	public virtual void Start(){	
		if (tyonTekija) { 
			int onkoPalkattu = PlayerPrefs.GetInt ("Palkattu" + nro);
		}
	}

	public virtual void TallennaMyytavanTiedot(){
		// Myytava keys are a set apart from the hired worker's keys; LataaMyytavanTiedot reads the
		// same three back.
		PlayerPrefs.SetString ("MyytavaNimi" + nro, nimi);
		PlayerPrefs.SetInt ("MyytavaEtuliite" + nro, etuliite);
		PlayerPrefs.SetInt ("MyytavaAmmattiNro" + nro, ammattiNro);
		ihminen.TallennaVaateKoodi (true);
	}
	
	public virtual void LataaMyytavanTiedot(){
		nimi = PlayerPrefs.GetString ("MyytavaNimi" + nro);
		etuliite = PlayerPrefs.GetInt ("MyytavaEtuliite" + nro);
		ammattiNro = PlayerPrefs.GetInt ("MyytavaAmmattiNro" + nro);
		ihminen.LataaVaatteet (true);
	}

	//Tallentaa tyntekijn tiedot
	public virtual void TallennaOmanTiedot(){
		PlayerPrefs.SetString ("Nimi" + nro, nimi);
		PlayerPrefs.SetInt ("Etuliite" + nro, etuliite);
		PlayerPrefs.SetInt ("AmmattiNro" + nro, ammattiNro);
		PlayerPrefs.SetInt ("GoldenWorker" + nro, goldenWorker == true ? 1: 0);
		Tietoja.TallennaLong ("TopWorker" + nro, rahaaTehty);
		ihminen.TallennaVaateKoodi (false);
	}

	//Lataa omat tiedot
	public virtual IEnumerator LataaOmanTiedot(){
		// Identity and clothes are restored for every worker; level, experience and timers only
		// when the saved Palkattu value is above 0.
		nimi = PlayerPrefs.GetString ("Nimi" + nro);
		etuliite = PlayerPrefs.GetInt ("Etuliite" + nro);
		ammattiNro = PlayerPrefs.GetInt ("AmmattiNro" + nro);
		goldenWorker = (PlayerPrefs.GetInt ("GoldenWorker" + nro, 0) == 1) ? true: false;
		ihminen.LataaVaatteet (false);
		// The saved Palkattu value is the room number, with 0 meaning not hired.
		omaHuoneNro = PlayerPrefs.GetInt ("Palkattu" + nro);
		nTyoTehtava = PlayerPrefs.GetInt ("TehtavaNro" + nro, 1);
		if (omaHuoneNro > 0) {
			if (PlayerPrefs.GetInt ("Toissa" + nro) == 1) 
				toissa = true;
			palkattu = true;
			level = PlayerPrefs.GetInt ("TyontekijaLevel" + nro);
			exp = PlayerPrefs.GetInt ("TyontekijaExp" + nro);
			kerratLepoon = PlayerPrefs.GetInt("KerratLepoon" + nro);
			
			// omaHuone is null until this coroutine finds the room object, and the lines after it
			// use omaHuone.
			yield return StartCoroutine(HaeOmaHuone ());	
			omaHuone.LataaTiedot ();
			JatkaPelia (true);
			TarkastaLevelUp ();

			// Adds the saved total to anything already credited during JatkaPelia above, rather
			// than replacing it.
			if (PlayerPrefs.HasKey ("TopWorker" + nro))
				rahaaTehty += Tietoja.LataaLong ("TopWorker" + nro);
			
		}
	}

	public virtual void JatkaPelia(bool kaynnistetaan){
		// Chooses how to resume from the room's huonetila: 4, 5 and 6 pass the seconds away to the
		// work, rest and training catch-up methods.
		if (!omaHuone.huoneenTiedotLadattu)
			omaHuone.LataaTiedot ();
		if (omaHuone.huonetila == 3) {
			int erotus = pc.HaeAikaEro ();	
			// With huonetila 3 and under 7 seconds away, tc just restarts or ends the task; for
			// longer gaps the first 6 seconds are not counted, so 20 seconds away takes 14 off the
			// remaining work.
			if (erotus < 7) {
				if (toissa) {
					if (kaynnistetaan)
						StartCoroutine (tc.AloitaTyot (omaHuoneNro, PlayerPrefs.GetInt ("TehtavaNro" + nro, 1)));
				} else {
					if (kaynnistetaan)
						StartCoroutine (tc.LopetaTyot (omaHuoneNro));
				}
			} else {
				// Only the resuming call, with kaynnistetaan true, handles a long absence; other
				// calls stop here.
				if (!kaynnistetaan)
					return;
				if (toissa) {
					ihminen.Pysayta ();
					if (!kaynnistetaan)
						jatkettuKunKaveltyToihin = true;
					TarkistaJaljellaOlevaTyo (erotus - 6);	
				} else {
					ihminen.Pysayta ();
					// Moves the worker out of view at height 100 before the room switches to state
					// 2 and the rest check runs.
					ihminen.myTransform.position = new Vector3 (0, 100, 0);
					if (!kaynnistetaan)
						jatkettuKunKaveltyToihin = true;
					omaHuone.VaihdaHuonetila (2);
					TarkistaLepo ();
				}
			}
		} else if (omaHuone.huonetila == 4) {
			TarkistaJaljellaOlevaTyo (pc.HaeAikaEro ()); 
		} else if (omaHuone.huonetila == 5) {
			TarkistaJaljellaOlevaLepo (pc.HaeAikaEro ()); 
		} else if (omaHuone.huonetila == 6) {
			TarkistaJaljellaOlevaKoulutusAika (pc.HaeAikaEro ());
		}
	}

	public virtual IEnumerator HaeOmaHuone() {
		// Polls once per frame until an object named huone plus the room number exists; the loop
		// does not end if that object never appears.
		while(GameObject.Find("huone" + omaHuoneNro)==null){	
			yield return new WaitForSeconds(0);
		}
		omaHuone = (Tyohuone)GameObject.Find("huone" + omaHuoneNro).GetComponent(typeof(Tyohuone));
	}

	public virtual int HaeOmaHuoneNro(){
		return omaHuoneNro;
	}

	public virtual void AsetaNro(int uusiNro){
		nro = uusiNro;
		// Re-saves the identity data under the new number at once.
		TallennaOmanTiedot();	
	}

	public virtual void AsetaSarasvuoKerroin(float bonuspalkkaKerroin){
		sarasvuoKerroin = bonuspalkkaKerroin;
	}

	//Vaihtaa tyntekijn nimen
	public virtual void NimeaTyontekija(string uusiNimi){
		nimi = uusiNimi;
		PlayerPrefs.SetString ("Nimi" + nro, uusiNimi);
	}

	//Palkkaa tyntekijn 
	public virtual void Palkkaa(int huoneNro){
		// omaHuone is filled only later, when the HaeOmaHuone coroutine started below finds the
		// room.
		omaHuoneNro = huoneNro;
		kerratLepoon = tc.HaeTyontekijanLepokerrat(nro);
		PlayerPrefs.SetInt ("KerratLepoon"+ nro, kerratLepoon);
		palkattu = true;
		PlayerPrefs.SetInt ("Palkattu" + nro, huoneNro);
		StartCoroutine (HaeOmaHuone ());

		// The EnsimmainenTyontekija key is set once for the whole game, so only the worker hired
		// while it is absent gets the extra experience roll in LisaaOmaExp.
		if (!PlayerPrefs.HasKey ("EnsimmainenTyontekija")) {
			PlayerPrefs.SetInt ("EnsimmainenTyontekija", 1);
			ensimmainenTyontekija = true;
		}
	}

	//Irttisanoo
	public virtual void Erota(){
		// Clearing Palkattu to 0 makes a later LataaOmanTiedot treat this number as not hired.
		omaHuoneNro = 0;
		palkattu = false;
		PlayerPrefs.SetInt ("Palkattu" + nro, 0);
		CancelInvoke ("TarkistaLepoAika");
		Destroy (this.gameObject);
	}

	//Aloittaa tyt
	public virtual void AloitaTyot(bool jatketaanPelia){
		// Passing true keeps tyoAikaJaljella as loaded from save instead of resetting it to the
		// full tyoAika; LaskePaaty runs first so the experience rolls use the current job length.
		toissa = true;
		skipattiinViimeksi = false;
		StartCoroutine (ihminen.SiirraPuhekupla ());
		LaskePaaty();
		if(!jatketaanPelia)
			tyoAikaJaljella = tyoAika;
		omaHuone.AsetaProsentti (1);
		InvokeRepeating("TarkistaTehtyTyo",1,1);
	}

	public virtual void LopetaTyot(){
		LopetaTyot(false);
	}

	//Lopettaa tyn
	public virtual void LopetaTyot(bool TarkistusFunktiosta){
		// The true overload, used when the timer runs out, also spends one of kerratLepoon; a
		// leftover bonus fraction above 0.5 is paid as one more coin.
		toissa = false;
		CancelInvoke ("TarkistaTehtyTyo");
		CancelInvoke ("RandLiike");
		StartCoroutine (tc.LopetaTyot (omaHuoneNro));
		if(TarkistusFunktiosta)
			kerratLepoon--;
		omaHuone.PoistaPalkka ();	
		if (!(tarkkamaara <= 0.5f)) {
			LisaaRahaaTehty (1);
			tarkkamaara -= 1;
		}
	}

	//VAIKUTTAA TYN EDISTYMISEEN
	//Mahdollistaa tyn nopeutumisen
	public virtual void MuutaSekuntiLisa(float lisays){
		// The clamp keeps the bonus from falling below zero however many negative changes arrive.
		sekuntilisa = Mathf.Clamp (sekuntilisa+ lisays,0,100000000);
	}

	public virtual void TarkistaTehtyTyo(){
		// Runs once a second: with tyoAika 60 and 45 seconds left, tehtyTyoP is 0.75. Only whole
		// bonus units are paid: at 0.4 a second, the third tick reaches 1.2, pays 1 and keeps 0.2.
		tyoAikaJaljella--;
		tehtyTyoP = Mathf.Clamp (tyoAikaJaljella / (tyoAika * 1.0f),0,1);
		omaHuone.AsetaProsentti (tehtyTyoP);
		omaHuone.AsetaJaljellaOlevaTyo (tyoAikaJaljella);
		LisaaOmaExp ();

		tarkkamaara += sekuntilisa*sarasvuoKerroin;
		if (tarkkamaara >= 1) {
			int lisays = Mathf.FloorToInt (tarkkamaara);
			LisaaRahaaTehty((long) lisays);
			tarkkamaara -=lisays;
		}

		if (tyoAikaJaljella < 1) {
			LopetaTyot(true);
		}
	}

	//Jatka tyn siit mihin se jai viimeksi kun ohjelma lopetettiin
	public virtual void TarkistaJaljellaOlevaTyo(int aikaEro){
		// The saved remaining time is cut by the seconds away and capped at 259200, three days. If
		// the job finished meanwhile, pay covers only the time that was left, otherwise the whole
		// gap. TuplapalkkaaJaljella, capped at 8 hours, pays the overlap again: with 100 seconds
		// left, 40 away and 20 of bonus, 40 are paid and then 20 more.
		if (aikaEro < 0)
			aikaEro = 0;
		tyoAikaJaljella = PlayerPrefs.GetInt ("TyoAikaJaljella" + nro);
		int alkuperainenJaljella = tyoAikaJaljella;
		int bulkModifier = PlayerPrefs.GetInt ("TuplapalkkaaJaljella", 0);
		bulkModifier = Mathf.Clamp (bulkModifier, 0, 60*60*8);	// 8 tuntia max

		tyoAikaJaljella -= Mathf.Clamp(aikaEro,0,1000000);

		if (tyoAikaJaljella > 259200) {			//3pv
			tyoAikaJaljella = 259200;
			Debug.LogWarning("Tyontekijalle ladattiin liian iso aika!");
		}
		if (tyoAikaJaljella <= 0) {
			LaskeAnsaittuRahamaara( alkuperainenJaljella);
			LopetaTyot(true);
		}else{
			if(!pc.JatketaankoPelia() || omaHuone.huonetila==3)
				tc.AsetaHuoneeseen(omaHuoneNro, nro, true);
			LaskeAnsaittuRahamaara(aikaEro);	
		}
		if (bulkModifier > 0) {
			if( tyoAikaJaljella <= 0) {
				int aika = Mathf.Clamp( bulkModifier, 0,alkuperainenJaljella);
				LaskeAnsaittuRahamaara(aika);
			} else {
				int aika = Mathf.Clamp( aikaEro, 0, bulkModifier);
				LaskeAnsaittuRahamaara(aika);
			}
		}
	}

	//--- TYSSOLEVALLA HENKILL ANSAITTU RAHAMAARA PELIN AIKANA ---
	public virtual void LisaaRahaaTehty(long lisays){
		rahaaTehty += lisays;
		if (rahaaTehty < 0)
			rahaaTehty = 0;
	}

	//KOULUTUS
	//Aloitetaan koulutus eli nostetaan tasoa
	public virtual void AloitaKoulutus(int uKoulutusAika, int saatavaTehtavaExp){
		// Length and reward are saved now, so TarkistaJaljellaOlevaKoulutusAika can resume the
		// training after a reload.
		koulutuksessa = true;
		koulutusAika = uKoulutusAika;
		koulutustaJaljella = koulutusAika;
		saatavaExp = saatavaTehtavaExp;
		PlayerPrefs.SetInt ("SaatavaExp" + nro, saatavaExp);
		PlayerPrefs.SetInt ("KoulutusAika" + nro, koulutusAika);
		InvokeRepeating ("TarkistaJaljellaOlevaKoulutus", 1, 1);
	}

	public virtual void TarkistaJaljellaOlevaKoulutus(){
		koulutustaJaljella--;
		
		if (koulutustaJaljella < 1) {
			LopetaKoulutus();
		}
	}

	//Koulutus on valmis
	public virtual void LopetaKoulutus(){
		koulutuksessa = false;
		// tc is told first, then the timer stops and the reward arrives through
		// LisaaOmaExpSuoraan, which may raise several levels.
		tc.LopetaKoulutus(omaHuoneNro);
		CancelInvoke("TarkistaJaljellaOlevaKoulutus");
		LisaaOmaExpSuoraan (saatavaExp);
	}

	public virtual void TarkistaJaljellaOlevaKoulutusAika(int aikaEro){
		// Reads the value saved by TallennaTiedot; if the time away covers it the reward is
		// granted now, otherwise the countdown restarts from what is left.
		koulutustaJaljella = PlayerPrefs.GetInt ("KoulutustaJaljella" + nro);		
		koulutustaJaljella -= aikaEro;
		saatavaExp = PlayerPrefs.GetInt ("SaatavaExp" + nro);
		koulutusAika = PlayerPrefs.GetInt ("KoulutusAika" + nro);
		if (koulutustaJaljella < 1) {
			LopetaKoulutus();
		}
		else {
			koulutuksessa = true;
			tc.JatkaKoulutusta(nro);
			InvokeRepeating ("TarkistaJaljellaOlevaKoulutus", 1, 1);
		}
	}

	//TYNTEKIJN LEPO
	public virtual void TarkistaLepo(){
		// A worker whose tc rest count is 0 never rests; otherwise rest starts once kerratLepoon,
		// lowered by each finished job, reaches 0.
		if(tc.HaeTyontekijanLepokerrat(nro)==0)
			tc.JatkaNormaalisti(omaHuoneNro);
		else if(kerratLepoon <= 0)
			AloitaLepo();
		else{
			tc.JatkaNormaalisti(omaHuoneNro);
		}
	}

	//Tr kvelee lepohuoneeseen
	public virtual void AloitaLepo(){
		lepaa = true;
		lepoaika = tc.HaeTyontekijanLepoaika(nro);
		lepoJaljella = lepoaika;
		tc.AloitaLepo(omaHuoneNro);
		InvokeRepeating ("TarkistaLepoAika", 1, 1);
	}

	//Tarkistetaan onko tyntekij jo valmis levn
	public virtual void TarkistaLepoAika(){
		lepoJaljella--;
		if (lepoJaljella < 1) {
			LopetaLepo();
		}
	}

	//Kun tr lht lepohuoneesta tyhuoneeseen
	public virtual void LopetaLepo(){
		lepaa = false;
		CancelInvoke ("TarkistaLepoAika");
		tc.LopetaLepo (omaHuoneNro);
		// Refills kerratLepoon from tc, starting the count of jobs until the next rest.
		kerratLepoon = tc.HaeTyontekijanLepokerrat(nro);
	}

	public virtual void TarkistaJaljellaOlevaLepo(int aikaEro){
		// Like the training catch-up: the saved LepoJaljella minus the time away either ends the
		// rest now or restarts its countdown.
		lepoJaljella = PlayerPrefs.GetInt ("LepoJaljella" + nro);
		lepoJaljella -= aikaEro;
		if (lepoJaljella < 1) {
			LopetaLepo ();
		}
		else{
			lepaa = true;
			lepoaika = tc.HaeTyontekijanLepoaika(nro);
			InvokeRepeating("TarkistaLepoAika",1,1);
		}
	}
	
	//TYNTEKIJN EXPERIENCE
	public virtual void LisaaOmaExp(){
		// Makes koko rolls of 1 in paaty. With a boost, koko is the whole part of the expBTaulukko
		// entry, and an entry ending in .5 adds one roll at half the chance: at 2.5 and paaty 3,
		// two rolls at 1/3 and one at 1/6. ammattiNro 4 doubles koko.
		int koko=1;
		bool extra=false;
		if (expBoostLevel >= 0) {
			koko = Mathf.FloorToInt(expBTaulukko[expBoostLevel]);		// Kuinka exp'ta yhden kerran aikana tulee
			if(expBTaulukko[expBoostLevel]-koko-0.5f == 0)
				extra = true;
		}
		if (ammattiNro == 4) {
			koko = koko * 2;
		}
		int satunnainen=0;
		for (int i=0; i<koko; i++) {
			satunnainen = Random.Range (0, paaty);
			if (ensimmainenTyontekija && satunnainen != 0 && level<10)
				satunnainen = Random.Range (0, paaty);
			if (satunnainen == 0) {
				exp++;
				TarkastaLevelUp ();
			}
		}
		if (extra && Random.Range (0, paaty*2) == 0) {
			exp++;
			TarkastaLevelUp ();
		}
	}

	public virtual void LisaaOmaExpSuoraan(int expMaara){
		int varmuus = 0;
		// Adds points one at a time, checking for a level-up after every sixth point and once at
		// the end.
		while (expMaara > 0) {
			exp++;
			expMaara--;
			varmuus++;
			if (varmuus > 5) {
				TarkastaLevelUp ();
				varmuus = 0;
			}
		}
		TarkastaLevelUp ();
	}

	public virtual void LaskeAnsaittuOmaExp(int aika){
		LaskePaaty ();
		// Grants aika divided by paaty, truncated: 100 seconds at paaty 3 gives 33.
		exp =  (int) (exp + (aika * (1f/paaty)));
		TarkastaLevelUp ();
	}

	public virtual int HaeAnsaittuOmaExp(int aika){
		// Also overwrites the field tyoAika with the room's length from tc, so paaty matches the
		// room before dividing.
		int tyoaika = tc.LaskeHuoneenTyoaika (HaeOmaHuoneNro());
		tyoAika = tyoaika;
		LaskePaaty ();
		return	(int) (aika * (1f/paaty));
	}

	public virtual void TarkastaLevelUp(){
		// The threshold is ttExpTaulukko[level] times hidastusTaulukko[etuliite], floored: level 2
		// with etuliite 0 needs floor(50 × 0.85) = 42. Passing it raises the level and resets exp;
		// the recursive call at the end repeats until exp is below the next threshold or the level
		// is 20.
		if (exp >= Mathf.FloorToInt(ttExpTaulukko[level]*1.0f*hidastusTaulukko[etuliite]) && level<20) {		// Max level = 20
			level++;
			exp = 0;
			string text=null;
			Sprite avattuSprite=null;
			if(level==3){
				text=tc.HaeHuoneenTietynTehtavanNimi(omaHuoneNro, 1);
				avattuSprite= tc.HaeHuoneenTietynTehtavanSprite(omaHuoneNro, 1);
				pc.AvaaIkkuna("Congratulations,\n" + nimi + " is now able to do\n" + text + "!", avattuSprite);
			}else if(level==8){
				text=tc.HaeHuoneenTietynTehtavanNimi(omaHuoneNro, 2);
				avattuSprite= tc.HaeHuoneenTietynTehtavanSprite(omaHuoneNro, 2);
				pc.AvaaIkkuna("Congratulations,\n" + nimi + " is now able to do\n" + text + "!", avattuSprite);
				pc.AsetaAchievement(22);
			}else if(level==10){
				if(etuliite<5)
					pc.AvaaIkkuna("You can now upgrade\n" + nimi + "'s endurance!", pc.rndSpritet[23]);
			}
			pc.TaskPiste(TaskTyyppi.LevelUpWorker, 1);
			StartCoroutine (tc.LevelViesti (nro, level));
			TarkastaLevelUp ();
		}
		expPr = exp * 1.0f / (ttExpTaulukko[level]*1.0f*hidastusTaulukko[etuliite]);
		if (level == 20)
			expPr = 1.0f;
	}

	//Laskee arvon jolla tarkistetaan levelin nousu samalla kertaa
	public virtual void LaskePaaty(){
		// Maps the job length in seconds to the divisor: 45 gives 2, 1000 gives 10, over 54000
		// gives 130.
		if (tyoAika < 31) 		paaty=1;
		else if (tyoAika < 61) paaty=2;
		else if (tyoAika <121) paaty=3;
		else if (tyoAika <301) paaty=5;
		else if (tyoAika <601) paaty=7;
		else if (tyoAika <901) paaty=8;
		else if (tyoAika <1350) paaty=9;
		else if (tyoAika <1801) paaty=10;
		else if (tyoAika <3601) paaty=15;
		else if (tyoAika <7201) paaty=24;
		else if (tyoAika <18001) paaty=45;
		else if (tyoAika <36001) paaty=80;
		else if (tyoAika <54001) paaty=100;
		else paaty = 130;
	}
	
	//EXP BOOSTAUS
	public virtual void AloitaExpBoost(int uusiLevel){
		// Takes an index into expBTaulukko, so values from 0 to 17 are valid.
		expBoostLevel = uusiLevel;
	}
	
	//Kun boostaus loppuu palautetaan kaikki ennalleen
	public virtual void LopetaExpBoost(){
		expBoostLevel = -1;
	}

	public virtual IEnumerator AloitaRandLiike(float alkuPiste, float intensiteetti){
		// After 0.1 seconds, RandLiike repeats every intensiteetti seconds until LopetaTyot
		// cancels it.
		alkupiste = alkuPiste;
		nPiste = alkuPiste;
		yield return new WaitForSeconds(0.1f);
		InvokeRepeating("RandLiike",intensiteetti,intensiteetti);
	}

	//Tyntekij pyrii kvelemn hiljaan edestakaisin
	public virtual void RandLiike(){
		// Steps within 0.1 of zero are ignored, and a step is taken only if the worker stays
		// within 0.57 of alkupiste: at alkupiste plus 0.3, a step of 0.4 is refused.
		float kaveluW = 1.14f;
		float tmp = Random.Range (-1 * kaveluW, kaveluW);
		if (tmp > 0.1f) { 		// Oikealle kvely
			if (nPiste + tmp < alkupiste + kaveluW/2) {
				nPiste += tmp;
				ihminen.muutos1 = new Vector2 (tmp, 0);
				ihminen.KaannyOikealle ();
				ihminen.LaskeKohdat (0.4f);
				ihminen.Kaynnista ();
				ihminen.TarkistaKaannetaankokupla ();
			}
		} else if (tmp < -0.1f) { 	// Vasemmalle kvely
			if (nPiste + tmp > alkupiste - kaveluW/2) {
				nPiste += tmp;
				ihminen.muutos1 = new Vector2 (tmp, 0);
				ihminen.KaannyVasemmalle ();
				ihminen.LaskeKohdat (0.4f);
				ihminen.Kaynnista ();
				ihminen.TarkistaKaannetaankokupla ();
			}
		}
	}

	//--- HENKILN ANSAITSEMAT VAROJEN MUOKKAUKSET ---
	public virtual void LaskeAnsaittuRahamaara(){
		LaskeAnsaittuRahamaara (tyoAikaJaljella);
	}

	public virtual void LaskeAnsaittuRahamaara(bool skipataanko){
		LaskeAnsaittuRahamaara (tyoAikaJaljella, skipataanko);
	}

	public virtual void LaskeAnsaittuRahamaara(int aika){
		LaskeAnsaittuRahamaara (aika, false);
	}

	public virtual void LaskeAnsaittuRahamaara(int aika, bool skipataanko){
		// Pay is the room's full pay scaled by aika over the room's work time: 600 pay, 60 seconds
		// and 30 worked gives 300. Without skipping, experience and statistics are added; when
		// skipping, only the coin effect and the exact-pay record are updated.
		long palkkaKokonaisuudessaan = tc.LaskeHuoneenPalkka( HaeOmaHuoneNro());
		int tyoAika = tc.LaskeHuoneenTyoaika (HaeOmaHuoneNro());
		long palkkaSekuntilla = (long) (aika * (1.0f/tyoAika) * palkkaKokonaisuudessaan);
		int tuleeExp = HaeAnsaittuOmaExp (aika);
		if (palkkaSekuntilla < 0)
			palkkaSekuntilla=0;
		LisaaRahaaTehty (palkkaSekuntilla);
		if (!skipataanko) {
			LisaaOmaExpSuoraan (tuleeExp);
			StartCoroutine(tc.TilastoLisaaRahamaaraAway(palkkaSekuntilla));
			StartCoroutine (pc.LisaaSiivuJaOdotaEttaLadattu (palkkaSekuntilla, 2));
		} else {
			StartCoroutine(pc.coinSplash.Aloita(0, palkkaSekuntilla,Vector2.zero, 2));
			pc.LisaaPalkanTarkkaanMaaraan((float) palkkaSekuntilla);
		}
	}

	public virtual long LaskeAnsaittavaRahamaara(){
		// Same formula as LaskeAnsaittuRahamaara, for the remaining time, and pays nothing.
		long palkkaKokonaisuudessaan = tc.LaskeHuoneenPalkka( HaeOmaHuoneNro());
		int tyoAika = tc.LaskeHuoneenTyoaika (HaeOmaHuoneNro());
		return (long) (tyoAikaJaljella * (1.0f/tyoAika) * palkkaKokonaisuudessaan);
	}

	public virtual void LaskeAnsaittuExp(int aika){
		int tyoaika = tc.LaskeHuoneenTyoaika (HaeOmaHuoneNro());
		tyoAika = tyoaika;
		LaskePaaty ();
		int tuleeExp = (int) ((1f/paaty) * aika);
		LisaaOmaExpSuoraan (tuleeExp);
	}

	public virtual bool OnkoGoldenWorker( ){
		// ammattiNro 8 counts as golden whether or not NostaKultaiseksi was called.
		return (ammattiNro == 8 || goldenWorker) ? true: false;
	}

	public virtual void NostaEndurance(){
		// A higher etuliite slows levelling through hidastusTaulukko; the reset to level 1 is
		// saved at once, clothing matching ammattiNro is unlocked, and reaching etuliite 5 sets
		// one more achievement.
		etuliite += 1;
		level = 1;
		exp = 0;
		expPr = 0;
		PlayerPrefs.SetInt ("Etuliite" + nro, etuliite);
		PlayerPrefs.SetInt ("TyontekijaLevel" + nro, level);
		PlayerPrefs.SetInt ("TyontekijaExp" + nro, exp);

		if (ammattiNro == 0) 		pc.AvaaVaate ("paita", 6); // Tarjoilijan paita
		else if (ammattiNro == 1) 	pc.AvaaVaate ("paita", 9); // Kipparin paita
		else if (ammattiNro == 3) 	pc.AvaaVaate ("paita", 62); // Montrorin paita
		else if (ammattiNro == 4) 	pc.AvaaVaate ("paita", 26); // Parturin paita
		else if (ammattiNro == 5) 	pc.AvaaVaate ("paita", 64); // Siistijn paita
		else if (ammattiNro == 6) 	pc.AvaaVaate ("paita", 65); // ATM FIXER:
		else if (ammattiNro == 7) 	pc.AvaaVaate ("paita", 37); // FARM
		else if (ammattiNro == 8) 	pc.AvaaVaate ("paita", 11); // Punasen paita
		else if (ammattiNro == 9) 	pc.AvaaVaate ("paita", 67); // Smartphone owner
		else if (ammattiNro == 11) 	pc.AvaaVaate ("parta", 0);
		else if (ammattiNro == 12) 	pc.AvaaVaate ("paita", 68); // Account guy
		else if (ammattiNro == 13) 	pc.AvaaVaate ("paita", 69); // The entertainer
		else if (ammattiNro == 14) 	pc.AvaaVaate ("paita", 97); // Pankkiirin paita
		else if (ammattiNro == 15) 	pc.AvaaVaate ("paita", 105); // Presidents
		else if (ammattiNro == 16) 	pc.AvaaVaate ("paita", 121); // Cat Cafe Staff

		pc.AsetaAchievement (23);
		if (etuliite == 5)
			pc.AsetaAchievement (25);
	}

	public virtual void NostaKultaiseksi(){
		PlayerPrefs.SetInt ("GoldenWorker" + nro, 1);
		goldenWorker = true;
	}

	public virtual void TallennaTiedot(){
		// Saves only the timer for the current activity; these are the keys the
		// TarkistaJaljellaOleva methods read back on reload.
		if (tyonTekija && toissa) {
			PlayerPrefs.SetInt ("TyoAikaJaljella" + nro, tyoAikaJaljella);
			PlayerPrefs.SetInt ("Toissa" + nro, 1);
		} else if (tyonTekija && palkattu && !toissa) {
			PlayerPrefs.SetInt ("Toissa" + nro, 0);
			if (lepaa)
				PlayerPrefs.SetInt ("LepoJaljella" + nro, lepoJaljella);
			else if (koulutuksessa)
				PlayerPrefs.SetInt ("KoulutustaJaljella" + nro, koulutustaJaljella);
		}
		if (tyonTekija && palkattu) {
			PlayerPrefs.SetInt ("TyontekijaLevel" + nro, level);
			PlayerPrefs.SetInt ("TyontekijaExp" + nro, exp);
			PlayerPrefs.SetInt ("KerratLepoon" + nro, kerratLepoon);
			Tietoja.TallennaLong ("TopWorker" + nro, rahaaTehty);
		}
	}

	//Kun sovellus suljetaan tallennetaan viimeisimmt tiedot
	public virtual void OnApplicationQuit(){
		TallennaTiedot ();
		PlayerPrefs.Save ();	
	}

	public virtual void OnApplicationPause(  bool pause  ){
		// Saves only when pausing, not on resume.
		if (pause) {
			TallennaTiedot();
			PlayerPrefs.Save ();	
		}
	}

	public virtual void AsetaAmmatti(string kNimi, int eLiite){
		// ammattiNro is looked up from tc by kNimi; nothing reaches PlayerPrefs until
		// TallennaOmanTiedot runs.
		ammattiNro = tc.HaeAmmattiNro(kNimi);
		ammatti = kNimi;
		etuliite = eLiite;
	}

	public virtual void Main()
	{
	}


}
