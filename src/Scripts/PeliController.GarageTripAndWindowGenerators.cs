/*
 * Hand-built coroutine state machines for the garage visit, car trip, furnishing purchase, modal
 * windows, scroll menu, camera freeze and stillness checks, movie trips and a delayed achievement.
 * Each generator keeps its arguments and the owning PeliController, and GetEnumerator hands them
 * to a new enumerator whose MoveNext switches on _state: the first call runs the default branch,
 * Yield(n, value) pauses and resumes at case n, and state 1 marks the run as finished. The steps
 * coordinate through controller fields. elokuvaKaynnissa is set when a car or movie trip starts
 * and cleared by the matching report. IkkunaEnumerator sets ikkunaAuki, which the queued window
 * waits on, and it switches to ModalWindow, which the reports poll before they pay out. YNVastaus
 * carries the yes/no answer back to the purchase flow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class PeliController : MonoBehaviour
{
    internal sealed partial class BegChatVarastoGenerator : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// Values that must survive between MoveNext calls are kept in fields, because every step
        /// is a separate call. The enumerators below follow one pattern: Yield(n, wait) stores n
        /// and returns true so the next call re-enters at case n, and YieldDefault(1) followed by
        /// return false ends the run so any later call stops at case 1.
        /// </summary>
        [Serializable]
        internal sealed class BegChatVarastoEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Set on the final step from controller.iKerjalainen.HaeVaateKoodi and then applied to
            /// the VarastoMalli model.
            /// </summary>
            internal string vaateKoodi;
            /// <summary>
            /// When true, the garage is rebuilt from the current furnishings and HaeSwIndeksiElain.
            /// When false, it uses strangerinVarastoKoodi and strangerinElainLevel.
            /// </summary>
            internal bool omaVarasto;
            internal PeliController controller;

            public BegChatVarastoEnumerator(bool omaVarasto, PeliController self_)
            {
                this.omaVarasto = omaVarasto;
                controller = self_;
            }

            /// <summary>
            /// The first call increments varastoInviteKerrat. When the count reaches 2 or more, a
            /// fade starts and the build waits 1.7 s in state 2. Otherwise it falls straight
            /// through to the build. For example, a counter going from 0 to 1 builds at once, while
            /// 1 to 2 fades first.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    // State 2 is reached only after the 1.7 s wait, and break drops into the same
                    // build code that the no-fade path uses.
                    case 2:
                        break;
                    default:
                        controller.varasto.varastoInviteKerrat = controller.varasto.varastoInviteKerrat + 1;
                        if (controller.varasto.varastoInviteKerrat >= 2)
                        {
                            // FadeInOut(1f) runs as its own coroutine on the controller, so the
                            // 1.7 s wait below overlaps it rather than following it.
                            controller.StartCoroutine(GameObject.Find("VarastoMustaa").GetComponent<FaderV2>().FadeInOut(1f));
                            return Yield(2, new WaitForSeconds(1.7f));
                        }
                        break;
                }

                vaateKoodi = controller.iKerjalainen.HaeVaateKoodi();
                GameObject.Find("VarastoMalli").GetComponent<Ihminen>().VaihdaVaatteetKoodilla(vaateKoodi);
                // Records which of the two garage sources was used, alongside the rebuild below.
                controller.begChatOmaVarasto = omaVarasto;
                if (!omaVarasto)
                {
                    controller.varasto.RakennaArvoilla(controller.strangerinVarastoKoodi);
                    controller.varasto.varastoElain.VaihdaLemmikki(controller.strangerinElainLevel);
                }
                else
                {
                    controller.varasto.RakennaArvoilla(controller.varasto.HaeNykyisetSisustukset());
                    controller.varasto.varastoElain.VaihdaLemmikki(controller.HaeSwIndeksiElain());
                }
                // Runs after either rebuild branch, so the stranger model is built whichever mode
                // was chosen.
                controller.varasto.RakennaStrangerMalli();
                // The gift button is enabled only while giftLahetetty is false.
                if (!controller.giftLahetetty)
                    GameObject.Find("VRGiftVarasto").GetComponent<OnMouseGift>().SaaPainaa();
                controller.SiirraKamera("VarastoBegChat");
                controller.tc.NotificationValotPaalle(false);
                controller.AsetaIkkunanLayer(151);
                // Unity's SendMessage calls PaivitaJackCacheSeuraavalla by name on the components
                // of the controller's GameObject.
                controller.SendMessage("PaivitaJackCacheSeuraavalla");
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class AutomatkaGenerator : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// Captured once, then handed to every enumerator that GetEnumerator creates.
        /// </summary>
        internal PeliController controller;
        public AutomatkaGenerator(PeliController self_) => controller = self_;
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new AutomatkaEnumerator(controller);

        [Serializable]
        internal sealed class AutomatkaEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal GameObject ajeluScene;
            internal AutoSceneManager autoManager;
            internal PeliController controller;
            public AutomatkaEnumerator(PeliController self_) => controller = self_;

            /// <summary>
            /// The guards run in order. In BegChat it stops silently. If the car is not ready, it
            /// shows the remaining time and stops. If a trip or movie is already running, it stops.
            /// Otherwise it claims elokuvaKaynnissa and spawns the drive scene after 0.1 s.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // The drive scene is spawned at x = -200 with the controller's rotation,
                        // and the instance is kept for the GetComponent call below.
                        ajeluScene = (GameObject)UnityEngine.Object.Instantiate(controller.ajeluPrefab, new Vector3(-200f, 0f, 0f), controller.transform.rotation);
                        autoManager = ajeluScene.GetComponent<AutoSceneManager>();
                        // Starting the coroutine by name on autoManager makes it belong to the
                        // spawned scene object, not to the controller.
                        autoManager.StartCoroutine("Kaynnista");
                        controller.tc.NotificationValotPaalle(false);
                        YieldDefault(1);
                        return false;
                }

                if (controller.paikkatila == PaikkaTilat.BegChat)
                    return false;
                if (!controller.varasto.VoidaankoAloittaaAutomatka())
                {
                    // LaskeAika formats the remaining car time from HaeAutoaikaJaljella into the
                    // message.
                    controller.AvaaIkkuna("Car is not ready!\nPlease wait " + controller.tc.LaskeAika(controller.varasto.HaeAutoaikaJaljella()));
                    return false;
                }
                if (controller.elokuvaKaynnissa)
                    return false;
                // The flag is set before the 0.1 s yield, so a second start during that delay
                // returns at the elokuvaKaynnissa check above.
                controller.elokuvaKaynnissa = true;
                return Yield(2, new WaitForSeconds(0.1f));
            }
        }
    }

    [Serializable]
    internal sealed class AutomatkaRaporttiGenerator : GenericGenerator<object>
    {
        internal PeliController controller;
        public AutomatkaRaporttiGenerator(PeliController self_) => controller = self_;
        public override IEnumerator<object> GetEnumerator() => new AutomatkaRaporttiEnumerator(controller);

        [Serializable]
        internal sealed class AutomatkaRaporttiEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// The reward is read on the first step and reused after the modal window closes.
            /// </summary>
            internal long rahat;
            internal PeliController controller;
            public AutomatkaRaporttiEnumerator(PeliController self_) => controller = self_;

            /// <summary>
            /// The first step finishes the trip and opens a window showing rahat multiplied by
            /// prestigeXpKerroin. Later steps poll each frame while the window is modal, then start
            /// the coin splash with the unmultiplied rahat. For example, rahat 50 with a multiplier
            /// of 3 shows 150 in the window but passes 50 to Aloita.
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
                        controller.elokuvaKaynnissa = false;
                        controller.AvaaAutoIkkuna(false);
                        controller.SiirraKamera("Varasto");
                        controller.tc.NotificationValotPaalle(true);
                        controller.varasto.AutomatkaValmis();
                        // HaeNPalkinto is read after AutomatkaValmis, in that order.
                        rahat = controller.varasto.HaeNPalkinto();
                        controller.AvaaIkkuna("You received " + Tietoja.MuotoileRahamaaraLong(rahat * controller.prestigeXpKerroin) + " exp!", controller.rndSpritet[20]);
                        break;
                }

                // YieldDefault(2) yields null, which makes Unity resume on the next frame, so the
                // check repeats every frame until the window state changes.
                if (controller.ikkunatila == IkkunaTilat.ModalWindow)
                    return YieldDefault(2);
                controller.coinSplash.Aloita(2, rahat, Vector2.zero);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class SisustusOstoGenerator : GenericGenerator<WaitForSeconds>
    {
        internal PeliController controller;
        public SisustusOstoGenerator(PeliController self_) => controller = self_;
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new SisustusOstoEnumerator(controller);

        [Serializable]
        internal sealed class SisustusOstoEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// The furnishing under inspection, read once on the first step.
            /// </summary>
            internal VarastoSisustus sisustus;
            internal long hinta;
            internal bool kaytaKortteja;
            internal PeliController controller;
            public SisustusOstoEnumerator(PeliController self_) => controller = self_;

            /// <summary>
            /// The first step asks yes/no with a price in coins or Virtual Cards. Later steps wait
            /// for the answer, then charge the matching currency. A furnishing that is already
            /// unlocked (avattu) ends the run before any window opens.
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
                        sisustus = controller.varasto.HaeTarkasteltavaSisustus();
                        if (sisustus.avattu)
                            return false;
                        hinta = sisustus.hinta;
                        // Prices of 2000 or less are paid in Virtual Cards (setelit), and higher
                        // prices in coins (slices). For example, 2000 uses cards and 2001 uses
                        // coins.
                        kaytaKortteja = sisustus.hinta <= 2000L;
                        if (!kaytaKortteja)
                            controller.AvaaIkkunaYN("Buy " + sisustus.nimi + "\nfor " + controller.MuotoileRahaL(hinta) + " coins?");
                        else
                            controller.AvaaIkkunaYN("Buy " + sisustus.nimi + "\nfor " + controller.MuotoileRahaL(hinta) + " Virtual Cards?");
                        break;
                }

                // YNVastaus 0 means unanswered, which IkkunaEnumerator sets when it shows yes/no
                // buttons, so this re-checks each resume. A value of 1 cancels, and any other
                // value continues to payment.
                if (controller.YNVastaus == 0)
                    return Yield(2, new WaitForSeconds(0f));
                if (controller.YNVastaus == 1)
                    return false;

                if (!kaytaKortteja)
                {
                    // Coins are spent only when the balance covers the full price. The spend is
                    // recorded, the texts are refreshed and the state is saved in that order.
                    if (controller.slices >= hinta)
                    {
                        controller.slices = controller.slices - hinta;
                        controller.LisaaRahaaKaytetty(hinta);
                        controller.PaivitaTekstit();
                        controller.TallennaOleelliset();
                    }
                    else
                    {
                        controller.AvaaIkkuna("You don't have\nenough coins\nto buy that.");
                        return false;
                    }
                }
                else if (controller.setelit >= hinta)
                {
                    // setelit is an int, so the long result is narrowed back, and the price passed
                    // to LisaaVCKaytetty is narrowed the same way.
                    controller.setelit = (int)(controller.setelit - hinta);
                    controller.LisaaVCKaytetty((int)hinta);
                    controller.PaivitaTekstit();
                    controller.TallennaOleelliset();
                }
                else
                {
                    // When there are too few cards, HankiLisaaVC is started with the price and
                    // this purchase ends without unlocking anything.
                    controller.StartCoroutine(controller.HankiLisaaVC((int)hinta));
                    return false;
                }
                // Reached only after one of the two payment branches succeeded.
                controller.varasto.OnSisustusOstettu();
                controller.SoitaAani(1);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class IkkunaJonoGenerator : GenericGenerator<object>
    {
        /// <summary>
        /// These are copied into each new enumerator by GetEnumerator, so every run uses the same
        /// window contents.
        /// </summary>
        internal string teksti;
        internal string nappiTeksti;
        internal bool yn;
        internal Sprite iSprite;
        internal PeliController controller;
        public IkkunaJonoGenerator(string teksti, string nappiTeksti, bool YN, Sprite iSprite, PeliController self_) {
            this.teksti = teksti;
            this.nappiTeksti = nappiTeksti;
            yn = YN;
            this.iSprite = iSprite;
            controller = self_;
        }
        public override IEnumerator<object> GetEnumerator() => new IkkunaJonoEnumerator(teksti, nappiTeksti, yn, iSprite, controller);

        [Serializable]
        internal sealed class IkkunaJonoEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal string teksti;
            internal string nappiTeksti;
            internal bool yn;
            internal Sprite iSprite;
            internal PeliController controller;
            public IkkunaJonoEnumerator(string teksti, string nappiTeksti, bool YN, Sprite iSprite, PeliController self_) {
                this.teksti = teksti;
                this.nappiTeksti = nappiTeksti;
                yn = YN;
                this.iSprite = iSprite;
                controller = self_;
            }

            /// <summary>
            /// Polls every frame while ikkunaAuki is true, then starts controller.Ikkuna with the
            /// stored arguments and ends. The window therefore opens only after the current one has
            /// cleared the flag.
            /// </summary>
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                if (controller.ikkunaAuki)
                    return YieldDefault(2);
                controller.StartCoroutine(controller.Ikkuna(teksti, nappiTeksti, yn, iSprite));
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class IkkunaGenerator : GenericGenerator<WaitForSeconds>
    {
        internal string teksti;
        internal string nappiTeksti;
        internal bool yn;
        internal Sprite iSprite;
        internal PeliController controller;
        public IkkunaGenerator(string teksti, string nappiTeksti, bool YN, Sprite iSprite, PeliController self_) {
            this.teksti = teksti;
            this.nappiTeksti = nappiTeksti;
            yn = YN;
            this.iSprite = iSprite;
            controller = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new IkkunaEnumerator(teksti, nappiTeksti, yn, iSprite, controller);

        [Serializable]
        internal sealed class IkkunaEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Scratch values for adjusting ikTr.localPosition. Vector3 is a struct, so it is
            /// copied, changed and assigned back.
            /// </summary>
            internal float uusiY;
            internal Vector3 uusiPaikka;
            internal float uusiYKuvalla;
            internal Vector3 uusiPaikkaKuvalla;
            internal string teksti;
            internal string nappiTeksti;
            internal bool yn;
            internal Sprite iSprite;
            internal PeliController controller;
            public IkkunaEnumerator(string teksti, string nappiTeksti, bool YN, Sprite iSprite, PeliController self_) {
                this.teksti = teksti;
                this.nappiTeksti = nappiTeksti;
                yn = YN;
                this.iSprite = iSprite;
                controller = self_;
            }

            /// <summary>
            /// The waits form ordered stages. Stage 2 re-checks every 0.2 s while the camera is at
            /// x = -40 in the Varasto room with huoneObject active. Stage 3 waits while the camera
            /// is left of -110 or a trip is running. Stage 4 waits while the task graphics or
            /// rewards box are shown. Stage 5 waits during a special offer. The _state &lt;= n
            /// tests stop a resumed run from re-checking earlier stages. For example, a run resumed
            /// at state 3 skips the Varasto check, and state 5 re-checks only the offer condition.
            /// </summary>
            public override bool MoveNext()
            {
                if (_state == 1)
                    return false;
                // ikkunaAuki is set on the very first call, before any waiting, so queued windows
                // already wait during the stage delays.
                if (_state == 0)
                    controller.ikkunaAuki = true;

                if (_state <= 2 && controller.tc.HaeNHuoneTila() == (int)HuoneTilat.Varasto && controller.cc.HaeKameranPaikkaX() == -40f && controller.huoneObject.activeInHierarchy)
                    return Yield(2, new WaitForSeconds(0.2f));
                if (_state <= 3 && (controller.cc.HaeKameranPaikkaX() < -110f || controller.elokuvaKaynnissa))
                    return Yield(3, new WaitForSeconds(0f));
                if (_state <= 4 && (controller.taskGrafiikat.activeInHierarchy || controller.RewardsLaatikko.activeInHierarchy))
                    return Yield(4, new WaitForSeconds(0f));
                // A window whose button text is "TYHJA" skips this offer wait.
                if (controller.offeralussa && controller.ikkunatila == IkkunaTilat.SpecialOffer && nappiTeksti != "TYHJA")
                    return YieldDefault(5);

                // The tutorial arrow is repositioned only for tutorial 4 sub-step 0, and for
                // tutorials 7, 9 or 11 at sub-step 1. The second position differs only by -40 on
                // x.
                if (controller.tutorial == 4 && controller.subTutorial == 0)
                    controller.tutNuoli.Siirra(new Vector2(-1.194f, -1.9f), 0f);
                else if ((controller.tutorial == 7 || controller.tutorial == 9 || controller.tutorial == 11) && controller.subTutorial == 1)
                    controller.tutNuoli.Siirra(new Vector2(-41.194f, -1.9f), 0f);
                controller.isoCollider.SetActive(true);
                controller.AvaaUIBlockPanel(true);
                // The window state from before the switch to ModalWindow is saved here.
                controller.tempIkkunatila = controller.ikkunatila;
                controller.VaihdaIkkunaTila(IkkunaTilat.ModalWindow);
                controller.ikkuna.SetActive(true);
                controller.tagiTeksti = nappiTeksti;
                controller.ikTeksti.text = teksti;
                controller.ikSprite.sprite = iSprite;
                // Only y is changed, to 0.4 without a sprite and 1.02266 with one. x and z keep
                // their current values.
                if (iSprite == null)
                {
                    uusiY = 0.4f;
                    uusiPaikka = controller.ikTr.localPosition;
                    uusiPaikka.y = uusiY;
                    controller.ikTr.localPosition = uusiPaikka;
                }
                else
                {
                    uusiYKuvalla = 1.02266f;
                    uusiPaikkaKuvalla = controller.ikTr.localPosition;
                    uusiPaikkaKuvalla.y = uusiYKuvalla;
                    controller.ikTr.localPosition = uusiPaikkaKuvalla;
                }
                // A continue-only window shows nappiTeksti on its button. A yes/no window resets
                // YNVastaus to 0, which the purchase flow treats as unanswered.
                if (!yn)
                {
                    controller.YNNapit.SetActive(false);
                    controller.continueNappi.SetActive(true);
                    controller.ikNappi.text = nappiTeksti;
                }
                else
                {
                    controller.YNVastaus = 0;
                    controller.continueNappi.SetActive(false);
                    controller.YNNapit.SetActive(true);
                }
                // "TYHJA" overrides both branches above and leaves the window with no buttons.
                if (nappiTeksti == "TYHJA")
                {
                    controller.YNNapit.SetActive(false);
                    controller.continueNappi.SetActive(false);
                }
                controller.ikkunaLC.Kaynnista();
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class NukkeGenerator : GenericGenerator<WaitForSeconds>
    {
        internal PeliController controller;
        public NukkeGenerator(PeliController self_) => controller = self_;
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new NukkeEnumerator(controller);

        [Serializable]
        internal sealed class NukkeEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Camera x is read once per call and compared with exact float values.
            /// </summary>
            internal float kameranPaikka;
            internal PeliController controller;
            public NukkeEnumerator(PeliController self_) => controller = self_;

            /// <summary>
            /// This toggles the scroll menu. While it moves, at camera x of ±120, or at x = 40 with
            /// the menu closed, the call does nothing. An open menu is closed, and after 0.1 s the
            /// menu object is hidden and subGUI1 restored. A closed menu is opened on view 0, and
            /// after 0.05 s subGUI1 is hidden and the state set to Menu. scrollMenuLiikkuu is held
            /// true across the delay, so repeated calls during it return at the first guard.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        controller.scrollMenuObj.SetActive(false);
                        controller.scrollMenuLiikkuu = false;
                        if (controller.paikkatila != PaikkaTilat.VarastoKaveri)
                            controller.subGUI1.SetActive(true);
                        YieldDefault(1);
                        return false;
                    case 3:
                        controller.scrollMenuLiikkuu = false;
                        controller.subGUI1.SetActive(false);
                        controller.VaihdaIkkunaTila(IkkunaTilat.Menu);
                        if (controller.paikkatila == PaikkaTilat.Tyopaikka)
                            controller.cc.tila = 0;
                        YieldDefault(1);
                        return false;
                }

                if (controller.scrollMenuLiikkuu)
                    return false;
                kameranPaikka = controller.cc.HaeKameranPaikkaX();
                if (kameranPaikka == 120f || kameranPaikka == -120f)
                    return false;
                if (kameranPaikka == 40f && !controller.scrollMenuObj.activeInHierarchy)
                    return false;
                if (controller.scrollMenuObj.activeInHierarchy)
                {
                    controller.cc2.paalla = true;
                    controller.SuljeMenuNakymat();
                    controller.VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
                    if (controller.paikkatila == PaikkaTilat.Tyopaikka)
                        controller.cc.tila = 1;
                    controller.scrollMenuLiikkuu = true;
                    controller.menuClamp.Jatka();
                    return Yield(2, new WaitForSeconds(0.1f));
                }
                controller.cc2.paalla = false;
                controller.scrollMenuLiikkuu = true;
                controller.scrollMenuObj.SetActive(true);
                controller.AvaaMenuNakyma(0);
                controller.menuClamp.Kaynnista();
                return Yield(3, new WaitForSeconds(0.05f));
            }
        }
    }

    [Serializable]
    internal sealed class JaadytysGenerator : GenericGenerator<WaitForSeconds>
    {
        internal float aika;
        internal PeliController controller;
        public JaadytysGenerator(float aika, PeliController self_) {
            this.aika = aika;
            controller = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new JaadytysEnumerator(aika, controller);

        [Serializable]
        internal sealed class JaadytysEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal float aika;
            internal PeliController controller;
            public JaadytysEnumerator(float aika, PeliController self_) {
                this.aika = aika;
                controller = self_;
            }

            /// <summary>
            /// Freezes camera movement for aika seconds and turns on isoCollider for that time.
            /// kameraJaadytetty prevents overlap: a second call during a freeze ends at once and
            /// does not extend it. For example, with aika 1.5, movement resumes and the collider
            /// turns off 1.5 s after the first call.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        controller.cc.JatkaLiiketta();
                        controller.isoCollider.SetActive(false);
                        controller.kameraJaadytetty = false;
                        YieldDefault(1);
                        return false;
                }

                if (controller.kameraJaadytetty)
                    return false;
                controller.kameraJaadytetty = true;
                controller.isoCollider.SetActive(true);
                controller.StartCoroutine(controller.cc.JaadytaLiikkuminen());
                return Yield(2, new WaitForSeconds(aika));
            }
        }
    }

    [Serializable]
    internal sealed class PaikallaanGenerator : GenericGenerator<WaitForSeconds>
    {
        internal PeliController controller;
        public PaikallaanGenerator(PeliController self_) => controller = self_;
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new PaikallaanEnumerator(controller);

        [Serializable]
        internal sealed class PaikallaanEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal PeliController controller;
            public PaikallaanEnumerator(PeliController self_) => controller = self_;

            /// <summary>
            /// The first call clears kameraLiikkunut and starts cc's stillness check. Each resume
            /// waits again while OllaankoPaikallaan returns true. Once it returns false,
            /// kameraLiikkunut is set and the run ends.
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
                        controller.kameraLiikkunut = false;
                        controller.cc.AloitaPaikallaanTarkistus();
                        break;
                }

                if (controller.cc.OllaankoPaikallaan())
                    return Yield(2, new WaitForSeconds(0f));
                controller.kameraLiikkunut = true;
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class ElokuvaGenerator : GenericGenerator<WaitForSeconds>
    {
        internal int nro;
        internal PeliController controller;
        public ElokuvaGenerator(int nro, PeliController self_) {
            this.nro = nro;
            controller = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new ElokuvaEnumerator(nro, controller);

        [Serializable]
        internal sealed class ElokuvaEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal GameObject elokuvaScene;
            internal float kameraX;
            internal Vector3 kameraPaikka;
            internal float kameraXLahella;
            internal Vector3 kameraPaikkaLahella;
            internal int nro;
            internal PeliController controller;
            public ElokuvaEnumerator(int nro, PeliController self_) {
                this.nro = nro;
                controller = self_;
            }

            /// <summary>
            /// nro indexes controller.elokuva. The first step marks the movie as visited, spawns
            /// its prefab at x = -160 and, for movies 0 and 4, fades the main music unless it was
            /// already muted. After 2 s the camera is moved to x = -120, or to -160 for movies 3
            /// and 4.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        kameraX = -120f;
                        kameraPaikka = GameObject.Find("Main Camera").transform.position;
                        kameraPaikka.x = kameraX;
                        GameObject.Find("Main Camera").transform.position = kameraPaikka;
                        // For movies 3 and 4, the second write replaces the -120 set just above.
                        if (nro == 3 || nro == 4)
                        {
                            kameraXLahella = -160f;
                            kameraPaikkaLahella = GameObject.Find("Main Camera").transform.position;
                            kameraPaikkaLahella.x = kameraXLahella;
                            GameObject.Find("Main Camera").transform.position = kameraPaikkaLahella;
                        }
                        controller.tc.NotificationValotPaalle(false);
                        YieldDefault(1);
                        return false;
                }

                controller.elokuvaKaynnissa = true;
                // Stored before the scene is spawned. ElokuvaRaporttiEnumerator later tests these
                // keys with HasKey to award the all-movies achievement.
                PlayerPrefs.SetInt("ElokuvaKayty" + nro, 1);
                elokuvaScene = (GameObject)UnityEngine.Object.Instantiate(controller.elokuva[nro].myPrefab, new Vector3(-160f, 0f, 0f), controller.transform.rotation);
                if (nro == 0 || nro == 4)
                {
                    if (!controller.musicManager.OnkoMutella())
                    {
                        // oliMutellaAlussa records the mute state at the start, so the report
                        // restarts music only if this step faded it.
                        controller.oliMutellaAlussa = false;
                        controller.StartCoroutine(controller.musicManager.FadeMainMusic(2f));
                    }
                    else if (controller.musicManager.OnkoMutella())
                    {
                        controller.oliMutellaAlussa = true;
                    }
                }
                return Yield(2, new WaitForSeconds(2f));
            }
        }
    }

    [Serializable]
    internal sealed class ElokuvaRaporttiGenerator : GenericGenerator<object>
    {
        internal int nro;
        internal PeliController controller;
        public ElokuvaRaporttiGenerator(int nro, PeliController self_) {
            this.nro = nro;
            controller = self_;
        }
        public override IEnumerator<object> GetEnumerator() => new ElokuvaRaporttiEnumerator(nro, controller);

        [Serializable]
        internal sealed class ElokuvaRaporttiEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// Loop index, kept as a field like the other step values.
            /// </summary>
            internal int item;
            internal long palkintoExp;
            internal long palkintoExpMuokattu;
            internal int nro;
            internal PeliController controller;
            public ElokuvaRaporttiEnumerator(int nro, PeliController self_) {
                this.nro = nro;
                controller = self_;
            }

            /// <summary>
            /// The first step clears elokuvaKaynnissa, opens the shop, moves the camera home,
            /// restores music for movies 0 and 4 if it was playing at the start, grants the
            /// achievements and opens an xp window. Later steps wait each frame while the window is
            /// modal, then pay out.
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
                        controller.elokuvaKaynnissa = false;
                        controller.AvaaKauppa();
                        controller.SiirraKamera("Home");
                        controller.tc.NotificationValotPaalle(true);
                        if (nro == 0 || nro == 4)
                        {
                            if (!controller.oliMutellaAlussa)
                            {
                                controller.musicManager.OdotaJaAloitaMusiikkiAlusta();
                                controller.musicManager.AsetaMusiikki((int)MusiikkiTyypit.Normal);
                            }
                        }
                        controller.AsetaAchievement((int)AchIndeksit.MovieDate);
                        // The loop stops at the first movie index with no ElokuvaKayty key.
                        // Achievement 28 is set only if the last index is reached with every key
                        // present. For example, with 5 movies and keys 0 to 4 stored, item 4
                        // passes and 28 is set. If key 2 is missing, the loop breaks at 2.
                        for (item = 0; item < controller.elokuva.Length; item++)
                        {
                            if (!PlayerPrefs.HasKey("ElokuvaKayty" + item))
                                break;
                            if (item == controller.elokuva.Length - 1)
                                controller.AsetaAchievement(28);
                        }
                        palkintoExp = controller.elokuva[nro].palkintoExp;
                        // Only the window text uses the prestige multiplier. The coin splash below
                        // receives the base palkintoExp.
                        palkintoExpMuokattu = palkintoExp * controller.prestigeXpKerroin;
                        controller.AvaaIkkuna("You gained\n" + Tietoja.MuotoileRahamaaraLong(palkintoExpMuokattu) + " xp!");
                        break;
                }

                if (controller.ikkunatila == IkkunaTilat.ModalWindow)
                    return YieldDefault(2);
                controller.coinSplash.Aloita(2, controller.elokuva[nro].palkintoExp, Vector2.zero);
                controller.TaskPiste(TaskTyyppi.BuyAnyTrip, 1L);
                // Finishing movie 4 also unlocks shirt 111, unless it is already open.
                if (nro == 4 && !controller.pec.OnkoVaatettaAvattu("paita", 111))
                    controller.AvaaVaate("paita", 111, false);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class AchievementGenerator : GenericGenerator<WaitForSeconds>
    {
        internal int nro;
        internal PeliController controller;
        public AchievementGenerator(int nro, PeliController self_) {
            this.nro = nro;
            controller = self_;
        }
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new AchievementEnumerator(nro, controller);

        [Serializable]
        internal sealed class AchievementEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal float timeOut;
            internal float timeCurrent;
            internal int nro;
            internal PeliController controller;
            public AchievementEnumerator(int nro, PeliController self_) {
                this.nro = nro;
                controller = self_;
            }

            /// <summary>
            /// Waits in 0.5 s steps for controller.yhdistetty, then sets the achievement whether or
            /// not it connected. timeCurrent counts scheduled waits, not measured time. For
            /// example, if it never connects, the values run 0, 0.5 … 20.0 (still &lt;= 20) and
            /// then 20.5, so 41 waits pass, about 20.5 s, before AsetaAchievement runs.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        timeCurrent += 0.5f;
                        break;
                    default:
                        timeOut = 20f;
                        timeCurrent = 0f;
                        break;
                }

                if (!controller.yhdistetty && timeCurrent <= timeOut)
                    return Yield(2, new WaitForSeconds(0.5f));
                controller.AsetaAchievement(nro);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed partial class OdotusGenerator : GenericGenerator<WaitForSeconds>
    {
        internal PeliController controller;
        public OdotusGenerator(PeliController self_) => controller = self_;
        /// <summary>
        /// Each enumeration gets a new OdotusEnumerator bound to the same controller, so step state
        /// is never shared between runs.
        /// </summary>
        public override IEnumerator<WaitForSeconds> GetEnumerator() => new OdotusEnumerator(controller);

        [Serializable]
        internal sealed partial class OdotusEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal PeliController controller;
            public OdotusEnumerator(PeliController self_) => controller = self_;
        }
    }
}
