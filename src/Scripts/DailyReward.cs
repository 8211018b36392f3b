/*
 * Runs the daily-reward popup. AsetaLaatikko shows the reward box with its day number and the
 * sprites of the tier picked by HaeRewardsLaatikko, then AsetaLaatikonPaikka places and layers it
 * from a PeliController layout entry. OnLaatikkoPainettu stops the box animation and hides the
 * box. AsetaRewardTekstit fades in the amounts of a Palkinto, NollaaPalkintoTekstit clears them,
 * and IkkunanAnimaatio slides the DailyRewards object into view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DailyReward:MonoBehaviour {
    public PeliController pc;

    public GameObject laatikko;
    public SpriteRenderer laatikkoGrafiikka;
    public SpriteAnimaatio laatikkoAnim;
    public TextMesh laatikkoPaivaTeksti;
    public Transform tekstiGrafiikkaTr;
    public SpriteRenderer[] ruudut;

    public RewardLaatikko[] rewardLaatikot;
    public DReward[] tier2Rewardit;
    public TextMesh[] palkintotekstit;
    public FaderV2[] palkintoSpriteFaders;

    public virtual void AsetaLaatikko(int paiviaYht) {
        laatikko.SetActive(true);
        laatikkoPaivaTeksti.text=string.Empty+(paiviaYht+1);
        // The shown day is paiviaYht+1, so a paiviaYht of 99 displays 100 and takes this branch,
        // which gives three digits a smaller scale and a shifted position.
        if(paiviaYht+1>=100) {
            laatikkoPaivaTeksti.gameObject.GetComponent<Transform>().localScale=new Vector3(0.010856f,0.010856f,1);
            laatikkoPaivaTeksti.gameObject.GetComponent<Transform>().localPosition=new Vector3(0.0777f,-0.037f,-0.131f);
        }
        RewardLaatikko l=HaeRewardsLaatikko(paiviaYht);
        laatikkoGrafiikka.sprite=l.spritet[0];
        laatikkoAnim.spritet=l.spritet;
        laatikkoAnim.Kaynnista();
        tekstiGrafiikkaTr.localPosition=new Vector3(tekstiGrafiikkaTr.localPosition.x,l.tekstiGrafiikkaPosY,tekstiGrafiikkaTr.localPosition.z);

        AsetaLaatikonPaikka();
    }
    public virtual void AsetaLaatikonPaikka() {
        Vector2 defaultKoko=new Vector2(1.268284f,1.268284f);
        if(laatikko.activeInHierarchy) {
            Transform lTr=laatikko.GetComponent<Transform>();
            // The HaeSwIndeksi result picks the pc.paikka entry that supplies position and scale;
            // indices 0 and 10 get their own sorting order, all others get -140.
            int i=pc.HaeSwIndeksi();
            lTr.localPosition=pc.paikka[i].laatikonPos;
            Vector2 koko=pc.paikka[i].laatikonKoko;
            lTr.localScale=new Vector3(koko.x,koko.y,1);

            if(i==0) AsetaLaatikonLayerit(-65);
            else if(i==10) AsetaLaatikonLayerit(-55);
            else AsetaLaatikonLayerit(-140);
        }
    }

    public virtual void OnLaatikkoPainettu() {
        laatikkoAnim.Pysayta();
        laatikko.SetActive(false);
    }
    /// <summary>
    /// Does nothing unless kerratYmpari is positive. tier2Rewardit is read at each ruudut index, so
    /// it needs at least as many entries; a zero uusiKoko or uusiPaikka keeps that slot's current
    /// scale or position.
    /// </summary>
    public virtual void AsetaUudetRewardit(int kerratYmpari) {
        if(kerratYmpari<=0) return;
        for(int i=0;i<ruudut.Length;i++) {
            SpriteRenderer rend=ruudut[i];
            DReward rew=tier2Rewardit[i];
            if(rew.sprite==null) continue;
            rend.sprite=rew.sprite;
            if(rew.uusiKoko!=Vector2.zero) rend.gameObject.GetComponent<Transform>().localScale=rew.uusiKoko;
            if(rew.uusiPaikka!=Vector2.zero) {
                Transform rTr=rend.gameObject.GetComponent<Transform>();
                rTr.localPosition=new Vector3(rew.uusiPaikka.x,rew.uusiPaikka.y,rTr.localPosition.z);
            }
        }
    }
    /// <summary>
    /// Index 0 is coins, 1 is VC and 2 is the scratch card; each line fades in only when its amount
    /// is positive, and each text object needs a FaderV2 component.
    /// </summary>
    public virtual void AsetaRewardTekstit(Palkinto palkinto) {
        if(palkinto.coins>0) {
            palkintotekstit[0].text=string.Empty+Tietoja.MuotoileRahamaaraLong(palkinto.coins);
            palkintotekstit[0].gameObject.GetComponent<FaderV2>().FadeIn();
            
            palkintoSpriteFaders[0].FadeIn();
        }
        if(palkinto.vc>0) {
            palkintotekstit[1].text=string.Empty+palkinto.vc;
            palkintotekstit[1].gameObject.GetComponent<FaderV2>().FadeIn();
            palkintoSpriteFaders[1].FadeIn();

            // When coins are also shown, the object named RewardVC moves to local y -0.269,
            // keeping its x and z.
            if(palkinto.coins>0) {
                GameObject.Find("RewardVC").GetComponent<Transform>().localPosition=new Vector3(
                    GameObject.Find("RewardVC").GetComponent<Transform>().localPosition.x,
                    -0.269f,GameObject.Find("RewardVC").GetComponent<Transform>().localPosition.z
                    );
            }
        }
        if(palkinto.arpa>0) {
            palkintotekstit[2].text="x1 SCRATCH CARD";
            palkintotekstit[2].gameObject.GetComponent<FaderV2>().FadeIn();
            palkintoSpriteFaders[2].FadeIn();
        }

    }
    public virtual void NollaaPalkintoTekstit() {
        for(int i=0;i<palkintotekstit.Length;i++) {
            palkintotekstit[i].text=string.Empty;
            // The length check keeps the shared index in range of palkintoSpriteFaders.
            if(palkintotekstit.Length==palkintoSpriteFaders.Length) palkintoSpriteFaders[i].aVari(0);
        }
    }
    public virtual void AsetaLaatikonLayerit(int uusiLayer) {
        laatikkoGrafiikka.sortingOrder=uusiLayer;
        ((SpriteRenderer)tekstiGrafiikkaTr.gameObject.GetComponent(typeof(SpriteRenderer))).sortingOrder=uusiLayer;
        laatikkoPaivaTeksti.GetComponent<Renderer>().sortingOrder=uusiLayer;
    }
    /// <summary>
    /// Scans from the last tier down to index 1 and returns the first whose vaadittavatPaivat is
    /// reached; otherwise index 0 is returned without a check. E.g. thresholds 0, 7, 30 with 10
    /// days: index 2 fails, index 1 matches.
    /// </summary>
    public virtual RewardLaatikko HaeRewardsLaatikko(int paivatPutkeen) {
        for(int i=rewardLaatikot.Length-1;i>0;i--) if(paivatPutkeen>=rewardLaatikot[i].vaadittavatPaivat) return rewardLaatikot[i];

        return rewardLaatikot[0];
    }
    /// <summary>
    /// Slides in two linear stages: y 7.53 toward 0.02 over 0.4 s, then -0.02 to 0.192021 over 0.1
    /// s. Each loop stops while t is still below its duration, so the last line pins the exact end
    /// position.
    /// </summary>
    public virtual IEnumerator IkkunanAnimaatio() {
        var tr=GameObject.Find("DailyRewards").GetComponent<Transform>();

        tr.position=new Vector3(tr.position.x,7.53f,tr.position.z);

        float t=0;
        float kesto=0.4f;
        float alkupos=7.53f;
        float loppupos=0.192021f;

        while(t<kesto) {
            float arvo=Tietoja.LinearLiike(t,alkupos,0.02f-alkupos,kesto);
            tr.position=new Vector3(tr.position.x,arvo,tr.position.z);

            t+=Time.deltaTime;
            yield return null;
        }
        t=0;
        kesto=0.1f;
        float aPos=-0.02f;
        while(t<kesto) {
            float arvo=Tietoja.LinearLiike(t,aPos,loppupos-aPos,kesto);
            tr.position=new Vector3(tr.position.x,arvo,tr.position.z);

            t+=Time.deltaTime;
            yield return null;
        }
        tr.position=new Vector3(tr.position.x,loppupos,tr.position.z);

    }

}
