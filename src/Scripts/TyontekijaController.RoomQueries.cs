/*
 * Answers read-only questions about owned workers (iOmat), rooms (huoneet), occupations (ammatit)
 * and prefixes (etuliitteet), and holds the coroutine state machines that show tutorial fingers
 * and walk a worker into or out of a room. Most room queries go from room to worker through
 * huoneet[room].tyontekijaNro, then to the worker's occupation and on to an entry in that
 * occupation's tyoTehtavat. A worker's nTyoTehtava is one-based, so lookups driven by it subtract
 * one. The walking enumerators share the controller counters toihinKavelevat and poisKavelevat,
 * and they check the worker's jatkettuKunKaveltyToihin flag before each leg, handing off to
 * PysaytetaanTyontekija when it is set.
 */
#pragma warning disable 168
#pragma warning disable 219
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;


public partial class TyontekijaController : MonoBehaviour
{
	/// <summary>
	/// Builds one entry per owned worker from that worker's best-paying unlocked task and the room
	/// pay derived from the task's base wage, then keeps the three highest palkkaYht values. With
	/// fewer than three workers it returns them all.
	/// </summary>
	public virtual TyotehtavaLaaja[] HaeParhaatTyotehtavat()
	{
		List<TyotehtavaLaaja> lista = new List<TyotehtavaLaaja>();
		for (int i = 0; i < iOmat.Count; i++)
		{
			TyotehtavaLaaja laaja = new TyotehtavaLaaja();
			int tyoNro = iOmat[i].tyo.nro;
			laaja.tehtava = HaeTyontekijanArvokkainTehtava(tyoNro);
			// The room pay comes from LaskeHuoneenPalkkaPohjapalkalla, with the chosen task's
			// palkka cast to long as the base wage.
			laaja.palkkaYht = LaskeHuoneenPalkkaPohjapalkalla(iOmat[tyoNro].tyo.HaeOmaHuoneNro(), (long)laaja.tehtava.palkka);
			laaja.nimi = iOmat[i].tyo.nimi;
			laaja.tyoNro = tyoNro;
			lista.Add(laaja);
		}
		// OrderByDescending is a stable sort, so workers with equal palkkaYht keep their iOmat
		// order, and Take(3) cuts ties at the third place in that order.
		lista = Enumerable.ToList(Enumerable.Take(Enumerable.OrderByDescending(lista, (TyotehtavaLaaja tehtavat) => tehtavat.palkkaYht), 3));
		return lista.ToArray();
	}

	/// <summary>
	/// Tasks unlock by level: index 0 always, index 1 from level 3 and index 2 from level 8. For
	/// example, a level-5 worker compares only tasks 0 and 1 and gets the one with the higher
	/// palkka. The list always holds task 0, so jarjestetyt[0] exists, and the stable sort returns
	/// the lower index on a tie.
	/// </summary>
	public virtual Tyotehtavat HaeTyontekijanArvokkainTehtava(int _tyoNro)
	{
		List<Tyotehtavat> tehtavat = new List<Tyotehtavat>();
		int i = 0;
		while (i < 3)
		{
			if (i == 0 || ((i == 1 && iOmat[_tyoNro].tyo.level >= 3) || (i == 2 && iOmat[_tyoNro].tyo.level >= 8)))
			{
				tehtavat.Add(this.ammatit[iOmat[_tyoNro].tyo.ammattiNro].tyoTehtavat[i]);
			}
			i++;
		}
		List<Tyotehtavat> jarjestetyt = new List<Tyotehtavat>();
		jarjestetyt = Enumerable.ToList(Enumerable.OrderByDescending(tehtavat, (Tyotehtavat pohjapalkat) => pohjapalkat.palkka));
		return jarjestetyt[0];
	}

	public virtual void YksikkotestiAmmatit()
	{
	}

	public virtual bool OnkoMyytavaNainen(int nro)
	{
		return iMyytavat[nro].nainen;
	}

	public virtual int HaeMyytavanAmmatti(int nro)
	{
		return iMyytavat[nro].tyo.ammattiNro;
	}

	public virtual int HaeOmanAmmatti(int nro)
	{
		return iOmat[nro].tyo.ammattiNro;
	}

