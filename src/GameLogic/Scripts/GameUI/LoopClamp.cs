/*
 * Tweens a GameObject's local position, sprite or text colour, and scale between two states built
 * from its starting transform plus the offsets muutos1 and muutos2. A timer from 0 to 1 drives the
 * tween: Update calls Liikuta each frame, which moves the timer toward 1 in state liikkuu1 and
 * toward 0 in state liikkuu2. At either end MuutaSuunta chooses what comes next: reverse, wait for
 * the delay in an odottaa state until Jatka runs, count a finished loop, stop, reset or destroy
 * the object. PidennaAikaa can add extra waiting that Jatka uses up, and Timer lets a caller get a
 * message once the tween passes a given fraction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class LoopClamp : MonoBehaviour 
{
    public bool paalla;
    public float nopeus;
    public float kiihtyvyys;
    public float delay;
    public bool linearLiike;
    /// <summary>
    /// When true, reaching an end finishes the movement, as set by nollaaPerilla, pysahdyPerilla or
    /// tuhoaPerilla, instead of reversing.
    /// </summary>
    public bool yksiLiike;
    /// <summary>
    /// Number of full cycles before stopping in loop mode; 0 means loop forever.
    /// </summary>
    public int loopKerrat;
    public bool pysahdyPerilla;
    public bool nollaaPerilla;
    public bool tuhoaPerilla;
    /// <summary>
    /// Offset from the starting position to the point reached when the timer is 1; muutos2 is the
    /// offset for timer 0.
    /// </summary>
    public Vector3 muutos1;
    public Vector3 muutos2;
    /// <summary>
    /// Current state of the tween; it decides whether Liikuta advances, reverses or leaves the
    /// timer alone.
    /// </summary>
    public plTilat plTila;
    public bool kaytaLiiketta;
    public bool kaytaVaria;
    public bool kaytaKokoa;
    public bool kokoZVarmistus;
    public UnityEngine.Color vari1;
    public UnityEngine.Color vari2;
    public Vector2 kokoMuutos1;
    public Vector2 kokoMuutos2;
    public int omaTekstiLayer;
    /// <summary>
    /// Absolute targets computed by LaskeKohdat: kohta1 is reached at timer 1 and kohta2 at timer
    /// 0, and the kokoKohta fields are the matching scales.
    /// </summary>
    private Vector3 kohta1;
    private Vector3 kohta2;
    private Vector2 kokoKohta1;
    private Vector2 kokoKohta2;
    private UnityEngine.Color alkuVari;
    /// <summary>
    /// Start and end values on the axis that the eased backward movement checks to know when it has
    /// arrived.
    /// </summary>
    private float vertailu1;
    private float vertailu2;
    private bool xMuutosSuurempi;
    private float timer;
    /// <summary>
    /// Speed added so far by kiihtyvyys; only the nollaaPerilla reset clears it.
    /// </summary>
    private float kiihtyvyysKerroin;
    private Transform myTransform;
    private Vector2 pos;
    private SpriteRenderer rend;
    private TextMesh rend2;
    private Tyypit2 tyyppi;
    private int menneetKerrat;
    /// <summary>
    /// Up to two pending extra waits in seconds, used up by Jatka before the tween resumes.
    /// </summary>
    private float lisays1;
    private float lisays2;
    private float pr;
    /// <summary>
    /// Name of the method sent with SendMessage once the timer passes pr.
    /// </summary>
    private string funktioo;
        
    public LoopClamp()
    {
        paalla = true;
        nopeus = 1;
        linearLiike = true;
        plTila = plTilat.liikkuu1;
        kaytaLiiketta = true;
    }
    
    public virtual void Awake()
    {
        myTransform = gameObject.GetComponent<Transform>();
        // Targets are worked out once from the transform as it is at Awake; AsetaPaalla works them
        // out again from the transform's current value.
        if (kaytaLiiketta || kaytaKokoa)
        {
            LaskeKohdat();
        }
        if (kaytaVaria)
        {
            // When both renderers are present the SpriteRenderer wins; with neither, colour
            // changes have nothing to act on.
            if (GetComponent(typeof(SpriteRenderer)) != null)
            {
                rend = gameObject.GetComponent<SpriteRenderer>();
                tyyppi = Tyypit2.sprite;
                alkuVari = rend.color;
            }
            else
            {
                if (GetComponent(typeof(TextMesh)) != null)
                {
                    rend2 = gameObject.GetComponent<TextMesh>();
                    tyyppi = Tyypit2.teksti;
                    alkuVari = rend2.color;
                    // A non-zero omaTekstiLayer puts the text in that sorting order; 0 leaves the
                    // renderer's own order.
                    if (omaTekstiLayer != 0)
                    {
                        GetComponent<Renderer>().sortingOrder = omaTekstiLayer;
                    }
                }
            }
        }
    }
    
    public virtual void Update()
    {
        Liikuta();
    }
    
    public virtual void Liikuta()
    {
        if (!paalla)
        {
            return;
        }
        // Forward direction: the timer rises toward 1, moving from kohta2 toward kohta1.
        if (plTila == plTilat.liikkuu1)
        {
            float pehmeaAika;
            if (linearLiike)
            {
                if (kiihtyvyys == 0)
                {
                    timer = Mathf.Clamp(timer + Time.deltaTime * nopeus, 0f, 1f);
                }
                else
                {
                    // The extra speed grows by kiihtyvyys per second. Example: nopeus 1 and
                    // kiihtyvyys 2 give an extra speed of 1 after 0.5 s, so the timer then gains 2
                    // per second.
                    kiihtyvyysKerroin += kiihtyvyys * Time.deltaTime;
                    timer = Mathf.Clamp(timer + Time.deltaTime * (nopeus + kiihtyvyysKerroin), 0f, 1f);
                }
                if (kaytaLiiketta)
                {
                    myTransform.localPosition = Vector3.Lerp(kohta2, kohta1, timer);
                }
                if (kaytaVaria)
                {
                    if (tyyppi == Tyypit2.sprite)
                    {
                        rend.color = UnityEngine.Color.Lerp(vari1, vari2, timer);
                    }
                    else
                    {
                        if (tyyppi == Tyypit2.teksti)
                        {
                            rend2.color = UnityEngine.Color.Lerp(vari1, vari2, timer);
                        }
                    }
                }
                if (kaytaKokoa)
                {
                    // Casting the Vector2 to Vector3 sets scale z to 0 while size changes are in
                    // use.
                    myTransform.localScale = (Vector3)Vector2.Lerp(kokoKohta2, kokoKohta1, timer);
                }
                if (!(timer < 1f))
                {
                    MuutaSuunta(2);
                    // Restores scale z to 1 once the forward end is reached, undoing the zero z
                    // left by the Vector2 scale tween.
                    if (kaytaKokoa || kokoZVarmistus)
                    {
                        Vector3 skaala = myTransform.localScale;
                        skaala.z = 1f;
                        myTransform.localScale = skaala;
                    }
                }
            }
            else
            {
                timer = Mathf.Clamp(timer + Time.deltaTime * nopeus, 0f, 1f);
                // The square root eases the movement out: at timer 0.25 the object is already
                // halfway, at 0.5 about 71% of the way. Only position is eased; colour and size
                // are not touched in this mode.
                pehmeaAika = Mathf.Sqrt(timer);
                if (kaytaLiiketta)
                {
                    myTransform.localPosition = Vector3.Lerp(kohta2, kohta1, pehmeaAika);
                }
                if (!(timer < 1f))
                {
                    MuutaSuunta(2);
                }
            }
        }
        else
        {
            if (plTila == plTilat.liikkuu2)
            {
                if (linearLiike)
                {
                    // Backward linear movement retraces the same Lerp with the timer falling to 0,
                    // so it ends exactly at kohta2.
                    timer = Mathf.Clamp(timer - Time.deltaTime * nopeus, 0f, 1f);
                    if (kaytaLiiketta)
                    {
                        myTransform.localPosition = Vector3.Lerp(kohta2, kohta1, timer);
                    }
                    if (kaytaVaria)
                    {
                        if (tyyppi == Tyypit2.sprite)
                        {
                            rend.color = UnityEngine.Color.Lerp(vari1, vari2, timer);
                        }
                        else
                        {
                            if (tyyppi == Tyypit2.teksti)
                            {
                                rend2.color = UnityEngine.Color.Lerp(vari1, vari2, timer);
                            }
                        }
                    }
                    if (kaytaKokoa)
                    {
                        myTransform.localScale = (Vector3)Vector2.Lerp(kokoKohta2, kokoKohta1, timer);
                    }
                    if (!(timer > 0))
                    {
                        MuutaSuunta(1);
                    }
                }
                else
                {
                    // The coordinate is read before this frame's step, and the object closes a
                    // share of deltaTime × 3 × nopeus of the remaining gap each frame, so it slows
                    // as it nears kohta2 and does not get there exactly.
                    pos = (Vector2)myTransform.localPosition;
                    myTransform.localPosition = Vector3.Lerp(myTransform.localPosition, kohta2, Time.deltaTime * 3f * nopeus);
                    // The direction changes once the checked coordinate is below vertailu2 + 0.1.
                    // Example: with vertailu2 = 0 the switch comes when the coordinate drops under
                    // 0.1.
                    if (xMuutosSuurempi)
                    {
                        if (!(pos.x >= vertailu2 + 0.1f))
                        {
                            MuutaSuunta(1);
                        }
                    }
                    else
                    {
                        if (!(pos.y >= vertailu2 + 0.1f))
                        {
                            MuutaSuunta(1);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Restarts forward movement from the current timer. A pending delayed Jatka is cancelled so it
    /// cannot change the state later.
    /// </summary>
    public virtual void Kaynnista()
    {
        plTila = plTilat.liikkuu1;
        if (delay != 0)
        {
            CancelInvoke("Jatka");
        }
    }
    
    /// <summary>
    /// Stops the tween and rewinds the timer without moving the object back; AsetaAlkuun does that.
    /// </summary>
    public virtual void Pysayta()
    {
        plTila = plTilat.idle;
        timer = 0;
    }
    
    /// <summary>
    /// Starts backward movement from the current timer, cancelling any pending delayed Jatka like
    /// Kaynnista does.
    /// </summary>
    public virtual void Takaisin()
    {
        plTila = plTilat.liikkuu2;
        if (delay != 0)
        {
            CancelInvoke("Jatka");
        }
    }
    
    /// <summary>
    /// Called by Invoke after the delay; it waits out any extensions first only when some are
    /// pending.
    /// </summary>
    public virtual void Jatka()
    {
        if (lisays1 != 0 || lisays2 != 0)
        {
            StartCoroutine_Auto(Jatka(true));
        }
        else
        {
            StartCoroutine_Auto(Jatka(false));
        }
    }
    
    public virtual IEnumerator Jatka(bool odottelu)
    {
        if (odottelu)
        {
            // The loop keeps checking, so an extension added with PidennaAikaa while another is
            // being waited out is also used up before the tween resumes.
            while (lisays1 != 0 || lisays2 != 0)
            {
                if (lisays1 != 0)
                {
                    float odotus1 = lisays1;
                    lisays1 = 0;
                    yield return new WaitForSeconds(odotus1);
                }
                else
                {
                    if (lisays2 != 0)
                    {
                        float odotus2 = lisays2;
                        lisays2 = 0;
                        yield return new WaitForSeconds(odotus2);
                    }
                }
            }
        }
        // Only the two waiting states resume; if another call has already changed the state, it is
        // left as is.
        if (plTila == plTilat.odottaa1)
        {
            plTila = plTilat.liikkuu1;
        }
        else
        {
            if (plTila == plTilat.odottaa2)
            {
                plTila = plTilat.liikkuu2;
            }
        }
    }
    
    /// <summary>
    /// Places the object at the timer-0 position and scale; the tween state and timer are left
    /// unchanged.
    /// </summary>
    public virtual void AsetaAlkuun()
    {
        myTransform.localPosition = kohta2;
        myTransform.localScale = (Vector3)kokoKohta2;
    }
    
    public virtual void AsetaKoko(Vector2 uusiKoko)
    {
        myTransform.localScale = (Vector3)uusiKoko;
    }
    
    public virtual void AsetaKoko(Vector3 uusiKoko)
    {
        myTransform.localScale = uusiKoko;
    }
    
    public virtual void AsetaKohdatZ(float uusiArvo)
    {
        kohta1.z = uusiArvo;
        kohta2.z = uusiArvo;
    }
    
    /// <summary>
    /// Called with 2 when the forward end is reached and with 1 when the start is reached; the
    /// value matters only in loop mode.
    /// </summary>
    public virtual void MuutaSuunta(int uusiSuunta)
    {
        if (yksiLiike)
        {
            // Destroy takes effect at the end of the frame, so the remaining settings below still
            // run.
            if (tuhoaPerilla)
            {
                Destroy(this.gameObject);
            }
            // Jumps back to the start and begins the forward movement again, which repeats the
            // single movement without end.
            if (nollaaPerilla)
            {
                myTransform.localPosition = kohta2;
                plTila = plTilat.liikkuu1;
                kiihtyvyysKerroin = 0;
            }
            else
            {
                // Pauses in the waiting state of the opposite direction until Jatka is called; the
                // timer stays at the end value, so the move back starts from there.
                if (pysahdyPerilla)
                {
                    if (plTila == plTilat.liikkuu1)
                    {
                        plTila = plTilat.odottaa2;
                    }
                    else
                    {
                        plTila = plTilat.odottaa1;
                    }
                    return;
                }
                plTila = plTilat.idle;
            }
            // Because the timer is reset here, OnkoPaadyssa is false after a finished single
            // movement even though the object sits at the end.
            timer = 0;
        }
        else
        {
            if (uusiSuunta == 1)
            {
                timer = 0;
                // One cycle counts as forward plus back. Example: loopKerrat 3 stops on the third
                // return to the start and clears the counter for the next run.
                if (loopKerrat != 0)
                {
                    menneetKerrat++;
                    if (menneetKerrat >= loopKerrat)
                    {
                        plTila = plTilat.idle;
                        menneetKerrat = 0;
                        if (tuhoaPerilla)
                        {
                            Destroy(this.gameObject);
                        }
                        return;
                    }
                }
                if (delay == 0)
                {
                    plTila = plTilat.liikkuu1;
                }
                else
                {
                    // Waits for the delay in odottaa1 before going forward again; Jatka makes the
                    // switch.
                    plTila = plTilat.odottaa1;
                    Invoke("Jatka", delay);
                }
            }
            else
            {
                if (delay == 0)
                {
                    plTila = plTilat.liikkuu2;
                }
                else
                {
                    plTila = plTilat.odottaa2;
                    Invoke("Jatka", delay);
                }
            }
        }
    }
    
    /// <summary>
    /// Keeps at most two extensions; a third call while both are set is dropped.
    /// </summary>
    public virtual void PidennaAikaa(float lisays)
    {
        if (lisays1 == 0)
        {
            lisays1 = lisays;
        }
        else
        {
            if (lisays2 == 0)
            {
                lisays2 = lisays;
            }
        }
    }
    
    /// <summary>
    /// Targets are the current local position and scale plus the offsets. The eased backward check
    /// uses x when muutos1.x is larger than muutos1.y as signed values, otherwise y. Example:
    /// muutos1 (2, 1) picks x, and (-3, 0) picks y.
    /// </summary>
    public virtual void LaskeKohdat()
    {
        kohta1 = myTransform.localPosition + muutos1;
        kohta2 = myTransform.localPosition + muutos2;
        kokoKohta1 = (Vector2)(myTransform.localScale + (Vector3)kokoMuutos1);
        kokoKohta2 = (Vector2)(myTransform.localScale + (Vector3)kokoMuutos2);
        if (!(muutos1.x <= muutos1.y))
        {
            vertailu1 = kohta1.x;
            vertailu2 = kohta2.x;
            xMuutosSuurempi = true;
        }
        else
        {
            vertailu1 = kohta1.y;
            vertailu2 = kohta2.y;
            xMuutosSuurempi = false;
        }
    }
    
    /// <summary>
    /// Checks every 0.05 s, starting 0.05 s from now, whether the timer has gone past prosentti.
    /// </summary>
    public virtual void Timer(float prosentti, string funktio)
    {
        pr = prosentti;
        funktioo = funktio;
        InvokeRepeating("OnTimerValmis", 0.05f, 0.05f);
    }
    
    public virtual void OnTimerValmis()
    {
        // Fires only once the timer is strictly above pr, then stops the repeating check; if the
        // timer never passes pr the check keeps running.
        if (!(timer <= pr))
        {
            SendMessage(funktioo);
            CancelInvoke("OnTimerValmis");
        }
    }
    
    /// <summary>
    /// Restores the colour read in Awake.
    /// </summary>
    public virtual void AsetaAlkuVari()
    {
        if (tyyppi == Tyypit2.sprite)
        {
            rend.color = alkuVari;
        }
        else
        {
            if (tyyppi == Tyypit2.teksti)
            {
                rend2.color = alkuVari;
            }
        }
    }
    
    /// <summary>
    /// Changes only the alpha channel and keeps the RGB values.
    /// </summary>
    public virtual void AsetaVariA(float uusiVari)
    {
        if (tyyppi == Tyypit2.sprite)
        {
            UnityEngine.Color spriteVari = rend.color;
            spriteVari.a = uusiVari;
            rend.color = spriteVari;
        }
        else
        {
            if (tyyppi == Tyypit2.teksti)
            {
                UnityEngine.Color tekstiVari = rend2.color;
                tekstiVari.a = uusiVari;
                rend2.color = tekstiVari;
            }
        }
    }
    
    /// <summary>
    /// The targets are worked out again from the current transform before switching, so the offsets
    /// apply to wherever the object is now.
    /// </summary>
    public virtual void AsetaPaalla(bool uusiArvo)
    {
        LaskeKohdat();
        paalla = uusiArvo;
    }
    
    /// <summary>
    /// Total extra waiting still pending, in seconds.
    /// </summary>
    public virtual float HaeAikaLisays()
    {
        return lisays1 + lisays2;
    }
    
    public virtual float HaePaikkaY()
    {
        return myTransform.localPosition.y;
    }
    
    /// <summary>
    /// True only when the timer is exactly 1, which Mathf.Clamp gives at the forward end.
    /// </summary>
    public virtual bool OnkoPaadyssa()
    {
        return (timer != 1f ? 0 : 1) != 0;
    }
    
    public virtual void Main()
    {
    }
}
