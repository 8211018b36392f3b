/*
 * Holds the controller's scene references, tuning tables and runtime state, and runs its startup
 * across Unity's two phases. Awake restores the saved level and exp from PlayerPrefs, caches
 * components found by scene object name, hides windows and task graphics once they are cached, and
 * starts a half-second stats refresh. Start then loads the rest of the saved data, prepares the
 * shop, moves the camera home and branches on the saved tutorial step. An unfinished first
 * tutorial resets the game and ends Start early. Otherwise the tutorial-only objects are removed,
 * the imperium and storage tutorials resume from their saved steps, and timed calls such as the
 * autosave and the side-task draw are scheduled. Unity runs Awake before Start, so Start can rely
 * on every reference and value Awake sets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[System.Serializable]
public partial class PeliController : MonoBehaviour {

	public PaikkaTilat paikkatila = PaikkaTilat.Kerjays;
	public IkkunaTilat ikkunatila = IkkunaTilat.eiMikaan;

	//Hax-jutut
	public bool testiversio;

	//Muuttujia
	public int level = 1;
	public long exp = 0;
	public long slices = 0;
	public int setelit = 0;
	public float slicesMin = 0;
	public float cpmUpgradeSpm = 0;
	public float palkatMin = 0;
	public int ymparistolevel = 0;
	public int elainlevel = 0;
	public int[] prestiget = new int[4];
	public int maxKolikkoKerroin = 2;
	
	public int tutorial = 0;
	public int subTutorial = 0;
	private float kCPM;
	
	private float[] CPMLista = new float[10];
	
	private float saadutKolikot = 0;
	
	//GUI:n hallintaa
	private GameObject mainGUI;
	private GameObject subGUI1;
	
	//GUI-napit
	public GameObject tyoIkkunaNappi;
	public GameObject kauppaIkkunaNappi;
	public GameObject imperiumIkkunaNappi;
	
	//Aktiiviset ikkunat
	public GameObject menuObject;
	public GameObject kauppaObject;
	public GameObject[] kauppaNakymat;
	public GameObject tyoObject;
	public GameObject[] tyoNakymat;
	public GameObject[] tyonapit;
	public GameObject huoneObject;
	public GameObject[] huoneNakymat;
	public GameObject kirjastoObject;
	public GameObject[] kirjastoNakymat;
	public GameObject kerrosNakyma;
	
	//Ikkuna-animointi
	public GameObject ikkuna;
	public GameObject Arpa;
	public GameObject Arpa2;
	
	//tekstien spawnerit
	public GameObject[] spawnTekstit;
	
	//Powerup-muuttujia
	public int powerUpAika = 60;
	public int cMaaraPowerUp = 20;
	
	
	

	//Kauppalistat
	public KauppaTavara[] cpmUpgrades;
	public KauppaTavara[] powerupUpgrades;
	public KauppaTavara[] ymparistoUpgrades;
	public KauppaTavara[] specials;
	
	public Paikat[] paikka;
	
	//Menun paikka
	public GameObject scrollMenuObj;
	public FaderV2[] rahapinot;
	
	//Sarveishahmon spritet
	public Sprite[] sakkiMaassaSpritet;
	public Sprite[] rndSpritet;
	public Sprite[] valuuttaSpritet;
	
	//Kolikoiden heittoprefab
	public GameObject heittoKolikko;
	public CoinSplash coinSplash;
	
	//taustan värin vaihdos
	public SpriteRenderer pilviSr;
	
	//Statistiikkaa
	private Int64 ennatysCPM = 0;
	private int ostetutHuoneet = 2;
	private int kolikoitaHeitetty;
	private Int64 rahaaKaytetty;
	private int vcKaytetty;
	private bool peliAlustettu = false;
	
	//Muut
	private SpriteAnimaatio ylaKolikko;
	private SpriteAnimaatio alaKolikko;
	private ParticleSystem kolikkoAnim;
	private Transform kolikkoAnimTr;
	private TextMesh slicesText;
	private SeteliTeksti seteliTeksti;
	private TextMesh slicesMinText;
	private TextMesh expMaaraText;
	private GUIText cTeksti;
	private GameObject kamera;
	private StatsBar LevelBar;
	private GameObject kerjalainen;
	private Ihminen iKerjalainen;
	private PelaajaController pec;
	
	private Spawner spawner;
	private SpawnIhmiset sIhmiset;
	private TyontekijaController tc;
	private CameraControl cc;
	private SwipeControl cc2;
	private PowerupControl puc;
	private MusicManager musicManager;
	public JouluMuutokset jouluScript;
	
	
	private bool alePaalla = false;
	private bool tiedotLadattu;
	
	private int tutorialKeratyt = 0;
	
	private TextMesh tutTeksti2;
	private TextMesh tutTeksti3;

	
	private TutorialNuoli tutNuoli;
	private Vector2 tutShopPos;
	private Vector2 tutWorkPos;
	private Vector2 tutNavigatePos;
	private Transform tutEdellinenKolikkoObj;
	private string tutorialNimi;
	private TutorialBoksi tutBoksi;
	public GameObject tutBoksiObj;
	public GameObject tutorialKauppaObjt;
	
	
	//Task-muuttujat
	[Header("Taskit")]
	public GameObject taskPalkintoUI;
	public int nTask = -1;
	private int nTaskPisteet;
	private int arvottuTask;
	private int tyoTaskAmmatti = -1;
	private int tyoTaskTehtava = -1;
	private long edellisetTaskPisteet;
	private int taskVastaus;
	private int taskPalkinto;

	

	private GameObject taskObj;
	private GameObject taskGrafiikat;
	private GameObject taskMittariObj;
	private StatsBar taskMittari;
	private GameObject taskMalli;
	private TextMesh taskTeksti;
	private SpriteRenderer taskSprite;
	private SpriteRenderer taskMittariTausta;
	private SpriteRenderer taskMittariSisus;



	public Taskit[] task;
	public TaskManager taskManager;

	public List<Task> maintaskit = new List<Task>();
	public List<SideTaskTyypit> sivutaskit = new List<SideTaskTyypit>();

	public int nMainTask; // Näyttää päähemmän main taskin indeksin, mutta ei TaskManagerin
	/// <summary>
	/// -1 means no side task is set; Start checks for it to decide whether to schedule ArvoTask.
	/// </summary>
	public int nSideTask = -1;
	public int nDailyTask = -1;

	/// <summary>
	/// The array is fixed at three slots, and its elements start out null.
	/// </summary>
	SuoritettavaTask[] suoritettavat = new SuoritettavaTask[3];

	
	private bool taskPisteLukittu = false;
	private float tarkkaMaara; // tää näyttö on float, koska pitää erottaa oikea arvo c/s-arvosta UI:ssa.
	private int vertailuKerroin;
	private int kolikkoKerroin = 1;
	private int edellinenMaara;
	private float palkkalisaysTarkkaMaara ; // float koska pitää erottaa positive float palkkalisäyksen arvoa vs int - arvo.

	///Pelin hallintaa
	
	[Header ("Pelin hallinta")]
	public GameObject yoSiivu;
	public GameObject[] yoObjt;
	private bool onYo;

	int aikaEro = -1;

	
	bool jatketaankoPelia;
	int paiviaPelattuPutkeen;
	int todellisetPaivatPutkeen;
	
	GameObject RewardsLaatikko; //daily rewardeja varten
	bool saaPainaaReward;
	bool odotetaanRewardClaimia;	
	
	public int kolikkoKerroinInd = -2;
	int rahapinoInd;
	
	int edellinenPinoMaara;
	int[] pinoMaarat = {20,35,50,65,80,0};
	
	public bool tutorialExpLukko = false;
	public bool ymparistoNotificationNaytetty = false;

	List<float> heitettyjenAjat = new List<float>();

	bool juuriHeitetty = false;
	float juuriHeitettyAika1 = 0;

	int edellinenTarkastusMaara = 0;
	int tarkastusMaara = 0;

	[Header ("Leveljutut")]
	public LevelUnlock[] lvlUnlock;

	//Level-jutut
	
	int[] expTaulukko59 = new int[]{1, 300, 700, 1400, 2600, 4500, 6500, 8900, 11700, 14800, 18300, 24200, 31500, 39000, 47500, 57000, 68100, 80000, 93800, 107400, 128000, 147500, 180000, 240000, 360000, 525000, 720000, 970000, 1160000, 1450000, 1800000, 2350000, 2920000, 3550000, 4200000, 4700000, 5200000, 5650000, 6105000, 7200000, 9500000, 13500000, 20000000, 30000000, 41000000, 60000000, 85000000, 115000000, 150000000, 190000000, 236000000, 288900000, 349735000, 419695000, 500149000, 625186000, 781483000, 976854000, 1221068000, 1526335000};
	/// <summary>
	/// Sized to 99 to match maxLevel, while the literal expTaulukko59 above holds only 60 values.
	/// InitExpTaulukko is the first call in Awake, so it runs before the saved level and exp are
	/// checked against aiempienExpSumma.
	/// </summary>
	long[] expTaulukko = new long[99];
	int maxLevel = 99;
	long aiempienExpSumma = 0;
	
	
	
	int kauppaNakyma;
	public OnMouseKategoria kauppaKategoriaObj0;
	int[] kauppaPaivitetty = new int[4];
	
	
	List<GameObject> CPMLockedObjektit = new List<GameObject>();
	List<GameObject> powerupLockedObjektit = new List<GameObject>();
	List<GameObject> ymparistoLockedObjektit = new List<GameObject>();
	List<GameObject> specialLockedObjektit = new List<GameObject>();

	bool rewardArpa = false; // testaillaan arvonnan välkkymistä

	public GameObject onnenPyora;

	public GameObject pong;
	int pongPanos = 0;
	public GameObject stacker;
	public GameObject pongline;

	public bool ostetaanJotain = false;

	//Kaverijutut
	[Header ("Kaverit")]
	public FriendsControl friendsControl;
	public GameObject[] kaverivalikot;
	public GameObject kaverivalintaikkuna;
	public GameObject[] kaverivalintaIkkunaSivut;
	public OnMouse kaveriKirjauduConfirm;
	public GameObject[] giftAnimObjt;
	public GameObject[] viestiFriendObjt;
	bool odotetaanRequestia;
	
	string omaID;
	
	
	bool giftLahetetty;
	
	bool kirjauduttu;
	
	bool ladataankaverienTiedot = true;
	
	int fbTietojaPaivitetty;

	string valittuNimiKirjautuminen = string.Empty;
	int nValittuKaveri = -1;
	
	bool fbObjPoistettu;

	List<float> begchatajat = new List<float>();

	bool begChatCooldown = false;
	
	
	bool palkkaBoost;
	
	//jackpeli
	public GameObject jackPeliObj;
	public GameObject jackCam;


	//Expboost-arvot
	bool expBoost;
	int expBoostLevel;
	/// <summary>
	/// Eighteen multipliers that never decrease from one entry to the next, starting at 2 and
	/// ending at 18.
	/// </summary>
	float[] expBoostKertoimet = {2f, 2f, 2f, 2f, 2.5f, 2.5f, 3.0f, 3f, 4, 5, 6, 7, 8, 9, 10, 12, 14f, 18f};
	
	
	//Työntekijäoptiot
	
	public MustaPalkkiControl mustaPalkkiControl;
	public GameObject vaateGridObj;
	
	bool uudetTyontekijat;
	
	bool avattuHuoneesta;
	bool koulutusValintaPaalla;

	int[] refreshHinnat = {3,4,4,5,5,6,6,7,7};
	bool palkkausHuoneeseen;
	
	//Kirjaston menu-juttuja
	int nKirjastoNakyma;
	
	///Imperiumiin liittyvää
	[Header ("Imperium")]
	public GameObject karttaUI;
	public GameObject matkallaUI;
	public GameObject paikkaImperiumUI;
	public GameObject imperiumKauppaUI;
	public GameObject imperiumValintaUI;
	public GameObject imperiumPalkintoUI;
	public GameObject imperiumOstaUI;
	public GameObject imperiumLukittuUI;
	public GameObject imperiumUusiNuoli;
	public GameObject[] imperiumPalkintoIkkunat;
	Imperium imperium;
	int valittuImperiumPaikka = -1;
	
	int imperiumTutorial = 0;

	int bussiExpTimerSkip;

	bool voidaanKerataImperiumPalkinto = false;
	
	///Varastoon liittyvää

	[Header ("Varasto")]
	public VarastoControl varasto;
	public GameObject tarkasteluIkkunaUI;
	public GameObject ajeluPrefab;
	public GameObject decoratePreviewObj;
	public GameObject varastoPoistuObj;
	public GameObject varastoAloitaTarkasteluObj;
	public GameObject varastoAutoIkkunaObj;
	public BoxCollider2D varastomenuBc;
	public Sprite varastomenuSprite;
	public GameObject varastoPoistuKaveriObj;
	int varastoTutorial = -1;
	int[] strangerinVarastoKoodi;
	int strangerinElainLevel;
	int strangerinPrestigeKerrat;
	bool begChatOmaVarasto = true;
	
	
	
	
	private LoopClamp ikkunaLC;
	private MehustusSuurennos ikkunaMehustus;
	private Transform ikTr;
	private TextMesh ikTeksti;
	private TextMesh ikNappi;
	private TextMesh yTeksti;
	private TextMesh nTeksti;

	private SpriteRenderer ikSprite;
	
	private bool ikkunaAuki;
	private int YNVastaus;
	private string tagiTeksti;
	
	public GameObject continueNappi;
	public GameObject YNNapit;
	
	public GameObject isoCollider;
	public IkkunaScript ikkunaScript;
	public GameObject[] alaMenut;
	
	
	private IkkunaTilat tempIkkunatila = IkkunaTilat.eiMikaan;
	
	private LoopClamp menuClamp;
	private bool scrollMenuLiikkuu;
	
	private int swindeksi;
	private int swindeksi2;
	
	bool tekstiPaalla;
	
	int tempIndeksi;
	
	bool tuplaKlikkauksenEsto;
	LoopClamp expandKyltti;
	
	public GeneerinenIkkuna GeneerinenIkkuna;
	
	bool kameraJaadytetty;
	float kameranEdellinenY;
	public Elokuvat[] elokuva;
	bool elokuvaKaynnissa;

	int nKuvaKulma = 1;
	string[] kuvaKulmat = new string[4];
	bool kameraLiikkunut = true;

	float edAikaOikealle;
	public SpriteRenderer nuoliOikeaSr;

	bool kerranKlikattu;
	bool oliMutellaAlussa;

	bool yhdistetty;




	////////PrestigeDesigner
	


	
	public GameObject prestigeUI;
	public GameObject[] prestigetSivut;

	public PrestigeAlusta prestigeAlusta;
	public Sprite[] prestigeMerkit;

	float[] prestigeElain = new float[]{1, 3, 6};
	float[] prestigePalkka = new float[]{1, 1.45f, 1.9f, 2.4f, 2.9f, 3.45f, 4.0f, 4.6f, 5.2f, 5.9f, 6.6f, 7.4f, 8.2f, 9.1f, 10.0f};
	int[] prestigeHeittokolikko = new int[]{1, 2, 3, 5, 7, 9};
	int prestigeHeittoKerroin = 1;
	int prestigeXpKerroin = 1;
	int prestigetYhteensa;

	/// <summary>
	/// Thirteen entries. The first value never decreases from one entry to the next (4 up to 11),
	/// and the second strictly rises (44 up to 93).
	/// </summary>
	PrestigeUnlock[] prestigeUnlocks = new PrestigeUnlock[]{new PrestigeUnlock(4, 44), new PrestigeUnlock(5, 54), new PrestigeUnlock(6, 63), new PrestigeUnlock(6, 68), new PrestigeUnlock(7, 73), new PrestigeUnlock(7, 76), new PrestigeUnlock(8, 81), new PrestigeUnlock(8, 84), new PrestigeUnlock(9, 87), new PrestigeUnlock(9, 89), new PrestigeUnlock(10, 91), new PrestigeUnlock(10, 92), new PrestigeUnlock(11, 93)};
	//Prestigeunlockit: taulukossa on record: "kokonaislevel, elinalevel"
	int[] prestigeXpEtuKertoimet = new int[]{1, 5, 15, 35, 100, 325, 1000, 2400, 6000, 12000, 24000, 45000, 72000, 110000, 160000, 225000, 305000, 400000, 500000, 600000, 700000};
	
	public GameObject scrKamera;
	public GameObject scrObj;
	public GameObject scrNappiOtaKuvaObjt;
	public GameObject scrNappiKuvatOtettuObjt;
	

	////////Coins-valuutta

	[Header ("Valuutta")]
	public GameObject[] vaihtocoinsObjt;
	/// <summary>
	/// Seven entries, the same count as vaihtoMaaratVC below, and both begin with 0.
	/// </summary>
	int[] vaihtoMaaratCoins = new int[]{0, 5000, 30000, 140000, 400000, 900000, 5000000};
	int[] vaihtoMaaratVC = new int[]{0, 1, 5, 20, 50, 100, 500};
	/// <summary>
	/// vaihtoCoinsKertoimet and vaihtoExpKertoimet both hold twelve values, and both begin with 1.
	/// </summary>
	int[] vaihtoCoinsKertoimet = new int[]{1, 3, 9, 24, 50, 100, 220, 480, 1000, 2100, 4500, 10000};
	int[] vaihtoExpKertoimet = new int[]{1, 3, 12, 30, 80, 180, 400, 1000, 2400, 5200, 12000, 25000};
	/// <summary>
	/// Twelve entries starting with 0, the same count as tuoteSKUIOS.
	/// </summary>
	int[] ostettavatVC = new int[]{0, 125, 350, 800, 2250, 5000, 600, 350, 350, 350, 800, 2250};
	string[] oikeatHinnat = new string[]{"1.99", "4.99", "9.99", "24.99", "49.99", "6.99", "2.99", "1.99", "0.99", "7.99", "19.99"};
	bool oikeatHinnatHaettu;



	string[] tuoteSKUIOS = new string[] {
		"tyhja",
		"virtual_cards_50",
		"virtual_cards_180",
		"virtual_cards_500_2",
		"virtual_cards_1600",
		"virtual_cards_4000",
		"special_offer_1",
		"super_offer_1",
		"super_offer_2",
		"super_offer_3",
		"super_offer_600",
		"super_offer_1800",
	};
	
	public GameObject specialOfferIkkuna;
	
	public GameObject[] specialOfferMenuObjt;
	int specialOfferAikaJaljella = -1;
	bool offeralussa;
	bool offerIkkunaAvattuKerran;

	public GameObject ruokaListaObj;



	
	//Video ulkopuolelta

	public GameObject topWorkerObj;
	public GameObject[] topWorkerSivu;
	int nTopWorkerSivu;

	int nVideoTyyppi; // 0 = vc 1 = rahavideo
	int sallitutTunninVideot = 6;
	bool videoSaatavilla;
	UnityEngine.UI.Image nakyma2Image;

	
	//Sarasvuo

	public GameObject sarasvuoMainObj;
	public GameObject sarasvuoIkkunaObj;
	public SarasvuoScript sarasvuoScript;
	
	
	private float bonusPalkkaKerroin = 1;

	

	int aikaSeurMainokseen;
	
	int peliRatettu;
	bool rateRahasakki;
	
	//Iphone
	public GameObject uiBlockPanel;
	public GameObject uiBlockPanelPrestige;

	public CloudJSHelper cloudHelper;
	private SaveGameMetadataJS cloudMetaData;
	private bool connectedToiCloud = false;

			
	/// <summary>
	/// Unity calls this before Start on this object, so every cached reference and the restored
	/// level are ready when Start loads the rest of the save.
	/// </summary>
	void Awake () {
		InitExpTaulukko();
		
		// Without a saved Level key, the field defaults (level 1, exp 0) stay in place and the
		// floor check below is skipped.
		if (PlayerPrefs.HasKey("Level")) {
			level = PlayerPrefs.GetInt("Level");
			
			long exp2 = Tietoja.LataaLong("Exp");
			// exp still holds its initializer 0 at this point, so adding the loaded value in
			// effect assigns it.
			exp += exp2;
			// The value left in aiempienExpSumma acts as a floor for exp: a loaded exp below it is
			// raised to it, so exp minus the sum is never negative. For example, with a sum of 700
			// and a stored exp of 650, exp becomes 700.
			LaskeAiempienExpSumma();
			if ((exp - aiempienExpSumma) < 0)
				exp = aiempienExpSumma;
		}
		// Refreshes the stats every half second, with the first call 0.5 s after Awake.
		// InvokeRepeating calls by method name, so renaming PaivitaTilastot would quietly stop the
		// refresh.
		InvokeRepeating("PaivitaTilastot", 0.5f, 0.5f);

		// Components are looked up by scene object name. GameObject.Find returns only active
		// objects, and a name it cannot find yields null, which throws at the GetComponent call.
		slicesText = (TextMesh)GameObject.Find("sText").GetComponent(typeof(TextMesh));
		seteliTeksti = (SeteliTeksti)GameObject.Find("seteliText").GetComponent(typeof(SeteliTeksti));
		slicesMinText = (TextMesh)GameObject.Find("sMinText").GetComponent(typeof(TextMesh));
		expMaaraText = (TextMesh)GameObject.Find("ExpMaarat").GetComponent(typeof(TextMesh));
		
		isoCollider.SetActive(false);
		
		// The LoopClamp is read here, before ikkuna is deactivated further down once Aika and
		// PaivitaTekstit have run.
		ikkunaLC = (LoopClamp)ikkuna.GetComponent(typeof(LoopClamp));
		
		ikTr = (Transform)GameObject.Find("tausta_teksti").GetComponent(typeof(Transform));
		ikTeksti = (TextMesh)GameObject.Find("tausta_teksti").GetComponent(typeof(TextMesh));
		ikNappi = (TextMesh)GameObject.Find("Continue_teksti").GetComponent(typeof(TextMesh));
		yTeksti = (TextMesh)GameObject.Find("Y_teksti").GetComponent(typeof(TextMesh));
		nTeksti = (TextMesh)GameObject.Find("N_teksti").GetComponent(typeof(TextMesh));
		ikSprite = (SpriteRenderer)GameObject.Find("Ikkuna_Sprite").GetComponent(typeof(SpriteRenderer));
		// Sorting order 3 draws the four window texts above renderers on the same sorting layer
		// that have a lower order.
		ikTeksti.GetComponent<Renderer>().sortingOrder = 3;
		ikNappi.GetComponent<Renderer>().sortingOrder = 3;
		yTeksti.GetComponent<Renderer>().sortingOrder = 3;
		nTeksti.GetComponent<Renderer>().sortingOrder = 3;


		
		mainGUI = GameObject.Find("MainGUI");
		
		subGUI1 = GameObject.Find("SubGUI1");
		


		// The menu is briefly activated because GameObject.Find skips inactive objects. Once
		// menuClamp is cached the menu is hidden again, so the scroll menu starts closed.
		scrollMenuObj.SetActive(true);
		menuClamp = (LoopClamp)GameObject.Find("MenuIkkuna").GetComponent(typeof(LoopClamp));
		scrollMenuObj.SetActive(false);
		
		
		LevelBar = (StatsBar)GameObject.Find("LevelBar").GetComponent(typeof(StatsBar));
		
		kerjalainen = GameObject.Find("Kerjalainen");
		iKerjalainen = (Ihminen)kerjalainen.GetComponent(typeof(Ihminen));
		
		pec = (PelaajaController)GetComponent(typeof(PelaajaController));

		// The four task objects must be found while they are still active. They are hidden a few
		// lines down only after their components, including children found with
		// GetComponentInChildren, have been cached, since Find could not locate them afterwards.
		taskObj = GameObject.Find("Taskvalo");
		taskMalli = GameObject.Find("TaskMalli");
		taskMittariObj = GameObject.Find("TaskMittariObj");
		taskGrafiikat = GameObject.Find("TaskGrafiikat");
		taskMittariSisus = (SpriteRenderer) GameObject.Find("TaskMittariSisus").GetComponent(typeof(SpriteRenderer));
		taskMittariTausta = (SpriteRenderer) GameObject.Find("TaskMittariTausta").GetComponent(typeof(SpriteRenderer));
		taskSprite = (SpriteRenderer)taskObj.GetComponent(typeof(SpriteRenderer));
		taskMittari = (StatsBar)taskMittariObj.GetComponentInChildren(typeof(StatsBar));
		taskTeksti = (TextMesh)taskMalli.GetComponentInChildren(typeof(TextMesh));
		taskGrafiikat.SetActive(false);
		taskMalli.SetActive(false);
		taskMittariObj.SetActive(false);
		taskObj.SetActive(false);

		ylaKolikko = (SpriteAnimaatio)GameObject.Find("ylakolikkoGUI").GetComponent(typeof(SpriteAnimaatio));
		alaKolikko = (SpriteAnimaatio)GameObject.Find("coinsmin").GetComponent(typeof(SpriteAnimaatio));
		kolikkoAnim = (ParticleSystem)GameObject.Find("Kolikkoanim").GetComponent(typeof(ParticleSystem));
		kolikkoAnimTr = (Transform)GameObject.Find("Kolikkoanim").GetComponent(typeof(Transform));
		
		// Spawner and SpawnIhmiset are both taken from the same scene object.
		spawner = (Spawner)GameObject.Find("Spawner").GetComponent(typeof(Spawner));
		sIhmiset = (SpawnIhmiset)GameObject.Find("Spawner").GetComponent(typeof(SpawnIhmiset));

		tc = (TyontekijaController)GameObject.Find("TyoController").GetComponent(typeof(TyontekijaController));
		
		// Both camera scripts sit on Main Camera, which is looked up again below to fill kamera.
		cc = (CameraControl)GameObject.Find("Main Camera").GetComponent(typeof(CameraControl));
		cc2 = (SwipeControl)GameObject.Find("Main Camera").GetComponent(typeof(SwipeControl));
		puc = (PowerupControl)GameObject.Find("powerup").GetComponent(typeof(PowerupControl));
		musicManager = (MusicManager)GameObject.Find("MusicManager").GetComponent(typeof(MusicManager));
		
		
		kamera = GameObject.Find("Main Camera");
		
		expandKyltti = (LoopClamp)GameObject.Find("upgradeTyopaikkaa").GetComponent(typeof(LoopClamp));

		imperium = (Imperium)GameObject.Find("Imperium").GetComponent(typeof(Imperium));

		// Aika and PaivitaTekstit run only after every reference above has been cached, and before
		// the window and the rewards box are hidden.
		Aika();
		
		PaivitaTekstit();
		
		ikkuna.SetActive(false);
		
		RewardsLaatikko = GameObject.Find("DailyRewards");
		// The box is found first and hidden afterwards. The stored reference stays usable later,
		// whereas Find would no longer see the box once it is inactive.
		RewardsLaatikko.SetActive(false);
		
		huoneNakymat[4].SetActive(true); // oletusnäkymä ekalla kerralla
		
		// GetInt returns 0 when the key is missing, so a fresh install starts at tutorial step 0,
		// which Start treats as below 50.
		tutorial = PlayerPrefs.GetInt("Tutorial");
		
		// If only Taskeja exists, its value is copied into SideTaskit. Once SideTaskit exists this
		// does nothing, and Taskeja itself is left in place.
		if (!PlayerPrefs.HasKey("SideTaskit") && PlayerPrefs.HasKey("Taskeja")) {
			PlayerPrefs.SetInt("SideTaskit", PlayerPrefs.GetInt("Taskeja"));
		}

	}
	

	
	/// <summary>
	/// Unity calls this after Awake, so the cached components and the floored exp are already in
	/// place.
	/// </summary>
	void Start() {


		// Loads the rest of the saved state first. The checks below read ymparistolevel, nSideTask
		// and the prestige count only after this call.
		LataaTiedot();

		// Two delayed, name-based calls finish initialization at 0.2 s and 1 s. They are scheduled
		// before the possible early return below, so they still fire when the game is reset.
		Invoke("LopetaAlustus", 0.2f);
		
		Invoke("LopetaPelinAlustus", 1);
		
		// Shop data is set up before the shop objects that follow.
		KauppaAlustus();
		
		AlustaKauppaObjektit();
		
		
		SiirraKamera("Home");
		
		menuObject.SetActive(true); // Alussa aktivoitu
		
		
		// Polls every 0.2 s, starting 0.2 s after Start. Like the delayed calls above, it is
		// scheduled before the possible early return.
		InvokeRepeating("TarkastaOnkoHeitetty", 0.2f, 0.2f);
		
		
		// Steps below 50 mean the first tutorial is unfinished; 50 and above take the else branch.
		if (tutorial < 50) {
			
			// TutorialAloitettu is written just below the first time this branch runs. Finding it
			// here means an earlier session entered the tutorial and left it below 50, so the game
			// is reset and Start ends.
			if(PlayerPrefs.HasKey("TutorialAloitettu")){ // Uudelleenalkuarpa
				ResetGameSuoraan();
				// Returning here skips the imperium and storage tutorial resume, the test-build
				// override, the side-task draw, the autosave, the purchase recovery and
				// InitFriends.
				return;
			}
			
			PlayerPrefs.SetInt("TutorialAloitettu", 1);
			
			// tutNuoli is cached only on this path. A reset run caches none of these tutorial
			// references.
			tutTeksti2 = (TextMesh)GameObject.Find("tutTekstia2").GetComponent(typeof(TextMesh));
			tutTeksti3 = (TextMesh)GameObject.Find("tutTekstia3").GetComponent(typeof(TextMesh));
			tutNuoli = (TutorialNuoli)GameObject.Find("TutorialSormi").GetComponent(typeof(TutorialNuoli));
			tutBoksi = (TutorialBoksi)GameObject.Find("TutorialTausta").GetComponent(typeof(TutorialBoksi));
			
			SeuraavaVaihde();

			// Uses the device's local date. The three season checks are exclusive, so only the
			// first match applies, and only while the first tutorial is in progress.
			int kuukausi = System.DateTime.Now.Month;
			int paiva = System.DateTime.Now.Day;

			
			
			if(OnkoJouluAika(kuukausi, paiva)){
				AsetaJouluHinnatjaObjektit(); 
			} else if(OnkoYstavanpaivanAika(kuukausi, paiva)){
				AsetaYstavanpaivaHinnatjaObjektit();
			} else if(OnkoHalloweenAika(kuukausi, paiva)){
				AsetaHalloweenHinnatjaObjektit();
			}
			
		} else {
			
			// After the tutorial, the texts and the box are still cached, but the box is hidden
			// and the two tutorial-only objects are destroyed.
			tutTeksti2 = (TextMesh)GameObject.Find("tutTekstia2").GetComponent(typeof(TextMesh));
			tutTeksti3 = (TextMesh)GameObject.Find("tutTekstia3").GetComponent(typeof(TextMesh));
			tutBoksi = (TutorialBoksi)GameObject.Find("TutorialTausta").GetComponent(typeof(TutorialBoksi));
			tutBoksiObj.SetActive(false);
			
			Destroy(GameObject.Find("TyopaikkaMyytavana"));
			Destroy(GameObject.Find("TutorialSormi"));
			
		}


		// Defaults to 0 when never saved. Only steps 1 to 49 are resumed.
		imperiumTutorial = PlayerPrefs.GetInt("ImperiumTutorial",0);

		if(imperiumTutorial > 0 && imperiumTutorial < 50){
			// Every saved step except 1 and 5 is moved back by one before the call. For example, a
			// stored 3 is passed on as 2, while steps 1 and 5 go through unchanged.
			if(imperiumTutorial != 1 && imperiumTutorial != 5)
				imperiumTutorial--;
			
			ImperiumTutorialSeuraavaVaihde();
		}

		// -1 when the key was never saved.
		varastoTutorial = PlayerPrefs.GetInt ("VarastoTutorial", -1);

		// Resumed only when ymparistolevel is at least 1 and there are no prestiges. With any
		// prestige, an unfinished value is forced to 50 in the else branch.
		if (varastoTutorial < 50 && ymparistolevel >= 1 && HaePrestigeKerrat() == 0) {
		//Jos varaston tutoriaalissa ollaan vielä jossain kohtaa
			if(varastoTutorial >= 0)
				varastoTutorial--; // Jos aloitettu jo niin scriptissä (tutorialne alissa) nousee uuteen vaiheeseen
			
			// Worked cases: a stored -1 stays -1, a stored 0 becomes -1 and a stored 1 becomes 0,
			// and all three start VarastoTutorial. A stored 2 to 49 becomes 1 to 48 and is marked
			// finished instead.
			if(varastoTutorial <= 0)
				VarastoTutorial();
			else{ //Jos varastotutorial jäänyt kesken esim pelin resetoinnin takia niin vedetään loppuun
				// Saved immediately, so the finished state persists even if the session ends
				// before the next AutoSave.
				varastoTutorial = 50;
				PlayerPrefs.SetInt("VarastoTutorial", varastoTutorial);
				PlayerPrefs.Save ();
			}
			
		}
		else if (HaePrestigeKerrat() > 0 && varastoTutorial < 50) {
			varastoTutorial = 50;
			PlayerPrefs.SetInt("VarastoTutorial", varastoTutorial);
			PlayerPrefs.Save ();
		}
		
	

		
		// Sorting order -150 draws this particle renderer behind renderers on its layer that have
		// a higher order.
		GameObject.Find("Kolikkoanim2").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = -150;
		
			LoadFriendsProfilepics();

		// Runs after LataaTiedot, so in a test build the loaded setelit value is overwritten with
		// 20000.
		if(testiversio)
			setelit = 20000;

		// A side task is drawn only after the first tutorial and only while none is set (-1). The
		// delay comes from ArvoTaskinAika, which is evaluated once, here.
		if(tutorial >= 50 && nSideTask == -1)
			Invoke("ArvoTask", ArvoTaskinAika());


		// The first autosave fires 120 s after Start.
		InvokeRepeating("AutoSave", 120, 120); // pelin autosave pelin aikana.

		Invoke ("TarkistaFBTykkays", 1);

		// This call and TarkistaFBTykkays both run one second after Start, after LopetaAlustus has
		// fired at 0.2 s.
		Invoke("RecoverMahdollinenTehtyOsto",1);

		InitFriends();
		
	}



}