	/// <summary>
	/// Goes from room to worker number to that worker's occupation index.
	/// </summary>
	public virtual int HaeHuoneenAmmatti(int huoneNro)
	{
		int nTyontekijaId = huoneet[huoneNro].tyontekijaNro;
		return HaeOmanAmmatti(nTyontekijaId);
	}

	public virtual void HaeHuoneenAmmatti()
	{
		HaeHuoneenAmmatti(nHuoneNro);
	}

	public virtual Sprite HaeHuoneenAmmattiValokuva(int huoneNro)
	{
		return this.ammatit[HaeHuoneenAmmatti(huoneNro)].valokuva;
	}

	public virtual int HaeHuoneenTyontekijaNro(int huoneNro)
	{
		return huoneet[huoneNro].tyontekijaNro;
	}

	public virtual int HaeTyontekijanHuone(int nro)
	{
		return iOmat[nro].tyo.HaeOmaHuoneNro();
	}

	public virtual int HaeHuoneenTila(int nro)
	{
		return huoneet[nro].huonetila;
	}

	public virtual int HaeTyontekijoidenMaara()
	{
		return omatTyonTekijat.Count;
	}

	/// <summary>
	/// Adds one to kerrokset, so kerrokset 0 reports one floor.
	/// </summary>
	public virtual int HaeKerroksienMaara()
	{
		return kerrokset + 1;
	}

	/// <summary>
	/// Returns indices into ammatit whose tier equals _tier, not worker numbers. The result is
	/// empty when no occupation matches.
	/// </summary>
	public virtual int[] HaeTyontekijoidenNumerotTierilla(int _tier)
	{
		List<int> numerot = new List<int>();
		for (int i = 0; i < ammatit.Length; i++)
		{
			if (ammatit[i].tier == _tier)
			{
				numerot.Add(i);
			}
		}
		return numerot.ToArray();
	}

	/// <summary>
	/// Turns the worker's one-based nTyoTehtava into a zero-based task index.
	/// </summary>
	public virtual int HaeHuoneenTehtavaNro(int huoneNro)
	{
		return iOmat[HaeHuoneenTyontekijaNro(huoneNro)].tyo.nTyoTehtava - 1;
	}

	public virtual string HaeHuoneenTehtavaNimi(int huoneNro)
	{
		int nTehtava = iOmat[HaeHuoneenTyontekijaNro(huoneNro)].tyo.nTyoTehtava;
		return this.ammatit[HaeHuoneenAmmatti(huoneNro)].tyoTehtavat[nTehtava - 1].tyotehtava;
	}

	/// <summary>
	/// Here tehtavaNro indexes tyoTehtavat directly as a zero-based index.
	/// </summary>
	public virtual string HaeHuoneenTietynTehtavanNimi(int huoneNro, int tehtavaNro)
	{
		return this.ammatit[HaeHuoneenAmmatti(huoneNro)].tyoTehtavat[tehtavaNro].tyotehtava;
	}

	/// <summary>
	/// Here tehtavaNro is one-based: 1 selects tyoTehtavat[0].
	/// </summary>
	public virtual string HaeAmmatinTietynTehtavanNimi(int ammattiNro, int tehtavaNro)
	{
		return this.ammatit[ammattiNro].tyoTehtavat[tehtavaNro - 1].tyotehtava;
	}

	/// <summary>
	/// Here tehtavaNro is zero-based, as in HaeHuoneenTietynTehtavanNimi.
	/// </summary>
	public virtual Sprite HaeHuoneenTietynTehtavanSprite(int huoneNro, int tehtavaNro)
	{
		return this.ammatit[HaeHuoneenAmmatti(huoneNro)].tyoTehtavat[tehtavaNro].sprite;
	}

	public virtual int HaeHuoneenTehtavaPalkka(int huoneNro)
	{
		int nTehtava = iOmat[HaeHuoneenTyontekijaNro(huoneNro)].tyo.nTyoTehtava;
		return (int)this.ammatit[HaeHuoneenAmmatti(huoneNro)].tyoTehtavat[nTehtava - 1].palkka;
	}

	/// <summary>
	/// Here tehtavaNro is one-based, and the float palkka is truncated to int.
	/// </summary>
	public virtual int HaeHuoneenTietynTehtavanPalkka(int huoneNro, int tehtavaNro)
	{
		return (int)this.ammatit[HaeHuoneenAmmatti(huoneNro)].tyoTehtavat[tehtavaNro - 1].palkka;
	}

