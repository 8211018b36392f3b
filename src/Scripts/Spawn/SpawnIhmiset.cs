/*
 * Runs a fixed pool of walkers: Awake links each walker object to its Ihminen script, and once a
 * second IhmistenHallinta decides whether to start one more, based on rush hour, the tutorial step
 * and how many walkers are moving. SpawnIhminen takes a free walker and a free lane. It then sets
 * the walker's side, size, clothes and speed, and chooses what it throws, using multipliers set by
 * AsetaLevel, ElainUpgrade, YmparistoUpgrade and AsetaElainPrestigeKerroin. Perilla must be called
 * when a walker finishes, so that its slot, its lane and the moving count are released. Separate
 * timers queue a special walker or send the money cart.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SpawnIhmiset : MonoBehaviour
{
	public GameObject[] ihmiset;
	public GameObject taskKupla;
	public Rahakiesi rahakiesi;
	public int liikkuvatIhmiset;
	public int ind;
	public float[] positionsY;
	/// <summary>
	/// One flag per lane, 1 while a walker occupies it. SpawnIhminen keeps drawing lanes until it
	/// finds a 0, so positionsY must not have more than seven entries.
	/// </summary>
	public int[] varatutLinjat = new int[7];
	public bool rushHour;
	public bool rahasakkiSeuraavasta;
	public bool taskSeuraavasta;
	public bool rahamiesSeuraavasta;
	/// <summary>
	/// Clothing code given to the next task-giving walker. LahetaTasktyyppi sets it.
	/// </summary>
	private string targetVKoodi = "0,0,0,0,0,0,0";
	private int tutorialHeitot;
	private int tutorialLuottokortit;
	/// <summary>
	/// Fourteen slots for tutorial step 5. Start sets up to five of them to 1, and fewer if draws
	/// repeat. A 1 gives the matching rush-hour walker the throw with amount 1 and the third flag
	/// set.
	/// </summary>
	private int[] tutorialArvottuTaulukko = new int[14];
	/// <summary>
	/// Base amounts; ArvoRahaTaulukosta draws from these with equal chance.
	/// </summary>
	private int[] rahaTaulukko = new int[]
	{
		20,
		30,
		50,
		70,
		100
	};
	private Ihminen[] iScriptit = new Ihminen[7];
	private PeliController pc;
	private TyontekijaController tc;
	private float rushHourKerroin = 1f;
	private bool tuplaLuottokortit;
	private float rushHourNopeusKerroin = 1f;
	private float elainKerroin;
	/// <summary>
	/// Upper bound of a draw. A walker gets the amount-1 flagged throw only when the draw is 0, so
	/// the chance starts at 1 in 27.
	/// </summary>
	private int elainVCTN = 27;
	/// <summary>
	/// Indexed by animal level 0 to 6. The value is added into the multiplier in ArvoRahamaara and
	/// ArvoHeitonArvo, so level 2 gives a factor of 1 + 8 before the environment term.
	/// </summary>
	private float[] kerroinTaulukko = new float[]
	{
		0f,
		4f,
		8f,
		14f,
		21f,
		33f,
		50f
	};
	/// <summary>
	/// Read only for animal levels above 6, at index level minus 6. Levels 7 to 12 therefore give
	/// 27 down to 5, which makes flagged throws more frequent.
	/// </summary>
	private int[] elainVCTaulukko = new int[]
	{
		35,
		27,
		21,
		17,
		13,
		9,
		5
	};
	private float elainPrestigeKerroin = 1f;
	private float ymparistoKerroin;
	/// <summary>
	/// Indexed by environment level. This table and the two below each have twelve entries, so
	/// valid levels are 0 to 11.
	/// </summary>
	private float[] ymparistoKerroinTaulukko = new float[]
	{
		0f,
		5f,
		17f,
		37f,
		70f,
		140f,
		310f,
		720f,
		2000f,
		4500f,
		10000f,
		25000f
	};
	/// <summary>
	/// Outside rush hour a walker throws only when Random.Range(0, ymparistoPaaty) &lt; 4, which is
	/// 4 in 28 at the start.
	/// </summary>
	private int ymparistoPaaty = 28;
	private int[] ymparistoPaatyTaulukko = new int[]
	{
		28,
		25,
		23,
		20,
		18,
		16,
		15,
		14,
		12,
		11,
		10,
		10
	};
	/// <summary>
	/// Multiplies the 2000 base in HaeRahasakkimaara.
	/// </summary>
	private float ymparistoSakkiKerroin = 1f;
	private float[] ymparistoSakkiKerroinTaulukko = new float[]
	{
		1f,
		2f,
		6f,
		15f,
		35f,
		70f,
		180f,
		450f,
		1000f,
		2500f,
		6000f,
		12000f
	};
	
	// Use this for initialization
	public virtual void Awake()
	{
		// iScriptit has seven slots, so ihmiset is expected to hold at most seven walkers.
		for (int i = 0; i < ihmiset.Length; i++)
		{
			iScriptit[i] = (Ihminen)ihmiset[i].GetComponent(typeof(Ihminen));
			iScriptit[i].indeksi = i;
		}
		pc = (PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController));
		tc = (TyontekijaController)GameObject.Find("TyoController").GetComponent(typeof(TyontekijaController));
	}
	
	public virtual void Start()
	{
		InvokeRepeating("IhmistenHallinta", 1f, 1f);
		if (pc.tutorial >= 50)
		{
			RahakiesiHallinta();
			RahamiesHallinta();
		}
		// The five draws may hit the same slot, so between one and five slots end up set.
		for (int i = 0; i < 5; i++)
		{
			tutorialArvottuTaulukko[UnityEngine.Random.Range(0, tutorialArvottuTaulukko.Length)] = 1;
		}
	}
	
	public virtual void IhmistenHallinta()
	{
		// arpa is 0, 1 or 2. Outside rush hour, one tick in three spawns while fewer than five
		// walkers are moving. In tutorial step 2 every tick spawns while fewer than four are
		// moving.
		int arpa = UnityEngine.Random.Range(0, 3);
		if (!rushHour)
		{
			if (pc.tutorial == 2 && liikkuvatIhmiset < 4)
			{
				SpawnIhminen();
			}
			else if (arpa == 2 && liikkuvatIhmiset < 5)
			{
				SpawnIhminen();
			}
		}
		else if (liikkuvatIhmiset < 7)
		{
			SpawnIhminen();
		}
	}
	
	public virtual void SpawnIhminen()
	{
		int vapaa = 0;
		// Finds the first walker not reserved. If none is free, ind keeps the value left by the
		// previous spawn.
		while (vapaa < iScriptit.Length)
		{
			if (!iScriptit[vapaa].varattuLiikkumaan)
			{
				ind = vapaa;
				break;
			}
			vapaa++;
		}
		iScriptit[ind].varattuLiikkumaan = true;
		iScriptit[ind].indNro = ind;
		int suunta = UnityEngine.Random.Range(0, 2);
		int linja = UnityEngine.Random.Range(0, positionsY.Length);
		// Redraws until the lane is not occupied.
		while (varatutLinjat[linja] == 1)
		{
			linja = UnityEngine.Random.Range(0, positionsY.Length);
		}
		// When a task walker is queued and no rahasakki is pending, lanes 0 and 1 are also
		// excluded.
		if (!rushHour && !rahasakkiSeuraavasta && taskSeuraavasta)
		{
			while (varatutLinjat[linja] == 1 || linja <= 1)
			{
				linja = UnityEngine.Random.Range(0, positionsY.Length);
			}
		}
		varatutLinjat[linja] = 1;
		float alkuX = 0f;
		float alkuY = positionsY[linja];
		// Size varies by up to 7 percent. A negative x scale mirrors the sprite to face its
		// direction of travel.
		float koko = UnityEngine.Random.Range(0.93f, 1.07f);
		// Direction 0 enters at x = -4.2 and moves +9. Direction 1 enters at 4.2 and moves -9.
		if (suunta == 0)
		{
			alkuX = -4.2f;
			iScriptit[ind].muutos1.x = 9f;
			ihmiset[ind].transform.localScale = new Vector3(0.5f * koko, 0.5f * koko, 0.5f * koko);
		}
		else
		{
			alkuX = 4.2f;
			iScriptit[ind].muutos1.x = -9f;
			ihmiset[ind].transform.localScale = new Vector3(-0.5f * koko, 0.5f * koko, 0.5f * koko);
		}
		ihmiset[ind].transform.localPosition = new Vector2(alkuX, alkuY);
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			iScriptit[ind].nainen = false;
		}
		else
		{
			iScriptit[ind].nainen = true;
		}
		// 70 percent get random clothes. Of the rest, 4 in 10 (12 percent overall) get an
		// accessory, and the remaining 18 percent get a profession outfit chosen by tc.
		if (UnityEngine.Random.Range(0, 10) < 7)
		{
			iScriptit[ind].ArvoVaatteet();
		}
		else if (UnityEngine.Random.Range(0, 10) < 4)
		{
			iScriptit[ind].VaihdaRndAsuste();
		}
		else
		{
			int ammatti = tc.ArvoKaikista();
			string ammattiNimi = tc.HaeAmmattiNimi(ammatti);
			iScriptit[ind].VaihdaVaateKokonaisuus(ammattiNimi);
		}
		if (!rushHour)
		{
			iScriptit[ind].MuutaSpriteNopeus(UnityEngine.Random.Range(0.035f, 0.15f));
		}
		else
		{
			iScriptit[ind].MuutaSpriteNopeus(UnityEngine.Random.Range(0.12f * rushHourNopeusKerroin, 0.25f * rushHourNopeusKerroin));
		}
		// In tutorial step 2 only the first eight walkers count. All except the 4th and 7th
		// (counter 3 and 6) throw, and the first two are forced faster, 0.17 to 0.25.
		if (pc.tutorial == 2 && tutorialHeitot < 8)
		{
			if (tutorialHeitot != 3 && tutorialHeitot != 6)
			{
				iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), ArvoRahamaara(true), false, false);
				iScriptit[ind].tutorialheittaja = true;
			}
			tutorialHeitot++;
			if (tutorialHeitot == 1 || tutorialHeitot == 2)
			{
				iScriptit[ind].MuutaSpriteNopeus(UnityEngine.Random.Range(0.17f, 0.25f));
			}
		}
		else if (!rushHour)
		{
			// Queued specials take priority in the order rahasakki, task, rahamies. Each flag is
			// cleared after use, so one queued request yields one walker.
			if (rahasakkiSeuraavasta)
			{
				iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.4f, 0.6f), HaeRahasakkimaara(), false, true);
				rahasakkiSeuraavasta = false;
			}
			else if (taskSeuraavasta)
			{
				iScriptit[ind].nainen = false;
				iScriptit[ind].VaihdaVaatteetKoodilla(targetVKoodi);
				// Fixed height 0.31, amount 0, and the task-giving throw type.
				iScriptit[ind].AlustaHeitto(0.31f, 0L, false, false, HeittoTyypit.antaaTaskin);
				taskSeuraavasta = false;
			}
			else if (rahamiesSeuraavasta)
			{
				iScriptit[ind].VaihdaVaateKokonaisuus("Businessman");
				iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.45f, 0.55f), ArvoRahamaara(false), false, false, HeittoTyypit.rahamies);
				rahamiesSeuraavasta = false;
			}
			else if (UnityEngine.Random.Range(0, ymparistoPaaty) < 4)
			{
				// Reached with chance 4/ymparistoPaaty. From there, 1 in elainVCTN gives the
				// amount-1 flagged throw, otherwise 1 in 24 throws a rahasakki amount, and the
				// rest throw a table amount.
				if (UnityEngine.Random.Range(0, elainVCTN) > 0)
				{
					if (UnityEngine.Random.Range(0, 24) == 0)
					{
						iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), HaeRahasakkimaara(), false, true);
					}
					else
					{
						iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), ArvoRahamaara(false), false, false);
					}
				}
				else
				{
					iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), 1L, true, false);
				}
			}
		}
		else
		{
			// In rush hour every walker throws. The flagged throw comes when either the 1-in-45
			// draw (1 in 22 from level 9) or the elainVCTN draw gives 0.
			int luottokorttiRaja = 45;
			if (tuplaLuottokortit)
			{
				luottokorttiRaja = 22;
			}
			// The first fourteen rush-hour walkers in tutorial step 5 follow
			// tutorialArvottuTaulukko instead of the draws.
			if (pc.tutorial == 5 && tutorialLuottokortit < 14)
			{
				if (tutorialArvottuTaulukko[tutorialLuottokortit] == 1)
				{
					iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), 1L, true, false);
				}
				else if (UnityEngine.Random.Range(0, 24) == 0)
				{
					iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), HaeRahasakkimaara(), false, true);
				}
				else
				{
					iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), ArvoRahamaara(true), false, false);
				}
				tutorialLuottokortit++;
			}
			else if (UnityEngine.Random.Range(0, luottokorttiRaja) > 0 && UnityEngine.Random.Range(0, elainVCTN) > 0)
			{
				if (UnityEngine.Random.Range(0, 24) == 0)
				{
					iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), HaeRahasakkimaara(), false, true);
				}
				else
				{
					iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), ArvoRahamaara(true), false, false);
				}
			}
			else
			{
				iScriptit[ind].AlustaHeitto(UnityEngine.Random.Range(0.3f, 0.7f), 1L, true, false);
			}
		}
		iScriptit[ind].LaskeKohdat();
		iScriptit[ind].Kaynnista();
		iScriptit[ind].state = States.kavely;
		iScriptit[ind].linja = linja;
		// The drawing layer comes from the lane height. alkuY 1 gives -150 and alkuY -1 gives -90,
		// so lower lanes get higher layer values.
		iScriptit[ind].AsetaLayer((int)(-120f + alkuY * -30f));
		liikkuvatIhmiset++;
		// Advances ind round robin. The scan at the top replaces it whenever a free walker exists.
		if (ind < ihmiset.Length - 1)
		{
			ind++;
		}
		else
		{
			ind = 0;
		}
	}
	
	/// <summary>
	/// Releases what SpawnIhminen reserved. Call it once per finished walker, or the moving count
	/// drifts.
	/// </summary>
	public virtual void Perilla(int linja, int indNro)
	{
		iScriptit[indNro].varattuLiikkumaan = false;
		varatutLinjat[linja] = 0;
		liikkuvatIhmiset--;
	}
	
	public virtual IEnumerator AloitaNopeampiKiesinLahetys()
	{
		// A wait of 90 to 179 seconds is counted down in 5-second steps, so it rounds up to a
		// multiple of 5. For example, 92 becomes 95 seconds.
		int odotusaika = (int)UnityEngine.Random.Range(90f, 180f);
		while (odotusaika > 0)
		{
			odotusaika -= 5;
			yield return new WaitForSeconds(5f);
		}
		// Polls every 3 seconds until the place state is Kerjays and no window is open.
		while (pc.paikkatila != PaikkaTilat.Kerjays || pc.ikkunatila != IkkunaTilat.eiMikaan)
		{
			yield return new WaitForSeconds(3f);
		}
		LahetaRahakiesi();
	}
	
	public virtual void RahakiesiHallinta()
	{
		// The delay is 20 seconds to an hour. LahetaRahakiesi reschedules this, so once Start
		// calls it (tutorial at least 50) it keeps repeating.
		Invoke("LahetaRahakiesi", UnityEngine.Random.Range(20f, 3600f));
	}
	
	public virtual void LahetaRahakiesi()
	{
		// The amount is truncated to int for Liiku.
		int maara = (int)HaeRahasakkimaara();
		StartCoroutine_Auto(rahakiesi.Liiku(maara));
		RahakiesiHallinta();
	}
	
	public virtual void LahetaTasktyyppi(string _vKoodi)
	{
		taskSeuraavasta = true;
		targetVKoodi = _vKoodi;
	}
	
	public virtual void RahamiesHallinta()
	{
		// The delay is 10 seconds to 30 minutes. LahetaRahamies only sets a flag, and the walker
		// appears at the next non-rush spawn that has no rahasakki or task queued.
		Invoke("LahetaRahamies", UnityEngine.Random.Range(10f, 1800f));
	}
	
	public virtual void LahetaRahamies()
	{
		Debug.Log("RAHAMIES TULOSSA");
		rahamiesSeuraavasta = true;
		RahamiesHallinta();
	}
	
	public virtual long ArvoRahaTaulukosta()
	{
		return rahaTaulukko[UnityEngine.Random.Range(0, rahaTaulukko.Length)];
	}
	
	public virtual long ArvoRahamaara(bool rHour)
	{
		long maara = 0L;
		if (!rHour)
		{
			// Example: base 50, elainKerroin 4, ymparistoKerroin 5 and prestige 1 give 50 × 10 =
			// 500. Rush hour also multiplies by rushHourKerroin.
			maara = (long)((float)ArvoRahaTaulukosta() * (elainKerroin + ymparistoKerroin + 1f) * elainPrestigeKerroin);
		}
		else
		{
			maara = (long)((float)ArvoRahaTaulukosta() * (elainKerroin + ymparistoKerroin + 1f) * rushHourKerroin * elainPrestigeKerroin);
		}
		// Rounds up to a multiple of 5 below 100, and to a multiple of 10 otherwise. For example,
		// 73 becomes 75 and 123 becomes 130.
		if (maara < 100)
		{
			while ((int)(maara % 5) != 0)
			{
				maara += 1;
			}
		}
		else
		{
			while ((int)(maara % 10) != 0)
			{
				maara += 1;
			}
		}
		return maara;
	}
	
	public virtual long HaeRahasakkimaara()
	{
		// Example: ymparistoSakkiKerroin 6 and prestige 1 give 12000.
		return (long)(2000f * ymparistoSakkiKerroin * elainPrestigeKerroin);
	}
	
	public virtual void AloitaRushHour()
	{
		rushHour = true;
	}
	
	public virtual void LopetaRushHour()
	{
		rushHour = false;
	}
	
	/// <summary>
	/// The thresholds are checked in ascending order, so the highest one reached wins. Level 11
	/// gives rushHourKerroin 8, double cards, and speed factor 1. A lower level never resets values
	/// already raised.
	/// </summary>
	public virtual void AsetaLevel(int puLevel)
	{
		if (puLevel >= 2)
		{
			rushHourKerroin = 1.5f;
		}
		if (puLevel >= 4)
		{
			rushHourKerroin = 2f;
		}
		if (puLevel >= 6)
		{
			rushHourKerroin = 3f;
		}
		if (puLevel >= 8)
		{
			rushHourKerroin = 5f;
		}
		if (puLevel >= 9)
		{
			tuplaLuottokortit = true;
		}
		if (puLevel >= 10)
		{
			rushHourKerroin = 8f;
		}
		if (puLevel >= 12)
		{
			rushHourNopeusKerroin = 1.3f;
		}
		if (puLevel >= 13)
		{
			rushHourKerroin = 10f;
		}
		if (puLevel >= 14)
		{
			rushHourNopeusKerroin = 1.7f;
		}
		if (puLevel >= 15)
		{
			rushHourKerroin = 13f;
		}
		if (puLevel >= 16)
		{
			rushHourKerroin = 16f;
		}
		if (puLevel >= 17)
		{
			rushHourNopeusKerroin = 2.5f;
		}
		if (puLevel >= 18)
		{
			rushHourNopeusKerroin = 4f;
		}
		if (puLevel >= 19)
		{
			rushHourNopeusKerroin = 9f;
		}
	}
	
	public virtual void ElainUpgrade(int uusiElainlevel)
	{
		// Above 6, elainKerroin stays at its maximum and elainVCTN comes from elainVCTaulukko, so
		// valid levels are 0 to 12. Levels up to 6 leave elainVCTN unchanged.
		if (uusiElainlevel > 6)
		{
			elainKerroin = kerroinTaulukko[6];
			elainVCTN = elainVCTaulukko[uusiElainlevel - 6];
		}
		else
		{
			elainKerroin = kerroinTaulukko[uusiElainlevel];
		}
	}
	
	public virtual void AsetaElainPrestigeKerroin(float uusiKerroin)
	{
		elainPrestigeKerroin = uusiKerroin;
	}
	
	public virtual void YmparistoUpgrade(int uusiYmparistolevel)
	{
		ymparistoKerroin = ymparistoKerroinTaulukko[uusiYmparistolevel];
		ymparistoPaaty = ymparistoPaatyTaulukko[uusiYmparistolevel];
		ymparistoSakkiKerroin = ymparistoSakkiKerroinTaulukko[uusiYmparistolevel];
		MuutaRajat(uusiYmparistolevel);
	}
	
	public virtual void OnYmparistoVaihdettu(int uusiYmparisto)
	{
		MuutaRajat(uusiYmparisto);
	}
	
	public virtual void MuutaRajat(int uusiYmparistoLevel)
	{
		// Level 1 reuses the lanes of place 0. Every other level uses its own place.
		if (uusiYmparistoLevel == 1)
		{
			positionsY = pc.paikka[0].kavelevienY;
		}
		else
		{
			positionsY = pc.paikka[uusiYmparistoLevel].kavelevienY;
		}
	}
	
	public virtual void SiirraKaikkienLiikePaatyyn()
	{
		for (int i = 0; i < iScriptit.Length; i++)
		{
			iScriptit[i].SiirraLiikePaatyyn();
		}
	}
	
	public virtual long ArvoHeitonArvo()
	{
		// Double the non-rush amount, with no rush-hour factor and no rounding.
		return (long)((float)ArvoRahaTaulukosta() * (elainKerroin + ymparistoKerroin + 1f) * elainPrestigeKerroin * 2f);
	}
}
