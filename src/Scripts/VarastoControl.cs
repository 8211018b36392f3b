/*
 * Keeps a garage scene's decorations, with one chosen item per category. It loads unlocked items
 * and chosen items from PlayerPrefs and places them in the scene, and it drives a preview window
 * for browsing, buying and equipping items. It also runs a per-second countdown that gates car
 * trips, and it can show someone else's garage or car before restoring the player's own. Awake
 * initialises the categories, and Start launches LataaTiedot, which waits for pc's time difference
 * before building the scene and setting inited. The preview state is held in nKategoriaInd,
 * nTarkasteltavaInd and naytettavaInd, and it is checked against nykyisetSisustukset, which holds
 * the committed choices.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class VarastoControl : MonoBehaviour
{
    /// <summary>
    /// A category's position here is its index in PlayerPrefs keys, in nykyisetSisustukset and in
    /// HaeAvatutSisustukset. RakennaVarasto indexes nykyisetSisustukset by this array's length, so
    /// more than six categories would run past that array. Category 0 is the car.
    /// </summary>
    public Sisustukset[] kategoriat;

    #region Muut
    [Header("Muut")]
    public PeliController pc;
    public SpriteRenderer decorateValintaKuva;
    public TextMesh decorateValintaTeksti;
    public Transform decorateValintaTekstiTr; //tarkastelumallia liikutetaan sen mukaan kuinka monta riviä tietoja mallin alle tulee
    public TextMesh decorateValintaDescription;
    public TextMesh decorateValintaLocked;
    public TextMesh decorateValintaHinta;
    public SpriteRenderer decorateHintaKuva;
    public TextMesh decorateAutoXpTeksti;
    public GameObject lukkoObj;
    public GameObject buynappi;
    public GameObject vaihtoNappi;
    public BoxCollider2D autoGoBc;
    public GameObject tuplaklikkiObj;
    public GameObject strangerMalliObj;
    public GameObject begChatObjt;
    public GameObject begChatPoistuObj;
    public GameObject kaveriObjt;
    public Lemmikki varastoElain;
    #endregion

    #region Varaston dataa

    /// <summary>
    /// Seconds left before a car trip can start; 0 means ready. TarkistaAutoaikaJaljella lowers it
    /// once a second, and the away time loaded at start and PaivitaAikaEro also subtract from it.
    /// </summary>
    int autoaikaJaljella; //Kuinka monta sekuntia on jäljellä ennen kuin auto on valmis
    #endregion

    #region Varaston varsinaisen toiminnallisuutta
    private int nTarkasteltavaInd; //Sen sisustuksen indeksi, jonka tietoja on tällä hetkellä nakyvissa
    private int naytettavaInd; //Tarkasteltavan sisustuksen indeksi näytettävien järjestyksessä
    private int nKategoriaInd;//Tarkasteltavan kategorian indeksi
    /// <summary>
    /// Holds the equipped item number for each category, persisted under "NykyinenSisustus_" plus
    /// the category index. Preview code changes the scene model but not this array, so the
    /// committed choice can be restored from it.
    /// </summary>
    private int[] nykyisetSisustukset = new int[6]; //Mitä sisustuksia on varastossa (nro ei indeksi)
    /// <summary>
    /// Set only at the very end of LataaTiedot. TallennaTiedot checks it so a quit or pause before
    /// loading finishes does not store the default 0 timer.
    /// </summary>
    bool inited;
    /// <summary>
    /// Price text gets this colour when an item costs more than 2000, and vcVari otherwise.
    /// </summary>
    Color32 kolikkoVari = new Color32(255, 219, 98, 255);
    Color32 vcVari = new Color32(105, 140, 163, 255);
    #endregion

    #region Stranger
    /// <summary>
    /// Set by RakennaArvoilla and null until then; RakennaAutoIkkuna reads element 0 as the car
    /// item number in BegChat mode.
    /// </summary>
    int[] begChatArvot;
    [HideInInspector] public int varastoInviteKerrat;
    #endregion

    KaveriJ nKaveri;

    /// <summary>
    /// Each category gets its own index before Init runs and before Start's loading coroutine uses
    /// the categories.
    /// </summary>
    public virtual void Awake()
    {
        for (int i = 0; i < kategoriat.Length; i++) //Alustetaan kaikki sisustukset
            kategoriat[i].Init(i);
        Init();
    }

    public virtual void Init()
    {
        // Runs after the categories are initialised, so this name replaces whatever the category
        // set for item 4 of category 4.
        kategoriat[4].valinnat[4].nimi = "Blue striped\nwallpaper";
    }

    public virtual void Start()
    {
        StartCoroutine(LataaTiedot());
    }

    /// <summary>
    /// Unlock flags are read from "Sisustus_&lt;category&gt;_&lt;item&gt;" and only the value 1
    /// counts; a missing key reads as 0, so the item is locked and item 0 is equipped.
    /// </summary>
    public virtual IEnumerator LataaTiedot()
    {
        for (int i = 0; i < kategoriat.Length; i++) //1) Load data
            for (int c = 0; c < kategoriat[i].valinnat.Length; c++)
                if (PlayerPrefs.GetInt(("Sisustus_" + i + "_" + c), 0) == 1) kategoriat[i].valinnat[c].avattu = true;
        for (int i = 0; i < nykyisetSisustukset.Length; i++)
            nykyisetSisustukset[i] = PlayerPrefs.GetInt("NykyinenSisustus_" + i, 0);
        autoaikaJaljella = PlayerPrefs.GetInt("AutoaikaJaljella", 0);

        while (pc.HaeAikaEro() == -1) yield return null; //2) Count away time
        autoaikaJaljella -= pc.HaeAikaEro(); // Auto ajaa tässä automaattisesti valmiiksi

        // A timer above 259200 s (72 h) is replaced by 21600 s (6 h). For example, a stored 1000
        // with 400 s away leaves 600 and starts the ticker, while 5000 s away gives -4000, which
        // is clamped to 0 and leads to AutoValmis.
        if (autoaikaJaljella > 259200) {
            autoaikaJaljella = 21600;
            Debug.LogWarning("Ladattiin liian suuri aika autoon!");
        }
        if (autoaikaJaljella < 0) autoaikaJaljella = 0; //3) Back to normal
        // The ticker first fires one second after this call and then every second.
        if (autoaikaJaljella > 0) InvokeRepeating("TarkistaAutoaikaJaljella", 1f, 1f);
        else AutoValmis();

        // The scene is built only after the timer is settled, and inited is set last so saving is
        // allowed only once the load has completed.
        RakennaVarasto();
        inited = true;
    }
    /// <summary>
    /// Besides placing every committed item, this resets nTarkasteltavaInd to the equipped item of
    /// the viewed category. MuutaTakaisinNormaaliksi relies on it to undo a friend's or stranger's
    /// layout.
    /// </summary>
    public virtual void RakennaVarasto() //Eli sisustukset paikoilleen ilman tietojen rakentamista
    {
        for (int i = 0; i < kategoriat.Length; i++)
            kategoriat[i].VaihdaSisustus(nykyisetSisustukset[i]);
        nTarkasteltavaInd = nykyisetSisustukset[nKategoriaInd];
    }

    /// <summary>
    /// Marks the previewed item unlocked, equips and persists it through VaihdaSisustus, and stores
    /// its unlock flag. The task point is skipped only for category 4.
    /// </summary>
    public virtual void OnSisustusOstettu()
    {
        HaeTarkasteltavaSisustus().avattu = true;
        VaihdaSisustus();
        buynappi.SetActive(false);
        PlayerPrefs.SetInt("Sisustus_" + nKategoriaInd + "_" + nTarkasteltavaInd, 1);

        if (nKategoriaInd <= 3 || nKategoriaInd >= 5) pc.TaskPiste(TaskTyyppi.GarageaSisustettu, 1L, true);
    }

    /// <summary>
    /// Unlocks and persists an item without equipping it, hiding buttons or awarding a task point.
    /// </summary>
    public virtual void AvaaSisustus(int kategoriaInd, int nro)
    {
        HaeSisustus(kategoriaInd, nro).avattu = true;
        PlayerPrefs.SetInt("Sisustus_" + kategoriaInd + "_" + nro, 1);
    }

    public virtual void VaihdaSisustus() { VaihdaSisustus(nKategoriaInd, nTarkasteltavaInd); }
    /// <summary>
    /// Commits a choice to the scene, to nykyisetSisustukset and to PlayerPrefs. The switch button
    /// is hidden because the item is now the equipped one.
    /// </summary>
    public virtual void VaihdaSisustus(int kategoriaInd, int nro)
    {
        kategoriat[kategoriaInd].VaihdaSisustus(nro);
        nykyisetSisustukset[kategoriaInd] = nro;
        if (vaihtoNappi.activeInHierarchy) vaihtoNappi.SetActive(false);
        PlayerPrefs.SetInt("NykyinenSisustus_" + kategoriaInd, nro);
        pc.AsetaFBTietojaPaivitetty();
    }

    /// <summary>
    /// Changes only the visible model and the window, so LopetaTarkastelu and category changes can
    /// still revert to the committed item.
    /// </summary>
    public virtual void VaihdaTarkasteltavaSisustus(int kategoriaInd, int nro)
    {
        kategoriat[kategoriaInd].VaihdaSisustus(nro);
        RakennaTarkasteluIkkuna(kategoriaInd, nro);
    }

    /// <summary>
    /// naytettavaInd is a position in the category's display order, not an item number. The next
    /// position is computed from the option count and then mapped through naytettavienJarjestys to
    /// the item that is shown.
    /// </summary>
    public virtual void VaihdatarkasteltavaTavara(bool eteenpain)
    {
        naytettavaInd = Tietoja.SeuraavanIndeksi(kategoriat[nKategoriaInd].valinnat.Length,
                                                     naytettavaInd, eteenpain);
        nTarkasteltavaInd = kategoriat[nKategoriaInd].naytettavienJarjestys[naytettavaInd];
        VaihdaTarkasteltavaSisustus(nKategoriaInd, nTarkasteltavaInd);
    }

    /// <summary>
    /// Reverts the old category's model to its equipped item before switching, so a previewed but
    /// unbought item does not stay in the scene.
    /// </summary>
    public virtual void VaihdatarkasteltavaKategoria(int uusiKInd)
    {
        kategoriat[nKategoriaInd].VaihdaSisustus(nykyisetSisustukset[nKategoriaInd]);
        nTarkasteltavaInd = nykyisetSisustukset[nKategoriaInd];
        nKategoriaInd = uusiKInd;
        nTarkasteltavaInd = nykyisetSisustukset[nKategoriaInd];
        RakennaTarkasteluIkkuna();
    }
    /// <summary>
    /// Shows the equipped item and then syncs naytettavaInd to its position in the display order,
    /// so the arrow buttons start from the equipped item.
    /// </summary>
    public virtual void RakennaTarkasteluIkkuna() //nTarkasteltavaInd tietojen perusteella rakennetaan uusi tarkasteluikkuna
    {
        RakennaTarkasteluIkkuna(nKategoriaInd, nykyisetSisustukset[nKategoriaInd]);
        naytettavaInd = kategoriat[nKategoriaInd].HaeVastaavaNaytettavanInd(nTarkasteltavaInd);
    }

    /// <summary>
    /// Fills the window for any item. The switch button compares the field nTarkasteltavaInd, not
    /// nro, with the equipped item, so callers update the field before calling this.
    /// </summary>
    public virtual void RakennaTarkasteluIkkuna(int kategoriaInd, int nro) //Rakennetaan tietojen perusteella tarkasteluikkuna
    {
        VarastoSisustus vs = HaeSisustus(kategoriaInd, nro);
        decorateValintaKuva.sprite = vs.kuva;
        decorateValintaTeksti.text = "" + vs.nimi;
        decorateValintaDescription.text = "" + vs.desc;
        decorateValintaHinta.text = (vs.avattu ? "" : "" + Tietoja.MuotoileRahamaaraLong(vs.hinta));

        //Pyydä ostamaan premium seinäpaneeli
        bool _premiumWallpanel = (kategoriaInd == 1 && nro == 14 && pc.HaePrestigeKerrat() == 0);
            
        // The lock view needs an item that is still locked and requires environment level 2 or
        // more, with the player's level too low or the premium wallpanel case. It greys the
        // picture, hides both buttons and the price, and returns early.
        if (!vs.avattu && vs.ymparistolevel > 1 && (pc.ymparistolevel < vs.ymparistolevel || _premiumWallpanel)) {
            decorateValintaDescription.text = "You need " + pc.paikka[vs.ymparistolevel].artikkeli + "" +
                    pc.paikka[vs.ymparistolevel].nimi + " to\nunlock this";
            if(_premiumWallpanel) decorateValintaDescription.text = "You need Ultimate Donation I to\nunlock this";
            decorateValintaLocked.text = "";
            lukkoObj.SetActive(true);
            decorateValintaKuva.color = new Color(0.67f, 0.67f, 0.67f, 1);
            buynappi.SetActive(false); vaihtoNappi.SetActive(false);
            decorateHintaKuva.sprite = null;
            decorateValintaHinta.text = "";
            return;
        }
        decorateValintaLocked.text = "";

        if (vs.avattu) decorateHintaKuva.sprite = null;
        else {
            // Prices above 2000 use pc.rndSpritet[1] with kolikkoVari, and all other prices use
            // pc.rndSpritet[19] with vcVari.
            decorateHintaKuva.sprite = (vs.hinta > 2000 ? pc.rndSpritet[1] : pc.rndSpritet[19] );
            decorateValintaHinta.color = (vs.hinta > 2000 ? kolikkoVari : vcVari);
        }

        if (kategoriaInd == 0) { //Jos automalline niin näytetään sille saatava xp määrä
            long xp = HaeAutonPalkinto(nro);
            // The reward is multiplied by the prestige multiplier; for example, car item 1 with a
            // multiplier of 2 shows 10000 xp/trip.
            long ekstraXp = xp * pc.HaePrestigeXpKerroin();
            decorateAutoXpTeksti.text = Tietoja.MuotoileRahamaaraLong(ekstraXp) + " xp/trip";
            decorateValintaTekstiTr.localPosition = new Vector3(0f, 2.25f, -1.99f); //Hieman korkeammalle kuin kun ei ole mainintaa xp:stä
        }
        else {
            decorateAutoXpTeksti.text = "";
            decorateValintaTekstiTr.localPosition = new Vector3(0f, 2.1f, -1.99f);    
        }

        buynappi.SetActive(!vs.avattu);
        // The switch button appears only for an unlocked item that differs from the equipped one.
        if (nTarkasteltavaInd != nykyisetSisustukset[kategoriaInd]) vaihtoNappi.SetActive(vs.avattu);
        else vaihtoNappi.SetActive(false);

        lukkoObj.SetActive(false);
        decorateValintaKuva.color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Restores the equipped model and resyncs both preview indices when the window closes.
    /// </summary>
    public virtual void LopetaTarkastelu()
    {
        kategoriat[nKategoriaInd].VaihdaSisustus(nykyisetSisustukset[nKategoriaInd]);
        nTarkasteltavaInd = nykyisetSisustukset[nKategoriaInd];
        naytettavaInd = kategoriat[nKategoriaInd].HaeVastaavaNaytettavanInd(nTarkasteltavaInd);
    }

    public virtual int[,] HaeAvatutSisustukset()
    {
        // Has a fixed 30 columns, so a category with more than 30 options would overflow; 1 marks
        // an unlocked option.
        var toty = new int[kategoriat.Length, 30];
        for (int u = 0; u < kategoriat.Length; u++)
            for (int b = 0; b < kategoriat[u].valinnat.Length; b++)
                if (kategoriat[u].valinnat[b].avattu) toty[u, b] = 1;
        return toty;
    }
    /// <summary>
    /// Returns 1 as soon as any option other than index 0 is unlocked in a category other than 4,
    /// and returns 0 otherwise.
    /// </summary>
    public virtual int OnkoOstettuJotain()
    {
        for (int u = 0; u < kategoriat.Length; u++)
        {
            //Ohitetaan seinät, koska aloittaessa on jo yksi ilmainen
            if (u == 4) continue;
            for (int b = 1; b < kategoriat[u].valinnat.Length; b++)
                if (kategoriat[u].valinnat[b].avattu) return 1;
        }
        return 0;
    }
    public virtual VarastoSisustus HaeTarkasteltavaSisustus() { return kategoriat[nKategoriaInd].valinnat[nTarkasteltavaInd]; }
    public virtual VarastoSisustus HaeSisustus(int kategoriaInd, int nro) { return kategoriat[kategoriaInd].valinnat[nro]; }
    public virtual VarastoSisustus HaeNykyinenSisustus(int kategoriaInd) { return kategoriat[kategoriaInd].valinnat[nykyisetSisustukset[kategoriaInd]]; }
    /// <summary>
    /// Returns the array itself, so a caller that writes to it changes the committed choices
    /// without saving them.
    /// </summary>
    public virtual int[] HaeNykyisetSisustukset() { return nykyisetSisustukset; }

    #region Autoikkuna
    public virtual IEnumerator RakennaAutoIkkuna()
    {
        // The window's objects are looked up by name on every call, and own-car details are
        // written first. In friend mode they are then replaced with the friend's car, taken from
        // the first number of garagekoodi, and the go button is disabled and made transparent.
        TextMesh aikaTeksti = (TextMesh)GameObject.Find("AutoAika").GetComponent(typeof(TextMesh));
        ((TextMesh)GameObject.Find("AutoNimi").GetComponent(typeof(TextMesh))).text = "" + HaeNykyinenSisustus(0).nimi;
        ((SpriteRenderer)GameObject.Find("AutoIkkunaKuva").GetComponent(typeof(SpriteRenderer))).sprite = HaeNykyinenSisustus(0).kuva;
        ((TextMesh)GameObject.Find("AutoHuippunopeus").GetComponent(typeof(TextMesh))).text = "top speed: " + HaeNAutonHuippunopeus() + " mph";


        if (pc.paikkatila == PaikkaTilat.VarastoKaveri) {
            aikaTeksti.text = "";
            autoGoBc.enabled = false;
            autoGoBc.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0);

            int[] kaverigaragekoodi = Tietoja.PuraStrTaulukko(nKaveri.garagekoodi);
            ((TextMesh)GameObject.Find("AutoNimi").GetComponent(typeof(TextMesh))).text = "" + HaeSisustus(0, kaverigaragekoodi[0]).nimi;
            ((SpriteRenderer)GameObject.Find("AutoIkkunaKuva").GetComponent(typeof(SpriteRenderer))).sprite = HaeSisustus(0, kaverigaragekoodi[0]).kuva;
            ((TextMesh)GameObject.Find("AutoHuippunopeus").GetComponent(typeof(TextMesh))).text = "top speed: " + HaeAutonHuippunopeus(kaverigaragekoodi[0]) + " mph";

            yield break;
        }
        if (pc.paikkatila == PaikkaTilat.BegChat) {
            // In the player's own garage the own-car details written above are kept; otherwise the
            // car from begChatArvot[0] is shown.
            if (pc.BegChatOllaankoOmassaVarastossa()) yield break; //Jos ollaan omassa voidaan mennä suoraan auton tietoihin
            int _autoInd = begChatArvot[0];
            ((TextMesh)GameObject.Find("AutoNimi").GetComponent(typeof(TextMesh))).text = "" + HaeSisustus(0, _autoInd).nimi;
            ((SpriteRenderer)GameObject.Find("AutoIkkunaKuva").GetComponent(typeof(SpriteRenderer))).sprite = HaeSisustus(0, _autoInd).kuva;
            ((TextMesh)GameObject.Find("AutoHuippunopeus").GetComponent(typeof(TextMesh))).text = "top speed: " + HaeAutonHuippunopeus(_autoInd) + " mph";

            yield break;
        } 
        // In own mode the go button is enabled only when the timer is 0 or less, and it is greyed
        // otherwise.
        autoGoBc.enabled = (!VoidaankoAloittaaAutomatka())? false : true;
        if (!VoidaankoAloittaaAutomatka()) autoGoBc.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.63f, 0.63f, 0.63f, 1);

        // Refreshes the countdown text every half second while time remains and the window is
        // active.
        while (autoaikaJaljella > 0 && pc.varastoAutoIkkunaObj.activeInHierarchy)
        {         
            aikaTeksti.text = Tietoja.HaeMuotoiltuAikaCustom(autoaikaJaljella, "5E86A6FF");

            yield return new WaitForSeconds(0.5f);
        }
        aikaTeksti.text = "Ready!";
        autoGoBc.enabled = true;
        autoGoBc.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);
    }
    public virtual void TarkistaAutoaikaJaljella()
    {
        // Called once a second by InvokeRepeating. If PaivitaAikaEro has already clamped the timer
        // to 0, the next tick reaches -1 and still cancels the ticker.
        autoaikaJaljella--;
        if (autoaikaJaljella <= 0) AutoValmis();
    }
    public virtual void AutoValmis()
    {
        CancelInvoke("TarkistaAutoaikaJaljella");
        print("Auto valmis!");
    }
    public virtual void AutomatkaValmis()
    {
        // Starts a new 21600 s countdown after a trip and restarts the one-second ticker.
        autoaikaJaljella = 21600;//6h = 21600 s
        InvokeRepeating("TarkistaAutoaikaJaljella", 1f, 1f);
    }
    public virtual void PaivitaAikaEro(int ero, bool jatketaankoPelia) //Auto tahdistetaan ilmankin
    {
        // Time is subtracted only when play continues and a countdown is running, and the result
        // is clamped at 0.
        if (jatketaankoPelia && autoaikaJaljella > 0)
        {
            autoaikaJaljella -= ero;
            if (autoaikaJaljella < 0) autoaikaJaljella = 0;
        }
    }
    public virtual int HaeAutoaikaJaljella() { return autoaikaJaljella; }

    public virtual bool VoidaankoAloittaaAutomatka() { return (autoaikaJaljella > 0)? false : true; }
    #endregion

    #region Stranger func

    //Joissakin tapahtumissa varastossa on jotain muuta kuin omat sisustukset.
    public virtual void RakennaArvoilla(int[] _sisustukset)
    {
        for (int i = 0; i < kategoriat.Length; i++)
        if (i < _sisustukset.Length) kategoriat[i].VaihdaSisustus(_sisustukset[i]);
        else kategoriat[i].VaihdaSisustus(0);
        begChatArvot = _sisustukset;
    }

    public virtual void RakennaStrangerMalli()
    {
        begChatObjt.SetActive(true);
        strangerMalliObj.SetActive(true);
        //Rakennetaan mallin vaatteet
        int[] koodi = GameObject.Find("VRStranger").GetComponent<Ihminen>().HaeVaateKoodiInt();
        strangerMalliObj.GetComponent<Ihminen>().VaihdaVaatteetKoodilla(koodi);
        float _korkeus = 0.82f;
        Vector3 _tempPos = strangerMalliObj.GetComponent<Transform>().localPosition;
        _tempPos.y = _korkeus;
        strangerMalliObj.GetComponent<Transform>().localPosition = _tempPos;
    }
    /// <summary>
    /// Hides the stranger, chat and friend objects, resets the invite count, restores the pet from
    /// pc, and rebuilds the scene from the committed choices.
    /// </summary>
    public virtual void MuutaTakaisinNormaaliksi() //Muutetaan varasto takaisin normaaliksi nykyisten sisustusten mukaisesti
    {
        strangerMalliObj.SetActive(false);
        begChatObjt.SetActive(false);
        kaveriObjt.SetActive(false);
        varastoInviteKerrat = 0;
        varastoElain.VaihdaLemmikki(pc.HaeSwIndeksiElain());
        RakennaVarasto();
    }

    public virtual void RekisteroiOnMouseSisustus(OnMouseVarasto _mouse, int _kategoria)
    {
        kategoriat[_kategoria].varastoMouse = _mouse;
    }

    public virtual void OnBegChatVarastoMouse(int _kategoria)
    {
        // If the category has no registered handler yet, Rekisteroi is called on every
        // OnMouseVarasto in the scene before this category's handler is used.
        if (kategoriat[_kategoria].varastoMouse == null)
        {
            OnMouseVarasto[] mouset = (OnMouseVarasto[])FindObjectsOfType(typeof(OnMouseVarasto));
            for (int i = 0; i < mouset.Length; i++)
                mouset[i].Rekisteroi();
        }
        kategoriat[_kategoria].varastoMouse.Toiminta(true);
    }
    #endregion

    #region Kaveri
    /// <summary>
    /// Stores the friend for RakennaAutoIkkuna, which reads nKaveri.garagekoodi in friend mode, so
    /// this runs before the car window is built there.
    /// </summary>
    public virtual void RakennaKaveriGarage(KaveriJ kaveri)
    {
        kaveriObjt.SetActive(true);
        ((TextMesh)GameObject.Find("VarastoKaveri_Nimi").GetComponent(typeof(TextMesh))).text = Tietoja.MuotoileNumeroTekstit(kaveri.nimi, "404040FF");
        nKaveri = kaveri;
        varastoElain.VaihdaLemmikki(kaveri.elainLevel);
    }
    #endregion

    #region Tallennus
    /// <summary>
    /// Only the car timer is saved here, because decoration changes are written to PlayerPrefs as
    /// soon as they happen.
    /// </summary>
    public virtual void TallennaTiedot()
    {
        if (!inited) return; //Näin ei ylikirjoiteta resetlemisen jälkeen
        PlayerPrefs.SetInt("AutoaikaJaljella", autoaikaJaljella);
    }
    public virtual void OnApplicationQuit()
    {
        TallennaTiedot();
        // On quit the timer is saved and PlayerPrefs is flushed; on pause it is only saved.
        PlayerPrefs.Save();
    }
    public virtual void OnApplicationPause(bool pause)
    {
        if (pause) TallennaTiedot();
    }
    #endregion

    #region Autojen tiedot
    /// <summary>
    /// These parallel tables are indexed by car item number and have ten entries each; for example,
    /// item 9 gives speed 9, top speed 210 and reward 400000.
    /// </summary>
    readonly float[] autonopeudet = { 4.0F, 5F, 6F, 7F, 8F, 10F, 11F, 12F, 13F, 9F };
    readonly int[] autohuippunopeudet = { 80, 100, 140, 170, 190, 220, 240, 260, 280, 210 };
    readonly int[] autopalkinto = { 1000, 5000, 14000, 150000, 450000, 600000, 1100000, 10800000, 18000000, 400000 };

    /// <summary>
    /// These use the equipped car from nykyisetSisustukset[0], while the methods with nro look up
    /// any car.
    /// </summary>
    public virtual float HaeNAutonNopeus() { return autonopeudet[nykyisetSisustukset[0]]; }
    public virtual int HaeNAutonHuippunopeus() { return autohuippunopeudet[nykyisetSisustukset[0]]; }
    public virtual int HaeAutonHuippunopeus(int nro) { return autohuippunopeudet[nro]; }
    public virtual int HaeNPalkinto() { return autopalkinto[nykyisetSisustukset[0]]; }
    public virtual int HaeAutonPalkinto(int nro) { return autopalkinto[nro]; }
    #endregion
}