	public virtual int HaeHuoneenTyoaika(int huoneNro)
	{
		int nTehtava = iOmat[HaeHuoneenTyontekijaNro(huoneNro)].tyo.nTyoTehtava;
		return this.ammatit[HaeHuoneenAmmatti(huoneNro)].tyoTehtavat[nTehtava - 1].tyoaika;
	}

	/// <summary>
	/// Here tehtavaNro is one-based.
	/// </summary>
	public virtual int HaeHuoneenTietynTehtavanTyoaika(int huoneNro, int tehtavaNro)
	{
		return this.ammatit[HaeHuoneenAmmatti(huoneNro)].tyoTehtavat[tehtavaNro - 1].tyoaika;
	}

	public virtual int HaeTyontekijanLepoaika(int nro)
	{
		int nAmmatti = iOmat[nro].tyo.ammattiNro;
		return this.ammatit[nAmmatti].lepoaika;
	}

	/// <summary>
	/// Reads from the worker in the currently selected room, nHuoneNro, as do the other
	/// parameterless room queries below.
	/// </summary>
	public virtual int HaeTyontekijanJaljellaOlevaTyoaika()
	{
		return iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.tyoAikaJaljella;
	}

	public virtual int HaeHuoneenTyontekijanJaljellaOlevaLepoaika()
	{
		return iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.lepoJaljella;
	}

	public virtual int HaeHuoneenTyontekijanLevel()
	{
		return iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.level;
	}

	public virtual float HaeHuoneenTyontekijanExpProsentti()
	{
		return iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.expPr;
	}

	public virtual bool OnkoHuoneessaGoldenWorker()
	{
		return iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.OnkoGoldenWorker();
	}

	public virtual float HaeTyontekijanExpProsentti(int nro)
	{
		return iOmat[nro].tyo.expPr;
	}

	/// <summary>
	/// Uses the selected worker number nTyoNro instead of a room.
	/// </summary>
	public virtual float HaeTyontekijanExpProsentti()
	{
		return iOmat[nTyoNro].tyo.expPr;
	}

	public virtual string HaeTyontekijanNimi(int nro)
	{
		return iOmat[nro].tyo.nimi;
	}

	public virtual string HaeHuoneenTyontekijanNimi()
	{
		return iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.nimi;
	}

	public virtual string HaeHuoneenTyontekijanNimi(int huoneNro)
	{
		return iOmat[HaeHuoneenTyontekijaNro(huoneNro)].tyo.nimi;
	}

	public virtual string HaeMyytavanNimi(int nro)
	{
		return iMyytavat[nro].tyo.nimi;
	}

	/// <summary>
	/// Counts rooms from index 1 upward with huonetila of at least 1, so room 0 is never counted.
	/// For example, states [any, 0, 1, 3] give 2.
	/// </summary>
	public virtual int HaeOstetuttujenHuoneidenMaara()
	{
		int nOstettuV = 0;
		int i = 1;
		while (i < huoneet.Count)
		{
			if (huoneet[i].huonetila >= 1)
			{
				nOstettuV++;
			}
			i++;
		}
		return nOstettuV;
	}

	public virtual int HaeHuoneenEtuliite()
	{
		return iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.etuliite;
	}

	public virtual int HaeHuoneenEtuliite(int huoneNro)
	{
		return iOmat[HaeHuoneenTyontekijaNro(huoneNro)].tyo.etuliite;
	}

	public virtual string HaeHuoneenEtuliiteNimi(int huoneNro)
	{
		// The worker's etuliite indexes the etuliitteet table. The methods below read the other
		// columns of the same entry.
		return etuliitteet[HaeHuoneenEtuliite(huoneNro)].etuLiite;
	}

	public virtual float HaeHuoneenTyoaikaKerroin(int huoneNro)
	{
		return etuliitteet[HaeHuoneenEtuliite(huoneNro)].tyoaikaKerroin;
	}

	public virtual float HaeHuoneenPalkkaKerroin(int huoneNro)
	{
		return etuliitteet[HaeHuoneenEtuliite(huoneNro)].palkkaKerroin;
	}

	public virtual int HaeHuoneenVasymysKerroin(int huoneNro)
	{
		return etuliitteet[HaeHuoneenEtuliite(huoneNro)].vasymysKerrat;
	}

