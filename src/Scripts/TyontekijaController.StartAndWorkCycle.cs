using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The main part of TyontekijaController (the workers, rooms and floors controller on "TyoController"):
// its fields, Awake and Start, and the room/worker jobs that the other parts and Tyontekija call.
public partial class TyontekijaController : MonoBehaviour
{
	private PeliController pc;

	// workers: the hired ones and the candidates of the hire list
	public List<Ihminen> iOmat = new List<Ihminen>();
	public List<Ihminen> iMyytavat = new List<Ihminen>();
	public List<GameObject> omatTyonTekijat = new List<GameObject>();
	public List<GameObject> myytavatTyonTekijat = new List<GameObject>();
	public List<GameObject> myytavatObjektit = new List<GameObject>();

	// rooms: element 0 is not a room, then three rooms a floor
	public List<Tyohuone> huoneet = new List<Tyohuone>();
	public Ammatti[] ammatit;
	public Etuliite[] etuliitteet;
	public int kerrokset;
	public int nHuoneNro;
	public int nTyoNro;
	public int huoneMaara;
	public float prestigePalkkaKerroin = 1f;
	public int palkkaBoostLevel;
	public int expBoostLevel;

	// prices: tyoHinnasto and endrUpgradeHinnasto are indexed etuliite*7+tier
	public int[] tyoHinnasto;
	public int[] endrUpgradeHinnasto;
	public int[] goldenWorkerHinnat;
	public float[] huoneHinnasto;
	public int[] kerroshinnatVC;
	public long[] kerroshinnatCoins;

	// training in the library: koulutuksessa is the room of the worker who studies (0: nobody)
	public Koulutustehtavat[] koulutustehtavat;
	public int koulutuksessa;
	public int nKoulutusTehtava;

	public GameObject tyontekijaObject;
	public GameObject tyontekijaObjectFull;
	public GameObject kerrosObj;
	public GameObject kerrosTausta;
	public GameObject goldenWorkerObj;
	public Transform katto;
	public TyohuoneTila[] tyohuonetilat;
	public Sprite[] tyotilaSpritet;

	// banners
	public LoopClamp valmisviesti;
	public LoopClamp lepoviesti;
	public LoopClamp levelviesti;
	public LoopClamp omaLevelviesti;
	public LoopClamp imperiumviesti;
	public LoopClamp taskviesti;
	public TextMesh valmisviestiTeksti;
	public TextMesh lepoviestiTeksti;
	public TextMesh levelviestiTeksti;
	public TextMesh omaLevelviestiTeksti;
	public TextMesh imperiumviestiTeksti;
	public TextMesh taskviestiteksti;
	public bool valmisviestiPaalla;
	public bool lepoviestiPaalla;
	public bool levelviestiPaalla;
	public bool omaLevelviestiPaalla;
	public bool imperiumviestiPaalla;
	public bool taskviestiPaalla;
	public SpriteRenderer levelviestiSr;
	public Sprite[] levelviestiSpritet;
	public bool viestitAlustettu;

	// lights
	public GameObject huonevalo;
	public GameObject imperiumvalo;
	public GameObject taskvalo;
	public SpriteRenderer huonevaloSr;
	public SpriteRenderer imperiumvaloSr;
	public SpriteRenderer taskvaloSr;
	public BoxCollider2D huonevaloBC;
	public BoxCollider2D imperiumvaloBc;
	public BoxCollider2D taskvaloBc;

	// panels
	public GameObject tarkasteluObject;
	public SpriteRenderer tarkasteluKortti;
	public Sprite[] tarkasteluSpritet;
	public GameObject kultaUpgradeNappi;
	public GameObject kultareunaKaytossa;
	public GameObject kultareunaLevataan;
	public GameObject kultareunaPaivitaKoulutus;
	public GameObject kultareunaPaivitaTehtavat;
	public TextMesh tyoAikaTeksti;
	public TextMesh[] tyoTehtavaTekstit;
	public GameObject[] tehtavaUnlockit;

	// lists
	public TopWorkerKohta[] topWorkerKohdat;
	public TopWorkerKohta[] topTyoTehtavaKohdat;
	public TopWorkerLista topworkerlista;
	public List<HiredWorkersRivi> workersRivi = new List<HiredWorkersRivi>();
	public List<PrestigeWorkerKohta> goldenKohdat = new List<PrestigeWorkerKohta>();
	public GameObject goldenWorkerCanvas;
	public GameObject[] tyoTutorialSormet;

