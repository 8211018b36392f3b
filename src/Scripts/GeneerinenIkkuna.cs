/*
 * Shows one titled message at a time in a window that slides in, waits and slides out. Viesti
 * waits while a message is showing or while LukitseAjaksi has locked the window, then starts
 * NaytaViesti. NaytaViesti moves ikkunaTr with SiirraObj using quadratic ease-out.
 */
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GeneerinenIkkuna:MonoBehaviour {
    public GameObject ikkunaObj;
    public Transform ikkunaTr;
    public TextMesh teksti;
    public TextMesh titleTeksti;

    public CameraControl cc;
    float siirtymakesto=0.5f;
    bool avattu;
    bool lukittu;

    public virtual IEnumerator Viesti(string title,string viesti,float kesto) {
        while(avattu || lukittu) yield return null;

        // StartCoroutine runs NaytaViesti up to its first yield at once, so avattu is already true
        // before any other waiting Viesti checks it in the same frame.
        StartCoroutine(NaytaViesti(title,viesti,kesto));
    }
    IEnumerator NaytaViesti(string title,string viesti,float kesto) {
        avattu=true;
        ikkunaObj.SetActive(true);
        teksti.text=viesti;
        titleTeksti.text=title;
        // Slides from local y 1.41 to 0 over siirtymakesto (0.5 s), or from 1.729 to 0.36 when
        // cc.IPhoneX() is true; the exit uses the same pair reversed.
        if(!cc.IPhoneX()) yield return StartCoroutine(SiirraObj(1.41f,0,siirtymakesto));
        else yield return StartCoroutine(SiirraObj(1.729f,0.36f,siirtymakesto));
        yield return new WaitForSeconds(kesto);
        if(!cc.IPhoneX()) yield return StartCoroutine(SiirraObj(0,1.41f,siirtymakesto));
        else yield return StartCoroutine(SiirraObj(0.36f,1.729f,siirtymakesto));
        ikkunaObj.SetActive(false);
        avattu=false;
    }
    public virtual void LukitseAjaksi(float kesto) {
        lukittu=true;
        // Each call schedules its own AvaaLukitus, so the earliest pending one clears the lock.
        Invoke("AvaaLukitus",kesto);
    }
    public virtual void AvaaLukitus() => lukittu=false;
    void AvaaRenderit(bool anim) {

    }
    IEnumerator TekstiFade(float alkuarvo,float loppuarvo,float kesto) {
        float t=0;
        float muutos=loppuarvo-alkuarvo;
        while(t<kesto) {
            float a=Tietoja.QuadrEasingOut(t,alkuarvo,muutos,kesto);

            Color temp=teksti.color;
            temp.a=a;
            teksti.color=temp;

            yield return null;
            t+=Time.deltaTime;
        }
    }
    IEnumerator SiirraObj(float alkuarvo,float loppuarvo,float kesto) {
        float t=0;
        float muutos=loppuarvo-alkuarvo;
        while(t<kesto) {
            float uusiY=Tietoja.QuadrEasingOut(t,alkuarvo,muutos,kesto);

            ikkunaTr.localPosition=new Vector3(ikkunaTr.localPosition.x,uusiY,ikkunaTr.localPosition.z);

            yield return null;
            t+=Time.deltaTime;
        }
    }
}
