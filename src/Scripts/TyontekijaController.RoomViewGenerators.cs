/*
 * Runs timed view refreshes and short staged animations for worker rooms as hand-written
 * state-machine enumerators, each nested in a generator that hands the owning TyontekijaController
 * to a fresh Enumerator. Every MoveNext branches on _state: the default branch (state 0) does
 * one-time setup such as finding scene objects by name and caching their components, states 2 and
 * 3 resume after a WaitForSeconds, and state 1 means finished. Three panel updaters count a cached
 * remaining value down by one per one-second wait and stop once their anchor object is inactive,
 * two of them also when nHuoneNro changes. The two queue generators poll with zero-second waits
 * until a busy flag on the controller is clear and viestitAlustettu is set, then start the
 * matching message coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class TyontekijaController : MonoBehaviour
{
    internal sealed partial class LayerinMuutosGenerator : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// Each call builds a new Enumerator from the generator's stored worker, room number,
        /// direction flag and controller, so enumerating the generator again restarts from the
        /// setup state rather than resuming.
        /// </summary>
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.LayerinMuutosGenerator.Enumerator(ihminen, nro, saavutaankoToihin, controller);
        }

        /// <summary>
        /// Keeps a walking worker's sorting layer tied to its vertical position while the room's
        /// huonetila is 3, rechecking every 0.1 seconds, and then fixes the layer at -211 and
        /// finishes.
        /// </summary>
        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Walker count read once at setup from toihinKavelevat or poisKavelevat; it is added
            /// to every layer value computed later and is not re-read while looping, so later
            /// changes to those counters do not affect this worker.
            /// </summary>
            internal int kavelijat;
            internal Ihminen ihminen;
            internal int huoneNro;
            internal bool saavutaankoToihin;
            internal TyontekijaController controller;

            public Enumerator(Ihminen itt, int nro, bool saavutaankoToihin, TyontekijaController self_)
            {
                ihminen = itt;
                huoneNro = nro;
                this.saavutaankoToihin = saavutaankoToihin;
                controller = self_;
            }

            /// <summary>
            /// State 1 ends at once; states 2 and 3 both fall through to the room check; any other
            /// state (the initial 0) takes the snapshot and waits 0.1 s first, so the first layer
            /// change comes one wait after starting.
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
                    default:
                        // The direction flag picks which controller counter supplies the offset.
                        if (saavutaankoToihin)
                        {
                            kavelijat = controller.toihinKavelevat;
                        }
                        else
                        {
                            kavelijat = controller.poisKavelevat;
                        }
                        return Yield(2, new WaitForSeconds(0.1F));
                }

                // The room state is re-read on every pass, so a change away from 3 ends the loop
                // on the next 0.1 s tick at the latest.
                if (controller.huoneet[huoneNro].huonetila == 3)
                {
                    // Lower positions give higher layers; for example y = -4.005 and kavelijat = 2
                    // gives 400.5 - 350 + 2 = 52.5, which the int cast truncates toward zero to
                    // 52.
                    ihminen.AsetaLayer((int)(ihminen.myTransform.position.y * -100 - 350 + kavelijat));
                    // Resuming in state 3 lands in the same check as state 2, so the two states
                    // behave identically.
                    return Yield(3, new WaitForSeconds(0.1F));
                }

                // YieldDefault stores state 1 with a default Current, and returning false tells
                // the caller the sequence is over.
                ihminen.AsetaLayer(-211);
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Refreshes the training panel once per second until its time object is hidden; koulutuksessa
    /// selects the room being trained.
    /// </summary>
    [Serializable]
    internal sealed class PaivitaKoulutuksessaGenerator : GenericGenerator<WaitForSeconds>
    {
        internal TyontekijaController controller;

        public PaivitaKoulutuksessaGenerator(TyontekijaController self_)
        {
            controller = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.PaivitaKoulutuksessaGenerator.Enumerator(controller);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Copied from the worker's koulutustaJaljella at setup and then decremented only in
            /// this local field, so the stored value on the worker is not changed here.
            /// </summary>
            internal int jaljella;
            /// <summary>
            /// Divisor for the bar length; the division is in float, so a kesto of 0 yields
            /// Infinity or NaN rather than an exception.
            /// </summary>
            internal int kesto;
            internal GameObject aikaObjekti;
            internal TextMesh aikaTeksti;
            internal TextMesh skipTeksti;
            internal TextMesh nimiTeksti;
            internal StatsBar palkki;
            internal TyontekijaController controller;

            public Enumerator(TyontekijaController self_)
            {
                controller = self_;
            }

            /// <summary>
            /// On resume (state 2) the count drops before the redraw, so the first draw shows the
            /// stored value and each later one a value one lower.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        jaljella--;
                        break;
                    default:
                        // The room number is turned into a worker index with
                        // HaeHuoneenTyontekijaNro; the same lookup is repeated for each field read
                        // below.
                        controller.AsetaMallinVaatteet("Koulutus_Malli2", controller.HaeHuoneenTyontekijaNro(controller.koulutuksessa));
                        jaljella = controller.iOmat[controller.HaeHuoneenTyontekijaNro(controller.koulutuksessa)].tyo.koulutustaJaljella;
                        kesto = controller.iOmat[controller.HaeHuoneenTyontekijaNro(controller.koulutuksessa)].tyo.koulutusAika;
                        // GameObject.Find only returns active objects, so this setup needs the
                        // training view already open or the component casts below dereference
                        // null.
                        aikaObjekti = GameObject.Find("Koulutus_Aika");
                        aikaTeksti = (TextMesh)aikaObjekti.GetComponent(typeof(TextMesh));
                        skipTeksti = (TextMesh)GameObject.Find("Koulutus_Skipteksti").GetComponent(typeof(TextMesh));
                        // The task sprite and name set next index koulutustehtavat with
                        // nKoulutusTehtava - 1, so that field is one-based: a value of 1 selects
                        // element 0.
                        nimiTeksti = (TextMesh)GameObject.Find("Koulutus_Nimi").GetComponent(typeof(TextMesh));
                        ((SpriteRenderer)GameObject.Find("Koulutus_Valokuva").GetComponent(typeof(SpriteRenderer))).sprite = controller.HaeHuoneenAmmattiValokuva(controller.koulutuksessa);
                        ((SpriteRenderer)GameObject.Find("Koulutus_Sprite").GetComponent(typeof(SpriteRenderer))).sprite = controller.koulutustehtavat[controller.nKoulutusTehtava - 1].sprite;
                        ((TextMesh)GameObject.Find("Koulutus_Tyotehtava").GetComponent(typeof(TextMesh))).text = controller.koulutustehtavat[controller.nKoulutusTehtava - 1].nimi;
                        palkki = (StatsBar)GameObject.Find("Koulutus_Bar").GetComponent(typeof(StatsBar));
                        nimiTeksti.text = controller.HaeHuoneenTyontekijanNimi(controller.koulutuksessa);
                        // The gold border is shown only when the trained worker is a golden
                        // worker, and hidden otherwise.
                        controller.kultareunaPaivitaKoulutus.SetActive(controller.iOmat[controller.HaeHuoneenTyontekijaNro(controller.koulutuksessa)].tyo.OnkoGoldenWorker());
                        break;
                }

                // A hidden time object ends the loop; reopening the panel needs a new enumerator,
                // since this one stays in state 1.
                if (aikaObjekti.activeInHierarchy)
                {
                    // Concatenating with string.Empty converts the returned value to text.
                    aikaTeksti.text = string.Empty + controller.LaskeAika(jaljella);
                    skipTeksti.text = string.Empty + controller.pc.AikaSeteleiksi3(jaljella);
                    // Multiplying by 1F forces float division: jaljella 30 and kesto 120 give
                    // 0.25, where integer division would give 0.
                    palkki.AsetaPituus(jaljella * 1F / kesto);
                    return Yield(2, new WaitForSeconds(1F));
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Refreshes the in-use room panel once per second for the room selected by nHuoneNro when
    /// setup ran.
    /// </summary>
    [Serializable]
    internal sealed class PaivitaAikaGenerator : GenericGenerator<WaitForSeconds>
    {
        internal TyontekijaController controller;

        public PaivitaAikaGenerator(TyontekijaController self_)
        {
            controller = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.PaivitaAikaGenerator.Enumerator(controller);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Last formatted time, written to controller.tyoAikaTeksti, which is a field on the
            /// controller rather than one found during setup.
            /// </summary>
            internal string aika;
            internal int jaljella;
            internal int kesto;
            internal GameObject aikaObjekti;
            /// <summary>
            /// Room snapshot taken at setup; the loop compares it with the live nHuoneNro, so
            /// selecting another room stops this enumerator even while the panel stays visible.
            /// </summary>
            internal int huone;
            internal StatsBar palkki;
            internal TextMesh skipTeksti;
            internal TextMesh tehtavaTeksti;
            internal TextMesh nimiTeksti;
            internal SpriteRenderer tehtavaSprite;
            internal TextMesh levelTeksti;
            internal StatsBar levelPalkki;
            internal TyontekijaController controller;

            public Enumerator(TyontekijaController self_)
            {
                controller = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        jaljella--;
                        break;
                    default:
                        // Remaining and total time come from the worker's tyoAikaJaljella and
                        // tyoAika; only the local copy counts down afterwards.
                        jaljella = controller.iOmat[controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro)].tyo.tyoAikaJaljella;
                        kesto = controller.iOmat[controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro)].tyo.tyoAika;
                        aikaObjekti = GameObject.Find("aikaTeksti");
                        huone = controller.nHuoneNro;
                        palkki = (StatsBar)GameObject.Find("Kaytossa_Bar").GetComponent(typeof(StatsBar));
                        skipTeksti = (TextMesh)GameObject.Find("Kaytossa_Skipteksti").GetComponent(typeof(TextMesh));
                        tehtavaTeksti = (TextMesh)GameObject.Find("Kaytossa_Tyotehtava").GetComponent(typeof(TextMesh));
                        tehtavaTeksti.text = controller.HaeHuoneenTehtavaNimi(controller.nHuoneNro);
                        nimiTeksti = (TextMesh)GameObject.Find("Kaytossa_Nimi").GetComponent(typeof(TextMesh));
                        // This overload takes no room argument, unlike the training panel's call
                        // with koulutuksessa.
                        nimiTeksti.text = controller.HaeHuoneenTyontekijanNimi();
                        tehtavaSprite = (SpriteRenderer)GameObject.Find("Kaytossa_Sprite").GetComponent(typeof(SpriteRenderer));
                        // The task sprite is picked by the room's profession index and then by its
                        // task index within that profession.
                        tehtavaSprite.sprite = controller.ammatit[controller.HaeHuoneenAmmatti(controller.nHuoneNro)].tyoTehtavat[controller.HaeHuoneenTehtavaNro(controller.nHuoneNro)].sprite;
                        levelTeksti = (TextMesh)GameObject.Find("Kaytossa_Levelteksti").GetComponent(typeof(TextMesh));
                        levelPalkki = (StatsBar)GameObject.Find("Kaytossa_Levelbar").GetComponent(typeof(StatsBar));
                        // The same prefix colour is applied to the level text, the level bar and
                        // the frame sprite, so they always match.
                        levelTeksti.color = controller.HaeHuoneenEtuliiteVari(controller.nHuoneNro);
                        levelPalkki.MuutaVari(controller.HaeHuoneenEtuliiteVari(controller.nHuoneNro));
                        ((SpriteRenderer)GameObject.Find("Kaytossa_Reunat").GetComponent(typeof(SpriteRenderer))).color = controller.HaeHuoneenEtuliiteVari(controller.nHuoneNro);
                        ((SpriteRenderer)GameObject.Find("Kaytossa_Valokuva").GetComponent(typeof(SpriteRenderer))).sprite = controller.HaeHuoneenAmmattiValokuva(controller.nHuoneNro);
                        // Dresses the panel's model with the current room worker's clothes once,
                        // at setup.
                        controller.AsetaMallinVaatteet("Kaytossa_Malli", controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro));
                        controller.kultareunaKaytossa.SetActive(controller.iOmat[controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro)].tyo.OnkoGoldenWorker());
                        break;
                }

                // Both conditions must hold on every tick: the same room is still selected and the
                // time object is active.
                if (controller.nHuoneNro == huone && aikaObjekti.activeInHierarchy)
                {
                    aika = controller.LaskeAika(jaljella);
                    controller.tyoAikaTeksti.text = aika;
                    // The two-argument variant with true is used here, while the training and rest
                    // panels call AikaSeteleiksi3 and AikaSeteleiksi.
                    skipTeksti.text = string.Empty + controller.pc.AikaSeteleiksi2(jaljella, true);
                    // Level and experience are re-read from the controller every tick, unlike the
                    // time, which comes from the local countdown.
                    levelTeksti.text = string.Empty + controller.HaeHuoneenTyontekijanLevel();
                    palkki.AsetaPituus(jaljella * 1F / kesto);
                    levelPalkki.AsetaPituus(controller.HaeHuoneenTyontekijanExpProsentti());
                    return Yield(2, new WaitForSeconds(1F));
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// While the arrival text object is active, moves Camera2 to follow the worker of the selected
    /// room on every resume and shows an arrival or going-home message.
    /// </summary>
    [Serializable]
    internal sealed class PaivitaKavellaanGenerator : GenericGenerator<WaitForSeconds>
    {
        internal TyontekijaController controller;

        public PaivitaKavellaanGenerator(TyontekijaController self_)
        {
            controller = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.PaivitaKavellaanGenerator.Enumerator(controller);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal TextMesh ylaTeksti;
            internal GameObject saapumisObjekti;
            internal TextMesh saapumisTeksti;
            /// <summary>
            /// Message shared by the arrival text and the Kavellaan_Tekstia text; it is reset to
            /// null at setup before one branch fills it.
            /// </summary>
            internal string viesti;
            internal string nimi;
            internal TextMesh tekstia;
            internal int tyontekija;
            internal Transform kamera;
            internal TyontekijaController controller;

            public Enumerator(TyontekijaController self_)
            {
                controller = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        controller.AsetaMallinVaatteet("Kavellaan_Malli", controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro));
                        ylaTeksti = (TextMesh)GameObject.Find("Kavellaan_Ylateksti").GetComponent(typeof(TextMesh));
                        saapumisObjekti = GameObject.Find("ToArriveTeksti");
                        saapumisTeksti = (TextMesh)saapumisObjekti.GetComponent(typeof(TextMesh));
                        viesti = null;
                        nimi = controller.iOmat[controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro)].tyo.nimi;
                        tekstia = (TextMesh)GameObject.Find("Kavellaan_Tekstia").GetComponent(typeof(TextMesh));
                        // Only the going-home branch sets ylaTeksti; when toissa is true the top
                        // text keeps whatever it already showed.
                        if (controller.iOmat[controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro)].tyo.toissa)
                        {
                            // The newline splits the message into two lines, "Waiting" with the
                            // name and then "to arrive".
                            viesti = "Waiting " + nimi + "\nto arrive";
                        }
                        else
                        {
                            ylaTeksti.text = nimi;
                            viesti = nimi + "\nGoing home";
                        }
                        saapumisTeksti.text = viesti;
                        // Worker index cached once, so the camera keeps following this worker even
                        // if nHuoneNro changes later.
                        tyontekija = controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro);
                        kamera = (Transform)GameObject.Find("Camera2").GetComponent(typeof(Transform));
                        tekstia.text = viesti;
                        break;
                }

                // Loop runs until the arrival text object is deactivated; there is no room check
                // here.
                if (saapumisObjekti.activeInHierarchy)
                {
                    // The camera first jumps to the worker, then its z is fixed and its x clamped;
                    // y follows the worker freely.
                    kamera.position = controller.iOmat[tyontekija].myTransform.position;
                    // Vector3 is a struct, so the position is copied, changed and assigned back;
                    // changing paikka alone would not move the camera.
                    Vector3 paikka = kamera.position;
                    paikka.z = -3.519314F;
                    kamera.position = paikka;
                    paikka = kamera.position;
                    // Example: a worker at x -50 puts the camera at -42.73958, while one at x -40
                    // leaves x at -40.
                    paikka.x = Mathf.Clamp(kamera.position.x, -42.73958F, -37.28349F);
                    kamera.position = paikka;
                    // A zero-second wait resumes on a later frame, so the camera is repositioned
                    // about once per frame.
                    return Yield(2, new WaitForSeconds(0F));
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Refreshes the rest panel once per second while its time object is active and the same room
    /// is still selected.
    /// </summary>
    [Serializable]
    internal sealed class PaivitaLevataanGenerator : GenericGenerator<WaitForSeconds>
    {
        internal TyontekijaController controller;

        public PaivitaLevataanGenerator(TyontekijaController self_)
        {
            controller = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.PaivitaLevataanGenerator.Enumerator(controller);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal int huone;
            internal int jaljella;
            internal int kesto;
            internal GameObject aikaObjekti;
            internal TextMesh aikaTeksti;
            internal TextMesh skipTeksti;
            internal TextMesh nimiTeksti;
            internal StatsBar palkki;
            internal TyontekijaController controller;

            public Enumerator(TyontekijaController self_)
            {
                controller = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        jaljella--;
                        break;
                    default:
                        controller.AsetaMallinVaatteet("Levataan_Malli", controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro));
                        huone = controller.nHuoneNro;
                        // Remaining rest comes from the room-based getter, total rest from the
                        // worker-index getter; both describe the selected room's worker.
                        jaljella = controller.HaeHuoneenTyontekijanJaljellaOlevaLepoaika();
                        kesto = controller.HaeTyontekijanLepoaika(controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro));
                        aikaObjekti = GameObject.Find("Levataan_Aika");
                        aikaTeksti = (TextMesh)aikaObjekti.GetComponent(typeof(TextMesh));
                        skipTeksti = (TextMesh)GameObject.Find("Levataan_Skipteksti").GetComponent(typeof(TextMesh));
                        nimiTeksti = (TextMesh)GameObject.Find("Levataan_Nimi").GetComponent(typeof(TextMesh));
                        ((SpriteRenderer)GameObject.Find("Lepaa_Valokuva").GetComponent(typeof(SpriteRenderer))).sprite = controller.HaeHuoneenAmmattiValokuva(controller.nHuoneNro);
                        palkki = (StatsBar)GameObject.Find("Levataan_Bar").GetComponent(typeof(StatsBar));
                        nimiTeksti.text = controller.HaeHuoneenTyontekijanNimi();
                        controller.kultareunaLevataan.SetActive(controller.iOmat[controller.HaeHuoneenTyontekijaNro(controller.nHuoneNro)].tyo.OnkoGoldenWorker());
                        break;
                }

                if (controller.nHuoneNro == huone && aikaObjekti.activeInHierarchy)
                {
                    aikaTeksti.text = string.Empty + controller.LaskeAika(jaljella);
                    // Skip text uses the plain AikaSeteleiksi here, unlike the in-use and training
                    // panels.
                    skipTeksti.text = string.Empty + controller.pc.AikaSeteleiksi(jaljella);
                    // Same float division as the other bars; for example jaljella 45 and kesto 60
                    // give 0.75.
                    palkki.AsetaPituus(jaljella * 1F / kesto);
                    return Yield(2, new WaitForSeconds(1F));
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Fills the worker inspection card once, then refreshes only its experience bar every second
    /// while the bar object is active.
    /// </summary>
    [Serializable]
    internal sealed class PaivitaTarkasteluGenerator : GenericGenerator<WaitForSeconds>
    {
        internal TyontekijaController controller;

        public PaivitaTarkasteluGenerator(TyontekijaController self_)
        {
            controller = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.PaivitaTarkasteluGenerator.Enumerator(controller);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Taken from nTyoNro, a worker index, rather than a room number as in the other
            /// panels.
            /// </summary>
            internal int tyontekija;
            internal int ammatti;
            /// <summary>
            /// Room derived from the worker; it is used here only to pick the prefix colour.
            /// </summary>
            internal int huone;
            internal TextMesh[] tekstit;
            internal int indeksi;
            internal string nimi;
            internal bool ilmainenKaytetty;
            internal GameObject palkkiObjekti;
            internal StatsBar palkki;
            internal TyontekijaController controller;

            public Enumerator(TyontekijaController self_)
            {
                controller = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        tyontekija = controller.nTyoNro;
                        ammatti = controller.iOmat[tyontekija].tyo.ammattiNro;
                        huone = controller.HaeTyontekijanHuone(tyontekija);
                        tekstit = controller.tarkasteluObject.GetComponentsInChildren<TextMesh>();
                        indeksi = 0;
                        // Child text meshes are matched by GameObject name; children with other
                        // names are left as they are, and children that share a name all get the
                        // same text.
                        while (indeksi < tekstit.Length)
                        {
                            nimi = tekstit[indeksi].gameObject.name;
                            if (nimi == "Nimi")
                            {
                                tekstit[indeksi].text = string.Empty + controller.iOmat[tyontekija].tyo.nimi;
                            }
                            else if (nimi == "Etuliite")
                            {
                                tekstit[indeksi].text = string.Empty + controller.etuliitteet[controller.iOmat[tyontekija].tyo.etuliite].etuLiite;
                                // Text colour is one of two fixed Color32 values: the second for
                                // golden workers, the first otherwise.
                                tekstit[indeksi].color = !controller.iOmat[tyontekija].tyo.OnkoGoldenWorker() ? new Color32(187, 167, 158, 255) : new Color32(216, 164, 52, 255);
                            }
                            else if (nimi == "Ammatti")
                            {
                                tekstit[indeksi].text = string.Empty + controller.HaeAmmattiNimi(ammatti);
                            }
                            else if (nimi == "Levelteksti")
                            {
                                tekstit[indeksi].text = string.Empty + controller.iOmat[tyontekija].tyo.level;
                                tekstit[indeksi].color = controller.HaeHuoneenEtuliiteVari(huone);
                            }
                            indeksi++;
                        }
                        controller.AsetaMallinVaatteet("Malli_Tarkastelu", tyontekija);
                        // A stored value of exactly 1 counts as used; a missing key reads as 0,
                        // meaning not used, and the flag only affects the price text built below.
                        ilmainenKaytetty = PlayerPrefs.GetInt("GoldenFreeUsed", 0) == 1;
                        palkkiObjekti = GameObject.Find("Tarkastelu_Bar");
                        palkki = (StatsBar)palkkiObjekti.GetComponent(typeof(StatsBar));
                        palkki.MuutaVari(controller.HaeHuoneenEtuliiteVari(huone));
                        ((SpriteRenderer)GameObject.Find("Tarkastelu_Reunat").GetComponent(typeof(SpriteRenderer))).color = controller.HaeHuoneenEtuliiteVari(huone);
                        // Card sprite index 0 is used for normal workers and 1 for golden ones, so
                        // tarkasteluSpritet needs at least two entries.
                        controller.tarkasteluKortti.sprite = !controller.iOmat[tyontekija].tyo.OnkoGoldenWorker() ? controller.tarkasteluSpritet[0] : controller.tarkasteluSpritet[1];
                        // With no prestige and level below 39 the upgrade button is hidden and the
                        // price cleared; reaching level 39 or any prestige switches to the else
                        // branch.
                        if (controller.pc.HaePrestigeKerrat() == 0 && controller.pc.level < 39)
                        {
                            controller.kultaUpgradeNappi.SetActive(false);
                            ((TextMesh)GameObject.Find("Tarkastelu_KultaHinta").GetComponent(typeof(TextMesh))).text = string.Empty;
                        }
                        else
                        {
                            // The button and price appear only for workers who are not yet golden;
                            // golden workers get a hidden button and empty price.
                            controller.kultaUpgradeNappi.SetActive(!controller.iOmat[tyontekija].tyo.OnkoGoldenWorker());
                            ((TextMesh)GameObject.Find("Tarkastelu_KultaHinta").GetComponent(typeof(TextMesh))).text = string.Empty + (!controller.iOmat[tyontekija].tyo.OnkoGoldenWorker() ? controller.HaeGoldenWorkerHintateksti(tyontekija, ilmainenKaytetty) : string.Empty);
                        }
                        break;
                }

                // Only the experience bar changes per tick; texts and colours stay as set during
                // setup.
                if (palkkiObjekti.activeInHierarchy)
                {
                    palkki.AsetaPituus(controller.HaeTyontekijanExpProsentti());
                    return Yield(2, new WaitForSeconds(1F));
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// While the hired-workers view is active, updates level text, experience bar and state sprite
    /// for each occupied room slot every second.
    /// </summary>
    [Serializable]
    internal sealed class PaivitaTyoObjenTietojaGenerator : GenericGenerator<WaitForSeconds>
    {
        internal TyontekijaController controller;

        public PaivitaTyoObjenTietojaGenerator(TyontekijaController self_)
        {
            controller = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.PaivitaTyoObjenTietojaGenerator.Enumerator(controller);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal int rivi;
            internal int sarake;
            internal int huone;
            internal HiredWorkersObjekti objekti;
            internal int tyontekija;
            internal TyontekijaController controller;

            public Enumerator(TyontekijaController self_)
            {
                controller = self_;
            }

            /// <summary>
            /// There is no separate setup branch: the first call and each resume run the same full
            /// grid pass.
            /// </summary>
            public override bool MoveNext()
            {
                if (_state == 1)
                {
                    return false;
                }

                // The grid is refreshed only while tyoNakymat[1] is active; otherwise the
                // enumerator ends.
                if (controller.pc.tyoNakymat[1].activeInHierarchy)
                {
                    rivi = 0;
                    while (rivi < controller.workersRivi.Count)
                    {
                        sarake = 0;
                        // Each row object holds three slots, matching the three columns walked
                        // here.
                        while (sarake < 3)
                        {
                            // Rooms are one-based: row 0 column 0 maps to room 1, and row 2 column
                            // 1 maps to 2 * 3 + 1 + 1 = 8.
                            huone = rivi * 3 + sarake + 1;
                            objekti = controller.workersRivi[rivi].objt[sarake];
                            // Only rooms with huonetila above 1 are refreshed; other slots keep
                            // whatever they showed before.
                            if (controller.huoneet[huone].huonetila > 1)
                            {
                                tyontekija = controller.huoneet[huone].tyontekijaNro;
                                objekti.levelteksti.text = string.Empty + controller.iOmat[tyontekija].tyo.level;
                                objekti.levelBar.AsetaPituus(controller.HaeTyontekijanExpProsentti(tyontekija));
                                // The state value itself indexes tyotilaSpritet, so the array
                                // needs an entry for every state that passes the check.
                                objekti.tilaSr.sprite = controller.tyotilaSpritet[controller.huoneet[huone].huonetila];
                            }
                            sarake++;
                        }
                        rivi++;
                    }
                    return Yield(2, new WaitForSeconds(1F));
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Waits until no ready message is showing and messages are initialised, then starts the ready
    /// message for worker nro.
    /// </summary>
    [Serializable]
    internal sealed class ValmisViestiJonoGenerator : GenericGenerator<WaitForSeconds>
    {
        internal int nro;
        internal TyontekijaController controller;

        public ValmisViestiJonoGenerator(int nro, TyontekijaController self_)
        {
            this.nro = nro;
            controller = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.ValmisViestiJonoGenerator.Enumerator(nro, controller);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal int nro;
            internal TyontekijaController controller;

            public Enumerator(int nro, TyontekijaController self_)
            {
                this.nro = nro;
                controller = self_;
            }

            public override bool MoveNext()
            {
                if (_state == 1)
                {
                    return false;
                }

                // Polls with zero-second waits for as long as either condition holds, with no time
                // limit.
                if (controller.valmisviestiPaalla || !controller.viestitAlustettu)
                {
                    return Yield(2, new WaitForSeconds(0F));
                }

                // The message coroutine is started and this queue ends at once, without waiting
                // for the message to finish.
                controller.StartCoroutine_Auto(controller.KaynnistaValmisViesti(nro));
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Shows "&lt;name&gt; is ready", holds it 2.5 seconds, runs the reverse movement, and clears
    /// the busy flag 0.4 seconds later.
    /// </summary>
    [Serializable]
    internal sealed class ValmisViestiGenerator : GenericGenerator<WaitForSeconds>
    {
        internal int nro;
        internal TyontekijaController controller;

        public ValmisViestiGenerator(int nro, TyontekijaController self_)
        {
            this.nro = nro;
            controller = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.ValmisViestiGenerator.Enumerator(nro, controller);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal string nimi;
            internal int nro;
            internal TyontekijaController controller;

            public Enumerator(int nro, TyontekijaController self_)
            {
                this.nro = nro;
                controller = self_;
            }

            public override bool MoveNext()
            {
                // The flag is set at the start of the default branch, so waiting queues keep
                // polling for the whole show-hold-hide sequence.
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // The second run uses the same offset with the opposite sign, and
                        // LaskeKohdat recomputes the targets before Kaynnista starts the movement.
                        controller.valmisviesti.muutos1.x = 3.6F;
                        controller.valmisviesti.LaskeKohdat();
                        controller.valmisviesti.Kaynnista();
                        return Yield(3, new WaitForSeconds(0.4F));
                    case 3:
                        // Clearing the flag lets the next waiting queue start its message on its
                        // next poll.
                        controller.valmisviestiPaalla = false;
                        YieldDefault(1);
                        return false;
                    default:
                        controller.valmisviestiPaalla = true;
                        // nro is a worker index into iOmat, not a room number.
                        nimi = controller.iOmat[nro].tyo.nimi;
                        controller.valmisviestiTeksti.text = nimi + " is ready";
                        // The offset must be set before LaskeKohdat, since the targets are
                        // recomputed from it before Kaynnista runs.
                        controller.valmisviesti.muutos1.x = -3.6F;
                        controller.valmisviesti.LaskeKohdat();
                        controller.valmisviesti.Kaynnista();
                        return Yield(2, new WaitForSeconds(2.5F));
                }
            }
        }
    }

    /// <summary>
    /// Plays a sound once when created, then waits like the ready-message queue before starting the
    /// rest message for worker nro.
    /// </summary>
    [Serializable]
    internal sealed class LepoViestiJonoGenerator : GenericGenerator<WaitForSeconds>
    {
        internal int nro;
        internal TyontekijaController controller;

        public LepoViestiJonoGenerator(int nro, TyontekijaController self_)
        {
            this.nro = nro;
            controller = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TyontekijaController.LepoViestiJonoGenerator.Enumerator(nro, controller);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal int nro;
            internal TyontekijaController controller;

            public Enumerator(int nro, TyontekijaController self_)
            {
                this.nro = nro;
                controller = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        // Sound 10 plays at setup, even if the rest message itself has to wait for
                        // lepoviestiPaalla to clear.
                        controller.pc.SoitaAani(10);
                        break;
                }

                // Polls every frame while a rest message is showing or messages are not
                // initialised yet.
                if (controller.lepoviestiPaalla || !controller.viestitAlustettu)
                {
                    return Yield(2, new WaitForSeconds(0F));
                }

                // Starts the rest message coroutine and ends the queue without waiting for it to
                // finish.
                controller.StartCoroutine_Auto(controller.KaynnistaLepoViesti(nro));
                YieldDefault(1);
                return false;
            }
        }
    }
}