	public virtual Color HaeHuoneenEtuliiteVari(int huoneNro)
	{
		return etuliitteet[HaeHuoneenEtuliite(huoneNro)].vari;
	}

	public virtual int HaeTyontekijanLepokerrat(int nro)
	{
		int nEtu = iOmat[nro].tyo.etuliite;
		return etuliitteet[nEtu].vasymysKerrat;
	}

	public virtual string HaeTyontekijanEtuliiteNimi(int nro)
	{
		return etuliitteet[iOmat[nro].tyo.etuliite].etuLiite;
	}

	public virtual Color HaeTyontekijanEtuliiteVari(int nro)
	{
		return etuliitteet[iOmat[nro].tyo.etuliite].vari;
	}

	public virtual void HaeKoulutusHinta()
	{
		HaeKoulutusHinta(nKoulutusTehtava);
	}

	/// <summary>
	/// kNro is one-based: 1 reads koulutustehtavat[0].
	/// </summary>
	public virtual int HaeKoulutusHinta(int kNro)
	{
		return koulutustehtavat[kNro - 1].hinta;
	}

	public virtual int HaeJaljellaOlevaKoulutusAika()
	{
		// Treats koulutuksessa as a room number and reads the remaining training time of that
		// room's worker.
		return iOmat[HaeHuoneenTyontekijaNro(koulutuksessa)].tyo.koulutustaJaljella;
	}

	public virtual int HaeNHuoneTila()
	{
		// When no room is selected (nHuoneNro of 0 or less), it reports state 1 without indexing
		// huoneet.
		return (nHuoneNro <= 0) ? 1 : huoneet[nHuoneNro].huonetila;
	}

	/// <summary>
	/// Scans from room 1 and returns at the first room in state 1. Returns false when huoneet has
	/// at most one entry.
	/// </summary>
	public virtual bool OnkoVapaataHuonetta()
	{
		int i = 1;
		while (i < huoneet.Count)
		{
			if (huoneet[i].huonetila == 1)
			{
				return true;
			}
			i++;
		}
		return false;
	}

	public virtual bool OnkoOstamatontaHuonetta()
	{
		int i = 1;
		while (i < huoneet.Count)
		{
			if (huoneet[i].huonetila == 0)
			{
				return true;
			}
			i++;
		}
		return false;
	}

	/// <summary>
	/// Returns the first room from index 1 whose state is 0. When there is none, it logs a warning
	/// and returns -1, which callers must check before indexing.
	/// </summary>
	public virtual int HaeOstamattomanHuoneenInd()
	{
		int i = 1;
		while (i < huoneet.Count)
		{
			if (huoneet[i].huonetila == 0)
			{
				return i;
			}
			i++;
		}
		Debug.LogWarning("Yhtaan ostamatonta huonetta ei ollut saatavilla!");
		return -1;
	}

	/// <summary>
	/// Counts owned workers whose ammattiNro equals 8.
	/// </summary>
	public virtual int HaeBusinessManienMaara()
	{
		int nAmmmatit = 0;
		for (int i = 0; i < iOmat.Count; i++)
		{
			if (iOmat[i].tyo.ammattiNro == 8)
			{
				nAmmmatit++;
			}
		}
		return nAmmmatit;
	}