	public bool tutorialPalkattu;
	public bool tutorialOnNainen;
	public bool specialOfferBusinessman;
	public bool arvotutSpawnattu;
	public long kokTilastoRahamaara;
	public bool rahamaaraTilastoAvattu;
	public int toihinKavelevat;
	public int poisKavelevat;
	public int toihinKavelevanIndeksi;

	public virtual void Awake()
	{
		// Found by name once, in Awake, so every other method can use pc. If no active object is
		// named "PeliController", GetComponent is called on null and Awake throws.
		pc = (PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController));
	}

	public virtual void Start()
	{
		// the floors built in earlier games ("Kerrokset"); the rooms load their own state
		int tallennetutKerrokset = PlayerPrefs.GetInt("Kerrokset", 0);
		// Builds the saved floors one at a time, raising kerrokset before each SpawnaaKerros call.
		// For example, a saved count of 3 and kerrokset 0 give three calls, at kerrokset 1, 2 and
		// 3. If kerrokset already equals the saved count, nothing is built.
		while (kerrokset < tallennetutKerrokset)
		{
			kerrokset++;
			SpawnaaKerros();
		}
		// Only whether the key exists matters, not its value.
		tutorialPalkattu = PlayerPrefs.HasKey("TutorialPalkattu"); // the free first hire is used (the saved hire list shows prices)
		viestitAlustettu = true;
		StartCoroutine(TutorialSormet());
		// The method is looked up by its name, so renaming RandPuhe breaks this. The first call
		// comes after 15 s.
		InvokeRepeating("RandPuhe", 15f, 15f); // now and then a working worker says something
	}

	// WORK: walk in, work, walk out
	public virtual void AloitaTyot(int tehtavaNro)
	{
		// Uses the room chosen last (nHuoneNro), not a room passed in.
		StartCoroutine(AloitaTyot(nHuoneNro, tehtavaNro));
	}

	public virtual IEnumerator AloitaTyot(int huoneNro, int tehtavaNro)
	{
		// These only build the enumerator. Nothing runs until it is handed to StartCoroutine.
		return new ToihinKavelyGenerator(huoneNro, tehtavaNro, this).GetEnumerator();
	}

	public virtual IEnumerator LopetaTyot(int huoneNro)
	{
		return new PoisKavelyGenerator(huoneNro, this).GetEnumerator();
	}

	// the worker has arrived in the room (or goes on with the work of a loaded game): the room pays his wage while he works
	public virtual void AsetaHuoneeseen(int huoneNro, int tyoNro, bool jatketaan)
	{
		// tyoAika is set first because LisaaPalkka below pays the wage for exactly that time.
		Tyontekija tyo = iOmat[tyoNro].tyo;
		tyo.tyoAika = LaskeHuoneenTyoaika(huoneNro);
		huoneet[huoneNro].VaihdaHuonetila(4);
		tyo.AloitaTyot(jatketaan);
		huoneet[huoneNro].LisaaPalkka(LaskeHuoneenPalkka(huoneNro), tyo.tyoAika);

		Vector3 paikka = huoneet[huoneNro].myTransform.position;
		Transform tyoTr = omatTyonTekijat[tyoNro].transform;
		// The worker keeps his own z, so his drawing depth does not change. Only x and y follow
		// the room.
		tyoTr.position = new Vector3(paikka.x, paikka.y, tyoTr.position.z);
		RandLiike(paikka.x, tyoNro);

		// the tutorial's "Wait for X to arrive" ends here: next "Skip X's work" (PoisKavely goes on to step 12)
		if (!jatketaan && pc.tutorial == 11 && pc.subTutorial == 0)
			pc.SeuraavaVaihde();
	}

	public virtual void JatkaNormaalisti(int huoneNro)
	{
		huoneet[huoneNro].VaihdaHuonetila(2);
	}

	public virtual float Ovet(int suunta)
	{
		// the doors open for the walking worker (door art is not in the project): the time it takes
		return 0.5f;
	}

	public virtual void PysaytetaanTyontekija(int tyoNro)
	{
		iOmat[tyoNro].Pysayta();
	}

	public virtual IEnumerator AloitaLayerinMuutos(Ihminen ihminen, int huoneNro, bool saavutaankoToihin)
	{
		return new LayerinMuutosGenerator(ihminen, huoneNro, saavutaankoToihin, this).GetEnumerator();
	}

	public virtual void SkippaaTyot(int hinta)
	{
		Tyontekija tyo = iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo;
		tyo.skipattiinViimeksi = true;
		// Exp is counted from the time still left, so this must run before tyoAikaJaljella is
		// zeroed.
		tyo.LaskeAnsaittuExp(tyo.tyoAikaJaljella);
		tyo.LaskeAnsaittuRahamaara(true);
		tyo.tyoAikaJaljella = 0;
		tyo.LopetaTyot(true);
	}

	// REST
	public virtual void AloitaLepo(int huoneNro)
	{
		// Room states set in this class: 4 working, 5 resting, 6 training, and 2 when work, rest
		// or training ends.
		huoneet[huoneNro].VaihdaHuonetila(5);
	}

	public virtual void LopetaLepo(int huoneNro)
	{
		huoneet[huoneNro].VaihdaHuonetila(2);
	}

	public virtual void SkippaaLepo()
	{
		iOmat[HaeHuoneenTyontekijaNro(nHuoneNro)].tyo.LopetaLepo();
	}

	// TRAINING
	public virtual void AloitaKoulutus(int kNro)
	{
		// kNro counts from 1, so its study is koulutustehtavat[kNro - 1], and kNro 0 throws.
		// koulutuksessa holds a single room, so only one worker studies at a time.
		int huoneNro = HaeTyontekijanHuone(nTyoNro);
		nKoulutusTehtava = kNro;
		koulutuksessa = huoneNro;
		huoneet[huoneNro].VaihdaHuonetila(6);
		iOmat[nTyoNro].tyo.AloitaKoulutus(koulutustehtavat[kNro - 1].aika, koulutustehtavat[kNro - 1].exp);
		pc.AvaaKirjastoNakyma(1);
	}

	// a loaded game: worker tyoNro is still studying (his study time tells which study it was)
	public virtual void JatkaKoulutusta(int tyoNro)
	{
		koulutuksessa = HaeTyontekijanHuone(tyoNro);
		// If no study has this time, nKoulutusTehtava keeps its old value. If several do, the last
		// match wins.
		for (int i = 0; i < koulutustehtavat.Length; i++)
		{
			if (koulutustehtavat[i].aika == iOmat[tyoNro].tyo.koulutusAika)
				nKoulutusTehtava = i + 1;
		}
	}

	public virtual void LopetaKoulutus(int huoneNro)
	{
		// 0 means nobody, because element 0 of huoneet is not a room.
		koulutuksessa = 0;
		huoneet[huoneNro].VaihdaHuonetila(2);
		pc.LopetaKoulutus();
	}

	public virtual bool OnkoKoulutuksessa()
	{
		return koulutuksessa > 0;
	}

	public virtual IEnumerator PaivitaKoulutuksessa()
	{
		return new PaivitaKoulutuksessaGenerator(this).GetEnumerator();
	}

	// the library's choice panel: the chosen worker and the prices of the studies
	public virtual void PaivitaAsetetaanKoulutus()
	{
		AsetaMallinVaatteet("Koulutus_Malli", nTyoNro);
		// Needs scene objects "KoulutusHinta1", "KoulutusHinta2" and so on, one for each study. A
		// missing one makes Find return null, and this throws.
		for (int i = 0; i < koulutustehtavat.Length; i++)
		{
			((TextMesh)GameObject.Find("KoulutusHinta" + (i + 1)).GetComponent(typeof(TextMesh))).text = pc.MuotoileRaha(koulutustehtavat[i].hinta);
		}
	}

	public virtual void SkippaaKoulutus()
	{
		iOmat[HaeHuoneenTyontekijaNro(koulutuksessa)].tyo.LopetaKoulutus();
	}

	// TUTORIAL: the fingers that point at building the first floor
	public virtual IEnumerator TutorialSormet()
	{
		return new TutorialSormetGenerator(this).GetEnumerator();
	}

	public virtual void TyotutorialSormiPois(int nro)
	{
		tyoTutorialSormet[nro].SetActive(false);
	}
}
