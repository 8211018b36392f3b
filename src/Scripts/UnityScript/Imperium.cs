/*
 * Runs the bus travel and XP feature as a Unity component. LataaTiedot restores the saved state
 * from PlayerPrefs and Tietoja, then subtracts the time that passed while the game was closed.
 * AloitaMatka starts a trip and stores its reward amounts. A countdown that runs once per second
 * calls LopetaMatka, and BussiTaysinPerilla then starts a recovery timer (a PalautumisAjastin
 * component) for the visited place. Rewards and XP come from per-place base values scaled by
 * multiplier arrays indexed by upgrade levels, by prestigeKerroin and by 5% per bus level. Bus
 * level follows imperiumLevelTasot, with aiempienSumma caching the XP of completed levels.
 * TallennaTiedot writes the state back on pause or quit, but only after loading has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class Imperium : MonoBehaviour 
{
	///<summary>
	/// Imperium maari matkustetulle bussille.
	/// 
	/// IMPERUM FUNKTIOT:
	/// - AloitaMatka(paikkaNro) - Aloittaa matkan paikkaNron osoittaman paikan verran.
	/// 
	/// </summary>
	
	public bool testiversio;
	
	/// <summary>
	/// Indexed by place number. Each entry supplies base travel time, base coins, VC loot, the
	/// unlock level and the current recovery fraction palautumisPr, which the reward formulas clamp
	/// to 0..1.
	/// </summary>
	public ImperiumPaikka[] paikka;
	/// <summary>
	/// upgrade[0] sets travel speed. upgrade[1] sets the coin, VC and XP multipliers and the number
	/// of spawned instances. upgrade[2+paikkaNro] sets how much of place paikkaNro's recovery time
	/// is skipped.
	/// </summary>
	public ImperiumUpgrade[] upgrade;
	
	
	
	/// <summary>
	/// Set by AloitaMatka and cleared only by BussiTaysinPerilla, so it stays true through
	/// LopetaMatka while the bus returns. It is saved as 0 or 1.
	/// </summary>
	public bool matkalla;
	public int imperiumLevel = 1;
	public int imperiumExp =  0;
	
	public PeliController pc;
	public Bussi bussi;
	public KerjalaisVaatteet kerjalaisVaatteet;
	
	public TextMesh paikkaNimi;
	public TextMesh paikkaMatka;
	public TextMesh paikkaCoinsMaara;
	public GameObject palkintoObj;
	public StatsBar paikkaBar;
	public GameObject skipPalautuminenObj;
	
	
	public StatusBarUusi levelPalkintoObj;
	public StatusBarUusi levelKarttaObj;
	public TextMesh levelKarttaTeksti;
	public TextMesh levelTeksti;
	public TextMesh levelTekstiPalkinto;
	public TextMesh xpDropTeksti;
	public GameObject levelUpObjt;
	
	public GameObject kerjalaisInstance;
	public TextMesh kylttiAikaTeksti;
	
	
	public GameObject lukittuObjt;
	public GameObject ostettavaObjt;
	
	/// <summary>
	/// Stays -1 until the first trip. HaeDestination, HaeDestinationKuva, HaePXDistance and
	/// LaskeMatkanXpGain index paikka or baseXp with it, so they need a trip to have been started.
	/// </summary>
	int nMatkaPaikka = -1;
	/// <summary>
	/// Seconds left on the current trip. TarkistaMatkaaJaljella lowers it by one each second and
	/// clamps it to 0..259200.
	/// </summary>
	int matkaaJaljella;
	
	
	/// <summary>
	/// kerjalaiset holds the instances that wait at the stop or ride in the bus, with list index
	/// used as the PlayerPrefs key suffix. valittavatKerjalaiset holds the three candidates created
	/// by SpawnaaValittavat until one is chosen.
	/// </summary>
	List<GameObject> kerjalaiset = new List<GameObject>();
	List<GameObject> valittavatKerjalaiset = new List<GameObject>();
	/// <summary>
	/// Recovery timers added as components to this GameObject. PoistaAjastin and
	/// HaePaikanAikaaJaljella look them up by paikkaNro and use the first match.
	/// </summary>
	List<PalautumisAjastin> pAjastimet = new List<PalautumisAjastin>();
	
	
	
	/// <summary>
	/// Player level needed before the feature can be bought. It is compared against pc.level.
	/// </summary>
	int vaadittavaLvl = 25;
	
	bool ostettu;
	bool inited;
	
	/// <summary>
	/// Entry L is the XP needed inside level L to reach L+1. Entry 0 is 0, so level 1 starts at 0
	/// XP. With 30 entries, level 30 and above count as max level. Example: level 3 starts at
	/// 0+200+320 = 520 total XP and ends at 520+512 = 1032.
	/// </summary>
	int[] imperiumLevelTasot = {0,200,320,512,819,1311,2097,3355,5369,8590,13744,21990,35184,56295,90072,144115,230584,368935,590296,944473,1511157,2417852,3868563,6189700,9903520,15845633,25353012,40564819,64903711,103845937};
	/// <summary>
	/// Total XP of all levels below imperiumLevel, as computed by LaskeAiempienSumma. It is 0 at
	/// level 1, and also at max level because the loop then skips every addition.
	/// </summary>
	long aiempienSumma;
	[HideInInspector]
	public int levelsUpTemp;
	
	Ihminen iScript; // Bussilla olevan kerjärin scripti tämän avulla saadaan kommentti informatiivisista biteistä
	
	
	
	#region Perus funktiot: Awake, Start ja Init
	
	
	void Awake () 
	{
	
	}
	
	// Use this for initialization
	void Start () 
	{
		// Descriptions are rewritten before anything else reads them for the shop texts.
		Init();
		
		// The repeat interval is drawn once, with the integer Random.Range giving 7 to 25 seconds.
		// The first call comes after 2 seconds.
		InvokeRepeating("BussiOdotusKommentti",2,Random.Range(7,26));
		
		// The test flag cuts place 0's base travel to 5, so for example speed level 1 gives
		// (int)(5/1.2) = 4 seconds.
		if(testiversio)
		{
			paikka[0].perusmatka = 5;
			bussi.AsetaTestiversio();
		}
	}
	
	
	// Tässä muutetaan Upgraden descriptionia niin että se ei sisällä lukuja mitä käytetään laskuihin
	public void Init()
	{
		// tiedot[k] lines up with the multiplier used at upgrade level k+1. For example, tiedot[0]
		// "x2 more coins, +10%" matches lootCoinsKertoimet[1] = 2 and lootVCKertoimet[1] = 1.1.
		upgrade[1].tiedot[0].description = "x2 more coins\n+10% more Virtual Cards";
		upgrade[1].tiedot[1].description = "x4 more coins\n+25% more Virtual Cards";
		upgrade[1].tiedot[2].description = "x8 more coins,\n+60% more Virtual Cards";
		upgrade[1].tiedot[3].description = "x16 more coins,\nx2 more Virtual Cards";
		
		// upgrade[2] through upgrade[6] map to places 0 through 4, because LaskePalautumisAika
		// reads HaeUpgrade(2+paikkaNro).
		upgrade[2].tiedot[0].description = "Penny Village's recovery\nstarts at 30%";
		upgrade[2].tiedot[1].description = "Penny Village's recovery\nstarts at 50%";
		upgrade[2].tiedot[2].description = "Penny Village's recovery\nstarts at 70%";
		upgrade[2].tiedot[3].description = "Penny Village's recovery\nstarts at 85%";
		upgrade[2].tiedot[4].description = "Penny Village's recovery\nstarts at 95%";
		
		upgrade[3].tiedot[0].description = "NickelTown's recovery\nstarts at 30%";
		upgrade[3].tiedot[1].description = "NickelTown's recovery\nstarts at 50%";
		upgrade[3].tiedot[2].description = "NickelTown's recovery\nstarts at 75%";
		upgrade[3].tiedot[3].description = "NickelTown's recovery\nstarts at 85%";
		upgrade[3].tiedot[4].description = "NickelTown's recovery\nstarts at 95%";
		
		upgrade[4].tiedot[0].description = "Dimeville's recovery\nstarts at 30%";
		upgrade[4].tiedot[1].description = "Dimeville's recovery\nstarts at 50%";
		upgrade[4].tiedot[2].description = "Dimeville's recovery\nstarts at 70%";
		upgrade[4].tiedot[3].description = "Dimeville's recovery\nstarts at 85%";
		upgrade[4].tiedot[4].description = "Dimeville's recovery\nstarts at 95%";
		
		upgrade[5].tiedot[0].description = "Dollar City's recovery\nstarts at 30%";
		upgrade[5].tiedot[1].description = "Dollar City's recovery\nstarts at 50%";
		upgrade[5].tiedot[2].description = "Dollar City's recovery\nstarts at 70%";
		upgrade[5].tiedot[3].description = "Dollar City's recovery\nstarts at 85%";
		upgrade[5].tiedot[4].description = "Dollar City's recovery\nstarts at 95%";
		
		upgrade[6].tiedot[0].description = "Creditpolis' recovery\nstarts at 30%";
		upgrade[6].tiedot[1].description = "Creditpolis' recovery\nstarts at 50%";
		upgrade[6].tiedot[2].description = "Creditpolis' recovery\nstarts at 70%";
		upgrade[6].tiedot[3].description = "Creditpolis' recovery\nstarts at 85%";
		upgrade[6].tiedot[4].description = "Creditpolis' recovery\nstarts at 95%";
	}
	
	/// <summary>
	/// Coroutine that restores all saved state. The purchase flag and upgrade levels are read first
	/// because the spawn count depends on them. Clothes are loaded only after spawning because
	/// LataaKerjalaistenVaatteet walks kerjalaiset.
	/// </summary>
	public IEnumerator LataaTiedot()
	{
		if(PlayerPrefs.GetInt("ImperiumOstettu",0)==1)
			ostettu = true;
			
		for(int i=0; i < upgrade.Length; i++)
			upgrade[i].level = PlayerPrefs.GetInt("ImperiumUpgrade"+i,0);
			
			
		int kerjalaistenMaara = 0;
		if(ostettu)
			kerjalaistenMaara++;
			
		// Example: after buying, with upgrade[1] at level 2, three instances are spawned.
		kerjalaistenMaara += upgrade[1].level; 
		
		SpawnaaKerjalaiset(kerjalaistenMaara);
		LataaKerjalaistenVaatteet();
		
		// The saved trip state is read before waiting, so the elapsed time can be subtracted from
		// it below.
		matkalla =(PlayerPrefs.GetInt("Matkalla",0)==1);
		matkaaJaljella = PlayerPrefs.GetInt("MatkaaJaljella",0);
		nMatkaPaikka = PlayerPrefs.GetInt("nMatkaPaikka",-1);
		
		
		
		// Waits frame by frame until pc reports a real time gap, meaning any value other than -1.
		// That gap is then treated as seconds elapsed while the game was closed.
		while(pc.HaeAikaEro()==-1)
			yield return null;
		
		if(matkalla)
		{
			// Example: 600 seconds saved with 250 elapsed leaves 350. With 700 elapsed the result
			// is -100, so the trip is ended at once.
			matkaaJaljella = matkaaJaljella - pc.HaeAikaEro(); 
			
			if(matkaaJaljella <= 0)
				LopetaMatka(false);
			else
			{
				// A trip that is still running is resumed without animation: the instances go into
				// the bus, the bus leaves the road and the one-second countdown restarts.
				StartCoroutine(SiirraKerjalaisetBussiin(false)); 
				bussi.SiirraBussiPoisTielta();
				InvokeRepeating("TarkistaMatkaaJaljella",1,1);
			}
				
				
		}
		else if(!matkalla && ostettu) pc.AsetaImperiumValo(true);
		
		
		// Bussin palkinnon aktivointi	
		if(!matkalla && PlayerPrefs.GetInt("ImperiumPalkintoSaatavilla",0)==1)
		{
			// A reward left uncollected from an earlier session is shown again. The bus contents
			// are rebuilt from a fixed tier list, not rerolled with HaePalkintojenTaso.
			palkintoObj.SetActive(true);
			
			// hae matkalla olevan bussin sisältö (temp-solutio)
			int[] palkintojentaso = {0,1,2,3,0};
			bussi.RakennaBussinSisalto(HaeKerjalaistenMaara(), palkintojentaso);	
		}
		
		
		
		// aktivoi paikkojen palautumisajastimet
		for(int i=0; i < paikka.Length; i++)
			if(PlayerPrefs.GetInt("PalautumisAjastin"+i,0)>0)
			{
				// Saved remaining seconds minus the time gap. The result is capped at 259200 (72
				// hours). A timer is recreated only if time is still left.
				int nJaljellaOlevaAika = PlayerPrefs.GetInt("PalautumisAjastin"+i)-pc.HaeAikaEro();
				
				if(nJaljellaOlevaAika>259200) // max 3 days potential
				{
					nJaljellaOlevaAika = 259200;
					Debug.LogWarning("Ladattiin liian suuri aika palautumisajastimeen!");
				}
				
				
				if(nJaljellaOlevaAika>0)
				{
					// ei laskenut välissä valmiiksi ja ajastin ei ole rikki
					PalautumisAjastin uusiAjastin = (PalautumisAjastin) gameObject.AddComponent(typeof(PalautumisAjastin)); 
					// The timer receives its place, the remaining seconds and the full, unreduced
					// base recovery time.
					uusiAjastin.Init(i,nJaljellaOlevaAika,(int)LaskeAlkuperainenPalautumisAika(i)); 
					uusiAjastin.AloitaPalautuminen();
					pAjastimet.Add(uusiAjastin);
				}

			}
		
		
		// tarkastele onko kerjäreitä avattu ja ei ole vielä vieraillut alueella -> aktivoi nuoli
		if(pc.level >= 25 && pc.HaePrestigeKerrat()==0)
		{
			// The arrow is shown only at player level 25 or higher with no prestiges, until the
			// visited key exists.
			if(!PlayerPrefs.HasKey("ImperiumissaVierailtu"))
				pc.imperiumUusiNuoli.SetActive(true);
		}
		
		PaivitaLukittuIkkuna();
		
		
		// The level must be loaded before LaskeAiempienSumma, which sums thresholds up to
		// imperiumLevel.
		imperiumLevel = PlayerPrefs.GetInt("ImperiumLevel",1);
		imperiumExp = (int)Tietoja.LataaLong("ImperiumExp");
		LaskeAiempienSumma();
		
		
		levelTeksti.text = ""+imperiumLevel;
		levelTekstiPalkinto.text = ""+imperiumLevel;
		
		// Until this flag is set, TallennaTiedot does nothing, so a pause during the wait loop
		// cannot write fields that are still at their defaults.
		inited = true;
	}
	
	/// <summary>
	/// Saves the purchase at once and enables saving. It spawns no instances itself.
	/// </summary>
	public void OstaImperium()
	{
		ostettu = true;
		
		PlayerPrefs.SetInt("ImperiumOstettu",1);
		PlayerPrefs.Save();
		
		inited = true;
	}
	
	#endregion
	
	
	#region Bussin expin kerääminen
	
	
	/// <summary>
	/// Indexed by upgrade level. Speed uses upgrade[0] at levels 0 to 7, loot uses upgrade[1] at
	/// levels 0 to 4, and recovery start uses upgrade[2+place] at levels 0 to 5, as the fraction of
	/// the base recovery time that is skipped.
	/// </summary>
	float[] matkaNopeusKertoimet = {1,1.2f,1.5f,1.8f,2.2f,2.6f,3.7f,6};
	float[] lootCoinsKertoimet = {1,2,4,8,16};
	float[] lootVCKertoimet = {1,1.1f,1.25f,1.6f,2};
	
	/// <summary>
	/// Multiplies both the coin reward and the trip XP. It is set through AsetaPrestigeKerroin.
	/// </summary>
	float prestigeKerroin = 1.0f;
	float[] palautumisenAloitusKertoimet = {0.10f,0.30f,0.5f,0.7f,0.85f,0.95f};
	
	public void AsetaPrestigeKerroin(float kerroin)
	{
	
		prestigeKerroin = kerroin;
	}
	

	/// <summary>
	/// Every XP gain goes through the level check right away, so the level and the bar stay in step
	/// with imperiumExp.
	/// </summary>
	public void LisaaImperiumExp(int _xp)
	{
		imperiumExp+=_xp;
		TarkastaImperiumLevelUp();
	}
	
	// Funktiota kutsutaan aina kun imperiumExp kasvaa
	public void TarkastaImperiumLevelUp()
	{
		// ei leveliä ylempää
		if(imperiumLevel>=imperiumLevelTasot.Length)
		{
			// At max level the bar is full. Returning here also avoids reading imperiumLevelTasot
			// past its end below.
			levelPalkintoObj.AsetaPituus(1.0f);
			return;
		}

		// jos aiempien summa ei ole lasketetettu
		if(aiempienSumma==0 && imperiumLevel!=1)
			LaskeAiempienSumma();
		
			
		// The bar is drawn before the level test. After a level-up, the recursive call redraws it
		// for the new level.
		levelPalkintoObj.AsetaPituus(HaeExpProsentti());

		// This is true once XP within the level reaches the threshold. Example: at level 1, exp
		// 200 gives 200-0 > 199, so the level goes up.
		if(imperiumExp-aiempienSumma>imperiumLevelTasot[imperiumLevel]-1)
		{
			imperiumLevel++;
			
			// Only the level is saved here. The XP total is saved by LisaaImperiumExpAnimaatio
			// when it finishes.
			PlayerPrefs.SetInt("ImperiumLevel",imperiumLevel);
			
			
			OnImperiumLevelUp();
			
			// The sum is recomputed and the check repeated so that one large gain can cross
			// several levels. Example: level 1 with 600 XP rises to 2 (400 > 319), then to 3 (sum
			// 520, 80 is not > 511), so OnImperiumLevelUp runs twice.
			LaskeAiempienSumma();
			TarkastaImperiumLevelUp();
		}
	}
	
	public void OnImperiumLevelUp()
	{
		levelTeksti.text = ""+imperiumLevel;
		levelTekstiPalkinto.text = ""+imperiumLevel;
		
		if(!levelUpObjt.activeInHierarchy)
			levelUpObjt.SetActive(true);
			
		levelsUpTemp++;
		
		// The label is found by name on every level-up and shows 5% per level gained. For example,
		// two level-ups show "+10%", matching the 0.05 per level in the reward formulas.
		GameObject.Find("ImperiumLevelUpTeksti").GetComponent<TextMesh>().text = "+"+(levelsUpTemp*5)+"%";
		
		pc.SoitaAani(23);
	}
	
	public void InitXpRewardIkkuna()
	{
		// Resets the level-up counter and hides the level-up object before a new reward window, so
		// the percentage starts again from zero.
		levelPalkintoObj.AsetaPituus(HaeExpProsentti());
		levelUpObjt.SetActive(false);
		levelsUpTemp=0;
	}
	
	public float HaeExpProsentti()
	{
		// ei leveliä ylempää

		if(imperiumLevel >=imperiumLevelTasot.Length)
			return 1.0f;
			
			
			
		
		
		// Fraction of the current level done. Example: level 3 with exp 776 gives (776-520)/512 =
		// 0.5.
		long virheMaara = imperiumExp - aiempienSumma;
		return virheMaara*1.0f/imperiumLevelTasot[imperiumLevel];
	}
	
	public void LaskeAiempienSumma()
	{
		aiempienSumma = 0;
		
		// Sums entries 0 through imperiumLevel-1. At max level every iteration is skipped and the
		// sum stays 0.
		for(int i=0; i < imperiumLevel;i++)
		{
			// JOS ON MAX LEVEL EI LISÄÄ
			if(imperiumLevel >=imperiumLevelTasot.Length)
				continue;
			
			aiempienSumma+=imperiumLevelTasot[i];
		} 
	}
	
	public void ImperiumLevelTarkastelu()
	{
		long xpVirhe = imperiumExp - aiempienSumma; 
		
		// -1 marks max level and selects the total-XP message.
		long maxxp = imperiumLevel <imperiumLevelTasot.Length ? imperiumLevelTasot[imperiumLevel] : -1;
		
		
		if(maxxp >= 0)
			pc.AvaaIkkuna("Bus level progress:\n"+Tietoja.MuotoileRahamaaraLong(xpVirhe)+"/"+Tietoja.MuotoileRahamaaraLong(maxxp));
		else
			pc.AvaaIkkuna("Bus at max level!\n\n"+"Total bus xp gained:\n"+Tietoja.MuotoileRahamaaraLong(imperiumExp));
	
	}
	
	/// <summary>
	/// Hands out maara in equal chunks about 30 times a second over kesto seconds, then adds
	/// whatever is left. Example: 1000 over 2 seconds gives 60 ticks, chunks of 16 until 992 is
	/// reached, then a final 8. If the chunk rounds down to 0, the loop only waits and the whole
	/// amount arrives at the end.
	/// </summary>
	public IEnumerator LisaaImperiumExpAnimaatio(long maara, float kesto, float delay)
	{
		
		
		
		
		float intervalFPS = 30;
		
		float t = 0;
		
		
		long asetetut = 0;
		float interval = 1/intervalFPS;
		float intervalienMaara = kesto / interval;
		
		
		// laske kuinka monta kierrosta toteutuu ja kuinka paljon kokonaisuudessaa annetaan xp. tarkastettaessa pitäisi aina olla 0
		long intervalLisays = Mathf.FloorToInt(1f*maara/intervalienMaara);
		
		
		xpDropTeksti.text = "+"+Tietoja.MuotoileRahamaaraLong(maara)+" xp";
		
		yield return new WaitForSeconds(delay);
		
		// The loop keeps going after the time is up while another full chunk still fits, so the
		// final remainder stays smaller than one chunk.
		while( t < kesto-interval || (intervalLisays > 0 && (maara-asetetut)>=intervalLisays))
		{
			LisaaImperiumExp((int)intervalLisays);
			asetetut+= intervalLisays;

			yield return new WaitForSeconds(interval);
			t+= interval;
			
			// SKIP jos ei halutty koko animaatioita
			if(pc.HaeBussiExpTimerSkip()>=1)
				break;
		}
		
		// The remainder covers chunk rounding and anything left when the skip check breaks out
		// early, so the total added equals maara.
		long virhe = maara-asetetut;
		print("Virhe: "+virhe);
		if(virhe!=0)
			LisaaImperiumExp((int)(virhe));
		
		
			
		// imperiumExp is persisted only after this point, at the end of the coroutine.
		if(pc.HaeBussiExpTimerSkip()==0)
			pc.BussiExpTimerSkip();
			
			
		// TALLENNA uusi imperiumExppi
		Tietoja.TallennaLong("ImperiumExp", imperiumExp);
	}
	
	
	#endregion
	
	
	#region Karttaikkuna ja Matkalla-ikkuna
	
	/// <summary>
	/// Handles three states. After purchase the lock UI is hidden; at the required level the
	/// purchase object is shown; below it the lock object is shown.
	/// </summary>
	public void PaivitaLukittuIkkuna()
	{
		if(ostettu)
		{
			pc.imperiumLukittuUI.SetActive(false);
			return;
		}
		
		if(pc.level >= vaadittavaLvl)
		{
			lukittuObjt.SetActive(false);
			ostettavaObjt.SetActive(true);
		}
		else
		{
			lukittuObjt.SetActive(true);
			ostettavaObjt.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Does nothing during a trip. Otherwise it refreshes the level text and bar, and locks every
	/// place whose unlockLvl is above the player level.
	/// </summary>
	public void PaivitaKarttaIkkuna()
	{
	
		if(matkalla)
			return;
		
		levelKarttaTeksti.text = ""+imperiumLevel;
		
		levelKarttaObj.AsetaPituus(HaeExpProsentti());
		
		
		// paikkojen lukot ja ajastimet
		
		for(int i=0;i < paikka.Length; i++)
		{
			ImperiumKarttaObj io = paikka[i].karttaObj;
			if(pc.level < paikka[i].unlockLvl)
				io.AsetaLukko(true);
			else
				io.AsetaLukko(false);
		}
	}
	
	// paivita "matkalla"-ikkunan infot
	public IEnumerator PaivitaMatkallaIkkuna()
	{
		// GameObject.Find returns only active objects, so these labels must be active when the
		// coroutine starts.
		TextMesh matkallaTeksti = (TextMesh)GameObject.Find("ImperiumMatkallaTeksti").GetComponent(typeof(TextMesh));
		TextMesh matkallaSkipTeksti = (TextMesh)GameObject.Find("ImperiumMatkallaSkipTeksti").GetComponent(typeof(TextMesh));


		int paikkaNro = nMatkaPaikka;
		
		// Redraws every frame while the panel is active and time remains. Once either condition
		// fails, it closes the travel panel through pc.
		while(pc.matkallaUI.activeInHierarchy && matkaaJaljella >0)
		{
			matkallaTeksti.text = Tietoja.HaeMuotoiltuAikaKulta(matkaaJaljella);
			matkallaSkipTeksti.text = ""+LaskeMatkanSkipMaara();
			yield return null;
		}
		
		pc.AvaaImperiumMatkalla(false);
	}
	
	/// <summary>
	/// Refreshes one place's panel every frame while it is open. The bar, coins and VC text follow
	/// palautumisPr as the recovery timer raises it.
	/// </summary>
	public IEnumerator PaivitaPaikkaIkkuna(int paikkaNro)
	{
		
		// The skip button is turned back on each time the panel opens, and hidden inside the loop
		// once the place is fully recovered.
		skipPalautuminenObj.SetActive(true);
		
		TextMesh paikkaSkipTeksti = (TextMesh)GameObject.Find("PaikkaSkipVCMaara").GetComponent(typeof(TextMesh));
		TextMesh paikkaVCTeksti = (TextMesh)GameObject.Find("PaikkaVCMaara").GetComponent(typeof(TextMesh));
		
		
		// päivitä matka ikkunan tiedot
		
		paikkaNimi.text = ""+paikka[paikkaNro].nimi;
		paikkaMatka.text = ""+Tietoja.HaeMuotoiltuAikaKulta(LaskeMatkaAika(paikkaNro));
		((SpriteRenderer)GameObject.Find("PaikkaPikkuKuva").GetComponent(typeof(SpriteRenderer))).sprite = paikka[paikkaNro].pikkuSprite;
		
		
		// jos sooloilee, käynnistä tutoriaali
		if(paikkaNro==0 && pc.HaeImperiumTutorial()==3)
			pc.ImperiumTutorialSeuraavaVaihde();
		
		// Moves pc's tutorial on from stage 9 only when place 0 is opened while not yet fully
		// recovered.
		if(paikkaNro==0 && pc.HaeImperiumTutorial()==9 && paikka[0].palautumisPr<1.0)
			pc.ImperiumTutorialSeuraavaVaihde();
		
		
		
			

		while(pc.paikkaImperiumUI.activeInHierarchy)
		{
			paikkaBar.AsetaPituus(paikka[paikkaNro].palautumisPr);
			
			paikkaCoinsMaara.text = ""+Tietoja.MuotoileRahamaara2Long(LaskeSaatavaRahaMaara(paikkaNro));
			paikkaVCTeksti.text = HaeVCPalkintoSTR(paikkaNro);
			
			if(paikka[paikkaNro].palautumisPr<1.0f)
				paikkaSkipTeksti.text = ""+pc.MuotoileRaha(LaskeSkipMaara(paikkaNro)); 
			else
				skipPalautuminenObj.SetActive(false);
			

			yield return null;
		}
	}
	
	#endregion
	
	#region Matkoihin ja Palautumiseen liittyvät rutiinit: LopetaMatka, BussiTaysinPerilla, PalautuminenValmiina, SkippaaPalautuminen, SpawnaaKerjalaiset, TarkistaMatkaaJaljella
	
	/// <summary>
	/// Ignored while a trip is running. The rewards are computed from the place's recovery at
	/// departure and saved, so later changes to it don't alter this trip's reward, and the reward
	/// survives a restart.
	/// </summary>
	public void AloitaMatka(int paikkaNro)
	{
		if(matkalla)
			return;
		
		matkalla = true;
		nMatkaPaikka = paikkaNro;
		matkaaJaljella = LaskeMatkaAika(paikkaNro);
		
		// SAATAVAT PALKINNOT talteen
		Tietoja.TallennaLong("nSaatavaRahamaara", LaskeSaatavaRahaMaara(paikkaNro));
		// The VC amount is rounded to an int. It is 0 unless the place was fully recovered.
		PlayerPrefs.SetInt("nSaatavaVC", (int)Mathf.Round(LaskeSaatavaVCMaara(paikkaNro)));
		
		
		
		// At tutorial stage 4 on place 0, the saved VC is forced to 4.
		if(pc.HaeImperiumTutorial()==4 && paikkaNro == 0)
			PlayerPrefs.SetInt("nSaatavaVC", 4);
		
		
		
		bussi.StartCoroutine("SiirraBussi"); 
		
		kylttiAikaTeksti.text = ""+Tietoja.HaeMuotoiltuAikaKulta(matkaaJaljella);
		
		// Ticks once per second after a one-second delay, until LopetaMatka cancels it.
		InvokeRepeating("TarkistaMatkaaJaljella",1,1);
	}
	
	public void TarkistaMatkaaJaljella()
	{
		matkaaJaljella--;
		// The clamp keeps the value at or above 0 and at or below 72 hours. Falling below 1 ends
		// the trip.
		matkaaJaljella = Mathf.Clamp(matkaaJaljella,0,259200);
		kylttiAikaTeksti.text = ""+Tietoja.HaeMuotoiltuAikaKulta(matkaaJaljella);
		if(matkaaJaljella<1)
			LopetaMatka(false);
	}
	
	
	
	/// <summary>
	/// Ends the trip: stops the countdown, puts the instances in the bus, sends the bus back and
	/// fills it. matkalla stays true; only BussiTaysinPerilla clears it.
	/// </summary>
	public void LopetaMatka(bool animaatio)
	{
		// Cancelled first so the countdown cannot call LopetaMatka a second time.
		CancelInvoke("TarkistaMatkaaJaljella");

		StartCoroutine(SiirraKerjalaisetBussiin(false)); 
		
		
		StartCoroutine(bussi.SiirraAlkupaikkaan());
		
		

		// Reward tiers are rolled from the coin and VC amounts saved at departure.
		int[] a = HaePalkintojenTaso();
		bussi.RakennaBussinSisalto(HaeKerjalaistenMaara(), a);
		
		
		// päivitetään HUD
		pc.ImperiumViesti();
		
		// Tutorial näyttää oikean tekstin
		if(pc.HaeImperiumTutorial()==6 || pc.HaeImperiumTutorial()==5)
		{
			// Stage 5 gets two advances and stage 6 gets one.
			if(pc.HaeImperiumTutorial()==5)
				pc.ImperiumTutorialSeuraavaVaihde();
			pc.ImperiumTutorialSeuraavaVaihde();
		}
	}
	
	/// <summary>
	/// Clears the trip, shows the reward button and persists that flag. The visited place's
	/// recovery is then reset to 0.1 and a fresh timer is started.
	/// </summary>
	public void BussiTaysinPerilla()
	{
		matkalla = false;
		// tuodaan nappi, josta palkinnon saa ulos
		palkintoObj.SetActive(true);
		PlayerPrefs.SetInt("ImperiumPalkintoSaatavilla",1);

		// alkaa laukaisemaan palautumista...
		
		PoistaAjastin(nMatkaPaikka);
		
		
		// palaa shittyyn alkuun
		paikka[nMatkaPaikka].palautumisPr = 0.1f;
		
		
		
		PalautumisAjastin ajastin = (PalautumisAjastin) gameObject.AddComponent(typeof(PalautumisAjastin)); 
		// Example: peruspalautuminen 3600 with recovery upgrade level 2 (0.5) gives a 1800-second
		// timer, with 3600 as the original time.
		ajastin.Init(nMatkaPaikka,(int)LaskePalautumisAika(nMatkaPaikka),(int)LaskeAlkuperainenPalautumisAika(nMatkaPaikka)); // paikka / aika sekunneissa / alkuperäinen aika
		ajastin.AloitaPalautuminen();
		
		pAjastimet.Add(ajastin);
		
		if(pc.HaeImperiumTutorial()==7)
		{
			pc.ImperiumTutorialSeuraavaVaihde(); 
		}
		else if(pc.HaeImperiumTutorial()==4 || pc.HaeImperiumTutorial()==3)
			pc.tutBoksiObj.SetActive(true);
	}
	
	/// <summary>
	/// Removes the place's timer, which also zeroes its saved key. At tutorial stage 10 on place 0,
	/// it first advances the tutorial.
	/// </summary>
	public void PalautuminenValmiina(int paikkaNro)
	{
		if(paikkaNro == 0 && pc.HaeImperiumTutorial()==10) // penny village ilman maksamista valmiiksi
			pc.ImperiumTutorialSeuraavaVaihde();
	
		PoistaAjastin(paikkaNro);
	}
	
	public void SkippaaPalautuminen(int paikkaNro)
	{
		PalautuminenValmiina(paikkaNro);
		// Full recovery is set after the timer is removed, so no running timer is left for this
		// place.
		paikka[paikkaNro].palautumisPr = 1;
	}
	
	public void SkippaaMatka()
	{
		// Leaves one second, so the next countdown tick reaches 0 and calls LopetaMatka through
		// the normal path.
		matkaaJaljella = 1;
	}
	
	
	/// <summary>
	/// Applies time spent paused, but only when resuming from a pause. Recovery timers and the trip
	/// are each reduced by ero seconds.
	/// </summary>
	public void PaivitaAikaEro(int ero, bool onAppPausesta)
	{
		if(onAppPausesta)
		{
			// Palautumisien aikojen vähennys (käyttäjä poissa)
			for(int i=0; i < pAjastimet.Count;i++)
			{
				pAjastimet[i].VahennaAikaaJaljella(ero);
			}
			
			// Matkustuksen aikojen vähennys
			if(matkaaJaljella > 1)
			{
				matkaaJaljella -= ero;
				
				if(matkaaJaljella < 0)
					matkaaJaljella = 0;
			}
		}
	}
	
	
	// Mitä tapahtuu kun ajastin loppuu
	public void PoistaAjastin(int paikkaNro)
	{
		// Stops and removes the first timer for the place. Its saved key is zeroed so LataaTiedot
		// won't recreate it. The break matters because RemoveAt shifts the later indices.
		for(int i=0; i < pAjastimet.Count; i++)
			if(pAjastimet[i].paikkaNro==paikkaNro)
			{
				pAjastimet[i].LopetaAjastin(); // for every sure
				pAjastimet.RemoveAt(i);
				PlayerPrefs.SetInt("PalautumisAjastin"+paikkaNro,0);
				break;
			}
	}
	
	public void SpawnaaValittavat()
	{
		// Creates three candidates side by side under the window found by name, at x = -0.546,
		// -0.019 and 0.508.
		for(int i=0; i < 3; i++)
		{
			GameObject valittava = (GameObject) Object.Instantiate (kerjalaisInstance, new Vector3(0,0,0), Quaternion.identity);
			Transform tr = (Transform)valittava.GetComponent(typeof(Transform));

			
			
			valittava.name ="ValittavaKerjalainen"+i;
			
			// Randomizes each candidate and stores its looks under key suffix i, which
			// ValitseKerjalainen later copies.
			ArvoVaatteet(valittava, i);
			
			tr.parent = ((Transform)GameObject.Find("ValitseKerjalaisetIkkuna").GetComponent(typeof(Transform)));
			tr.localScale = new Vector3(0.1208762f,0.1208762f,tr.localScale.z);
			
			tr.localPosition = new Vector3(-0.546f+i*0.527f,0.0728f,0.1f);
			
			valittavatKerjalaiset.Add(valittava);
		}
	}
	
	public void SpawnaaKerjalaiset(int maara)
	{
		for(int i=0; i < maara;i++)
		{
			
			// Spawned away from view, then moved into line at the stop by the coroutine below.
			GameObject kerjalainen = (GameObject) Object.Instantiate (kerjalaisInstance, new Vector3(-80,-80,0), Quaternion.identity);
			kerjalainen.name ="ImperiumKerjalainen"+i;
			
			kerjalaiset.Add(kerjalainen);
			
		}
		
		// aseta seisomaan peräkkäin. tätä kutsutaan vain imperiumin alkutiedon lataukessa ja imperiumupgraden osutessa
		StartCoroutine(SiirraKerjalaisetPysakille(false)); 
		
	}
	
	public void ArvoVaatteet(GameObject nKerjalainen, int nro)
	{
		Ihminen ihminen = (Ihminen)nKerjalainen.GetComponent(typeof(Ihminen));
		
		// The integer Random.Range(0,2) gives 0 or 1; 1 sets nainen.
		int sukupuoli = Random.Range(0,2);
		if(sukupuoli==1)
			ihminen.nainen = true;
		
		ihminen.ArvoJaAsetaNimi();
		((TextMesh)GameObject.Find("ValittavanNimi"+nro).GetComponent(typeof(TextMesh))).text = ""+ihminen.tyo.nimi;
		
		PlayerPrefs.SetInt("ValittavanSukupuoli"+nro, sukupuoli);
		
		ihminen.ArvoVaatteet();
		
		string vaateKoodi = ihminen.HaeVaateKoodi();
		
		PlayerPrefs.SetString("ValittavanVKoodi"+nro, vaateKoodi);
		
		// One index picks both the upper and lower leg sprites, so jalat must hold at least as
		// many entries as ylajalat.
		int rPaita = Random.Range(0, kerjalaisVaatteet.paidat.Length);
		int rYlajalka = Random.Range(0, kerjalaisVaatteet.ylajalat.Length);
		
		Sprite oikeaPaita = kerjalaisVaatteet.paidat[rPaita];
		Sprite ylaJalka = kerjalaisVaatteet.ylajalat[rYlajalka];
		Sprite jalka = kerjalaisVaatteet.jalat[rYlajalka];
		
		((ImperiumKerjalainen)nKerjalainen.GetComponent(typeof(ImperiumKerjalainen))).AsetaVaatteet(oikeaPaita,ylaJalka,jalka);
			
			
			
		PlayerPrefs.SetInt("ValittavanPaita"+nro, rPaita);
		PlayerPrefs.SetInt("ValittavanJalka"+nro, rYlajalka);
	}
	
	
	/// <summary>
	/// Moves the chosen candidate into kerjalaiset under the next index and destroys the other two.
	/// Its saved candidate keys are then copied to keys for that index, so
	/// LataaKerjalaistenVaatteet can restore it later.
	/// </summary>
	public void ValitseKerjalainen(int nro)
	{
		kerjalaiset.Add(valittavatKerjalaiset[nro]);
		kerjalaiset[kerjalaiset.Count-1].name = "ImperiumKerjalainen"+(kerjalaiset.Count-1);
		kerjalaiset[kerjalaiset.Count-1].transform.localScale = new Vector3(0.1131498f,0.1131498f,0.3058104f);
		
		// destroy muut
		for(int i=0; i < valittavatKerjalaiset.Count;i++)
			if(i!=nro)
				Destroy(valittavatKerjalaiset[i]);
			
		valittavatKerjalaiset.Clear();
		
		StartCoroutine(SiirraKerjalaisetPysakille(false)); 
		
		
		PlayerPrefs.SetInt("ImperiumSukupuoli"+(kerjalaiset.Count-1),PlayerPrefs.GetInt("ValittavanSukupuoli"+nro));
		PlayerPrefs.SetString("ImperiumVKoodi"+(kerjalaiset.Count-1),PlayerPrefs.GetString("ValittavanVKoodi"+nro));
		PlayerPrefs.SetInt("ImperiumPaita"+(kerjalaiset.Count-1),PlayerPrefs.GetInt("ValittavanPaita"+nro));
		PlayerPrefs.SetInt("ImperiumJalka"+(kerjalaiset.Count-1),PlayerPrefs.GetInt("ValittavanJalka"+nro));
	}
	
	public void LataaKerjalaistenVaatteet()
	{
		// legacy. (<v0.52) . Imperiumin kerjärit valitaan ensin vasta kun avataan imperiumin ikkuna!
		for(int i=0; i < kerjalaiset.Count; i++)
		{
			// Any instance without saved clothes gets candidate 0's saved values.
			if(!PlayerPrefs.HasKey("ImperiumVKoodi"+i))
			{
				print("Recoverataan valitsematon imperiumkerjalainen...");
				PlayerPrefs.SetString("ImperiumVKoodi"+i,PlayerPrefs.GetString("ValittavanVKoodi"+0));
				PlayerPrefs.SetInt("ImperiumPaita"+i,PlayerPrefs.GetInt("ValittavanPaita"+0));
				PlayerPrefs.SetInt("ImperiumJalka"+i,PlayerPrefs.GetInt("ValittavanJalka"+0));
				PlayerPrefs.SetInt("ImperiumSukupuoli"+i,PlayerPrefs.GetInt("ValittavanSukupuoli"+0));
			}
			
			
		
			
			Ihminen ihminen = (Ihminen)kerjalaiset[i].GetComponent(typeof(Ihminen));
		
			// Only a saved 1 sets nainen; otherwise the flag keeps its current value.
			if(PlayerPrefs.GetInt("ImperiumSukupuoli"+i) == 1)
				ihminen.nainen = true;
				
			ihminen.VaihdaVaatteetKoodilla(PlayerPrefs.GetString("ImperiumVKoodi"+i));
			
			
			// Kerjärin paita ja jalat
			int rPaita = PlayerPrefs.GetInt("ImperiumPaita"+i);
			int rYlajalka = PlayerPrefs.GetInt("ImperiumJalka"+i);
			
			// Haetaan spritet ja asetetaan kerjärin vaatteet
			Sprite oikeaPaita = kerjalaisVaatteet.paidat[rPaita];
			Sprite ylaJalka = kerjalaisVaatteet.ylajalat[rYlajalka];
			Sprite jalka = kerjalaisVaatteet.jalat[rYlajalka];
			
			((ImperiumKerjalainen)kerjalaiset[i].GetComponent(typeof(ImperiumKerjalainen))).AsetaVaatteet(oikeaPaita,ylaJalka,jalka);
		}
	}
	
	public void LisaaUusiKerjalainen(GameObject nKerjalainen)
	{
		// not in use right now
	}
	
	/// <summary>
	/// Rereads upgrade[1]'s level after a prestige, then spawns and dresses instances with the same
	/// count rule as LataaTiedot.
	/// </summary>
	public void KasittelePrestigenJalkeen()
	{
		upgrade[1].level = PlayerPrefs.GetInt("ImperiumUpgrade"+1);
		
		int upgrade2Taso = 0;
		if(ostettu)
			upgrade2Taso++;
			
		upgrade2Taso += upgrade[1].level; 
	
		SpawnaaKerjalaiset(upgrade2Taso);
		LataaKerjalaistenVaatteet();
	}
	
	
	
	// tätä funktiota kutsutaan kahdesta eri kohtaa. Automaattisesti ensimmäisessä ajossa, sitten kun bussin odottamisessa matkustjat poistetaan bussin ikkunasta = bussin siirto animaatio tulee ilman matkustajia
	public IEnumerator SiirraKerjalaisetBussiin(bool anim)
	{ 
		// Seats are spaced 0.34 apart, at x = 0.66, 0.32, -0.02 and so on. With anim, each
		// placement waits 0.2 seconds.
		for(int i=0; i < kerjalaiset.Count; i++)
		{
			Transform nTr = (Transform) kerjalaiset[i].GetComponent(typeof(Transform));
			nTr.parent = bussi.runkoTr;
			nTr.localPosition = new Vector3(0.66f-0.34f*i,-0.165f,0.55f);
			if(anim)
				yield return new WaitForSeconds(0.2f);
			
		}
	}
	
	public IEnumerator SiirraKerjalaisetPysakille(bool anim)
	{ 
		// Parent found by name. Positions are spaced 0.65 apart from x = 1.73.
		Transform parentTr = (Transform) GameObject.Find("ImperiumKerjalaiset").GetComponent(typeof(Transform));
		
		for(int i=0; i < kerjalaiset.Count; i++)
		{
			Transform nTr = (Transform) kerjalaiset[i].GetComponent(typeof(Transform));
			nTr.parent = parentTr;
			nTr.localPosition = new Vector3(1.73f-0.65f*i,-1.796f,-0.93f+0.0f);
			if(anim)
				yield return new WaitForSeconds(0.2f);
			
		}
	}
	
	// FUNKTION SUORITUS
	
	public void BussiOdotusKommentti()
	{
		// Only while waiting at the stop: the first instance speaks a random line for 5. Its
		// Ihminen component is cached on first use.
		if(kerjalaiset.Count>0 && !matkalla)
		{
			if(iScript == null)
				iScript = (Ihminen)kerjalaiset[0].GetComponent(typeof(Ihminen));
				
			StartCoroutine(iScript.Puhu(Tietoja.ArvoBussiodotusKommentti(),5));
		}
	}
	
	
	/// <summary>
	/// Fills each shop entry. A max-level entry shows "Max level!" but still shows the price from
	/// HaeNLvlTiedot. Other entries get a description, a price and a currency icon: icon 0 for VC,
	/// icon 1 for coins.
	/// </summary>
	public void PaivitaKauppa()
	{
		for(int i=0; i <upgrade.Length;i++)
		{
			ImperiumUpgrade u = upgrade[i];
			u.kauppaObj.levelTeksti.text = ""+u.level;
			u.kauppaObj.nimiTeksti.text = ""+u.nimi;
			
			if(u.OnkoMaxLevel())
			{
				u.kauppaObj.descriptionTeksti.text = "Max level!";
				u.kauppaObj.hintaTeksti.text = ""+Tietoja.MuotoileRahamaara2Long(u.HaeNLvlTiedot().hinta);	
			}
			else
			{
				ImperiumUpgradeTiedot tied = u.HaeNLvlTiedot();
				u.kauppaObj.descriptionTeksti.text = ""+tied.description;
				u.kauppaObj.hintaTeksti.text = ""+Tietoja.MuotoileRahamaara2Long(tied.hinta);
				
				if(u.HaeNLvlTiedot().onkoVC) // onko VC vai coin hinta
					u.kauppaObj.AsetaValuuttaKuva(pc.valuuttaSpritet[0]);
				else
					u.kauppaObj.AsetaValuuttaKuva(pc.valuuttaSpritet[1]);
					
				
				
				// levelin tarkastelu bussin upgradeille
				if(i > 2)
					if(pc.level < u.unlockLvl)
					{
						u.kauppaObj.AsetaLukko(true);
						u.kauppaObj.descriptionTeksti.text = "Unlocked at\nlevel "+u.unlockLvl;
					}
					else u.kauppaObj.AsetaLukko(false);
			}
		}
	}
	#endregion
	
	
	
	#region Laskurutiinit: Matkan, Palkinnon ja Skipin laskut
	// LASKURUTIINIT
	
	
	// Laske paikan aika päättelöiden määritellyn upgraden perusteella
	public int LaskeMatkaAika(int paikkaNro)
	{
		// Example: perusmatka 600 at speed level 3 (1.8) gives 333 seconds, truncated.
		float aika = (1.0f*paikka[paikkaNro].perusmatka/matkaNopeusKertoimet[HaeUpgrade(0).level]); //alateita levelin mukaan...
		return (int)aika;
	}
	
	public long LaskeSaatavaRahaMaara(int paikkaNro)
	{
		// Base coins times recovery fraction times coin multiplier times prestige times (1 + 5%
		// per bus level above 1). Example: 10000 at 0.5 recovery, coin level 2 (x4), prestige 1,
		// bus level 5 (1.2) gives 24000.
		return (long)(1f*paikka[paikkaNro].peruslootCoins*Mathf.Clamp(paikka[paikkaNro].palautumisPr,0,1)*lootCoinsKertoimet[HaeUpgrade(1).level]*prestigeKerroin*(1+0.05f*(imperiumLevel-1)));
		
	}
	
	public float LaskeSaatavaVCMaara(int paikkaNro)
	{
		float maara;
		// VC is rolled only at full recovery, then scaled by the coin upgrade's VC multiplier.
		if(paikka[paikkaNro].palautumisPr>=1)
			maara = paikka[paikkaNro].ArvoVCLoot();
		else
			maara = 0;
			
		maara*=lootVCKertoimet[HaeUpgrade(1).level];
		print(maara);
		
		

		return maara;
	}
	
	public float LaskePalautumisAika(int paikkaNro)
	{
		// Example: peruspalautuminen 3600 at upgrade level 0 gives 0.9 x 3600 = 3240 seconds.
		return 1f*paikka[paikkaNro].peruspalautuminen*(1.0f - palautumisenAloitusKertoimet[HaeUpgrade(2+paikkaNro).level]);
	}
	
	public float LaskeAlkuperainenPalautumisAika(int paikkaNro)
	{
		return 1f*paikka[paikkaNro].peruspalautuminen;
	}
	
	// yhden paikan skipin laskeminen, 20 minuuttia yksi
	public int LaskeSkipMaara(int paikkaNro)
	{
		float nSkipAmountInSeconds = 1200;
		int aikaaJaljella = HaePaikanAikaaJaljella(paikkaNro);
		
		
		// One unit per started 20 minutes, plus one. Example: 2500 seconds gives floor(3.08) = 3.
		// No timer gives 0 seconds and a cost of 1. The result is capped at 99.
		int skipMaara = Mathf.FloorToInt(1f*aikaaJaljella/nSkipAmountInSeconds+1);
		
		//tutorial skip farm
		if(paikkaNro==0 && pc.HaeImperiumTutorial()==10)
			skipMaara = 0;
		
		return skipMaara<=99 ? skipMaara : 99;
		
	}
	
	public int LaskeMatkanSkipMaara()
	{
		float nSkipAmountInSeconds = 600;
		
		// Same rule with 10-minute units. Example: 1300 seconds gives floor(3.17) = 3.
		int skipMaara = Mathf.FloorToInt(1f*matkaaJaljella/nSkipAmountInSeconds+1);
		
		
		// tutorial skip
		if(nMatkaPaikka == 0)
			if(pc.HaeImperiumTutorial() == 6 || pc.HaeImperiumTutorial() == 5)
				skipMaara = 0;
		
		return skipMaara<=99 ? skipMaara : 99;
	}
	
	// Haetaan haluttaisiin paikan kohdalla jäljellä oleva aika
	public int HaePaikanAikaaJaljella(int paikkaNro)
	{
		// Returns the first matching timer's seconds, or 0 if the place has none.
		for(int i=0; i < pAjastimet.Count; i++)
			if(pAjastimet[i].paikkaNro == paikkaNro)
				return pAjastimet[i].aikaaJaljella;
				
		return 0;
	}
	
	
	
	
	// Imperiumin pelikoodeille
	public long HaeNPalkintoCoins()
	{
		return Tietoja.LataaLong("nSaatavaRahamaara");
	}
	
	public int HaeNPalkintoVC()
	{
		return PlayerPrefs.GetInt("nSaatavaVC");
	}
	
	public string HaeVCPalkintoSTR(int paikkaNro)
	{
		if(paikka[paikkaNro].palautumisPr<1)
			return "0";
			
		string palkintoStr = "";
		// Lists every VC loot amount, scaled and rounded, separated by a rich-text coloured bar.
		for(int i=0; i < paikka[paikkaNro].vcLoot.Length;i++)
		{
			palkintoStr = palkintoStr+""+(Mathf.Round(paikka[paikkaNro].vcLoot[i].maara*lootVCKertoimet[HaeUpgrade(1).level])); 
			
			
			
			if(i<paikka[paikkaNro].vcLoot.Length-1)
				palkintoStr = palkintoStr+" <color=#4586b6>|</color> ";
		}
		
		return palkintoStr;
	}
	
	
	/// <summary>
	/// Rolls five tiers from the saved coins. Below 100000 the tier is 0. Up to 199999 it is 0 or 1
	/// on a coin flip. Up to 499999 it is 1, but 0 with chance 75000/coins (25% at 300000). Up to
	/// 999999 it is 1 or 2 on a coin flip. From 1000000 it is 2.
	/// </summary>
	public int[] HaePalkintojenTaso()
	{
		
		long rahaPalkinto = HaeNPalkintoCoins();
		int vcPalkinto = HaeNPalkintoVC();
		
		int[] tihkeys = new int[5];
		
		for(int i=0; i < tihkeys.Length;i++)
		{
			
			// COMMON
			if(rahaPalkinto < 200000)
			{
				tihkeys[i] = 0;
				
				// COMMON (50%)
				if(rahaPalkinto >= 100000 && Random.Range(0,2)==0)
					tihkeys[i] = 1;
			}
			else if(rahaPalkinto < 1000000)
			{
				tihkeys[i] = 1;
				
				if(rahaPalkinto<500000 && Random.Range(0f,(float)rahaPalkinto)<75000)
					tihkeys[i] = 0;
				
				// RARE (50%)
				if(rahaPalkinto>=500000 && Random.Range(0,2)==0)
					tihkeys[i] = 2;
			}
			else if(rahaPalkinto >= 1000000)
				tihkeys[i] = 2;
				
				
			// LEGENDARY
			if(vcPalkinto>=3 && rahaPalkinto>=500000 && Random.Range(0,vcPalkinto+1)>2)
			{
				tihkeys[i] = 3;
			}
			
		}
		
		return tihkeys;
	}
	
	// palauta ImperiumKarttaObjektista tiedot määränpäästä
	public string HaeDestination()
	{
		return paikka[nMatkaPaikka].nimi;
	}
	
	public Sprite HaeDestinationKuva()
	{
		return paikka[nMatkaPaikka].pikkuSprite; 
	}
	
	public int HaePXDistance()
	{
		// The distance is 2.5 times the base travel time of the current destination.
		return (int)(paikka[nMatkaPaikka].perusmatka*2.5f);
	}
	
	#endregion
	
	#region GET Funktiot: HaeKerjalaistenMaara, OnkoAvattu, OnkoOstettu, HaeVaadittavaLevel, HaeNMatkaPaikka, HaeUpgrade, LaskeMatkanXpGain
	
	
	// PALAUTAA
	public int HaeKerjalaistenMaara()
	{
		// Counts the purchase as one plus upgrade[1]'s level, which matches the LataaTiedot spawn
		// count once bought.
		return upgrade[1].level+1;
	}
	
	public bool OnkoAvattu()
	{
		return (pc.level >= vaadittavaLvl);
	}
	
	public bool OnkoOstettu()
	{
		return ostettu;
	}
	
	public int HaeVaadittavaLevel()
	{
		return vaadittavaLvl;
	}
	
	
	
	public int HaeNMatkaPaikka()
	{
		return nMatkaPaikka;
	}
	
	public ImperiumUpgrade HaeUpgrade(int nro)
	{
		return upgrade[nro];
	}
	
	public long LaskeMatkanXpGain()
	{
		// One base value per place index 0 to 4, scaled like coins except for recovery. Example:
		// place 2 at coin level 1 (x2), bus level 1 and prestige 1 gives 1740.
		int[] baseXp = {100,340,870,1860,3180};
		
		return (long)(baseXp[nMatkaPaikka]*lootCoinsKertoimet[HaeUpgrade(1).level]*(1+0.05f*(imperiumLevel-1)) * prestigeKerroin); 
		
	}
	
	#endregion
	
	#region Tietojen Tallennus ja QUIT funktiot: HaeImperiumTiedot, TallennaTiedot, OnApplicationQuit ja OnApplicationPause
	
	public void HaeImperiumTiedot()
	{

	}
	
	// Tallentaa
	public void TallennaTiedot()
	{
		// Writes the trip state and each running timer's seconds left, then forces a save. Timers
		// already removed had their keys zeroed by PoistaAjastin.
		if(!inited) return;
		
		if(matkalla)
			PlayerPrefs.SetInt("Matkalla",1);
		else
			PlayerPrefs.SetInt("Matkalla",0);
			
		PlayerPrefs.SetInt("MatkaaJaljella",matkaaJaljella);
		PlayerPrefs.SetInt("nMatkaPaikka",nMatkaPaikka);
		
		// Tallennetaan paikkojen palautumisajastimit
		for(int i=0; i < pAjastimet.Count;i++)
		{
			PlayerPrefs.SetInt("PalautumisAjastin"+pAjastimet[i].paikkaNro, pAjastimet[i].aikaaJaljella);
		}
		
		PlayerPrefs.Save();
	}
	
	public void OnApplicationQuit()
	{
		TallennaTiedot();
	}
	
	public void OnApplicationPause(bool pause)
	{
		// Saves only when the app goes into pause, not when it resumes.
		if(pause)
			TallennaTiedot();
	}
	
	#endregion
	
	public void Main () {}
}