	/// <summary>
	/// Rebuilds the golden worker panel from scratch: it destroys the previous entries, creates one
	/// entry per owned worker, moves golden workers to the top, puts the header text above them and
	/// sets the panel's y position.
	/// </summary>
	public virtual void RakennaPrestigeGoldenWorkers()
	{
		RectTransform rect = (RectTransform)GameObject.Find("GoldenWorkersVerticalPanel").GetComponent(typeof(RectTransform));
		// A stored value of 1 under "GoldenFreeUsed" means true, and that flag is passed to every
		// price label.
		bool freeUsed = PlayerPrefs.GetInt("GoldenFreeUsed", 0) == 1;
		foreach (PrestigeWorkerKohta prestige in goldenKohdat)
		{
			UnityEngine.Object.Destroy(prestige.gameObject);
		}
		goldenKohdat.Clear();
		for (int i = 0; i < iOmat.Count; i++)
		{
			GameObject uusi = UnityEngine.Object.Instantiate<GameObject>(goldenWorkerObj);
			uusi.name = "PrestigeWorkerKohta" + i;
			((Transform)uusi.GetComponent(typeof(Transform))).SetParent(rect, false);
			PrestigeWorkerKohta goldenKohta = (PrestigeWorkerKohta)uusi.GetComponent(typeof(PrestigeWorkerKohta));
			goldenKohta.malli.VaihdaVaatteetKoodilla(iOmat[i].HaeVaateKoodiInt());
			goldenKohta.nimi.text = string.Empty + iOmat[i].tyo.nimi;
			goldenKohta.enduranceTeksti.text = string.Empty + HaeTyontekijanEtuliiteNimi(i);
			goldenKohta.enduranceTeksti.color = HaeTyontekijanEtuliiteVari(i);
			goldenKohta.upgradeNappiTeksti.text = string.Empty + HaeGoldenWorkerHintateksti(i, freeUsed);
			goldenKohta.tyoNro = i;
			// Copies i into a fresh local so each button listener captures its own worker number.
			// A lambda that captured the loop variable itself would read the value i has when the
			// button is clicked, not when the listener was added.
			int painettuNro = i;
			goldenKohta.upgradeNappi.onClick.AddListener(() => pc.OnPrestigeGoldenWorkerPainettu(painettuNro));
			goldenKohdat.Add(goldenKohta);
		}
		int goldenWorkers = 0;
		// Walks backward and moves each golden entry to the front, which keeps golden workers in
		// ascending order at the top. For example, with golden workers 1 and 3, entry 3 goes first
		// and entry 1 then goes in front of it, giving 1, 3. Golden entries also lose their
		// upgrade button.
		int k2 = goldenKohdat.Count - 1;
		for (; k2 >= 0; k2--)
		{
			if (iOmat[goldenKohdat[k2].tyoNro].tyo.OnkoGoldenWorker())
			{
				goldenKohdat[k2].upgradeNappi.gameObject.SetActive(false);
				((RectTransform)goldenKohdat[k2].GetComponent(typeof(RectTransform))).SetAsFirstSibling();
				goldenWorkers++;
			}
		}
		((RectTransform)GameObject.Find("GoldenWorkerPanelTeksti").GetComponent(typeof(RectTransform))).SetAsFirstSibling();
		((Text)GameObject.Find("GoldenWorkerPanelTeksti").GetComponent(typeof(Text))).text = ((goldenWorkers <= 0) ? ("You don't have any\ngolden workers!") : "Golden workers");
		// The panel is always placed at anchored y of -2000 after the rebuild.
		float pos = -2000f;
		Vector2 paikka = rect.anchoredPosition;
		paikka.y = pos;
		rect.anchoredPosition = paikka;
	}

	/// <summary>
	/// Takes a snapshot of every golden worker into new BusinessMan objects in iOmat order.
	/// topWorker is filled from rahaaTehty, and the result is empty when there are no golden
	/// workers.
	/// </summary>
	public virtual BusinessMan[] HaeBusinessManit()
	{
		List<Ihminen> goldenM = new List<Ihminen>();
		for (int i = 0; i < iOmat.Count; i++)
		{
			if (iOmat[i].tyo.OnkoGoldenWorker())
			{
				goldenM.Add(iOmat[i]);
			}
		}
		BusinessMan[] icons = new BusinessMan[goldenM.Count];
		for (int i = 0; i < goldenM.Count; i++)
		{
			icons[i] = new BusinessMan();
			icons[i].level = goldenM[i].tyo.level;
			icons[i].kerratLepoon = goldenM[i].tyo.kerratLepoon;
			icons[i].ammattiNro = goldenM[i].tyo.ammattiNro;
			icons[i].nimi = goldenM[i].tyo.nimi;
			icons[i].etuliite = goldenM[i].tyo.etuliite;
			icons[i].topWorker = goldenM[i].tyo.rahaaTehty;
			icons[i].vKoodi = goldenM[i].HaeVaateKoodi();
		}
		return icons;
	}

