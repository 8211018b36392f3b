/*
 * Routes mouse input on a sprite to a scene-wide PeliController, which Init finds by object name.
 * Presses and button releases are matched against the object's name in long if/else chains, and
 * each match calls one controller method or starts one of its coroutines. Around that dispatch the
 * component can play a click sound on press or on release, dim the sprite while it is held and
 * restore its start colour on release. It can also flip between two sprites whose index is kept in
 * PlayerPrefs. Init must run before any handler: Awake and AsetaPaalla both call it, and inited
 * stops it running again from either, while AsetaPaalla(false) makes the mouse handlers return at
 * once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OnMouse : MonoBehaviour
{
    /// <summary>
    /// Object name captured once in Init. Most branches compare against it, while others read the
    /// live name property, so the two only differ if the object is renamed after Init.
    /// </summary>
    private string nimi;

    /// <summary>
    /// Colour read from the SpriteRenderer in Init when an animation mode is set. It is restored
    /// after dimming, on re-enabling and between Vilkuta blinks.
    /// </summary>
    private Color alkuVari;
    /// <summary>
    /// Fetched in Init only when animTila is not eiAnim or when there are exactly two toggle
    /// sprites.
    /// </summary>
    private SpriteRenderer sRend;

    private PeliController pc;

    //muita muuttujia..
    public string tallennusNimi;
    /// <summary>
    /// Sprite index, 0 or 1, used and saved the first time a non-empty tallennusNimi has no stored
    /// value.
    /// </summary>
    public int vakiotila;
    /// <summary>
    /// Picks the click sound: 1, 2, 3 and 4 play SoitaAani 3, 4, 9 and 22; any other value plays
    /// nothing.
    /// </summary>
    public int buttonAani = 1;

    public aaniTilat aaniTila;
    public animTilat animTila;
    public Sprite[] vaihtoSpritet;

    /// <summary>
    /// -1 means this object has no sprite toggle. Init sets 0 or 1 only when vaihtoSpritet has
    /// exactly two entries, and OnMouseUpAsButton tests for -1 before toggling.
    /// </summary>
    private int spriteInd = -1;

    /// <summary>
    /// Lets Awake and AsetaPaalla skip Init once it has run.
    /// </summary>
    private bool inited;
    /// <summary>
    /// When false, OnMouseDown, OnMouseUpAsButton and OnMouseUp return before doing anything.
    /// </summary>
    private bool paalla = true;

    public virtual void Awake()
    {
        // Skipped when AsetaPaalla already ran Init, so alkuVari is not read again from a sprite
        // that may by then be greyed out, and the toggle index is not read twice.
        if(!inited) Init();
    }

    public virtual void Init()
    {
        // GameObject.Find matches by name and returns only active objects, so an active object
        // named PeliController must exist when Init runs.
        pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
        nimi = name;
        if (animTila != animTilat.eiAnim)
        {
            sRend = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
            alkuVari = sRend.color;
        }
        if (vaihtoSpritet.Length == 2)
        {
            // Toggle objects with no dimming mode still need the renderer to swap sprites.
            if (animTila == animTilat.eiAnim) sRend = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
            // Example: with a non-empty key that has no stored value and vakiotila 1, the index
            // becomes 1 and is saved. After a click toggles it to 0, the next Init reads 0 back.
            if (!PlayerPrefs.HasKey(tallennusNimi) && tallennusNimi != string.Empty)
            {
                spriteInd = vakiotila;
                PlayerPrefs.SetInt(tallennusNimi, spriteInd);
            }
            else spriteInd = PlayerPrefs.GetInt(tallennusNimi);
            // The index picks one of the two sprites, so vakiotila and any stored value must be 0
            // or 1, or this line throws.
            sRend.sprite = vaihtoSpritet[spriteInd];
        }

        inited = true;
    }

    /// <summary>
    /// Fires on press. Whatever the name, it then plays the press sound if aaniTila is
    /// aaniMouseDown and dims the sprite, which OnMouseUp or OnMouseUpAsButton undoes.
    /// </summary>
    public virtual void OnMouseDown()
    {
        if (!paalla) return;

        // Only the first matching name runs, and names not listed do nothing here. Coroutines are
        // started on this component, so Unity stops them if this object is deactivated or
        // destroyed. The HeittoKolikko(Clone) branch sends KolikkoKeratty to every component on
        // this same object, and the "(Clone)" suffix is the one Unity gives to instantiated
        // copies.
        if (nimi == "powerup") pc.PowerUp();
        else if (nimi == "Huonevalo") pc.HuonevaloPainettu();
        else if (nimi == "Taskvalo") pc.TaskObjPainettu();
        else if (nimi == "Imperiumvalo") pc.ImperiumvaloPainettu();
        else if (nimi == "TaskKuplaMouse") StartCoroutine(pc.AvaaUusiSidetaskIkkuna());
        else if (nimi == "KauppaNakyma0") pc.AvaaKauppaNakyma(0);
        else if (nimi == "KauppaNakyma1") pc.AvaaKauppaNakyma(1);
        else if (nimi == "KauppaNakyma2") pc.AvaaKauppaNakyma(2);
        else if (nimi == "KauppaNakyma3") pc.AvaaKauppaNakyma(3);
        else if (nimi == "arpa") pc.LataaArpa(false);
        else if (nimi == "arpa2") pc.LataaArpa(true);
        else if (nimi == "TyoNappi") pc.SiirraKamera("Tyot");
        else if (nimi == "KirjastoNappi") pc.SiirraKamera("Kirjasto");
        else if (nimi == "Koulutustarkastelu") pc.AvaaKirjastoObjektitJosVoiKirjastossa();
        else if (nimi == "HeittoKolikko(Clone)") gameObject.SendMessage("KolikkoKeratty");
        else if (nimi == "Huone_Lukittu_Buy") StartCoroutine(pc.OstaHuone());
        else if (name == "upgradeTyopaikkaa" || name == "tyopaikanylapaa") StartCoroutine(pc.AloitaLiikutaankoTarkistus());
        else if (nimi == "Vaate+") pc.VaihdaVaate(1);
        else if (nimi == "Vaate-") pc.VaihdaVaate(-1);
        else if (nimi == "paitaV") pc.VaihdaVaatekappaleValinta("paita");
        else if (nimi == "housuV") pc.VaihdaVaatekappaleValinta("housut");
        else if (nimi == "kenkaV") pc.VaihdaVaatekappaleValinta("kengat");
        else if (nimi == "hattuV") pc.VaihdaVaatekappaleValinta("hattu");
        else if (nimi == "lasiV") pc.VaihdaVaatekappaleValinta("lasit");
        else if (nimi == "partaV") pc.VaihdaVaatekappaleValinta("parta");
        else if (nimi == "PongStranger") StartCoroutine(pc.LataaPong());
        else if (nimi == "PongOnline") StartCoroutine(pc.AvaaPonglineIkkuna());
        else if (nimi == "ylaPalkkiCoinsTarkastelu") pc.AvaaKokonaanNakyma(4);
        else if (nimi == "ylaPalkkiVCTarkastelu") pc.AvaaKokonaanNakyma(2);
        else if (nimi == "TaskValoUusi") pc.AvaaKokonaanNakyma(9);
        else if (nimi == "ylaPalkkiLevelTarkastelu") StartCoroutine(pc.LevelTarkastelu());
        else if (name == "VrKirjoitaTahan") GameObject.Find("VrKeyboard").SendMessage("AvaaKeyboard");
        else if (name == "StackerPelaa") StartCoroutine(pc.AloitaStacker());
        else if (name == "MinorContinue") GameObject.Find("StackerManager").SendMessage("JatkaMinorista");
        else if (name == "MinorClaim") GameObject.Find("StackerManager").SendMessage("ClaimMinorPrize");
        else if (name == "MajorClaim") GameObject.Find("StackerManager").SendMessage("ClaimMajorPrize");
        else if (name == "PysaytaPalkintoUI") pc.PysaytaPalkintoAnimaatiot();
        else if (name == "ImperiumXPMouse") pc.BussiExpTimerSkip();
        else if (nimi == "PrestigeDonateIlmoitus") StartCoroutine(pc.OnOtaPrestigeIlmoitus());
        else if (name == "PrestigeValinta0") pc.OnPrestigeKohtaPainettu(0);
        else if (name == "PrestigeValinta1") pc.OnPrestigeKohtaPainettu(1);
        else if (name == "PrestigeValinta2") pc.OnPrestigeKohtaPainettu(2);
        else if (name == "PrestigeValinta3") pc.OnPrestigeKohtaPainettu(3);
        else if (name == "SarasvuoUpgradeLukittu") pc.OnSarasvuoUpgradeLukittuPainettu();
        else if (name == "PrestigeAvaaGoldenWorkers") pc.AvaaPrestigeGoldenWorkers(true);

        // The else chain binds to the inner if on buttonAani, so nothing plays unless aaniTila is
        // aaniMouseDown. OnMouseUpAsButton uses the same mapping for aaniMouseUp, so a button
        // sounds on one of the two events only.
        if (aaniTila == aaniTilat.aaniMouseDown) 
            if (buttonAani == 1) pc.SoitaAani(3);
            else if (buttonAani == 2) pc.SoitaAani(4);
            else if (buttonAani == 3) pc.SoitaAani(9);
            else if (buttonAani == 4) pc.SoitaAani(22);
            
        // Takes effect only in the tummennus and tummennus2 modes.
        TummennusAnimaatio();
    }

    /// <summary>
    /// Unity calls this only when press and release happen over the same collider, so dragging off
    /// cancels the action, and OnMouseUp still restores the colour in that case. The steps run in
    /// order: dispatch by name, release sound, colour restore, then the sprite toggle.
    /// </summary>
    public virtual void OnMouseUpAsButton()
    {
        if (!paalla) return;

        // A button and its text object share each action, so a click on either collider works.
        // upgradeTyopaikkaa and tyopaikanylapaa also match in OnMouseDown, so one click on them
        // runs an action from each handler.
        if (nimi == "Continue_nappi" || nimi == "Continue_teksti") pc.SuljeIkkuna();
        else if (nimi == "Y_nappi" || nimi == "Y_teksti") pc.AsetaYNVastaus(true);
        else if (nimi == "N_nappi" || nimi == "N_teksti") pc.AsetaYNVastaus(false);
        else if (nimi == "TyoIkkunaNappi") pc.AvaaTyo();
        else if (nimi == "ShopNappi") pc.AvaaKauppa();
        else if (nimi == "ImperiumIkkunaNappi") pc.AvaaImperiumKauppa();
        else if (nimi == "MenuYlaosa" || nimi == "MenuNappi") StartCoroutine(pc.AvaaMenu());
        else if (nimi == "NuoliVasen") pc.MuutaKuvakulma(false);
        else if (nimi == "NuoliOikea") pc.MuutaKuvakulma(true);
        else if (nimi == "Kaytossa_Skip") StartCoroutine(pc.SkippaaTyot());
        else if (nimi == "Lepaa_Skip") StartCoroutine(pc.SkippaaLepo());
        else if (nimi == "Lepaa_FreeSkip") StartCoroutine(pc.VideoMainosLepoon());
        else if (nimi == "Koulutus_Skip") StartCoroutine(pc.SkippaaKoulutus());
        else if (nimi == "Palkkaa0") StartCoroutine(pc.PalkkaaTyontekija(0));
        else if (nimi == "Palkkaa1") StartCoroutine(pc.PalkkaaTyontekija(1));
        else if (nimi == "Palkkaa2") StartCoroutine(pc.PalkkaaTyontekija(2));
        else if (name == "AvaaVaateGrid") pc.AvaaVaateGrid(true);
        else if (nimi == "Huone_Tyhja_Hire") 
        { 
            // Hire from an empty room also opens the room objects first; the Assign branch below
            // skips that and opens view 1 instead of 0.
            pc.AvaaHuoneObjektit(); 
            pc.AvaaTyoNakyma(0); 
            pc.AsetaPalkkausHuoneeseen(true); 
        }
        else if (nimi == "Huone_Tyhja_Assign") 
        { 
            pc.AvaaTyoNakyma(1); 
            pc.AsetaPalkkausHuoneeseen(true); 
        }
        else if (nimi == "Huone_Odottaa_Tyo1") pc.AloitaTyot(1);
        else if (nimi == "Huone_Odottaa_Tyo2") pc.AloitaTyot(2);
        else if (nimi == "Huone_Odottaa_Tyo3") pc.AloitaTyot(3);
        else if (nimi == "Huone_Exit") pc.AvaaHuoneObjektit(false);
        else if (nimi == "Kirjasto_Exit") pc.AvaaKirjastoObjektit(false);
        else if (nimi == "Aloita_Vaatevaihto") pc.SiirraKamera("Vaatevaihto");
        else if (nimi == "Lopeta_Vaatevaihto")
        {
            pc.LopetaVaatevaihto();
            // Calls SeuraavaVaihde only while pc.tutorial equals 14; at any other value only
            // LopetaVaatevaihto runs.
            if(pc.tutorial == 14) pc.SeuraavaVaihde();
        }
        else if (nimi == "Tyo_Hire") pc.AvaaTyoNakyma(0);
        else if (nimi == "Tyo_Omat") pc.AvaaTyoNakyma(1);
        else if (nimi == "Tarkastelu_Upgrade") pc.AvaaKirjastoObjektitJosVoi();
        else if (nimi == "Tarkastelu_Fire") StartCoroutine(pc.ErotaTyontekija());
        else if (name == "Tarkastelu_Back") pc.TarkasteluBack();
        else if (name == "Tarkastelu_KultaUpgrade") pc.NostaKultaiseksi();
        else if (nimi == "perustayritys") StartCoroutine(pc.OstaTyopaikka());
        else if (name == "TyontekijaBackground" || name == "Kaytossa_Valokuva"
                 || name == "Odottaa_Valokuva" || name == "Lepaa_Valokuva") pc.AvaaTarkastelu(true);
        else if (name == "KoulutusTehtava1") StartCoroutine(pc.AloitaKoulutus(1));
        else if (name == "KoulutusTehtava2") StartCoroutine(pc.AloitaKoulutus(2));
        else if (name == "KoulutusTehtava3") StartCoroutine(pc.AloitaKoulutus(3));
        else if (name == "KoulutusTehtava4") StartCoroutine(pc.EndrKoulutus());
        else if (nimi == "buynappi") StartCoroutine(pc.OstaVaate());
        else if (nimi == "wearnappi") pc.PueVaate();
        else if (name == "upgradeTyopaikkaa" || name == "Kerros_Exit") pc.AvaaKerrosNakyma();
        else if (name == "tyopaikanylapaa") pc.TyopaikkaExpandAnim();
        else if (name == "Kerros_OstaVC") StartCoroutine(pc.OstaKerros(true));
        else if (name == "Kerros_OstaCoins") StartCoroutine(pc.OstaKerros(false));
        else if (name == "RefreshJobs") StartCoroutine(pc.RefreshJobs());
        else if (name == "TaskKylla") pc.AsetaTaskVastaus(2);
        else if (name == "TaskEi") pc.AsetaTaskVastaus(1);
        else if (name == "TaskClaim") pc.OtaTaskPalkinto();
        else if (name == "RewardLaatikkoGrafiikka") pc.OnLaatikkoPainettu();
        else if (name == "ImperiumOstaNappi") pc.AvaaOstaImperium(true);
        else if (name == "OstaImperium_Exit") pc.AvaaOstaImperium(false);
        else if (name == "OstaImperiumVc") StartCoroutine(pc.OstaImperium(true));
        else if (name == "OstaImperiumCoins") StartCoroutine(pc.OstaImperium(false));
        else if (name == "AvaaKartta") pc.AvaaImperiumKartta(true);
        else if (name == "ImperiumKartta_Exit") pc.AvaaImperiumKartta(false);
        else if (name == "ImperiumKartta_LvlTarkastelu") ((Imperium) GameObject.Find("Imperium").GetComponent(typeof(Imperium))).ImperiumLevelTarkastelu();
        else if (name == "ImperiumPaikka_Exit") pc.AvaaImperiumPaikka(false, 0);
        else if (name == "ImperiumMatkalla_Exit") pc.AvaaImperiumMatkalla(false);
        else if (name == "Imperium_AloitaMatka") StartCoroutine(pc.AloitaImperiumMatka());
        else if (name == "Imperium_PalkintoObj") pc.OtaImperiumPalkinto();
        else if (name == "Valittava0") pc.ValitseImperiumKerjalainen(0);
        else if (name == "Valittava1") pc.ValitseImperiumKerjalainen(1);
        else if (name == "Valittava2") pc.ValitseImperiumKerjalainen(2);
        else if (name == "CollectNappi") pc.KeraaImperiumPalkinto();
        else if (name == "ImperiumSkipPalautuminen") StartCoroutine(pc.SkippaaImperiumPalautuminen());
        else if (name == "SkippaaMatka") StartCoroutine(pc.SkippaaImperiumMatka());
        else if (name == "PrestigePeruuta") pc.AvaaPrestigeSivu(2);
        else if (name == "PrestigeNext") pc.AvaaPrestigeSivu(1);
        else if (name == "PrestigeNext2") pc.AvaaPrestigeSivu(0);
        else if (name == "PrestigeBack") pc.AvaaPrestigeSivu(0);
        else if (name == "PrestigeBack2") pc.AvaaPrestigeUI(false);
        else if (name == "PrestigeOstaPisteita") StartCoroutine(pc.OstaPrestigePisteita());
        else if (nimi == "PrestigeDonate") StartCoroutine(pc.OtaPrestige());
        else if (name == "Menu_Varasto") pc.AvaaVarastoMenusta();
        else if (name == "PoistuVarastosta") pc.PoistuVarastosta();
        else if (name == "AutoMouse") pc.AvaaAutoIkkuna(true);
        else if (name == "SuljeAutoIkkuna") pc.AvaaAutoIkkuna(false);
        else if (name == "AutoAja") StartCoroutine(pc.AloitaAutoAnimaatio());
        else if (name == "Decorate+") pc.VaihdatarkasteltavaTavara(true);
        else if (name == "Decorate-") pc.VaihdatarkasteltavaTavara(false);
        else if (name == "AvaaDecorateValinta") pc.AvaaTarkasteluIkkuna(true);
        else if (name == "SuljeDecorateValinta") pc.AvaaTarkasteluIkkuna(false);
        else if (name == "DecorateOsta") StartCoroutine(pc.OstaVarastoTavara());
        else if (name == "DecorateVaihda") pc.VaihdaVarastoTavara();
        else if (name == "DecorateKategoria0") pc.VaihdaVarastoKategoria(0);
        else if (name == "DecorateKategoria1") pc.VaihdaVarastoKategoria(1);        
        else if (name == "Menu_Stats") pc.AvaaMenuNakyma(1);
        else if (name == "Menu_VirtualCards") pc.AvaaMenuNakyma(2);
        else if (name == "Menu_Options") pc.AvaaMenuNakyma(3);
        else if (name == "Menu_Coins") pc.AvaaMenuNakyma(4);
        else if (name == "Options_HelpNappi") pc.AvaaMenuNakyma(5);
        else if (name == "Menu_Switch") pc.AvaaMenuNakyma(7);
        else if (name == "Menu_Help") pc.AvaaMenuNakyma(8);
        else if (name == "Menu_Task") pc.AvaaMenuNakyma(9);
        else if (name == "Menu_Friends") pc.AvaaMenuNakyma(10);
        else if (name == "Options_Reddit") pc.AvaaLinkki("https://community.example/r/examplegame/");
        else if (name == "Options_Facebook") pc.AvaaLinkki("http://social.example/examplegame/");
        else if (name == "Options_LoadCloud") StartCoroutine(pc.LoadFromCloudUI());
        else if (name == "Options_SaveCloud") StartCoroutine(pc.SaveToCloudUI());
        else if (name == "AvaaKauppaMenusta") pc.AvaaKauppaMenusta();
        else if (name == "AvaaTyoMenusta") pc.AvaaTyoMenusta();
        else if (name == "MenuBackNappi") pc.MenuBack();
        else if (name == "MenuSubBackNappi") pc.MenuSubBack(5);
        else if (name == "AvaaLeaderboards") pc.AvaaLeaderboardit();
        else if (name == "AvaaAchievements") pc.AvaaAchievementit();
        else if (name == "VCFree") StartCoroutine(pc.VideoMainosLuottokorttiin());
        else if (name == "OstaVC1") pc.OstoPyynto(1);
        else if (name == "OstaVC2") pc.OstoPyynto(2);
        else if (name == "OstaVC3") pc.OstoPyynto(3);
        else if (name == "OstaVC4") pc.OstoPyynto(4);
        else if (name == "SpecialOfferPoistu") pc.AvaaSpecialOfferIkkuna(false);
        else if (name == "SpecialOfferOsta") pc.PalkkaaSuoraanBusinessman();
        else if (name == "SpecialOfferOstaOikea") pc.OstoPyynto(6);
        else if (name == "Vaihtoraha1") StartCoroutine(pc.Vaihtoraha(1));
        else if (name == "Vaihtoraha2") StartCoroutine(pc.Vaihtoraha(2));
        else if (name == "Vaihtoraha3") StartCoroutine(pc.Vaihtoraha(3));
        else if (name == "Vaihtoraha4") StartCoroutine(pc.Vaihtoraha(4));
        else if (name == "Vaihtoraha5") StartCoroutine(pc.Vaihtoraha(5));
        else if (name == "DeleteAllNappi") StartCoroutine(pc.ResetGame());
        else if (name == "IlmaisiaLuottokortteja")
        {
            pc.setelit++;
            pc.PaivitaTekstit();
        }
        else if (name == "YhdistaTakaisinGP") StartCoroutine(pc.AsetaGooglePlaytakaisin());
        else if (name == "PainaTastaReward") pc.ClaimDailyReward();
        else if (name == "ChartboostTesti") pc.NaytaIntersitialMainos();
        else if (name == "help0") pc.AvaaHelp(0);
        else if (name == "help1") pc.AvaaHelp(1);
        else if (name == "help2") pc.AvaaHelp(2);
        else if (name == "help3") pc.AvaaHelp(3);
        else if (name == "help4") pc.AvaaHelp(4);
        else if (name == "help5") pc.AvaaHelp(5);
        else if (name == "help6") pc.AvaaHelp(6);
        else if (name == "Switch_Ymparisto-") pc.SwVaihdaYmparistoa(-1);
        else if (name == "Switch_Ymparisto+") pc.SwVaihdaYmparistoa(1);
        else if (name == "Switch_Elain-") pc.SwVaihdaElainta(-1);
        else if (name == "Switch_Elain+") pc.SwVaihdaElainta(1);
        else if (name == "Switch_HyvaksyValinta") pc.SwHyvaksyValinta();
        else if (name == "Share_TallennaKuva") pc.TallennaBeggarKuva();
        else if (name == "Share_Jaa") pc.JaaBeggar();
        else if (name == "Share_OtaKuva") StartCoroutine(pc.AloitaBeggarScreenshot());
        else if (name == "Friends_Kirjaudu") GameObject.Find("FriendsValikko").SendMessage("AvaaKeyboard",1);
        else if (name == "Friends_HaeKaveri") GameObject.Find("FriendsValikko").SendMessage("AvaaKeyboard",2);
        else if (name == "Friends_LahetaPM") GameObject.Find("FriendsValikko").SendMessage("AvaaKeyboard",3);
        else if (name == "Friends_KirjauduConfirm") StartCoroutine(pc.HyvaksyKayttajanimi());
        else if (name == "Friends_LahetaGifts") pc.LahetaKaikilleGifts();
        else if (name == "VarastoPoistuKaveri") pc.PoistuKaverinGaragesta();
        else if (name == "ruokalista" || name == "tyhjaruokalista") StartCoroutine(pc.AvaaRuokalista());
        else if(name == "Kaukoputki") ((SkyscraperKaukoputki)gameObject.GetComponent(typeof(SkyscraperKaukoputki))).MuutaTila();
        else if (name == "TopWorker_Avaa") pc.AvaaTopWorkers();
        else if (name == "TopWorker_Exit") StartCoroutine(pc.AvaaTopWorkers(false,0));
        else if (name == "TopWorker_Seuraava") pc.SeuraavaTopWorkerSivu(true);
        else if (name == "Sarasvuo_Avaa") pc.AvaaSarasvuoIkkuna(true);
        else if (name == "Sarasvuo_Exit") pc.AvaaSarasvuoIkkuna(false);
        else if (name == "VideoTuplapalkka") StartCoroutine(pc.VideoMainosTuplapalkka());
        else if (name == "SarasvuoUpgrade") StartCoroutine(pc.OstaSarasvuoUpgrade());
        else if (name == "VRQuit") GameObject.Find("Network").SendMessage("AloitaLopetaPeli");
        else if (name == "VRNext") GameObject.Find("Network").SendMessage("AloitaSeuraavaPeli");
        else if (name == "VRVarastoPoistu") StartCoroutine(pc.LopetaPongLineVarmistus());
        else if (name == "RenameWorker") pc.NimeaTyontekija();
        else if (name == "Kultareuna_Myytava") pc.OnMyytavaKultareunaPainettu();
        else if (name == "SpinNappi") GameObject.Find("OnnenPyoraManager").SendMessage("AloitaPyoritys");
        else if (name == "PanosNappi") GameObject.Find("OnnenPyoraManager").SendMessage("MuutaPanos");
        else if (name == "LikeUsFB") StartCoroutine(pc.FacebookTykkays());


        if (aaniTila == aaniTilat.aaniMouseUp) 
            if (buttonAani == 1) pc.SoitaAani(3);
            else if (buttonAani == 2) pc.SoitaAani(4);
            else if (buttonAani == 3) pc.SoitaAani(9);
            else if (buttonAani == 4) pc.SoitaAani(22);
        
        // Restores the colour here as well as in OnMouseUp, before the sprite toggle below.
        MuutaTummennusAlkuun();

        //ON/OFF SPRITEN VAIHTO
        if (spriteInd != -1)
        {
            spriteInd = 1 - spriteInd; // vaihetaa ykkösen nollaksi ja nollan ykköseksi -> vaihtaa kuvaa
            sRend.sprite = vaihtoSpritet[spriteInd];
            // Saving lets the next Init read this state back instead of vakiotila.
            if (tallennusNimi != string.Empty) PlayerPrefs.SetInt(tallennusNimi, spriteInd); //tallentaa

            // Settings checkboxes pass the new index: for example, MusiikkiCB toggled from 1 to 0
            // calls AsetaMusiikki(0). These names have no branch in the dispatch above, so this is
            // their only action.
            if (name == "MusiikkiCB") pc.AsetaMusiikki(spriteInd);
            else if (name == "SfxCB") pc.AsetaSfx(spriteInd);
            else if (name == "Notification1CB") pc.AsetaNotification1(spriteInd);
            else if (name == "Notification2CB") pc.AsetaNotification2(spriteInd);
        }
    }

    /// <summary>
    /// Unity calls this on release even when the pointer has left the object, so dimming is undone
    /// even when the release does not count as a click.
    /// </summary>
    public virtual void OnMouseUp()
    {
        if (!paalla) return;

        MuutaTummennusAlkuun();
    }

    public virtual void TummennusAnimaatio()
    {
        // SpriteRenderer colour multiplies the sprite, so these greys darken it; tummennus also
        // makes it 80% opaque.
        if (animTila == animTilat.tummennus) sRend.color = new Color(0.5f, 0.5f, 0.5f, 0.8f);
        else if (animTila == animTilat.tummennus2) sRend.color = new Color(0.59f, 0.59f, 0.59f, 1f);
    }

    public virtual void MuutaTummennusAlkuun()
    {
        // Modes without dimming keep their colour and leave sRend untouched, which matters because
        // it may never have been fetched.
        if (animTila == animTilat.tummennus || animTila == animTilat.tummennus2) sRend.color = alkuVari;
    }

    /// <summary>
    /// Runs Init first, so it works before Awake has run, for example on an object that has not yet
    /// been active. Disabling greys the sprite to 0.74 and blocks the three mouse handlers;
    /// enabling restores alkuVari.
    /// </summary>
    public virtual void AsetaPaalla(bool _paalla)
    {
        if (!inited) Init();
        paalla = _paalla;

        if (!paalla) sRend.color = new Color(0.74f, 0.74f, 0.74f, 1f);
        else sRend.color = alkuVari;
    }

    /// <summary>
    /// Blinks kerrat times. Each cycle sets the current colour's alpha to 0.5 for 0.7 s, then
    /// restores alkuVari for 0.7 s, so kerrat 3 takes 4.2 s and 0 or less ends at once. It needs
    /// StartCoroutine to run.
    /// </summary>
    public virtual IEnumerator Vilkuta(int kerrat)
    {
        for (int i = 0; i < kerrat; i++)
        {
            Color valkoinen = sRend.color;
            valkoinen.a = 0.5f;
            sRend.color = valkoinen;
            yield return new WaitForSeconds(0.7f);
            sRend.color = alkuVari;
            yield return new WaitForSeconds(0.7f);
        }
    }
}
