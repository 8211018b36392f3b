/*
 * Fades the alpha of a TextMesh or SpriteRenderer on the same object. Awake picks which one to use
 * and remembers its starting alpha. Start can run a configured fade after delay, and Fade, FadeIn
 * and FadeInOut step the alpha by 0.03 times nopeus every 0.02 seconds through aVari and
 * aVariMuutos. The counter fadeKierros lets a starting Fade make any running FadeIn stop.
 */
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FaderV2:MonoBehaviour {
    public float nopeus=1;
    public float delay;
    public AlkuAnimaatiot alussa;
    public bool opacity0Alussa;
    public bool opacity1Alussa;
    public bool tuhoaLopussa;
    public bool palautaLopussa;
    public bool rendPaallePois;

    public float alkuTila=0.3f;
    public float loppuTila=1;

    bool suurenee=true;
    bool lopeta;
    int i;
    int fadeKierros;
    float palautettavaArvo;
    object rend;

    Tyypit3 tyyppi;

    public virtual void Awake() {
        if(gameObject.GetComponent(typeof(TextMesh))!=null) {
            rend=gameObject.GetComponent<TextMesh>();
            // palautettavaArvo keeps the alpha at wake-up so palautaLopussa can restore it after a
            // fade; a TextMesh is used when both components exist.
            palautettavaArvo=((TextMesh)rend).color.a;
            tyyppi=Tyypit3.teksti;
        } else if((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))!=null) {
            rend=gameObject.GetComponent<SpriteRenderer>();
            palautettavaArvo=((SpriteRenderer)rend).color.a;
            tyyppi=Tyypit3.sprite;
        }
        // If both flags are set, opacity1Alussa wins because it is applied second.
        if(opacity0Alussa) aVari(0);
        if(opacity1Alussa) aVari(1);
    }
    public virtual IEnumerator Start() {
        yield return new WaitForSeconds(delay);
        if(alussa==AlkuAnimaatiot.fade) StartCoroutine(Fade());
        else if(alussa==AlkuAnimaatiot.fadeIn) FadeIn();
        else if(alussa==AlkuAnimaatiot.fadeInOut) StartCoroutine(FadeInOut(1));
    }
    public virtual IEnumerator Fade() {
        StopCoroutine("FadeIn");
        // Bumping the counter makes every FadeIn started before this call exit on its next step.
        fadeKierros++;
        if(rendPaallePois) MuutaRend(1);

        // Stops once alpha is at or below 0, which can land slightly under zero; at nopeus 1 from
        // alpha 1 that takes 34 steps, about 0.68 s.
        while(aVari()>0) {
            aVariMuutos(-0.03f*nopeus);
            yield return new WaitForSeconds(0.02f);
        }
        if(rendPaallePois) MuutaRend(0);
        if(tuhoaLopussa) Destroy(gameObject);
        else if(palautaLopussa) aVari(palautettavaArvo);

    }
    public virtual IEnumerator FadeIn(float loppuArvo) {
        StopCoroutine("Fade");
        int kierros=fadeKierros;
        if(rendPaallePois) MuutaRend(1);

        // Rises until loppuArvo is reached or passed; e.g. from 0.3 to 1 at nopeus 1 takes 24
        // steps, about 0.48 s.
        while(aVari()<loppuArvo) {
            if(kierros!=fadeKierros) yield break;
            aVariMuutos(0.03f*nopeus);
            yield return new WaitForSeconds(0.02f);
        }
        if(rendPaallePois) MuutaRend(1);
        if(tuhoaLopussa) Destroy(gameObject);
        else if(palautaLopussa) aVari(palautettavaArvo);
    }
    public virtual void FadeIn() => StartCoroutine(FadeIn(1));
    /// <summary>
    /// Runs a fade in to full alpha, holds for valikesto seconds, then fades out, with each stage
    /// waiting for the previous one to finish.
    /// </summary>
    public virtual IEnumerator FadeInOut(float valikesto) {
        StopCoroutine("FadeInOut");
        yield return StartCoroutine(FadeIn(1));
        yield return new WaitForSeconds(valikesto);
        yield return StartCoroutine(Fade());
    }
    public virtual void LopetaCoroutinet() {
        StopCoroutine("Fade");
        StopCoroutine("FadeIn");
    }
    public virtual void Lopeta() => lopeta=true;
    public virtual void Tuhoa() => Destroy(gameObject);
    /// <summary>
    /// 1 enables the Renderer; any other value disables it.
    /// </summary>
    public virtual void MuutaRend(int state) {
        if(state==1) GetComponent<Renderer>().enabled=true;
        else GetComponent<Renderer>().enabled=false;
    }
    public virtual void MuutaNopeus(float uusiNopeus) => nopeus=uusiNopeus;
    /// <summary>
    /// Adds change to the current alpha without clamping, so the value can pass 0 or 1.
    /// </summary>
    public virtual void aVariMuutos(float change) {
        float val;
        Color temp;
        if(tyyppi==Tyypit3.teksti) {
            val=((TextMesh)rend).color.a+change;

            temp=((TextMesh)rend).color;
            temp.a=val;
            ((TextMesh)rend).color=temp;
        } else if(tyyppi==Tyypit3.sprite) {
            val=((SpriteRenderer)rend).color.a+change;

            temp=((SpriteRenderer)rend).color;
            temp.a=val;
            ((SpriteRenderer)rend).color=temp;
        }
    }
    public virtual void aVari(float newVal) {
        float val;
        Color temp;
        if(tyyppi==Tyypit3.teksti) {
            val=newVal;

            temp=((TextMesh)rend).color;
            temp.a=val;
            ((TextMesh)rend).color=temp;
        } else if(tyyppi==Tyypit3.sprite) {
            val=newVal;

            temp=((SpriteRenderer)rend).color;
            temp.a=val;
            ((SpriteRenderer)rend).color=temp;
        }
    }
    /// <summary>
    /// Returns 0 for any type other than text or sprite.
    /// </summary>
    public virtual float aVari() {
        float val;
        if(tyyppi==Tyypit3.teksti) {
            val=((TextMesh)rend).color.a;
        } else if(tyyppi==Tyypit3.sprite) {
            val=((SpriteRenderer)rend).color.a;
        } else val=0;

        return val;
    }
}