	/// <summary>
	/// Asks each owned worker's tyo to save its own data, in iOmat order.
	/// </summary>
	public virtual void TallennaOmienPeli()
	{
		for (int i = 0; i < iOmat.Count; i++)
		{
			iOmat[i].tyo.TallennaTiedot();
		}
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Each GetEnumerator call returns a new enumerator, so every started coroutine runs from the
	/// beginning.
	/// </summary>
	[Serializable]
	internal sealed class TutorialSormetGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal TyontekijaController controller;

		public TutorialSormetGenerator(TyontekijaController self_)
		{
			controller = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new TutorialSormetEnumerator(controller);
		}

		[Serializable]
		internal sealed class TutorialSormetEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameObject sormi;

			internal int indeksi;

			internal GameObject[] sormet;

			internal int maara;

			internal TyontekijaController controller;

			public TutorialSormetEnumerator(TyontekijaController self_)
			{
				controller = self_;
			}

			/// <summary>
			/// On the first step it ends at once unless kerrokset is 0. After that it polls every
			/// 0.5 seconds through state 2 while pc exists and pc.setelit is below
			/// HaeKerrosHinta(). Once that condition fails, it activates every object in
			/// tyoTutorialSormet and finishes. If pc is null, it skips the wait.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					if (controller.kerrokset != 0)
					{
						return false;
					}
					break;
				}
				if (controller.pc != null && controller.pc.setelit < controller.HaeKerrosHinta())
				{
					return Yield(2, new WaitForSeconds(0.5f));
				}
				sormet = controller.tyoTutorialSormet;
				maara = sormet.Length;
				for (indeksi = 0; indeksi < maara; indeksi++)
				{
					sormet[indeksi].SetActive(true);
				}
				// Setting state 1 makes any later MoveNext return false.
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ToihinKavelyGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal int huoneNro;

		internal int tehtavaNro;

		internal TyontekijaController controller;

		public ToihinKavelyGenerator(int huoneNro, int tehtavaNro, TyontekijaController self_)
		{
			this.huoneNro = huoneNro;
			this.tehtavaNro = tehtavaNro;
			controller = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ToihinKavelyEnumerator(huoneNro, tehtavaNro, controller);
		}

		[Serializable]
		internal sealed class ToihinKavelyEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int tyontekijaNro;

			internal Ihminen ihminen;

			internal float nopeus;

			internal int kavelijaIndeksi;

			internal int huoneNro;

			internal int tehtavaNro;

			internal TyontekijaController controller;

			public ToihinKavelyEnumerator(int huoneNro, int tehtavaNro, TyontekijaController self_)
			{
				this.huoneNro = huoneNro;
				this.tehtavaNro = tehtavaNro;
				controller = self_;
			}

