/*
 * Drives one sprite-built character: Awake caches its child SpriteRenderers by name and the shared
 * controllers, then Update moves it along a straight line between two points computed by
 * LaskeKohdat, while repeating invokes swap leg-pair objects and blink the eyes. Partway along a
 * path HeitaRahaa can stop the character, spawn money or task objects and then resume walking.
 * Speech goes through Puhu, which waits on the puhutaan flag before PuheKupla fades the bubble in
 * and out. Outfits are indexes into PelaajaController arrays, recorded in vaateKoodi by every
 * VaihdaVaate call and saved to or loaded from PlayerPrefs as comma-separated text.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Ihminen : MonoBehaviour
{
    /// <summary>
    /// Fetched in Awake from the same object; its tyonTekija flag chooses branches in Awake,
    /// Pysayta, bubble placement and outfit saving, and its nro field keys the PlayerPrefs entries.
    /// </summary>
    public Tyontekija tyo;
    /// <summary>
    /// Set to true in the constructor; together with tyonTekija it decides whether Pysayta reports
    /// arrival to the spawner and which bubble-placement branch applies.
    /// </summary>
    public bool npc;
    public bool kerjalainen;
    public bool imperiumkerjalainen;
    public bool varastoKerjalainen;
    public bool sarasvuo;
    public bool nainen;
    /// <summary>
    /// Read by VaihdaObjekti: idle shows the resting leg pair, kavely cycles the pairs, and any
    /// other value leaves the legs as they are. Pysayta sets idle and HeitaRahaa sets kavely when
    /// it finishes.
    /// </summary>
    public States state;
    /// <summary>
    /// Interval in seconds for the repeating VaihdaObjekti call started in Start; MuutaSpriteNopeus
    /// replaces that schedule with one derived from the movement speed.
    /// </summary>
    public float animNopeus;
    /// <summary>
    /// When true, the next SilmanRapaytys call cancels its own repeating invoke, so blinking stops
    /// until OnEnable schedules it again.
    /// </summary>
    public bool alaRapayta;
    /// <summary>
    /// Index of the next leg pair VaidaObjekti will show while walking; AsetaLayer keeps only
    /// JalkaParit[k] active after it re-layers the sprites.
    /// </summary>
    private int k;
    public Transform myTransform;
    public GameObject heittoKolikko;
    public GameObject kuplaObj;
    public GameObject oPKupla;
    private TextMesh pKupla;
    private PeliController pc;
    private PelaajaController pec;
    /// <summary>
    /// Leg-pair objects swapped by VaihdaObjekti; index 0 is the pair shown while idle, and the
    /// walk cycle needs at least one entry.
    /// </summary>
    public GameObject[] JalkaParit;
    /// <summary>
    /// The four leg and shoe arrays hold three slots each, filled in Awake from children named with
    /// no suffix, "2" and "3" into slots 0, 1 and 2; clothing changes write the same sprite into
    /// every slot.
    /// </summary>
    private SpriteRenderer[] sVasJalka;
    private SpriteRenderer[] sOikJalka;
    private SpriteRenderer[] sVasKenka;
    private SpriteRenderer[] sOikKenka;
    private SpriteRenderer sYlaJalka;
    private SpriteRenderer sPaita;
    private SpriteRenderer sParta;
    private SpriteRenderer sHattu;
    private SpriteRenderer sSilmat;
    private SpriteRenderer sLasit;
    private SpriteRenderer sPaa;
    private SpriteRenderer sVartalo;
    /// <summary>
    /// Cached from the hat sprite's object in Awake; VaihdaVaate moves it vertically depending on
    /// the hat index.
    /// </summary>
    private Transform hattuTr;
    /// <summary>
    /// Cached in Awake only for characters with one of the kerjalainen, elokuvassa,
    /// imperiumkerjalainen, varastoKerjalainen or npc flags; both head-bob routines move it and
    /// need it set.
    /// </summary>
    private Transform paaTr;
    /// <summary>
    /// Passed with linja to spawner.Perilla when a non-worker npc stops.
    /// </summary>
    public int indNro;
    /// <summary>
    /// Not read or written in this class.
    /// </summary>
    public bool varattuLiikkumaan;
    public int indeksi;
    /// <summary>
    /// Fraction of the path covered per second by Liikuta; LaskeKohdat(float) derives it from the
    /// travel distance and MuutaSpriteNopeus also sets it.
    /// </summary>
    public float nopeus;
    /// <summary>
    /// Only when true does Liikuta advance the timer and move the character; without it a started
    /// movement does not progress here.
    /// </summary>
    public bool linearLiike;
    /// <summary>
    /// Offsets from the local position at the time LaskeKohdat runs: muutos1 gives the end point
    /// kohta1 and muutos2 the start point kohta2.
    /// </summary>
    public Vector2 muutos1;
    public Vector2 muutos2;
    /// <summary>
    /// Set by Kaynnista and cleared by Pysayta and at the start of HeitaRahaa; Liikuta does nothing
    /// while it is false.
    /// </summary>
    public bool liikkuu;
    public int linja;
    /// <summary>
    /// When set, Start begins the Tyontekija random-movement coroutine with the current x position
    /// and intensiteetti.
    /// </summary>
    public bool rndLiikeAlussa;
    public bool elokuvassa;
    /// <summary>
    /// When set, Awake destroys the object unless the loaded level is named "peli".
    /// </summary>
    public bool tuhoaJosEiEkaScene;
    /// <summary>
    /// Default 4, passed to Tyontekija.AloitaRandLiike from Start.
    /// </summary>
    public int intensiteetti;
    /// <summary>
    /// Toggled by the random-wandering speech routines: hidden when wandering starts, shown while
    /// SarasvuoPuhu speaks and hidden again by SuuPois.
    /// </summary>
    public GameObject suuObj;
    /// <summary>
    /// Interpolation parameter from 0 to 1 between kohta2 and kohta1; Pysayta resets it to 0, and
    /// it is also compared with heittoKohta to trigger a throw.
    /// </summary>
    private float timer;
    private Vector2 kohta1;
    private Vector2 kohta2;
    /// <summary>
    /// Found in Awake on the object named "Spawner"; supplies money amounts, the task bubble prefab
    /// and receives arrival notices.
    /// </summary>
    private SpawnIhmiset spawner;
    /// <summary>
    /// Armed by AlustaHeitto and cleared when HeitaRahaa starts, so each arming produces at most
    /// one throw.
    /// </summary>
    private bool rahanHeittaja;
    /// <summary>
    /// Threshold on timer at which the throw fires, so it is a fraction of the path between 0 and
    /// 1.
    /// </summary>
    private float heittoKohta;
    private long heittoArvo;
    private bool heittaaSetelin;
    private bool heittaaSakin;
    /// <summary>
    /// Selects the HeitaRahaa branch: antaaTaskin shows a task bubble, rahamies throws ten objects,
    /// anything else throws one.
    /// </summary>
    private HeittoTyypit heittoTyyppi;
    /// <summary>
    /// Tracks whether the head is currently lowered, so the head-bob routines know which way the
    /// next 0.07 step goes.
    /// </summary>
    private bool paaAlhaalla;
    /// <summary>
    /// Keeps a second LiikutaPaataKohtaus from starting while one runs; LopetaPaaKohtaus clears it
    /// so the running loop ends after its current wait.
    /// </summary>
    private bool paaKohtausPaalla;
    public bool tutorialheittaja;
    public GameObject jalkapariObj;
    public GameObject ylajalkaObj;
    /// <summary>
    /// Mirrors the last AsetaAlaosa value; the kerjalainen bubble placement uses it to choose
    /// between a body-relative and a fixed world position.
    /// </summary>
    private bool alaosaPaalla;
    /// <summary>
    /// True from the start of PuheKupla until it hides the bubble or LopetaPuhuminen clears it;
    /// Puhu waits while it is set.
    /// </summary>
    private bool puhutaan;
    /// <summary>
    /// Set once the idle pose has been applied, so later idle ticks of VaihdaObjekti return at
    /// once; cleared on the first walking tick.
    /// </summary>
    private bool jalka0;
    /// <summary>
    /// Set by LopetaPuhuminen so a running PuheKupla returns at its next check without hiding the
    /// bubble; PuheKupla clears it when it sees it.
    /// </summary>
    private bool lopetaPuhuminen;
    /// <summary>
    /// Centre of the random-wandering band used by LiikuRnd; nPiste is the x the wandering logic
    /// believes the character is heading to.
    /// </summary>
    private float keskipiste;
    private float nPiste;
    /// <summary>
    /// Outfit names for VaihdaRndAsuste, each of which has a branch in VaihdaVaateKokonaisuus.
    /// </summary>
    private string[] rndAsusteet;
    /// <summary>
    /// Eight outfit slots in this order: paita, housut, hattu, silmat, lasit, kengat, parta,
    /// vartalo (see AsetaVaateKoodi). A negative value in the hattu, lasit or parta slot means no
    /// sprite for that piece.
    /// </summary>
    private int[] vaateKoodi;

    /// <summary>
    /// Sets defaults before deserialization; public fields may be overwritten by values serialized
    /// on the prefab or scene, while the private arrays and vaateKoodi keep these values.
    /// </summary>
    public Ihminen()
    {
        npc = true;
        animNopeus = 0.05f;
        // The three-slot sizes must match the three name suffixes matched in Awake, since the
        // clothing loops walk these arrays to their full length.
        sVasJalka = new SpriteRenderer[3];
        sOikJalka = new SpriteRenderer[3];
        sVasKenka = new SpriteRenderer[3];
        sOikKenka = new SpriteRenderer[3];
        nopeus = 1;
        linearLiike = true;
        intensiteetti = 4;
        heittoTyyppi = HeittoTyypit.eiMikaan;
        alaosaPaalla = true;
        rndAsusteet = new string[] { "Magee", "Jonne", "Sotilas", "Vanki", "Kingi" };
        // Starting code: slot 4 is -1, so glasses are off until a code or random pick sets them;
        // slot 7 is 0, the default body.
        vaateKoodi = new int[] { 57, 17, 29, 0, -1, 1, 5, 0 };
    }

    public virtual void Awake()
    {
        // Loaded level name is compared with "peli"; when the flag is set and the names differ,
        // the rest of Awake is skipped along with the object.
        if (tuhoaJosEiEkaScene && Application.loadedLevelName != "peli")
            Destroy(gameObject);
        else
        {
            myTransform = gameObject.GetComponent<Transform>();
            // oPKupla must carry a TextMesh, since every bubble text change goes through pKupla.
            pKupla = oPKupla.GetComponent<TextMesh>();
            // Both controllers are looked up on the same object named "PeliController";
            // GameObject.Find only finds active objects, so that object must be active when this
            // character wakes.
            pc = (PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController));
            pec = (PelaajaController)GameObject.Find("PeliController").GetComponent(typeof(PelaajaController));
            spawner = (SpawnIhmiset)GameObject.Find("Spawner").GetComponent(typeof(SpawnIhmiset));
            tyo = (Tyontekija)GetComponent(typeof(Tyontekija));
            SpriteRenderer[] sprites = null;
            // The parameterless GetComponentsInChildren skips inactive children, so the named
            // parts must be active at this point to be cached; AsetaLayer activates the leg pairs
            // for the same reason.
            sprites = GetComponentsInChildren<SpriteRenderer>();
            // Each sprite name is compared against a fixed list and the first match decides its
            // slot; names not in the list are ignored, and a repeated name leaves the last one
            // found in the slot.
            for (int i = 0; (i < sprites.Length); i++)
            {
                if (sprites[i].name == "vas_jalka")
                    sVasJalka[0] = sprites[i];
                else
                {
                    if (sprites[i].name == "oik_jalka")
                        sOikJalka[0] = sprites[i];
                    else
                    {
                        if (sprites[i].name == "vas_kenka")
                            sVasKenka[0] = sprites[i];
                        else
                        {
                            if (sprites[i].name == "oik_kenka")
                                sOikKenka[0] = sprites[i];
                            else
                            {
                                if (sprites[i].name == "vas_jalka2")
                                    sVasJalka[1] = sprites[i];
                                else
                                {
                                    if (sprites[i].name == "oik_jalka2")
                                        sOikJalka[1] = sprites[i];
                                    else
                                    {
                                        if (sprites[i].name == "vas_kenka2")
                                            sVasKenka[1] = sprites[i];
                                        else
                                        {
                                            if (sprites[i].name == "oik_kenka2")
                                                sOikKenka[1] = sprites[i];
                                            else
                                            {
                                                if (sprites[i].name == "vas_jalka3")
                                                    sVasJalka[2] = sprites[i];
                                                else
                                                {
                                                    if (sprites[i].name == "oik_jalka3")
                                                        sOikJalka[2] = sprites[i];
                                                    else
                                                    {
                                                        if (sprites[i].name == "vas_kenka3")
                                                            sVasKenka[2] = sprites[i];
                                                        else
                                                        {
                                                            if (sprites[i].name == "oik_kenka3")
                                                                sOikKenka[2] = sprites[i];
                                                            else
                                                            {
                                                                if (sprites[i].name == "yla_jalka")
                                                                    sYlaJalka = sprites[i];
                                                                else
                                                                {
                                                                    if (sprites[i].name == "paita")
                                                                        sPaita = sprites[i];
                                                                    else
                                                                    {
                                                                        if (sprites[i].name == "parta")
                                                                            sParta = sprites[i];
                                                                        else
                                                                        {
                                                                            if (sprites[i].name == "hattu")
                                                                                sHattu = sprites[i];
                                                                            else
                                                                            {
                                                                                if (sprites[i].name == "silmat")
                                                                                    sSilmat = sprites[i];
                                                                                else
                                                                                {
                                                                                    if (sprites[i].name == "lasit")
                                                                                        sLasit = sprites[i];
                                                                                    else
                                                                                    {
                                                                                        if (sprites[i].name == "vartalo")
                                                                                            sVartalo = sprites[i];
                                                                                        else
                                                                                        {
                                                                                            // The speech bubble sprite is not cached here; for
                                                                                            // worker characters its sorting order is raised to
                                                                                            // 1.
                                                                                            if (sprites[i].name == "puhekuplasprite")
                                                                                            {
                                                                                                if (tyo.tyonTekija)
                                                                                                    sprites[i].sortingOrder = 1;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (sprites[i].name == "paa")
                                                                                                {
                                                                                                    sPaa = sprites[i];
                                                                                                    // paaTr stays null for characters with none of these
                                                                                                    // flags, and LiikutaPaata or LiikutaPaataKohtaus
                                                                                                    // would then have no head transform to move.
                                                                                                    if ((((kerjalainen || elokuvassa) || imperiumkerjalainen) || varastoKerjalainen) || npc)
                                                                                                        paaTr = (Transform)sprites[i].gameObject.GetComponent(typeof(Transform));
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Needs a child named "hattu", since hattuTr is taken from the cached hat renderer.
            hattuTr = (Transform)sHattu.gameObject.GetComponent(typeof(Transform));
            // Applies the leg-pair visibility for the current state immediately, so the first
            // frame does not wait for the repeating invoke from Start.
            VaihdaObjekti();
        }
    }

    public virtual void Start()
    {
        // Characters with elokuvassa set skip the repeating leg swap and keep the pair shown by
        // the call in Awake.
        if (!elokuvassa)
            InvokeRepeating("VaihdaObjekti", animNopeus, animNopeus);
        // Schedules a blink check every 5 seconds; OnEnable also schedules one after cancelling
        // any earlier schedule.
        InvokeRepeating("SilmanRapaytys", 5f, 5);
        // The bubble starts hidden; PuheKupla activates it when there is something to say.
        kuplaObj.SetActive(false);
        if (rndLiikeAlussa)
            StartCoroutine_Auto(tyo.AloitaRandLiike(myTransform.position.x, intensiteetti));
        // With the int overload of Random.Range, Random.Range(1, 15) yields a whole number from 1
        // to 14, so the first head bob starts 1 to 14 seconds in; for elokuvassa characters
        // Random.Range(1, 3) gives 1 or 2 seconds.
        if (kerjalainen)
        {
            // kerjalainen characters get three self-rescheduling loops: a comment after 0.5 s,
            // random turning, and head bobbing.
            Invoke("ArvoKommentti", 0.5f);
            ArvoKaantyminen();
            Invoke("LiikutaPaata", Random.Range(1, 15));
        }
        else
        {
            if (elokuvassa)
                Invoke("LiikutaPaata", Random.Range(1, 3));
            else
            {
                if (imperiumkerjalainen)
                    Invoke("LiikutaPaata", Random.Range(1, 15));
                else
                {
                    if (varastoKerjalainen)
                        Invoke("LiikutaPaata", Random.Range(1, 15));
                }
            }
        }
    }

    public virtual void Update()
    {
        // Movement is advanced every frame; everything else runs from invokes and coroutines.
        Liikuta();
    }

    /// <summary>
    /// Jumps a movement already in progress (timer above 0) to its end, except for task-giving
    /// characters; the next Liikuta then snaps to kohta1 and calls Pysayta.
    /// </summary>
    public virtual void SiirraLiikePaatyyn()
    {
        // Because Pysayta resets timer to 0 before the throw test in Liikuta, a pending throw
        // whose heittoKohta was not yet reached is skipped by this jump.
        if (!((timer <= 0)) && heittoTyyppi != HeittoTyypit.antaaTaskin)
            timer = 1;
    }

    /// <summary>
    /// Advances timer by Time.deltaTime times nopeus and lerps from kohta2 to kohta1; with nopeus
    /// 0.5 the trip takes 2 seconds. Arrival is detected when timer reaches 1.
    /// </summary>
    public virtual void Liikuta()
    {
        if (liikkuu)
        {
            if (linearLiike)
            {
                // Clamping keeps timer in 0..1, so a large frame step or an infinite nopeus lands
                // exactly on kohta1 instead of overshooting.
                timer = Mathf.Clamp((timer + (Time.deltaTime * nopeus)), 0, 1);
                // The Vector2 points come from localPosition but are written to world position
                // with z set to 0, so they agree with the character's local space only when its
                // parent has no offset, rotation or scale.
                myTransform.position = (Vector3)Vector2.Lerp(kohta2, kohta1, timer);
                if (!((timer < 1)))
                    Pysayta();
            }
            // Checked every moving frame after the move; once timer passes heittoKohta the throw
            // starts, and HeitaRahaa clears rahanHeittaja before its first yield so it starts only
            // once.
            if (rahanHeittaja && !((timer <= heittoKohta)))
                StartCoroutine_Auto(HeitaRahaa());
        }
    }

    /// <summary>
    /// Resets timer to 0, so a later Kaynnista without a fresh LaskeKohdat would restart the lerp
    /// from the old kohta2; the wandering routines therefore always recompute the points before
    /// starting.
    /// </summary>
    public virtual void Pysayta()
    {
        liikkuu = false;
        timer = 0;
        state = States.idle;
        // Only non-worker npc characters report arrival to the spawner, identified by linja and
        // indNro.
        if (!tyo.tyonTekija && npc)
            spawner.Perilla(linja, indNro);
    }

    public virtual void Kaynnista()
    {
        // Only sets the flag; the path and speed must already be prepared by LaskeKohdat, and
        // timer keeps whatever value it had.
        liikkuu = true;
    }

    /// <summary>
    /// Both points are offsets from the local position at call time; with local x 2, muutos1 (-4,
    /// 0) and muutos2 (0, 0), kohta1 is x -2 and kohta2 is x 2 at the same y.
    /// </summary>
    public virtual void LaskeKohdat()
    {
        kohta1 = (Vector2)(myTransform.localPosition + (Vector3)muutos1);
        kohta2 = (Vector2)(myTransform.localPosition + (Vector3)muutos2);
    }

    /// <summary>
    /// Chooses nopeus so the trip takes the larger axis distance divided by vakioNopeus seconds:
    /// muutos1 (-4, 0) with vakioNopeus 2 gives nopeus 1/4*2 = 0.5, a 2-second walk. Ties between
    /// the axes use y.
    /// </summary>
    public virtual void LaskeKohdat(float vakioNopeus)
    {
        // If muutos1 is zero on the chosen axis, 1f/0 is positive infinity in float arithmetic, so
        // nopeus becomes infinite and Liikuta finishes the move on the next frame.
        if (!((Mathf.Abs(muutos1.x) <= Mathf.Abs(muutos1.y))))
            nopeus = ((1f / Mathf.Abs(muutos1.x)) * vakioNopeus);
        else
            nopeus = ((1f / Mathf.Abs(muutos1.y)) * vakioNopeus);
        LaskeKohdat();
    }

    /// <summary>
    /// Seconds for a full trip at the current speed; nopeus 0.5 gives 2.
    /// </summary>
    public virtual float LaskeAika()
    {
        return (1f / nopeus);
    }

    /// <summary>
    /// Mirrors the character by negating the x scale, then lets the bubble placement react to the
    /// new facing.
    /// </summary>
    public virtual void Kaanny()
    {
        Vector3 scale;
        Vector3 pos3;
        Vector3 pos;
        scale = myTransform.localScale;
        scale.x = (myTransform.localScale.x * -1);
        myTransform.localScale = scale;
        TarkistaMuutetaankoKuplanPaikka();
        // kerjalainen characters are also shifted 0.15 in x, to the right when the flip leaves the
        // scale negative and to the left otherwise, so two flips return them to where they
        // started.
        if (kerjalainen)
        {
            if (!((myTransform.localScale.x >= 0)))
            {
                pos3 = myTransform.position;
                pos3.x = (myTransform.position.x + 0.15f);
                myTransform.position = pos3;
            }
            else
            {
                pos = myTransform.position;
                pos.x = (myTransform.position.x - 0.15f);
                myTransform.position = pos;
            }
        }
    }

    public virtual void KaannyVasemmalle()
    {
        // Flips only when the x scale is positive; a scale of exactly 0 is left alone by both this
        // and KaannyOikealle.
        if (!((myTransform.localScale.x <= 0)))
            Kaanny();
    }

    public virtual void KaannyOikealle()
    {
        if (!((myTransform.localScale.x >= 0)))
            Kaanny();
    }

    /// <summary>
    /// Picks one delay between 0.25 and 15 seconds and uses it for both the flip and the next call
    /// of itself, so the turning continues until these invokes are cancelled.
    /// </summary>
    public virtual void ArvoKaantyminen()
    {
        float arvo;
        arvo = Random.Range(0.25f, 15);
        Invoke("Kaanny", arvo);
        Invoke("ArvoKaantyminen", arvo);
    }

    /// <summary>
    /// One step of an endless head bob on paaTr: a lowered head is raised 0.07 and stays up for a
    /// random time (0.4 to 25 s, or 0.4 to 3.5 s in elokuvassa), while a raised head is lowered
    /// 0.07 and raised again 0.25 s later.
    /// </summary>
    public virtual void LiikutaPaata()
    {
        float aPos;
        Vector3 pPos;
        float uPos;
        Vector3 pPos2;
        // paaAlhaalla starts false, so the first call lowers the head; the up and down steps are
        // equal, which keeps the head oscillating around its starting height.
        if (paaAlhaalla)
        {
            aPos = (paaTr.localPosition.y + 0.07f);
            pPos = paaTr.localPosition;
            pPos.y = aPos;
            paaTr.localPosition = pPos;
            paaAlhaalla = false;
            if (!elokuvassa)
                Invoke("LiikutaPaata", Random.Range(0.4f, 25));
            else
                Invoke("LiikutaPaata", Random.Range(0.4f, 3.5f));
        }
        else
        {
            uPos = (paaTr.localPosition.y - 0.07f);
            pPos2 = paaTr.localPosition;
            pPos2.y = uPos;
            paaTr.localPosition = pPos2;
            paaAlhaalla = true;
            Invoke("LiikutaPaata", 0.25f);
        }
    }

    /// <summary>
    /// Bob loop used while a task bubble is shown: the head goes down for 0.25 s and up for 0.5 to
    /// 3 s. The guard on paaKohtausPaalla keeps only one loop running per character.
    /// </summary>
    public virtual IEnumerator LiikutaPaataKohtaus()
    {
        float paaAlkuPos;
        float aPos;
        Vector3 pPos;
        float uPos;
        Vector3 pPos2;
        if (paaKohtausPaalla)
            yield break;
        paaKohtausPaalla = true;
        // Records the starting height so the head can be put back exactly when the loop ends,
        // whatever phase it stopped in.
        paaAlkuPos = paaTr.localPosition.y;
        print("Alkupos " + paaAlkuPos + " paaAlhaalla " + paaAlhaalla);
        // The flag is only re-checked after each wait, so LopetaPaaKohtaus takes effect up to 3
        // seconds later.
        while (paaKohtausPaalla)
        {
            if (paaAlhaalla)
            {
                aPos = (paaTr.localPosition.y + 0.07f);
                pPos = paaTr.localPosition;
                pPos.y = aPos;
                paaTr.localPosition = pPos;
                paaAlhaalla = false;
            }
            else
            {
                uPos = (paaTr.localPosition.y - 0.07f);
                pPos2 = paaTr.localPosition;
                pPos2.y = uPos;
                paaTr.localPosition = pPos2;
                paaAlhaalla = true;
            }
            if (paaAlhaalla)
                yield return new WaitForSeconds(0.25f);
            else
                yield return new WaitForSeconds(Random.Range(0.5f, 3f));
        }
        // Restores the recorded height and marks the head as raised, so a later LiikutaPaata call
        // starts by lowering it.
        aPos = paaAlkuPos;
        pPos = paaTr.localPosition;
        pPos.y = aPos;
        paaTr.localPosition = pPos;
        paaAlhaalla = false;
    }

    public virtual void LopetaPaaKohtaus()
    {
        paaKohtausPaalla = false;
    }

    /// <summary>
    /// Runs the throw that Liikuta triggers: it halts walking, performs one of three behaviours
    /// chosen by heittoTyyppi, then sets liikkuu and kavely again. timer is left untouched, so
    /// walking resumes from the same point on the path.
    /// </summary>
    public virtual IEnumerator HeitaRahaa()
    {
        rahanHeittaja = false;
        liikkuu = false;
        state = States.idle;
        // Task branch: a bubble object from spawner.taskKupla is spawned 2 units above the
        // character, at z -0.67, and the loop below waits for an answer from pc.HaeTaskVastaus.
        if (heittoTyyppi == HeittoTyypit.antaaTaskin)
        {
            StartCoroutine_Auto(Puhu(Tietoja.ArvoHelpKommentti(), 5f));
            // Characters facing left (x scale 0 or less) get the bubble shifted 0.1 to the left.
            float offsetX = myTransform.localScale.x <= 0 ? -0.1f : 0;
            GameObject taskKupla = (GameObject)Instantiate(spawner.taskKupla, new Vector3(myTransform.position.x + offsetX, myTransform.position.y + 2f, -0.67f), Quaternion.identity);
            taskKupla.name = "TaskKupla";
            ((SpriteRenderer)taskKupla.GetComponentInChildren(typeof(SpriteRenderer))).sortingOrder = sPaita.sortingOrder;
            pc.SoitaAani(13);
            StartCoroutine_Auto(LiikutaPaataKohtaus());
            float t = 0;
            float viimePuhe = 0;
            // Time limit of 300 counted seconds; time does not count while pc.ikkunatila is
            // QuestIkkuna, so an open quest window pauses the limit.
            float kesto = 300f;
            // Polled once per frame; any non-zero answer ends the wait.
            while (((pc.HaeTaskVastaus() == 0) && (t < kesto)))
            {
                if (pc.ikkunatila != IkkunaTilat.QuestIkkuna)
                    t += Time.deltaTime;
                // A new help comment is queued once more than 6 counted seconds have passed since
                // the last one, so the prompts pause along with the timer.
                if (!((t - viimePuhe <= 6f)))
                {
                    StartCoroutine_Auto(Puhu(Tietoja.ArvoHelpKommentti(), 5f));
                    viimePuhe = t;
                }
                yield return null;
            }
            // Stops the head bob and the current speech first, which clears puhutaan so the
            // closing comment below can start at once.
            LopetaPaaKohtaus();
            LopetaPuhuminen();
            // A timeout is reported to the controller; it is then treated like answer 1 when
            // choosing the closing comment.
            if (!((t < kesto)))
                pc.SideTaskLahtiKavelemaan();
            if (((pc.HaeTaskVastaus() == 1) || !((t < kesto))))
                StartCoroutine_Auto(Puhu(Tietoja.ArvoPettymysKommentti(), 5f));
            else
            {
                if (pc.HaeTaskVastaus() == 2)
                    StartCoroutine_Auto(Puhu(Tietoja.ArvoKiitosKommentti(), 5f));
            }
            Destroy(taskKupla);
        }
        else
        {
            // rahamies branch: after 1 s and a comment, ten objects are thrown 0.3 s apart, then
            // 0.9 s more pass before walking resumes, about 4.9 s in all.
            if (heittoTyyppi == HeittoTyypit.rahamies)
            {
                yield return new WaitForSeconds(1f);
                // Switch index 9 selects the alternative comment set; the same choice appears in
                // the single-throw branch.
                if (pc.HaeSwIndeksi() != 9)
                    StartCoroutine_Auto(Puhu(Tietoja.ArvoKohteliaisuus(), 2f));
                else
                    StartCoroutine_Auto(Puhu(Tietoja.ArvoKohteliaisuusMars(), 2f));
                int i = 0;
                while (i < 10)
                {
                    GameObject inst = (GameObject)Instantiate(heittoKolikko, transform.position, transform.rotation);
                    Seteli seteliInst = (Seteli)inst.GetComponent(typeof(Seteli));
                    // Passes 8 to the spawned Seteli's extraXKerroin, a value the single-throw
                    // branch leaves unset.
                    seteliInst.extraXKerroin = 8f;
                    long rMaara = spawner.ArvoRahamaara(false);
                    bool _sakki = false;
                    bool _seteli = false;
                    // Each thrown object rolls independently: Random.Range(0, 5) gives 0 to 4, so
                    // one in five become sakki with spawner.HaeRahasakkimaara; of the rest one in
                    // seventy become seteli with amount 1, about 4/5 x 1/70 = 1.1% overall; all
                    // others keep the ArvoRahamaara amount.
                    if (Random.Range(0, 5) == 0)
                    {
                        _sakki = true;
                        rMaara = spawner.HaeRahasakkimaara();
                    }
                    else
                    {
                        if (Random.Range(0, 70) == 0)
                        {
                            _seteli = true;
                            _sakki = false;
                            rMaara = 1L;
                        }
                    }
                    seteliInst.Alusta(rMaara, _seteli, _sakki);
                    yield return new WaitForSeconds(0.3f);
                    i++;
                }
                yield return new WaitForSeconds(0.9f);
            }
            else
            {
                // Default branch: after 1 s a comment is shown in one case out of five, or always
                // when a seteli or sakki is thrown, then one object carries the amount and flags
                // from AlustaHeitto.
                yield return new WaitForSeconds(1f);
                if (((Random.Range(0, 5) == 0) || heittaaSetelin) || heittaaSakin)
                {
                    if (pc.HaeSwIndeksi() != 9)
                        StartCoroutine_Auto(Puhu(Tietoja.ArvoKohteliaisuus(), 2f));
                    else
                        StartCoroutine_Auto(Puhu(Tietoja.ArvoKohteliaisuusMars(), 2f));
                }
                GameObject instance = (GameObject)Instantiate(heittoKolikko, transform.position, transform.rotation);
                ((Seteli)instance.GetComponent(typeof(Seteli))).Alusta(heittoArvo, heittaaSetelin, heittaaSakin);
                // The first tutorial throw hands its coin's transform to the controller, and the
                // flag is cleared so later throws do not.
                if (tutorialheittaja)
                {
                    StartCoroutine_Auto(pc.AsetaTutorialKolikkoObj((Transform)instance.GetComponent(typeof(Transform))));
                    tutorialheittaja = false;
                }
                // The character stands another second after throwing, so this branch stops it for
                // about 2 seconds.
                yield return new WaitForSeconds(1f);
            }
        }
        liikkuu = true;
        state = States.kavely;
    }

    /// <summary>
    /// Arms an ordinary throw of type eiMikaan.
    /// </summary>
    public virtual void AlustaHeitto(float hKohta, long hArvo, bool heittaakoSetelin, bool heittaakoSakin)
    {
        AlustaHeitto(hKohta, hArvo, heittaakoSetelin, heittaakoSakin, HeittoTyypit.eiMikaan);
    }

    /// <summary>
    /// Arms one throw: it fires when timer passes hKohta, so 0.5 means halfway along the path set
    /// by LaskeKohdat. The type chooses the HeitaRahaa branch and also makes antaaTaskin characters
    /// ignore SiirraLiikePaatyyn.
    /// </summary>
    public virtual void AlustaHeitto(float hKohta, long hArvo, bool heittaakoSetelin, bool heittaakoSakin, HeittoTyypit hTyyppi)
    {
        heittoKohta = hKohta;
        rahanHeittaja = true;
        heittoArvo = hArvo;
        if (heittaakoSetelin)
            heittaaSetelin = true;
        else
            heittaaSetelin = false;
        if (heittaakoSakin)
            heittaaSakin = true;
        else
            heittaaSakin = false;
        heittoTyyppi = hTyyppi;
    }

    /// <summary>
    /// Sets every sprite to one sorting order. All leg pairs are activated first because the
    /// parameterless GetComponentsInChildren skips inactive objects, then all but pair k are hidden
    /// again so the walk cycle is undisturbed.
    /// </summary>
    public virtual void AsetaLayer(int uusiLr)
    {
        int i = 0;
        for (; (i < JalkaParit.Length); i++)
        {
            JalkaParit[i].SetActive(true);
        }
        SpriteRenderer[] sprites = null;
        sprites = GetComponentsInChildren<SpriteRenderer>();
        i = 0;
        for (; (i < sprites.Length); i++)
        {
            sprites[i].sortingOrder = uusiLr;
        }
        i = 0;
        for (; (i < JalkaParit.Length); i++)
        {
            if (i != k)
                JalkaParit[i].SetActive(false);
        }
        // The bubble sprite is also a child and gets the new order, except for sarasvuo
        // characters, whose bubble is put back to 0.
        if (sarasvuo)
            ((SpriteRenderer)kuplaObj.GetComponent(typeof(SpriteRenderer))).sortingOrder = 0;
    }

    /// <summary>
    /// Both the bubble sprite and the text renderer get the same order, so the text stays level
    /// with its bubble.
    /// </summary>
    public virtual void AsetaPuhekuplaLayer(int _uusiLayer)
    {
        ((SpriteRenderer)kuplaObj.GetComponent(typeof(SpriteRenderer))).sortingOrder = _uusiLayer;
        pKupla.GetComponent<Renderer>().sortingOrder = _uusiLayer;
    }

    /// <summary>
    /// Shows or hides the leg pairs and upper legs together; the value also selects the kerjalainen
    /// bubble placement.
    /// </summary>
    public virtual void AsetaAlaosa(bool paalle)
    {
        alaosaPaalla = paalle;
        jalkapariObj.SetActive(paalle);
        ylajalkaObj.SetActive(paalle);
    }

    /// <summary>
    /// Changes movement speed and ties the leg-swap interval to it: 0.0125 / uusiNopeus seconds, so
    /// nopeus 0.5 swaps every 0.025 s and faster walking swaps more often.
    /// </summary>
    public virtual void MuutaSpriteNopeus(float uusiNopeus)
    {
        float arvo;
        nopeus = uusiNopeus;
        arvo = (((1f / uusiNopeus)) * 0.0125f);
        // The old schedule is cancelled first so only one repeating leg swap runs.
        CancelInvoke("VaihdaObjekti");
        InvokeRepeating("VaihdaObjekti", arvo, arvo);
    }

    /// <summary>
    /// One animation tick. In idle, pair 0 is shown and all others hidden, once per idle period; in
    /// kavely, the previous pair is hidden and pair k shown, wrapping at the end. With three pairs:
    /// k 0 hides 2 and shows 0, k 1 hides 0 and shows 1, k 2 hides 1 and shows 2, back to 0.
    /// </summary>
    public virtual void VaihdaObjekti()
    {
        int i2;
        if (state == States.idle)
        {
            if (jalka0)
                return;
            i2 = 1;
            for (; (i2 < JalkaParit.Length); i2++)
            {
                JalkaParit[i2].SetActive(false);
            }
            JalkaParit[0].SetActive(true);
            jalka0 = true;
            // Resetting k to 0 makes the next walking tick hide the last pair and show pair 0,
            // which is the pair already on screen.
            k = 0;
        }
        else
        {
            if (state == States.kavely)
            {
                jalka0 = false;
                if (k == 0)
                    JalkaParit[(JalkaParit.Length - 1)].SetActive(false);
                else
                    JalkaParit[(k - 1)].SetActive(false);
                JalkaParit[k].SetActive(true);
                if (k == (JalkaParit.Length - 1))
                    k = 0;
                else
                    k++;
            }
        }
    }

    /// <summary>
    /// Called every 5 seconds; Random.Range(0, 3) gives 0, 1 or 2, so a blink starts on one call in
    /// three, about every 15 seconds on average.
    /// </summary>
    public virtual void SilmanRapaytys()
    {
        if (alaRapayta)
            CancelInvoke("SilmanRapaytys");
        else
        {
            int arvo = Random.Range(0, 3);
            if (arvo == 2)
                StartCoroutine_Auto(Rapaytys());
        }
    }

    /// <summary>
    /// Hides the eyes for 0.15 s to make the blink.
    /// </summary>
    public virtual IEnumerator Rapaytys()
    {
        sSilmat.enabled = false;
        yield return new WaitForSeconds(0.15f);
        sSilmat.enabled = true;
    }

    /// <summary>
    /// Queues speech: while another bubble is up it checks again on later frames. PuheKupla sets
    /// puhutaan before its first yield, so of several waiting calls only the first to resume goes
    /// ahead and the rest keep waiting.
    /// </summary>
    public virtual IEnumerator Puhu(string teksti, float aika)
    {
        while (puhutaan)
            yield return new WaitForSeconds(0);
        StartCoroutine_Auto(PuheKupla(teksti, aika));
    }

    /// <summary>
    /// Restarts the blink schedule after any earlier one is cancelled, and shows the eyes again
    /// because coroutines stop when the object is deactivated, which could leave a blink's eyes
    /// hidden.
    /// </summary>
    public virtual void OnEnable()
    {
        CancelInvoke("SilmanRapaytys");
        InvokeRepeating("SilmanRapaytys", 5, 5);
        sSilmat.enabled = true;
    }

    public virtual void OnDisable()
    {
        CancelInvoke("SilmanRapaytys");
    }

    /// <summary>
    /// Shows text for aika seconds in total: fade in, hold aika - 1 seconds, fade out over 1 s,
    /// then hide. With aika 5 that is a 4-second hold and a 1-second fade.
    /// </summary>
    public virtual IEnumerator PuheKupla(string teksti, float aika)
    {
        puhutaan = true;
        pKupla.text = teksti;
        // Placement is checked before the bubble is shown, so it appears on the correct side for
        // the current facing and position.
        TarkistaMuutetaankoKuplanPaikka();
        kuplaObj.SetActive(true);
        // Fading is requested by SendMessage on the bubble and text objects; the receivers are
        // components on those objects.
        kuplaObj.SendMessage("FadeIn", 1f);
        oPKupla.SendMessage("FadeIn", 1f);
        yield return new WaitForSeconds((aika - 1f));
        // If LopetaPuhuminen ran during the hold, this run ends without hiding the bubble;
        // puhutaan was already cleared there.
        if (lopetaPuhuminen)
        {
            lopetaPuhuminen = false;
            yield break;
        }
        kuplaObj.SendMessage("Fade");
        oPKupla.SendMessage("Fade");
        yield return new WaitForSeconds(1f);
        if (lopetaPuhuminen)
        {
            lopetaPuhuminen = false;
            yield break;
        }
        kuplaObj.SetActive(false);
        puhutaan = false;
    }

    /// <summary>
    /// Only acts while speaking: it flags the running PuheKupla to stop at its next check, clears
    /// puhutaan so new speech can start immediately, and stops the FaderV2 coroutines on the bubble
    /// and text.
    /// </summary>
    public virtual void LopetaPuhuminen()
    {
        if (puhutaan)
        {
            lopetaPuhuminen = true;
            puhutaan = false;
            ((FaderV2)kuplaObj.GetComponent(typeof(FaderV2))).LopetaCoroutinet();
            ((FaderV2)oPKupla.GetComponent(typeof(FaderV2))).LopetaCoroutinet();
        }
    }

    /// <summary>
    /// Moves the bubble to local z -2.48 and sets its sorting order to 0, and sets the order to 0
    /// again one second later.
    /// </summary>
    public virtual IEnumerator SiirraPuhekupla()
    {
        float siirto;
        Vector3 pPos;
        siirto = -2.48f;
        pPos = kuplaObj.transform.localPosition;
        pPos.z = siirto;
        kuplaObj.transform.localPosition = pPos;
        ((SpriteRenderer)kuplaObj.GetComponent(typeof(SpriteRenderer))).sortingOrder = 0;
        yield return new WaitForSeconds(1);
        ((SpriteRenderer)kuplaObj.GetComponent(typeof(SpriteRenderer))).sortingOrder = 0;
    }

    /// <summary>
    /// Chooses the sign of the bubble's x scale and x offset, and the text's x scale, from the
    /// character type, its position and its facing. The starting values are read once at the top,
    /// so later writes in this method do not change which branch is taken.
    /// </summary>
    public virtual void TarkistaMuutetaankoKuplanPaikka()
    {
        float kX = myTransform.localScale.x;
        float kuplaScaleX = kuplaObj.transform.localScale.x;
        float kuplaPosX = kuplaObj.transform.localPosition.x;
        float oPScaleX = oPKupla.transform.localScale.x;
        // Workers use world x thresholds: left of -41.2 the bubble follows the body's facing and
        // the text is made positive; right of -38.92 the bubble faces opposite the body and the
        // text is made negative; in between only the text sign is set to follow the body.
        if (tyo.tyonTekija)
        {
            if (!((myTransform.position.x >= -41.2f)))
            {
                if (!((kX <= 0)))
                {
                    float abs = Mathf.Abs(kuplaScaleX);
                    Vector3 pPos;
                    Vector3 pPos2;
                    float abs2;
                    Vector3 pPos3;
                    pPos = kuplaObj.transform.localScale;
                    pPos.x = abs;
                    kuplaObj.transform.localScale = pPos;
                    pPos2 = kuplaObj.transform.localPosition;
                    pPos2.x = Mathf.Abs(kuplaPosX);
                    kuplaObj.transform.localPosition = pPos2;
                    if (!((oPScaleX >= 0)))
                    {
                        abs2 = Mathf.Abs(oPScaleX);
                        pPos3 = oPKupla.transform.localScale;
                        pPos3.x = abs2;
                        oPKupla.transform.localScale = pPos3;
                    }
                }
                else
                {
                    float abs3 = (Mathf.Abs(kuplaScaleX) * -1);
                    Vector3 pPos4;
                    Vector3 pPos5;
                    float abs4;
                    Vector3 pPos6;
                    pPos4 = kuplaObj.transform.localScale;
                    pPos4.x = abs3;
                    kuplaObj.transform.localScale = pPos4;
                    pPos5 = kuplaObj.transform.localPosition;
                    pPos5.x = (Mathf.Abs(kuplaPosX) * -1);
                    kuplaObj.transform.localPosition = pPos5;
                    if (!((oPScaleX >= 0)))
                    {
                        abs4 = Mathf.Abs(oPScaleX);
                        pPos6 = oPKupla.transform.localScale;
                        pPos6.x = abs4;
                        oPKupla.transform.localScale = pPos6;
                    }
                }
            }
            else
            {
                // For example a worker at x -30 facing right (kX 1) gets a bubble scale and offset
                // of negative magnitude and a negative text scale.
                if (!((myTransform.position.x <= -38.92f)))
                {
                    if (!((kX <= 0)))
                    {
                        float abs5 = (Mathf.Abs(kuplaScaleX) * -1);
                        Vector3 pPos7;
                        Vector3 pPos8;
                        float abs6;
                        Vector3 pPos9;
                        pPos7 = kuplaObj.transform.localScale;
                        pPos7.x = abs5;
                        kuplaObj.transform.localScale = pPos7;
                        pPos8 = kuplaObj.transform.localPosition;
                        pPos8.x = (Mathf.Abs(kuplaPosX) * -1);
                        kuplaObj.transform.localPosition = pPos8;
                        if (!((oPScaleX <= 0)))
                        {
                            abs6 = (Mathf.Abs(oPScaleX) * -1);
                            pPos9 = oPKupla.transform.localScale;
                            pPos9.x = abs6;
                            oPKupla.transform.localScale = pPos9;
                        }
                    }
                    else
                    {
                        float abs7 = Mathf.Abs(kuplaScaleX);
                        Vector3 pPos10;
                        Vector3 pPos11;
                        float abs8;
                        Vector3 pPos12;
                        pPos10 = kuplaObj.transform.localScale;
                        pPos10.x = abs7;
                        kuplaObj.transform.localScale = pPos10;
                        pPos11 = kuplaObj.transform.localPosition;
                        pPos11.x = Mathf.Abs(kuplaPosX);
                        kuplaObj.transform.localPosition = pPos11;
                        if (!((oPScaleX <= 0)))
                        {
                            abs8 = (Mathf.Abs(oPScaleX) * -1);
                            pPos12 = oPKupla.transform.localScale;
                            pPos12.x = abs8;
                            oPKupla.transform.localScale = pPos12;
                        }
                    }
                }
                else
                {
                    if (!((kX <= 0)))
                    {
                        if (!((oPScaleX >= 0)))
                        {
                            float num = (oPKupla.transform.localScale.x * -1);
                            Vector3 pPos13;
                            pPos13 = oPKupla.transform.localScale;
                            pPos13.x = num;
                            oPKupla.transform.localScale = pPos13;
                        }
                    }
                    else
                    {
                        if (!((kX >= 0)))
                        {
                            if (!((oPScaleX <= 0)))
                            {
                                float num3 = (oPKupla.transform.localScale.x * -1);
                                Vector3 pPos15;
                                pPos15 = oPKupla.transform.localScale;
                                pPos15.x = num3;
                                oPKupla.transform.localScale = pPos15;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // kerjalainen placement depends on AsetaAlaosa: with the lower body shown it depends
            // on the controller's switch index, without it the bubble is moved to a fixed world
            // spot.
            if (kerjalainen)
            {
                if (alaosaPaalla)
                {
                    // At switch index 7 or above the bubble always faces opposite the body and the
                    // text scale is made negative.
                    if (pc.HaeSwIndeksi() >= 7)
                    {
                        if (!((kX <= 0)))
                        {
                            float abs9 = (Mathf.Abs(kuplaScaleX) * -1);
                            Vector3 pPos17;
                            Vector3 pPos18;
                            float abs10;
                            Vector3 pPos19;
                            pPos17 = kuplaObj.transform.localScale;
                            pPos17.x = abs9;
                            kuplaObj.transform.localScale = pPos17;
                            pPos18 = kuplaObj.transform.localPosition;
                            pPos18.x = (Mathf.Abs(kuplaPosX) * -1);
                            kuplaObj.transform.localPosition = pPos18;
                            if (!((oPScaleX <= 0)))
                            {
                                abs10 = (Mathf.Abs(oPScaleX) * -1);
                                pPos19 = oPKupla.transform.localScale;
                                pPos19.x = abs10;
                                oPKupla.transform.localScale = pPos19;
                            }
                        }
                        else
                        {
                            float abs13 = Mathf.Abs(kuplaScaleX);
                            Vector3 pPos23;
                            Vector3 pPos24;
                            float abs14;
                            Vector3 pPos25;
                            pPos23 = kuplaObj.transform.localScale;
                            pPos23.x = abs13;
                            kuplaObj.transform.localScale = pPos23;
                            pPos24 = kuplaObj.transform.localPosition;
                            pPos24.x = Mathf.Abs(kuplaPosX);
                            kuplaObj.transform.localPosition = pPos24;
                            if (!((oPScaleX <= 0)))
                            {
                                abs14 = (Mathf.Abs(oPScaleX) * -1);
                                pPos25 = oPKupla.transform.localScale;
                                pPos25.x = abs14;
                                oPKupla.transform.localScale = pPos25;
                            }
                        }
                    }
                    else
                    {
                        // Below switch index 7 and facing right: an x offset whose magnitude is
                        // not exactly 3.455 is snapped to ±3.455, keeping its sign, and y is set
                        // to 2.974489; only when the offset already has that magnitude are scale
                        // and offset made positive. The text is made positive in both cases.
                        if (!((kX <= 0)))
                        {
                            // The comparison is exact float equality, so any other magnitude, even
                            // very close to 3.455, takes the snapping path on this call.
                            if (!((Mathf.Abs(kuplaPosX) == 3.455f)))
                            {
                                float num5;
                                Vector3 pPos26;
                                float num6;
                                Vector3 pPos27;
                                num5 = ((kuplaPosX <= 0) ? -3.455f : 3.455f);
                                pPos26 = kuplaObj.transform.localPosition;
                                pPos26.x = num5;
                                kuplaObj.transform.localPosition = pPos26;
                                num6 = 2.974489f;
                                pPos27 = kuplaObj.transform.localPosition;
                                pPos27.y = num6;
                                kuplaObj.transform.localPosition = pPos27;
                            }
                            else
                            {
                                float abs15 = Mathf.Abs(kuplaScaleX);
                                Vector3 pPos28;
                                Vector3 pPos29;
                                pPos28 = kuplaObj.transform.localScale;
                                pPos28.x = abs15;
                                kuplaObj.transform.localScale = pPos28;
                                pPos29 = kuplaObj.transform.localPosition;
                                pPos29.x = Mathf.Abs(kuplaPosX);
                                kuplaObj.transform.localPosition = pPos29;
                            }
                            if (!((oPScaleX >= 0)))
                            {
                                float abs16;
                                Vector3 pPos30;
                                abs16 = Mathf.Abs(oPScaleX);
                                pPos30 = oPKupla.transform.localScale;
                                pPos30.x = abs16;
                                oPKupla.transform.localScale = pPos30;
                            }
                        }
                        else
                        {
                            float abs17 = (Mathf.Abs(kuplaScaleX) * -1);
                            Vector3 pPos31;
                            Vector3 pPos32;
                            float abs18;
                            Vector3 pPos33;
                            pPos31 = kuplaObj.transform.localScale;
                            pPos31.x = abs17;
                            kuplaObj.transform.localScale = pPos31;
                            pPos32 = kuplaObj.transform.localPosition;
                            pPos32.x = (Mathf.Abs(kuplaPosX) * -1);
                            kuplaObj.transform.localPosition = pPos32;
                            if (!((oPScaleX >= 0)))
                            {
                                abs18 = Mathf.Abs(oPScaleX);
                                pPos33 = oPKupla.transform.localScale;
                                pPos33.x = abs18;
                                oPKupla.transform.localScale = pPos33;
                            }
                        }
                    }
                }
                else
                {
                    // With the lower body hidden, the bubble scale sign follows the body and the
                    // bubble is placed at world x -0.8, y 1.014, regardless of where the character
                    // stands.
                    float abs21;
                    Vector3 pPos39;
                    float abs22;
                    Vector3 pPos40;
                    Vector3 pPos41;
                    Vector3 pPos42;
                    if (!((kX <= 0)))
                    {
                        abs21 = Mathf.Abs(kuplaScaleX);
                        pPos39 = kuplaObj.transform.localScale;
                        pPos39.x = abs21;
                        kuplaObj.transform.localScale = pPos39;
                    }
                    else
                    {
                        abs22 = (Mathf.Abs(kuplaScaleX) * -1);
                        pPos40 = kuplaObj.transform.localScale;
                        pPos40.x = abs22;
                        kuplaObj.transform.localScale = pPos40;
                    }
                    pPos41 = kuplaObj.transform.position;
                    pPos41.x = -0.8f;
                    kuplaObj.transform.position = pPos41;
                    pPos42 = kuplaObj.transform.position;
                    pPos42.y = 1.014f;
                    kuplaObj.transform.position = pPos42;
                }
            }
            else
            {
                // This branch is only reached when tyonTekija is false, so it applies to npc
                // characters that are not kerjalainen.
                if (!tyo.tyonTekija && npc)
                {
                    // Bands in local x: facing left at x below -0.02, or facing right at x above
                    // -0.07, the bubble gets negative scale and offset; otherwise it gets positive
                    // ones. At x -0.05 facing left the first case applies; at x 0.5 facing left
                    // the last one does, with the text made negative.
                    if (!((myTransform.localPosition.x >= -0.02f)) && !((kX >= 0)))
                    {
                        float abs23 = (Mathf.Abs(kuplaScaleX) * -1);
                        Vector3 pPos43;
                        Vector3 pPos44;
                        float abs24;
                        Vector3 pPos45;
                        pPos43 = kuplaObj.transform.localScale;
                        pPos43.x = abs23;
                        kuplaObj.transform.localScale = pPos43;
                        pPos44 = kuplaObj.transform.localPosition;
                        pPos44.x = (Mathf.Abs(kuplaPosX) * -1);
                        kuplaObj.transform.localPosition = pPos44;
                        if (!((oPScaleX >= 0)))
                        {
                            abs24 = Mathf.Abs(oPScaleX);
                            pPos45 = oPKupla.transform.localScale;
                            pPos45.x = abs24;
                            oPKupla.transform.localScale = pPos45;
                        }
                    }
                    else
                    {
                        if (!((myTransform.localPosition.x <= -0.07f)) && !((kX <= 0)))
                        {
                            float abs27 = (Mathf.Abs(kuplaScaleX) * -1);
                            Vector3 pPos49;
                            Vector3 pPos50;
                            float abs28;
                            Vector3 pPos51;
                            pPos49 = kuplaObj.transform.localScale;
                            pPos49.x = abs27;
                            kuplaObj.transform.localScale = pPos49;
                            pPos50 = kuplaObj.transform.localPosition;
                            pPos50.x = (Mathf.Abs(kuplaPosX) * -1);
                            kuplaObj.transform.localPosition = pPos50;
                            if (!((oPScaleX <= 0)))
                            {
                                abs28 = (Mathf.Abs(oPScaleX) * -1);
                                pPos51 = oPKupla.transform.localScale;
                                pPos51.x = abs28;
                                oPKupla.transform.localScale = pPos51;
                            }
                        }
                        else
                        {
                            if (!((kX <= 0)))
                            {
                                float abs31 = Mathf.Abs(kuplaScaleX);
                                Vector3 pPos55;
                                Vector3 pPos56;
                                float abs32;
                                Vector3 pPos57;
                                pPos55 = kuplaObj.transform.localScale;
                                pPos55.x = abs31;
                                kuplaObj.transform.localScale = pPos55;
                                pPos56 = kuplaObj.transform.localPosition;
                                pPos56.x = Mathf.Abs(kuplaPosX);
                                kuplaObj.transform.localPosition = pPos56;
                                if (!((oPScaleX >= 0)))
                                {
                                    abs32 = Mathf.Abs(oPScaleX);
                                    pPos57 = oPKupla.transform.localScale;
                                    pPos57.x = abs32;
                                    oPKupla.transform.localScale = pPos57;
                                }
                            }
                            else
                            {
                                if (!((kX >= 0)))
                                {
                                    float abs35 = Mathf.Abs(kuplaScaleX);
                                    Vector3 pPos61;
                                    Vector3 pPos62;
                                    float abs36;
                                    Vector3 pPos63;
                                    pPos61 = kuplaObj.transform.localScale;
                                    pPos61.x = abs35;
                                    kuplaObj.transform.localScale = pPos61;
                                    pPos62 = kuplaObj.transform.localPosition;
                                    pPos62.x = Mathf.Abs(kuplaPosX);
                                    kuplaObj.transform.localPosition = pPos62;
                                    if (!((oPScaleX <= 0)))
                                    {
                                        abs36 = (Mathf.Abs(oPScaleX) * -1);
                                        pPos63 = oPKupla.transform.localScale;
                                        pPos63.x = abs36;
                                        oPKupla.transform.localScale = pPos63;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when npc is false and tyonTekija false; sarasvuo uses the same
                    // band logic as above with thresholds -40.02 and -40.07.
                    if (sarasvuo)
                    {
                        if (!((myTransform.localPosition.x >= -40.02f)) && !((kX >= 0)))
                        {
                            float abs39 = (Mathf.Abs(kuplaScaleX) * -1);
                            Vector3 pPos67;
                            Vector3 pPos68;
                            float abs40;
                            Vector3 pPos69;
                            pPos67 = kuplaObj.transform.localScale;
                            pPos67.x = abs39;
                            kuplaObj.transform.localScale = pPos67;
                            pPos68 = kuplaObj.transform.localPosition;
                            pPos68.x = (Mathf.Abs(kuplaPosX) * -1);
                            kuplaObj.transform.localPosition = pPos68;
                            if (!((oPScaleX >= 0)))
                            {
                                abs40 = Mathf.Abs(oPScaleX);
                                pPos69 = oPKupla.transform.localScale;
                                pPos69.x = abs40;
                                oPKupla.transform.localScale = pPos69;
                            }
                        }
                        else
                        {
                            if (!((myTransform.localPosition.x <= -40.07f)) && !((kX <= 0)))
                            {
                                float abs41 = (Mathf.Abs(kuplaScaleX) * -1);
                                Vector3 pPos70;
                                Vector3 pPos71;
                                float abs42;
                                Vector3 pPos72;
                                pPos70 = kuplaObj.transform.localScale;
                                pPos70.x = abs41;
                                kuplaObj.transform.localScale = pPos70;
                                pPos71 = kuplaObj.transform.localPosition;
                                pPos71.x = (Mathf.Abs(kuplaPosX) * -1);
                                kuplaObj.transform.localPosition = pPos71;
                                if (!((oPScaleX <= 0)))
                                {
                                    abs42 = (Mathf.Abs(oPScaleX) * -1);
                                    pPos72 = oPKupla.transform.localScale;
                                    pPos72.x = abs42;
                                    oPKupla.transform.localScale = pPos72;
                                }
                            }
                            else
                            {
                                if (!((kX <= 0)))
                                {
                                    float abs43 = Mathf.Abs(kuplaScaleX);
                                    Vector3 pPos73;
                                    Vector3 pPos74;
                                    float abs44;
                                    Vector3 pPos75;
                                    pPos73 = kuplaObj.transform.localScale;
                                    pPos73.x = abs43;
                                    kuplaObj.transform.localScale = pPos73;
                                    pPos74 = kuplaObj.transform.localPosition;
                                    pPos74.x = Mathf.Abs(kuplaPosX);
                                    kuplaObj.transform.localPosition = pPos74;
                                    if (!((oPScaleX >= 0)))
                                    {
                                        abs44 = Mathf.Abs(oPScaleX);
                                        pPos75 = oPKupla.transform.localScale;
                                        pPos75.x = abs44;
                                        oPKupla.transform.localScale = pPos75;
                                    }
                                }
                                else
                                {
                                    if (!((kX >= 0)))
                                    {
                                        float abs45 = Mathf.Abs(kuplaScaleX);
                                        Vector3 pPos76;
                                        Vector3 pPos77;
                                        float abs46;
                                        Vector3 pPos78;
                                        pPos76 = kuplaObj.transform.localScale;
                                        pPos76.x = abs45;
                                        kuplaObj.transform.localScale = pPos76;
                                        pPos77 = kuplaObj.transform.localPosition;
                                        pPos77.x = Mathf.Abs(kuplaPosX);
                                        kuplaObj.transform.localPosition = pPos77;
                                        if (!((oPScaleX <= 0)))
                                        {
                                            abs46 = (Mathf.Abs(oPScaleX) * -1);
                                            pPos78 = oPKupla.transform.localScale;
                                            pPos78.x = abs46;
                                            oPKupla.transform.localScale = pPos78;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Re-places the bubble after a turn, but only while speaking; if the bubble then has a
    /// non-negative x scale, the text sign is set to match the body's facing.
    /// </summary>
    public virtual void TarkistaKaannetaankokupla()
    {
        if (!puhutaan)
            return;
        TarkistaMuutetaankoKuplanPaikka();
        // A bubble with negative x scale ends the check here and leaves the text scale as
        // placement set it.
        if (!((kuplaObj.transform.localScale.x >= 0)))
            return;
        if (!((myTransform.localScale.x <= 0)))
        {
            if (!((oPKupla.transform.localScale.x >= 0)))
            {
                float num = (oPKupla.transform.localScale.x * -1);
                Vector3 pPos;
                pPos = oPKupla.transform.localScale;
                pPos.x = num;
                oPKupla.transform.localScale = pPos;
                return;
            }
        }
        if (!((myTransform.localScale.x >= 0)))
        {
            if (!((oPKupla.transform.localScale.x <= 0)))
            {
                float num3 = (oPKupla.transform.localScale.x * -1);
                Vector3 pPos3;
                pPos3 = oPKupla.transform.localScale;
                pPos3.x = num3;
                oPKupla.transform.localScale = pPos3;
            }
        }
    }

    /// <summary>
    /// Mirrors the bubble by negating its x offset and x scale, then, if the bubble now has
    /// positive scale, gives the text the same sign as the body's x scale.
    /// </summary>
    public virtual void KaannaKupla()
    {
        float abs;
        Vector3 pPos;
        float num;
        Vector3 pPos2;
        float abs2;
        Vector3 pPos3;
        float num3;
        Vector3 pPos4;
        abs = (kuplaObj.transform.localPosition.x * -1);
        pPos = kuplaObj.transform.localPosition;
        pPos.x = abs;
        kuplaObj.transform.localPosition = pPos;
        num = (kuplaObj.transform.localScale.x * -1);
        pPos2 = kuplaObj.transform.localScale;
        pPos2.x = num;
        kuplaObj.transform.localScale = pPos2;
        if (!((myTransform.localScale.x <= 0)))
        {
            if (!((oPKupla.transform.localScale.x >= 0)))
            {
                if (!((kuplaObj.transform.localScale.x <= 0)))
                {
                    abs2 = (oPKupla.transform.localScale.x * -1);
                    pPos3 = oPKupla.transform.localScale;
                    pPos3.x = abs2;
                    oPKupla.transform.localScale = pPos3;
                    return;
                }
            }
        }
        if (!((myTransform.localScale.x >= 0)))
        {
            if (!((oPKupla.transform.localScale.x <= 0)))
            {
                if (!((kuplaObj.transform.localScale.x <= 0)))
                {
                    num3 = (oPKupla.transform.localScale.x * -1);
                    pPos4 = oPKupla.transform.localScale;
                    pPos4.x = num3;
                    oPKupla.transform.localScale = pPos4;
                }
            }
        }
    }

    public virtual void KuplaVasemmalle()
    {
        // Flips only a bubble with positive x scale; a zero scale is left alone by both this and
        // KuplaOikealle.
        if (!((kuplaObj.transform.localScale.x <= 0)))
            KaannaKupla();
    }

    public virtual void KuplaOikealle()
    {
        if (!((kuplaObj.transform.localScale.x >= 0)))
            KaannaKupla();
    }

    /// <summary>
    /// Queues a 5-second comment and reschedules itself after a random 10 to 60 seconds, so it
    /// continues until cancelled.
    /// </summary>
    public virtual void ArvoKommentti()
    {
        StartCoroutine_Auto(Puhu(Tietoja.ArvoPyynto(), 5f));
        Invoke("ArvoKommentti", Random.Range(10f, 60f));
    }

    /// <summary>
    /// The name list used depends on the nainen flag; the result is stored on the Tyontekija
    /// component.
    /// </summary>
    public virtual void ArvoJaAsetaNimi()
    {
        if (nainen)
            tyo.nimi = Tietoja.ArvoNimiN();
        else
            tyo.nimi = Tietoja.ArvoNimi();
    }

    /// <summary>
    /// Starts wandering around _keskipiste: nPiste starts at the current x, LiikuRnd repeats every
    /// intensiteetti seconds, speech starts at 3 s and then has a half chance every 4.5 s from 7.5
    /// s on.
    /// </summary>
    public virtual void AloitaRndLiikkuminen(float _keskipiste, float intensiteetti, bool liikuKeskelle)
    {
        keskipiste = _keskipiste;
        nPiste = transform.position.x;
        suuObj.SetActive(false);
        if (liikuKeskelle)
            LiikuKeskelle();
        // The parameter intensiteetti hides the field of the same name here, so the repeat
        // interval comes from the caller.
        InvokeRepeating("LiikuRnd", intensiteetti, intensiteetti);
        Invoke("SarasvuoPuhu", 3f);
        InvokeRepeating("ArvoSarasvuoPuhuminen", 7.5f, 4.5f);
    }

    public virtual void ArvoSarasvuoPuhuminen()
    {
        // Random.Range(0, 2) yields 0 or 1, so each call speaks with probability one half.
        if (Random.Range(0, 2) == 0)
            SarasvuoPuhu();
    }

    /// <summary>
    /// Shows a 4-second bubble and shows suuObj for 3 seconds of it.
    /// </summary>
    public virtual void SarasvuoPuhu()
    {
        StartCoroutine_Auto(Puhu(Tietoja.ArvoSarasvuoKommentti(), 4f));
        suuObj.SetActive(true);
        Invoke("SuuPois", 3f);
    }

    public virtual void SuuPois()
    {
        suuObj.SetActive(false);
    }

    /// <summary>
    /// Walks 4 units left at speed 2: LaskeKohdat(2) gives nopeus 2/4 = 0.5, a 2-second walk.
    /// muutos2 is not changed, so the start point is the current position plus whatever muutos2
    /// already holds.
    /// </summary>
    public virtual void LiikuKeskelle()
    {
        float x_Move;
        x_Move = -4f;
        nPiste = nPiste + x_Move;
        muutos1 = new Vector2(x_Move, 0);
        KaannyVasemmalle();
        LaskeKohdat(2);
        Kaynnista();
        // The turn happens before this call, so the bubble is placed for the new facing if speech
        // is under way.
        TarkistaKaannetaankokupla();
        state = States.kavely;
    }

    /// <summary>
    /// Walks 7.5 units right; nopeus becomes 2/7.5, about 0.27, so the walk takes 3.75 seconds.
    /// </summary>
    public virtual void LiikuOikealle()
    {
        float x_Move;
        x_Move = 7.5f;
        nPiste = nPiste + x_Move;
        muutos1 = new Vector2(x_Move, 0);
        KaannyOikealle();
        LaskeKohdat(2);
        Kaynnista();
        TarkistaKaannetaankokupla();
        state = States.kavely;
    }

    /// <summary>
    /// Cancels wandering and the random speech, stops on the spot, then walks right 0.1 s later;
    /// Pysayta also reports arrival to the spawner for a non-worker npc.
    /// </summary>
    public virtual void LopetaSarasvuoLiikkuminen()
    {
        CancelInvoke("LiikuRnd");
        CancelInvoke("ArvoSarasvuoPuhuminen");
        Pysayta();
        Invoke("LiikuOikealle", 0.1f);
    }

    /// <summary>
    /// Draws a step in [-5.1, 5.1]; steps of magnitude 0.2 or less do nothing. A step is taken only
    /// if the new nPiste stays strictly within keskipiste ± 2.55, otherwise this tick is skipped.
    /// With keskipiste 0 and nPiste 1, a draw of 2 (target 3) is rejected, while -3 (target -2) is
    /// accepted and walked in 1.5 s.
    /// </summary>
    public virtual void LiikuRnd()
    {
        float range;
        float x_Move;
        range = 5.1f;
        x_Move = Random.Range(range * -1f, range);
        if (!((x_Move <= 0.2f)))
        {
            if (!((nPiste + x_Move >= keskipiste + (range / 2))))
            {
                nPiste = nPiste + x_Move;
                muutos1 = new Vector2(x_Move, 0);
                KaannyOikealle();
                LaskeKohdat(2);
                Kaynnista();
                TarkistaKaannetaankokupla();
                state = States.kavely;
            }
        }
        else
        {
            if (!((x_Move >= -0.2f)))
            {
                if (!((nPiste + x_Move <= keskipiste - (range / 2))))
                {
                    nPiste = nPiste + x_Move;
                    muutos1 = new Vector2(x_Move, 0);
                    KaannyVasemmalle();
                    LaskeKohdat(2);
                    Kaynnista();
                    TarkistaKaannetaankokupla();
                    state = States.kavely;
                }
            }
        }
    }

    /// <summary>
    /// Applies one clothing piece by type and index, using one random colour from pec.varit per
    /// call for items whose variMahdollisuus is true and white for the rest. The code slot is
    /// written first, so an index later rejected by the range checks is still recorded while the
    /// sprite stays unchanged.
    /// </summary>
    public virtual void VaihdaVaate(string tyyppi, int nro)
    {
        bool apu;
        int arvo;
        apu = true;
        arvo = Random.Range(0, pec.varit.Length);
        AsetaVaateKoodi(tyyppi, nro);
        string text = tyyppi;
        if (text == "paita")
        {
            if (nro >= pec.paidat.Length)
                return;
            sPaita.sprite = pec.paidat[nro].sprite;
            if (pec.paidat[nro].variMahdollisuus == apu)
                sPaita.color = pec.varit[arvo];
            else
                sPaita.color = Color.white;
        }
        else
        {
            // All three left and right leg slots get the same sprite; the upper leg comes from
            // pec.ylaHousut at the same index, which is only range-checked against pec.housut.
            if (text == "housut")
            {
                if (nro >= pec.housut.Length)
                    return;
                int i = 0;
                for (; (i < sVasJalka.Length); i++)
                {
                    Sprite s = HaeJalkaSprite(nro);
                    sVasJalka[i].sprite = s;
                    sOikJalka[i].sprite = s;
                    if (pec.housut[nro].variMahdollisuus == apu)
                    {
                        sVasJalka[i].color = pec.varit[arvo];
                        sOikJalka[i].color = pec.varit[arvo];
                    }
                    else
                    {
                        sVasJalka[i].color = Color.white;
                        sOikJalka[i].color = Color.white;
                    }
                }
                sYlaJalka.sprite = pec.ylaHousut[nro].sprite;
                if (pec.housut[nro].variMahdollisuus == apu)
                    sYlaJalka.color = pec.varit[arvo];
                else
                    sYlaJalka.color = Color.white;
            }
            else
            {
                if (text == "kengat")
                {
                    if (nro >= pec.kengat.Length)
                        return;
                    int i2 = 0;
                    for (; (i2 < sVasKenka.Length); i2++)
                    {
                        Sprite s2 = HaeKenkaSprite(nro);
                        sVasKenka[i2].sprite = s2;
                        sOikKenka[i2].sprite = s2;
                        if (pec.kengat[nro].variMahdollisuus == apu)
                        {
                            sVasKenka[i2].color = pec.varit[arvo];
                            sOikKenka[i2].color = pec.varit[arvo];
                        }
                        else
                        {
                            sVasKenka[i2].color = Color.white;
                            sOikKenka[i2].color = Color.white;
                        }
                    }
                }
                else
                {
                    if (text == "hattu")
                    {
                        // Index -1 removes the hat sprite but leaves its colour and position as
                        // they were.
                        if (nro == -1)
                            sHattu.sprite = null;
                        else
                        {
                            if (nro >= pec.hatut.Length)
                                return;
                            if (pec.hatut[nro].variMahdollisuus == apu)
                                sHattu.color = pec.varit[arvo];
                            else
                                sHattu.color = Color.white;
                            // For imperiumkerjalainen characters the hat is re-drawn until its
                            // vainMiehille flag matches the nainen setting (not set for nainen,
                            // set otherwise), updating the code each time; the colour chosen above
                            // stays from the first index.
                            if (imperiumkerjalainen && nainen)
                            {
                                while (pec.hatut[nro].vainMiehille)
                                {
                                    nro = Random.Range(0, pec.hatut.Length);
                                    AsetaVaateKoodi(tyyppi, nro);
                                }
                            }
                            else
                            {
                                if (imperiumkerjalainen && !nainen)
                                {
                                    while (!pec.hatut[nro].vainMiehille)
                                    {
                                        nro = Random.Range(0, pec.hatut.Length);
                                        AsetaVaateKoodi(tyyppi, nro);
                                    }
                                }
                            }
                            float pos1;
                            Vector3 pPos1;
                            float pos2;
                            Vector3 pPos2;
                            // Hats 32 to 41 sit at y 0.0597 under the head transform, all others
                            // at 0.02.
                            if (nro > 31 && nro < 42)
                            {
                                pos1 = 0.0597f;
                                pPos1 = hattuTr.localPosition;
                                pPos1.y = pos1;
                                hattuTr.localPosition = pPos1;
                            }
                            else
                            {
                                pos2 = 0.02f;
                                pPos2 = hattuTr.localPosition;
                                pPos2.y = pos2;
                                hattuTr.localPosition = pPos2;
                            }
                            sHattu.sprite = HaeHattuSprite(nro);
                        }
                    }
                    else
                    {
                        if (text == "silmat")
                        {
                            sSilmat.color = HaeSilmaVari(nro);
                        }
                        else
                        {
                            if (text == "lasit")
                            {
                                // Any negative glasses index removes the glasses, which is how the
                                // many negative draws in ArvoVaate become no glasses.
                                if (nro < 0)
                                    sLasit.sprite = null;
                                else
                                {
                                    if (nro >= pec.lasit.Length)
                                        return;
                                    sLasit.sprite = pec.lasit[nro].sprite;
                                    if (pec.lasit[nro].variMahdollisuus == apu)
                                        sLasit.color = pec.varit[arvo];
                                    else
                                        sLasit.color = Color.white;
                                }
                            }
                            else
                            {
                                if (text == "parta")
                                {
                                    if (nro < 0)
                                        sParta.sprite = null;
                                    else
                                    {
                                        if (nro >= pec.parrat.Length)
                                            return;
                                        // For nainen characters the beard is re-drawn until its
                                        // vainMiehille flag is not set, updating the code each
                                        // time.
                                        if (nainen)
                                        {
                                            while (pec.parrat[nro].vainMiehille)
                                            {
                                                nro = Random.Range(0, pec.parrat.Length);
                                                AsetaVaateKoodi(tyyppi, nro);
                                            }
                                        }
                                        sParta.sprite = HaePartaSprite(nro);
                                    }
                                }
                                else
                                {
                                    // Changing the body swaps body and head sprites and then
                                    // re-applies beard, shoes, legs, eye colour and hat from the
                                    // stored codes, because those lookups depend on vaateKoodi[7],
                                    // already updated at the top of this call. Only sprites and
                                    // eye colour are refreshed; other colours stay.
                                    if (text == "vartalo")
                                    {
                                        if (nro >= pec.vartalot.Length)
                                            return;
                                        if (sVartalo != null)
                                        {
                                            sVartalo.sprite = pec.vartalot[nro].sprite;
                                            sPaa.sprite = pec.vartalot[nro].paaSprite;
                                            int apu2 = vaateKoodi[6];
                                            sParta.sprite = HaePartaSprite(apu2);
                                            int apu3 = 0;
                                            for (; (apu3 < sVasKenka.Length); apu3++)
                                            {
                                                Sprite s3 = HaeKenkaSprite(vaateKoodi[5]);
                                                sVasKenka[apu3].sprite = s3;
                                                sOikKenka[apu3].sprite = s3;
                                            }
                                            int apu4 = 0;
                                            for (; (apu4 < sVasJalka.Length); apu4++)
                                            {
                                                Sprite s4 = HaeJalkaSprite(vaateKoodi[1]);
                                                sVasJalka[apu4].sprite = s4;
                                                sOikJalka[apu4].sprite = s4;
                                            }
                                            int i3 = vaateKoodi[3];
                                            sSilmat.color = HaeSilmaVari(i3);
                                            sHattu.sprite = HaeHattuSprite(vaateKoodi[2]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Beard sprite for an index: out-of-range indexes give the first beard and -1 or less gives
    /// none. Bodies 1, 2, 4, 5 and 6 take from body 1's omatParrat list, all other bodies from
    /// pec.parrat.
    /// </summary>
    public virtual Sprite HaePartaSprite(int partaInd)
    {
        int i = vaateKoodi[7];
        Sprite s;
        if (partaInd >= pec.parrat.Length)
            s = pec.parrat[0].sprite;
        else
        {
            if (partaInd <= -1)
                s = null;
            else
            {
                switch (i)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 5:
                    case 6:
                        s = pec.vartalot[1].omatParrat[partaInd];
                        break;
                    default:
                        s = pec.parrat[partaInd].sprite;
                        break;
                }
            }
        }
        return s;
    }

    /// <summary>
    /// Hat lookup with the same rules as the beard one, using body 1's omatHatut list for bodies 1,
    /// 2, 4, 5 and 6.
    /// </summary>
    public virtual Sprite HaeHattuSprite(int hattuInd)
    {
        int i = vaateKoodi[7];
        Sprite s;
        if (hattuInd >= pec.hatut.Length)
            s = pec.hatut[0].sprite;
        else
        {
            if (hattuInd <= -1)
                s = null;
            else
            {
                switch (i)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 5:
                    case 6:
                        s = pec.vartalot[1].omatHatut[hattuInd];
                        break;
                    default:
                        s = pec.hatut[hattuInd].sprite;
                        break;
                }
            }
        }
        return s;
    }

    /// <summary>
    /// Shoes 1, 7 and 21 have body-specific sprites at positions 0, 1 and 2 of the current body's
    /// omatKengat; for example shoe 7 on body 2 reads pec.vartalot[2].omatKengat[1]. Other indexes
    /// use pec.kengat, and out-of-range ones the first shoe.
    /// </summary>
    public virtual Sprite HaeKenkaSprite(int kenkaInd)
    {
        int i;
        int[] vart;
        int j;
        i = vaateKoodi[7];
        vart = new int[] { 1, 7, 21 };
        j = SisaltaakoTaul(vart, kenkaInd);
        return (kenkaInd >= pec.kengat.Length) ? pec.kengat[0].sprite : ((j <= -1) ? pec.kengat[kenkaInd].sprite : pec.vartalot[i].omatKengat[j]);
    }

    /// <summary>
    /// Legs 2, 3, 17 and 18 map to positions 0 to 3 of the current body's omatJalat; other indexes
    /// use pec.housut, out-of-range ones the first entry.
    /// </summary>
    public virtual Sprite HaeJalkaSprite(int jalkaInd)
    {
        int i;
        int[] vart;
        int j;
        i = vaateKoodi[7];
        vart = new int[] { 2, 3, 17, 18 };
        j = SisaltaakoTaul(vart, jalkaInd);
        return (jalkaInd >= pec.housut.Length) ? pec.housut[0].sprite : ((j <= -1) ? pec.housut[jalkaInd].sprite : pec.vartalot[i].omatJalat[j]);
    }

    /// <summary>
    /// Buckets an eye code into four colours: below 1, 1 to 5, 6 to 10, and 11 or more. ArvoVaate
    /// draws from -70 to 11, so 71 of 82 values give colour 0, five give colour 1, five give colour
    /// 2 and only 11 gives colour 3.
    /// </summary>
    public virtual Color HaeSilmaVari(int nro)
    {
        return nro < 1 ? HaeSilmaVariHelper(0) : (nro >= 1 && nro <= 5 ? HaeSilmaVariHelper(1) : (nro >= 6 && nro <= 10 ? HaeSilmaVariHelper(2) : HaeSilmaVariHelper(3)));
    }

    /// <summary>
    /// Bodies 1 and 2 read from silmaVaritTummempi and others from silmaVarit; the range check only
    /// uses the length of silmaVarit.
    /// </summary>
    public virtual Color HaeSilmaVariHelper(int valinta)
    {
        int i = vaateKoodi[7];
        return valinta >= pec.silmaVarit.Length ? pec.silmaVarit[0] : (i != 1 && i != 2 ? pec.silmaVarit[valinta] : pec.silmaVaritTummempi[valinta]);
    }

    /// <summary>
    /// Linear search returning the position of the first match, or -1 when nro is absent or the
    /// array is empty.
    /// </summary>
    public virtual int SisaltaakoTaul(int[] taul, int nro)
    {
        int i = 0;
        for (; (i < taul.Length); i++)
        {
            if (taul[i] == nro)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Picks one of the five names in rndAsusteet with equal chance.
    /// </summary>
    public virtual void VaihdaRndAsuste()
    {
        string asu;
        asu = rndAsusteet[Random.Range(0, rndAsusteet.Length)];
        VaihdaVaateKokonaisuus(asu);
    }

    /// <summary>
    /// Draws a full random outfit first, then overrides the pieces each named outfit defines;
    /// pieces an outfit does not set keep their random values, and an unknown name leaves the whole
    /// outfit random. Three separate if chains are checked in turn.
    /// </summary>
    public virtual void VaihdaVaateKokonaisuus(string asu)
    {
        ArvoVaatteet();
        if (asu == "Magee")
        {
            if (nainen)
                VaihdaVaate("hattu", 6);
            else
                VaihdaVaate("hattu", 29);
            VaihdaVaate("paita", 58);
            VaihdaVaate("housut", 13);
            VaihdaVaate("kengat", 7);
            VaihdaVaate("lasit", 8);
            if (!nainen)
                VaihdaVaate("parta", 15);
        }
        else
        {
            if (asu == "Jonne")
            {
                if (nainen)
                    VaihdaVaate("hattu", 31);
                else
                    VaihdaVaate("hattu", 5);
                VaihdaVaate("paita", 3);
                if (Random.Range(0, 3) == 0)
                    VaihdaVaate("lasit", 8);
                else
                {
                    if (Random.Range(0, 2) == 0)
                        VaihdaVaate("lasit", 0);
                    else
                        VaihdaVaate("lasit", -1);
                }
                VaihdaVaate("parta", 4);
            }
            else
            {
                if (asu == "Sotilas")
                {
                    // Half the time the hat is removed; otherwise the randomly drawn hat stays.
                    if (Random.Range(0, 2) == 0)
                        VaihdaVaate("hattu", -1);
                    VaihdaVaate("paita", 35);
                    VaihdaVaate("housut", 11);
                    if (Random.Range(0, 2) == 0)
                        VaihdaVaate("kengat", 0);
                    else
                        VaihdaVaate("kengat", 2);
                    if (Random.Range(0, 2) == 0)
                        VaihdaVaate("parta", 4);
                }
                else
                {
                    if (asu == "Vanki")
                    {
                        if (Random.Range(0, 2) == 0)
                            VaihdaVaate("hattu", -1);
                        else
                            VaihdaVaate("hattu", 12);
                        VaihdaVaate("paita", 40);
                        VaihdaVaate("housut", 12);
                        VaihdaVaate("kengat", 1);
                    }
                    else
                    {
                        if (asu == "Kingi")
                        {
                            VaihdaVaate("hattu", 11);
                            VaihdaVaate("paita", 5);
                            VaihdaVaate("housut", 1);
                            VaihdaVaate("lasit", -1);
                        }
                    }
                }
            }
        }
        // Second chain of outfit names, checked regardless of whether a name in the first chain
        // matched.
        if (asu == "Construction Worker")
        {
            if (nainen)
                VaihdaVaate("hattu", 26);
            else
                VaihdaVaate("hattu", 0);
            VaihdaVaate("paita", 6);
            VaihdaVaate("housut", 6);
            VaihdaVaate("kengat", 9);
        }
        else
        {
            if (asu == "Postman")
            {
                if (nainen)
                    VaihdaVaate("hattu", 18);
                else
                    VaihdaVaate("hattu", 10);
                VaihdaVaate("paita", 9);
                VaihdaVaate("housut", 5);
                VaihdaVaate("kengat", 2);
            }
            else
            {
                if (asu == "Cook")
                {
                    if (nainen)
                        VaihdaVaate("hattu", 41);
                    else
                        VaihdaVaate("hattu", 40);
                    VaihdaVaate("paita", 62);
                    VaihdaVaate("housut", 16);
                    VaihdaVaate("kengat", 12);
                }
                else
                {
                    if (asu == "Magician")
                    {
                        if (nainen)
                            VaihdaVaate("hattu", 37);
                        else
                            VaihdaVaate("hattu", 36);
                        VaihdaVaate("paita", 26);
                        VaihdaVaate("housut", 14);
                        VaihdaVaate("kengat", 17);
                    }
                    else
                    {
                        if (asu == "Artist")
                        {
                            if (nainen)
                                VaihdaVaate("hattu", 30);
                            else
                                VaihdaVaate("hattu", 9);
                            VaihdaVaate("paita", 8);
                            VaihdaVaate("housut", 7);
                            VaihdaVaate("parta", 3);
                        }
                        else
                        {
                            if (asu == "Scientist")
                            {
                                if (nainen)
                                    VaihdaVaate("hattu", 14);
                                else
                                    VaihdaVaate("hattu", 3);
                                VaihdaVaate("paita", 64);
                                VaihdaVaate("housut", 0);
                                VaihdaVaate("lasit", 5);
                                VaihdaVaate("kengat", 11);
                            }
                            else
                            {
                                if (asu == "Doctor")
                                {
                                    if (nainen)
                                        VaihdaVaate("hattu", 20);
                                    else
                                        VaihdaVaate("hattu", 19);
                                    VaihdaVaate("paita", 65);
                                    VaihdaVaate("housut", 16);
                                    VaihdaVaate("kengat", 7);
                                }
                                else
                                {
                                    if (asu == "Computer Engineer")
                                    {
                                        if (Random.Range(0, 2) == 0)
                                            VaihdaVaate("paita", 37);
                                        else
                                            VaihdaVaate("paita", 36);
                                        VaihdaVaate("lasit", 10);
                                        VaihdaVaate("housut", 15);
                                        if (nainen)
                                            VaihdaVaate("hattu", 24);
                                        else
                                            VaihdaVaate("hattu", 17);
                                    }
                                    else
                                    {
                                        if (asu == "Businessman")
                                        {
                                            if (nainen)
                                                VaihdaVaate("hattu", 13);
                                            else
                                                VaihdaVaate("hattu", 2);
                                            VaihdaVaate("paita", 11);
                                            VaihdaVaate("housut", 9);
                                            VaihdaVaate("kengat", 17);
                                        }
                                        else
                                        {
                                            if (asu == "Gardener")
                                            {
                                                if (nainen)
                                                    VaihdaVaate("hattu", 42);
                                                else
                                                    VaihdaVaate("hattu", 43);
                                                VaihdaVaate("paita", 67);
                                                VaihdaVaate("housut", 24);
                                                VaihdaVaate("kengat", 2);
                                            }
                                            else
                                            {
                                                if (asu == "Journalist")
                                                {
                                                    if (!nainen)
                                                    {
                                                        if (Random.Range(0, 2) == 0)
                                                            VaihdaVaate("hattu", -1);
                                                        else
                                                            VaihdaVaate("hattu", 16);
                                                    }
                                                    else
                                                        VaihdaVaate("hattu", 6);
                                                    VaihdaVaate("paita", 66);
                                                    if (Random.Range(0, 2) == 0)
                                                        VaihdaVaate("housut", 7);
                                                    else
                                                        VaihdaVaate("housut", 9);
                                                }
                                                else
                                                {
                                                    if (asu == "Santa")
                                                    {
                                                        VaihdaVaate("hattu", 35);
                                                        VaihdaVaate("paita", 30);
                                                        VaihdaVaate("housut", 21);
                                                        VaihdaVaate("parta", 0);
                                                    }
                                                    else
                                                    {
                                                        if (asu == "Firefighter")
                                                        {
                                                            if (nainen)
                                                                VaihdaVaate("hattu", 45);
                                                            else
                                                                VaihdaVaate("hattu", 44);
                                                            VaihdaVaate("paita", 68);
                                                            VaihdaVaate("housut", 25);
                                                        }
                                                        else
                                                        {
                                                            if (asu == "Lawyer")
                                                            {
                                                                if (nainen)
                                                                    VaihdaVaate("hattu", 47);
                                                                else
                                                                    VaihdaVaate("hattu", 46);
                                                                VaihdaVaate("paita", 69);
                                                                VaihdaVaate("housut", 26);
                                                            }
                                                            else
                                                            {
                                                                if (asu == "Politician")
                                                                {
                                                                    if (nainen)
                                                                        VaihdaVaate("hattu", 57);
                                                                    else
                                                                        VaihdaVaate("hattu", 56);
                                                                    if (nainen)
                                                                        VaihdaVaate("paita", 98);
                                                                    else
                                                                        VaihdaVaate("paita", 97);
                                                                    VaihdaVaate("housut", 27);
                                                                    VaihdaVaate("kengat", 10);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Third chain, again checked independently of the earlier ones.
        if (asu == "Pilot")
        {
            if (nainen)
                VaihdaVaate("hattu", 67);
            else
                VaihdaVaate("hattu", 66);
            VaihdaVaate("paita", 105);
            VaihdaVaate("housut", 28);
            VaihdaVaate("lasit", 21);
        }
        else
        {
            if (asu == "Mad Scientist")
            {
                if (nainen)
                    VaihdaVaate("hattu", 69);
                else
                    VaihdaVaate("hattu", 70);
                VaihdaVaate("paita", 121);
                VaihdaVaate("lasit", 30);
            }
        }
        // Hired workers save the new outfit under the normal key; other characters do not store
        // it.
        if (tyo.tyonTekija && tyo.palkattu)
            TallennaVaateKoodi(false);
    }

    /// <summary>
    /// Draws a random index for one piece and applies it with VaihdaVaate; some indexes are
    /// excluded by re-drawing and some are weighted.
    /// </summary>
    public virtual void ArvoVaate(string tyyppi)
    {
        int ind;
        ind = default(int);
        if (tyyppi == "paita")
        {
            ind = Random.Range(0, pec.paidat.Length);
            // Shirts 78 to 87, 111 and 122 are re-drawn until another index comes up.
            while (((((ind >= 78) && (ind <= 87)) || (ind == 111)) || (ind == 122)))
            {
                ind = Random.Range(0, pec.paidat.Length);
            }
        }
        else
        {
            if (tyyppi == "housut")
                ind = Random.Range(0, pec.housut.Length);
            else
            {
                if (tyyppi == "hattu")
                {
                    // Hats range from -1 (none) up; 22 and 68 are re-drawn, so 68 only appears
                    // through the Halloween override below.
                    ind = Random.Range(-1, pec.hatut.Length);
                    while (((ind == 22) || (ind == 68)))
                    {
                        ind = Random.Range(-1, pec.hatut.Length);
                    }
                    // The current sale from pc.jouluScript can override the hat: with Halloween
                    // one draw in seven becomes 68, with Joulu one in five becomes 35.
                    Alennukset aleVaate = pc.jouluScript.HaeNykyinenAle();
                    if (aleVaate == Alennukset.Halloween)
                    {
                        if (Random.Range(0, 7) == 0)
                            ind = 68;
                    }
                    else
                    {
                        if (aleVaate == Alennukset.Joulu)
                        {
                            if (Random.Range(0, 5) == 0)
                                ind = 35;
                        }
                    }
                }
                else
                {
                    if (tyyppi == "silmat")
                    {
                        ind = Random.Range(-70, 12);
                    }
                    else
                    {
                        if (tyyppi == "lasit")
                        {
                            // Glasses draws below 0 mean none. Indexes 11 and up are kept only
                            // when a 0-1 roll is at most 0.39, otherwise re-drawn from -10 to 10,
                            // as is 20.
                            ind = Random.Range(-11, pec.lasit.Length);
                            if (((ind >= 11) && !((Random.Range(0f, 1f) <= 0.39f))))
                                ind = Random.Range(-10, 11);
                            if (ind == 20)
                                ind = Random.Range(-10, 11);
                        }
                        else
                        {
                            if (tyyppi == "kengat")
                                ind = Random.Range(0, pec.kengat.Length);
                            else
                            {
                                if (tyyppi == "parta")
                                    ind = Random.Range(0, pec.parrat.Length);
                                else
                                {
                                    if (tyyppi == "vartalo")
                                    {
                                        // Body odds from one roll: below 0.0005 gives body 5;
                                        // below 0.27 gives 1, 2 or 3 with 2 turned into 1 one time
                                        // in three; the rest give 0. That makes body 0 about 73%,
                                        // 1 about 12%, 2 about 6% and 3 about 9%.
                                        float rndj4;
                                        rndj4 = Random.Range(0f, 1f);
                                        if (!((rndj4 >= 0.0005f)))
                                            ind = 5;
                                        else
                                        {
                                            if (!((rndj4 >= 0.27f)))
                                            {
                                                ind = Random.Range(1, 4);
                                                if (ind == 2)
                                                {
                                                    if (Random.Range(0, 3) == 0)
                                                        ind = 1;
                                                }
                                            }
                                            else
                                                ind = 0;
                                        }
                                        // For a male character drawn body 2, beard codes 10, 13
                                        // and 15 are replaced with beard 1; this checks the drawn
                                        // body before the switch-index overrides below.
                                        if (ind == 2)
                                        {
                                            if (!nainen)
                                            {
                                                if (vaateKoodi[6] == 10 || vaateKoodi[6] == 13 || vaateKoodi[6] == 15)
                                                    VaihdaVaate("parta", 1);
                                            }
                                        }
                                        // Switch index 9 forces body 4 and 10 forces body 6; at 11
                                        // one draw in three becomes 4 or 6 with equal chance.
                                        if (pc.HaeSwIndeksi() == 9)
                                            ind = 4;
                                        else
                                        {
                                            if (pc.HaeSwIndeksi() == 10)
                                                ind = 6;
                                            else
                                            {
                                                if (pc.HaeSwIndeksi() == 11)
                                                {
                                                    if (Random.Range(0, 3) == 0)
                                                    {
                                                        if (Random.Range(0, 2) == 0)
                                                            ind = 4;
                                                        else
                                                            ind = 6;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        VaihdaVaate(tyyppi, ind);
    }

    /// <summary>
    /// Body is drawn last, so VaihdaVaate's body step redraws beard, shoes, legs, eyes and hat with
    /// the final body code.
    /// </summary>
    public virtual void ArvoVaatteet()
    {
        ArvoVaate("paita");
        ArvoVaate("housut");
        ArvoVaate("hattu");
        ArvoVaate("silmat");
        ArvoVaate("lasit");
        ArvoVaate("kengat");
        ArvoVaate("parta");
        ArvoVaate("vartalo");
    }

    /// <summary>
    /// Maps a piece type to its slot in vaateKoodi; unknown type names change nothing.
    /// </summary>
    public virtual void AsetaVaateKoodi(string tyyppi, int nro)
    {
        if (tyyppi == "paita")
            vaateKoodi[0] = nro;
        else
        {
            if (tyyppi == "housut")
                vaateKoodi[1] = nro;
            else
            {
                if (tyyppi == "hattu")
                    vaateKoodi[2] = nro;
                else
                {
                    if (tyyppi == "silmat")
                        vaateKoodi[3] = nro;
                    else
                    {
                        if (tyyppi == "lasit")
                            vaateKoodi[4] = nro;
                        else
                        {
                            if (tyyppi == "kengat")
                                vaateKoodi[5] = nro;
                            else
                            {
                                if (tyyppi == "parta")
                                    vaateKoodi[6] = nro;
                                else
                                {
                                    if (tyyppi == "vartalo")
                                        vaateKoodi[7] = nro;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Saves under "MyytavaVaatekoodi" or "Vaatekoodi" followed by tyo.nro; for the normal key and
    /// nro 1 the code is also printed to the log.
    /// </summary>
    public virtual void TallennaVaateKoodi(bool myytava)
    {
        string koodi;
        koodi = HaeVaateKoodi();
        if (myytava)
            PlayerPrefs.SetString("MyytavaVaatekoodi" + tyo.nro, koodi);
        else
            PlayerPrefs.SetString("Vaatekoodi" + tyo.nro, koodi);
        if (!((myytava || tyo.nro != 1)))
            print(koodi);
    }

    /// <summary>
    /// Joins all eight slots with commas; the starting code gives "57,17,29,0,-1,1,5,0".
    /// </summary>
    public virtual string HaeVaateKoodi()
    {
        string apu;
        int i = 1;
        apu = string.Empty + vaateKoodi[0];
        for (; (i < vaateKoodi.Length); i++)
        {
            apu = apu + ("," + vaateKoodi[i]);
        }
        return apu;
    }

    public virtual int[] HaeVaateKoodiInt()
    {
        // Arrays are reference types, so callers receive the live array and their writes change
        // this character's code.
        return vaateKoodi;
    }

    public virtual void LataaVaatteet(bool myytava)
    {
        string koodi;
        koodi = null;
        if (myytava)
            koodi = PlayerPrefs.GetString("MyytavaVaatekoodi" + tyo.nro);
        else
            koodi = PlayerPrefs.GetString("Vaatekoodi" + tyo.nro);
        VaihdaVaatteetKoodilla(koodi);
    }

    /// <summary>
    /// Applies seven pieces and then the body, which makes the body step redraw its dependent
    /// parts; a code with seven entries gets body 0. Afterwards the parsed numbers are copied over
    /// vaateKoodi, replacing any hat or beard index VaihdaVaate re-drew.
    /// </summary>
    public virtual void VaihdaVaatteetKoodilla(string koodi)
    {
        // Splits on the comma character; ","[0] is the char ','.
        string[] koodit = koodi.Split(","[0]);

        VaihdaVaate("paita", UnityBuiltins.parseInt(koodit[0]));
        VaihdaVaate("housut", UnityBuiltins.parseInt(koodit[1]));
        VaihdaVaate("hattu", UnityBuiltins.parseInt(koodit[2]));
        VaihdaVaate("silmat", UnityBuiltins.parseInt(koodit[3]));
        VaihdaVaate("lasit", UnityBuiltins.parseInt(koodit[4]));
        VaihdaVaate("kengat", UnityBuiltins.parseInt(koodit[5]));
        VaihdaVaate("parta", UnityBuiltins.parseInt(koodit[6]));
        VaihdaVaate("vartalo", (koodit.Length <= 7) ? 0 : UnityBuiltins.parseInt(koodit[7]));
        for (int i = 0; (i < koodit.Length); i++)
        {
            vaateKoodi[i] = UnityBuiltins.parseInt(koodit[i]);
        }
    }

    /// <summary>
    /// Same order as the string overload, but vaateKoodi keeps whatever VaihdaVaate wrote,
    /// including any re-drawn hat or beard.
    /// </summary>
    public virtual void VaihdaVaatteetKoodilla(int[] koodi)
    {
        VaihdaVaate("paita", koodi[0]);
        VaihdaVaate("housut", koodi[1]);
        VaihdaVaate("hattu", koodi[2]);
        VaihdaVaate("silmat", koodi[3]);
        VaihdaVaate("lasit", koodi[4]);
        VaihdaVaate("kengat", koodi[5]);
        VaihdaVaate("parta", koodi[6]);
        VaihdaVaate("vartalo", (koodi.Length <= 7) ? 0 : koodi[7]);
    }

    public virtual void TallennaVaateKoodi()
    {
        TallennaVaateKoodi(false);
    }

    public virtual void LataaVaatteet()
    {
        LataaVaatteet(false);
    }

    /// <summary>
    /// Sends the current code string to the object named "Network" through SendMessage to its
    /// VastaanotaVaatekoodi method.
    /// </summary>
    public virtual void CHaeVaateKoodi()
    {
        GameObject.Find("Network").SendMessage("VastaanotaVaatekoodi", HaeVaateKoodi());
    }

    /// <summary>
    /// Only the local y changes; x and z keep their current values.
    /// </summary>
    public virtual void AsetaPosY(float posY)
    {
        float yPos;
        yPos = posY;
        Vector3 pPos;
        pPos = myTransform.localPosition;
        pPos.y = yPos;
        myTransform.localPosition = pPos;
    }

    public virtual void Main()
    {
    }
}