			/// <summary>
			/// The first step resolves the room's worker, stores tehtavaNro in PlayerPrefs and sets
			/// the room to state 3. The coroutine then waits for a free walking slot, sets up the
			/// work fields and plays the legs in states 4 to 10, each one timed by LaskeAika().
			/// Arrival places the worker in the room and decrements toihinKavelevat.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
				case 3:
					break;
				case 4:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					// Only the walker that took index 1 speaks. A prefix below 2 gives a negative
					// comment for 5 seconds, prefixes 2 and 3 give a positive comment for 3.5
					// seconds, and higher prefixes give a positive comment for 2.5 seconds.
					if (kavelijaIndeksi == 1)
					{
						if (ihminen.tyo.etuliite < 2)
						{
							controller.StartCoroutine_Auto(ihminen.Puhu(Tietoja.ArvoNegatKommentti(), 5f));
						}
						else if (ihminen.tyo.etuliite < 4)
						{
							controller.StartCoroutine_Auto(ihminen.Puhu(Tietoja.ArvoPositKommentti(), 3.5f));
						}
						else
						{
							controller.StartCoroutine_Auto(ihminen.Puhu(Tietoja.ArvoPositKommentti(), 2.5f));
						}
					}
					ihminen.state = States.kavely;
					ihminen.muutos1 = new Vector2(1.6f, 0.4f);
					ihminen.LaskeKohdat(0.8f * nopeus);
					ihminen.Kaynnista();
					return Yield(5, new WaitForSeconds(ihminen.LaskeAika()));
				case 5:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					ihminen.state = States.kavely;
					ihminen.muutos1 = new Vector2(0f, 1f);
					ihminen.LaskeKohdat(0.5f * nopeus);
					ihminen.Kaynnista();
					return Yield(6, new WaitForSeconds(ihminen.LaskeAika()));
				case 6:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					// Waits for the duration that Ovet(1) returns before the next leg starts.
					return Yield(7, new WaitForSeconds(controller.Ovet(1)));
				case 7:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					ihminen.state = States.kavely;
					ihminen.muutos1 = new Vector2(0f, 0.5f);
					ihminen.LaskeKohdat(0.5f * nopeus);
					ihminen.Kaynnista();
					// This leg's time is split into two half waits, so the stop flag is checked
					// again halfway through.
					return Yield(8, new WaitForSeconds(ihminen.LaskeAika() / 2f));
				case 8:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					return Yield(9, new WaitForSeconds(ihminen.LaskeAika() / 2f));
				case 9:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					ihminen.state = States.kavely;
					ihminen.muutos1 = new Vector2(-0.85f, 0f);
					ihminen.KaannyVasemmalle();
					ihminen.LaskeKohdat(0.5f * nopeus);
					ihminen.Kaynnista();
					return Yield(10, new WaitForSeconds(ihminen.LaskeAika()));
				case 10:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
					}
					else
					{
						// Arrival frees this walker's slot so others waiting on the limit of three
						// can go on.
						controller.AsetaHuoneeseen(huoneNro, ihminen.tyo.nro, false);
						controller.toihinKavelevat--;
						YieldDefault(1);
					}
					return false;
				default:
					tyontekijaNro = controller.huoneet[huoneNro].tyontekijaNro;
					ihminen = controller.iOmat[tyontekijaNro];
					// Speed grows with the prefix: etuliite 0 gives 0.7, 1 gives 1.0 and 2 gives
					// 1.3. Every leg's distance factor is multiplied by it.
					nopeus = (float)ihminen.tyo.etuliite * 0.3f + 0.7f;
					PlayerPrefs.SetInt("TehtavaNro" + tyontekijaNro, tehtavaNro);
					kavelijaIndeksi = 0;
					controller.huoneet[huoneNro].VaihdaHuonetila(3);
					break;
				}
				// While the flag is set, the coroutine yields a zero wait and comes back through
				// state 2, so it keeps waiting until the flag clears. Resuming from the crowd wait
				// (state 3) skips this loop.
				if (_state != 3 && ihminen.tyo.jatkettuKunKaveltyToihin)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				// At most four walkers may be walking in at once: with more than three, it retries
				// every 0.5 seconds through state 3.
				if (controller.toihinKavelevat > 3)
				{
					return Yield(3, new WaitForSeconds(0.5f));
				}
				if (ihminen.tyo.jatkettuKunKaveltyToihin)
				{
					controller.PysaytetaanTyontekija(tyontekijaNro);
					return false;
				}
				controller.StartCoroutine_Auto(controller.AloitaLayerinMuutos(ihminen, huoneNro, true));
				controller.toihinKavelevat++;
				// The walker records the counter value it raised, and only the walker holding 1
				// speaks later.
				controller.toihinKavelevanIndeksi = controller.toihinKavelevat;
				kavelijaIndeksi = controller.toihinKavelevanIndeksi;
				ihminen.tyo.toissa = true;
				ihminen.tyo.nTyoTehtava = tehtavaNro;
				// The work time is computed from the room at departure, and the remaining time
				// starts full.
				ihminen.tyo.tyoAika = controller.LaskeHuoneenTyoaika(huoneNro);
				ihminen.tyo.tyoAikaJaljella = ihminen.tyo.tyoAika;
				controller.omatTyonTekijat[tyontekijaNro].transform.localPosition = new Vector3(-44.2f, -3.161f, 2.7f);
				ihminen.state = States.kavely;
				ihminen.muutos1 = new Vector2(2f, 0f);
				ihminen.LaskeKohdat(1f * nopeus);
				ihminen.Kaynnista();
				return Yield(4, new WaitForSeconds(ihminen.LaskeAika()));
			}
		}
	}

	[Serializable]
	internal sealed class PoisKavelyGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal int huoneNro;

		internal TyontekijaController controller;

		public PoisKavelyGenerator(int huoneNro, TyontekijaController self_)
		{
			this.huoneNro = huoneNro;
			controller = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PoisKavelyEnumerator(huoneNro, controller);
		}

		[Serializable]
		internal sealed class PoisKavelyEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int tyontekijaNro;

			internal Ihminen ihminen;

			internal float nopeus;

			internal int huoneNro;

			internal TyontekijaController controller;

			public PoisKavelyEnumerator(int huoneNro, TyontekijaController self_)
			{
				this.huoneNro = huoneNro;
				controller = self_;
			}

			/// <summary>
			/// The first step runs tutorial and task hooks, starts the layer change, counts this
			/// walker in poisKavelevat, sets the room to state 3 and places the worker facing
			/// right. A random delay then leads to the door wait in state 2 and the legs in states
			/// 3 to 6. The last step checks rest and decrements poisKavelevat, unless the stop flag
			/// ended the walk.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					return Yield(3, new WaitForSeconds(controller.Ovet(2)));
				case 3:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					ihminen.state = States.kavely;
					ihminen.muutos1 = new Vector2(0f, -1.4f);
					ihminen.LaskeKohdat(0.4f * nopeus);
					ihminen.Kaynnista();
					// This leg is split into a 10% wait and a 90% wait so the stop flag is checked
					// early in the leg.
					return Yield(4, new WaitForSeconds(ihminen.LaskeAika() * 0.1f));
				case 4:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					return Yield(5, new WaitForSeconds(ihminen.LaskeAika() * 0.9f));
				case 5:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					ihminen.state = States.kavely;
					ihminen.muutos1 = new Vector2(0.3f, -0.4f);
					ihminen.LaskeKohdat(0.4f * nopeus);
					ihminen.Kaynnista();
					return Yield(6, new WaitForSeconds(ihminen.LaskeAika()));
				case 6:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
						return false;
					}
					ihminen.state = States.kavely;
					ihminen.muutos1 = new Vector2(3.3f, 0f);
					ihminen.LaskeKohdat(0.4f * nopeus);
					ihminen.Kaynnista();
					return Yield(7, new WaitForSeconds(ihminen.LaskeAika()));
				case 7:
					if (ihminen.tyo.jatkettuKunKaveltyToihin)
					{
						controller.PysaytetaanTyontekija(ihminen.tyo.nro);
					}
					else
					{
						ihminen.tyo.TarkistaLepo();
						controller.poisKavelevat--;
						YieldDefault(1);
					}
					return false;
				default:
					float viive = 0.7f;
					if (controller.pc.tutorial == 11 && controller.pc.subTutorial == 1)
					{
						// The int cast truncates viive from 0.7 to 0, so
						// AvaaHuoneObjektitViiveella receives 0.
						controller.StartCoroutine_Auto(controller.pc.AvaaHuoneObjektitViiveella(false, (int)viive));
						controller.pc.SeuraavaVaihdeViiveella(1f);
					}
					tyontekijaNro = controller.huoneet[huoneNro].tyontekijaNro;
					ihminen = controller.iOmat[tyontekijaNro];
					nopeus = (float)ihminen.tyo.etuliite * 0.3f + 0.7f;
					// Awards a task point only while pc.nTask is 4 and pc confirms that this
					// worker's occupation and current task complete it.
					if (controller.pc.nTask == 4 && controller.pc.OnkoTyoTaskSuoritettu(ihminen.tyo.ammattiNro, ihminen.tyo.nTyoTehtava))
					{
						controller.pc.TaskPiste();
					}
					controller.StartCoroutine_Auto(controller.AloitaLayerinMuutos(ihminen, huoneNro, false));
					controller.poisKavelevat++;
					controller.huoneet[huoneNro].VaihdaHuonetila(3);
					if (ihminen.tyo.skipattiinViimeksi)
					{
						controller.pc.AvaaHuoneObjektit(false);
					}
					ihminen.Pysayta();
					ihminen.KaannyOikealle();
					controller.omatTyonTekijat[tyontekijaNro].transform.localPosition = new Vector3(-39.33f, -1.24f, 2.7f);
					// A random start delay of 0 to 0.2 seconds staggers workers who leave at the
					// same moment.
					return Yield(2, new WaitForSeconds(UnityEngine.Random.Range(0f, 0.2f)));
				}
			}
		}
	}

	[Serializable]
	internal sealed partial class LayerinMuutosGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal Ihminen ihminen;

		internal int nro;

		/// <summary>
		/// True when started from the walk-in path and false from the walk-out path, where each
		/// passes the same room number as nro.
		/// </summary>
		internal bool saavutaankoToihin;

		internal TyontekijaController controller;

		public LayerinMuutosGenerator(Ihminen itt, int nro, bool saavutaankoToihin, TyontekijaController self_)
		{
			ihminen = itt;
			this.nro = nro;
			this.saavutaankoToihin = saavutaankoToihin;
			controller = self_;
		}
	}
}
