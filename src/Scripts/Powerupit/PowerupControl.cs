/*
 * Runs a basket that keeps offering random power-ups. ArvoPowerUp picks an entry of pUps that is
 * not running, sets the basket sprite and a random wait, and starts AloitaOdotus, which counts the
 * seconds down and then starts Liiku to move the basket left across the screen. A click during the
 * offer sets puTila to painettu and starts AloitaPowerUp, which either spawns money for timeless
 * entries or creates a Poweruplaskin timer kept in iLaskimet. LopetaPowerUp undoes this and
 * renumbers the later timers. puTila is shared by the coroutines and the click handler, and Liiku
 * ends by setting valmis and calling ArvoPowerUp again, so the cycle repeats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PowerupControl : MonoBehaviour {
    
    /// <summary>
    /// When set, the wait before the basket moves is 1 or 2 seconds.
    /// </summary>
    public bool testiversio;
    public GameObject pUpObj;
    public int yleisLevel;
    public puTilat puTila;
    public PowerUP[] pUps; //Otetaan kaikki powerupit 
    public SpriteRenderer koriSRend;
    public Sprite tyhjaKoriSprite;
    
    /// <summary>
    /// Index into pUps of the offered power-up, read by Liiku, OnMouseDown and AloitaPowerUp.
    /// </summary>
    private int seuraavaPowerup;
    /// <summary>
    /// Seconds AloitaOdotus counts down before starting Liiku.
    /// </summary>
    private int aikaaJaljella;
    /// <summary>
    /// Also gives new timers their zero-based list slot (count - 1).
    /// </summary>
    private int powerUppejaPaalla; //Kuinka monta powerupia on maassa
    
    //Haetaan componentit
    private Transform myTransform;
    private Transform kameraTr;
    private PeliController pc;
    
    /// <summary>
    /// Timers of the running power-ups in start order; each listaNro is kept equal to its position.
    /// </summary>
    public List<Poweruplaskin> iLaskimet = new List<Poweruplaskin>();
    
    public int haluttuPowerup; //Powerup numero, jonka voi vaihtaa manuaalisesti inspectorista
    
    /// <summary>
    /// Both "Main Camera" and "PeliController" must exist in the scene, or these lookups throw.
    /// </summary>
    public virtual void Awake() {
        myTransform = (Transform) GetComponent(typeof(Transform));
        kameraTr = (Transform) GameObject.Find("Main Camera").GetComponent(typeof(Transform));
        pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
    }
    
    public virtual void Start() {
        ArvoPowerUp();
    }
    
    public virtual IEnumerator Liiku() {  //Koria siirtyy keskelle odottamaan powerupin painallusta
        puTila = puTilat.liikkuu;
        // At tutorial step 5 the basket stops drifting once past x -2.1 and only bobs, so it waits
        // there to be clicked; if the tutorial finger sits at y 41 exactly, it is moved to (-2.1,
        // 0.88).
        while(myTransform.position.x > -5.5f) {
            if (pc.tutorial == 5 && myTransform.position.x < -2.1f) {
                myTransform.Translate(new Vector3(0,.15f*Mathf.Sin(Time.time*2),0)* Time.deltaTime);
                if (((Transform)GameObject.Find("TutorialSormi").GetComponent(typeof(Transform))).position.y == 41) {
                    ((TutorialNuoli) GameObject.Find("TutorialSormi").GetComponent(typeof(TutorialNuoli))).Siirra(new Vector2(-2.1f, 0.88f));
                }
            }
            else if (puTila != puTilat.painettu) myTransform.Translate(new Vector3(-0.7f, .15f*Mathf.Sin(myTransform.position.x*2), 0) * Time.deltaTime);
            else myTransform.Translate(new Vector3(-1, 1, 0) * Time.deltaTime);
            // Resumes on a later frame, so each pass moves the basket by a deltaTime-scaled step.
            yield return new WaitForSeconds(0);
        }
        
        // An unclicked basket offering anything but entries 4 or 5 jumps to x -34 and makes a
        // second pass to -45.5; a clicked basket keeps flying up-left at (-1, 1).
        if (puTila != puTilat.painettu && seuraavaPowerup != 4 && seuraavaPowerup != 5) {
            float i = -34;
            myTransform.position = new Vector3(i, myTransform.position.y, myTransform.position.z);
            while(myTransform.position.x > -45.5f) {
                if (puTila != puTilat.painettu) myTransform.Translate(new Vector3(-0.7f, .15f*Mathf.Sin(myTransform.position.x*2), 0) * Time.deltaTime);
                else myTransform.Translate(new Vector3(-1, 1, 0) * Time.deltaTime);
                yield return new WaitForSeconds(0);
            }
        }
        
        // valmis makes OnMouseDown ignore clicks until the next AloitaOdotus sets odottaa.
        puTila = puTilat.valmis;
        ArvoPowerUp();
    }
    
    public virtual IEnumerator AloitaOdotus() { //Odottaa hetken ennenkuin kori liikahtaa
        puTila = puTilat.odottaa;
        // Before tutorial step 5 the offer is always entry 0 with a 2-second wait, and the
        // tutorial is polled once a second until it reaches 5.
        if (pc.tutorial < 5) {
            seuraavaPowerup = 0;
            aikaaJaljella = 2;
            koriSRend.sprite = pUps[0].koriSprite;
            while(pc.tutorial < 5) {
                yield return new WaitForSeconds(1);
            }
        }
        while(aikaaJaljella > 0) { //Ajastin odottelemiseen
            aikaaJaljella--;
            yield return new WaitForSeconds(1);
        }
        StartCoroutine(Liiku());
    }
    
    public virtual void ArvoPowerUp() { //Arpoo seuraavan powerupin
        for (int i = 0; i<pUps.Length; i++) {
            // Stops at the first entry that is not running and is not 4 or 5; if none is found by
            // the last index, a new draw is tried in 10 seconds, e.g. with 6 entries and 0 to 3
            // running.
            if (!pUps[i].paalla && i != 4 && i != 5) break;
            if (i == pUps.Length-1) { //Jos kaikki ovat jo maassa
                Invoke("ArvoPowerUp", 10);
                return;
            }
        }
        seuraavaPowerup = UnityEngine.Random.Range(0, pUps.Length);
        // A drawn 5 becomes 4 with a one-in-three chance.
        if (seuraavaPowerup == 5 && UnityEngine.Random.Range(0, 3) == 0) seuraavaPowerup = 4;
        
        while (pUps[seuraavaPowerup].paalla) seuraavaPowerup = UnityEngine.Random.Range(0, pUps.Length);
        // The loop above redraws until it finds an entry that is not running; the check at the top
        // guarantees that one exists.
        koriSRend.sprite = pUps[seuraavaPowerup].koriSprite;
        
        if (testiversio) {
            aikaaJaljella = UnityEngine.Random.Range(1, 3);
        } else {
            // Integer Range excludes the maximum, so the wait is 15 to 189 seconds while a
            // PowerupBalloon task is open and task 0 is not done, otherwise 15 to 274.
            int maxAika = (pc.OnkoSamaaTaskia(TaskTyyppi.PowerupBalloon, true) && !pc.OnkoTaskSuoritettu(0)) ? 190 : 275;
            aikaaJaljella = UnityEngine.Random.Range(15, maxAika);
        }
        
        // Resets the basket to the right edge (x 5 to 6) for the next pass.
        myTransform.position = new Vector3(UnityEngine.Random.Range(5f, 6f), 2.23f, -4);
        StartCoroutine(AloitaOdotus());
    }
    
    public virtual void OnMouseDown() { //Painettaessa koria
        // Ignores clicks between passes and repeat clicks on a basket already pressed.
        if (puTila == puTilat.valmis || puTila == puTilat.painettu) return;
        // At tutorial step 5 the click advances the tutorial and schedules a further advance with
        // 23.
        if (pc.tutorial == 5) {
            pc.SeuraavaVaihde();
            pc.SeuraavaVaihdeViiveella(23);
        }
        // painettu makes Liiku fly the basket up-left and skip the second pass.
        puTila = puTilat.painettu;
        koriSRend.sprite = tyhjaKoriSprite;
        StartCoroutine(AloitaPowerUp(seuraavaPowerup));
    }
    
    /// <summary>
    /// Everything except the final pc.AloitaPowerup call reads seuraavaPowerup rather than nro;
    /// they are equal when started from OnMouseDown.
    /// </summary>
    public virtual IEnumerator AloitaPowerUp(int nro) { //Aloitetaan powerup jonka numero on nro
        pc.SoitaAani(5);
        pc.TaskPiste(TaskTyyppi.PowerupBalloon, 1);
        // Timeless entries spawn money (7 to 11 coins for 4, one call with true for 5) and never
        // set paalla, so they can be offered again at once.
        if (pUps[seuraavaPowerup].ajaton) { //Jos powerup on ilmaispowerup
            if (seuraavaPowerup == 4) pc.SpawnaaRahaa(UnityEngine.Random.Range(7, 12), this.myTransform.position, false);
            else if (seuraavaPowerup == 5) pc.SpawnaaRahaa(1, this.myTransform.position, true);
            yield break; //Lopetetaan sen jälkeen
        }
        
        pUps[seuraavaPowerup].paalla = true;
        powerUppejaPaalla++;
        GameObject pobj = (GameObject) Instantiate(pUpObj, transform.position, transform.rotation);
        Poweruplaskin plask = (Poweruplaskin) pobj.GetComponent(typeof(Poweruplaskin));
        iLaskimet.Add(plask);
        
        plask.AsetaSprite(pUps[seuraavaPowerup].sprite);
        // Past tutorial step 49 the overload without the flag is called directly; earlier, the
        // overload with true runs as a coroutine.
        if (pc.tutorial > 49) plask.AloitaAika(pUps[seuraavaPowerup].aika, powerUppejaPaalla, seuraavaPowerup);
        else StartCoroutine(plask.AloitaAika(pUps[seuraavaPowerup].aika, powerUppejaPaalla, seuraavaPowerup, true));
        plask.listaNro = powerUppejaPaalla-1;
        
        pc.SpawnTeksti(pUps[seuraavaPowerup].nimi, new Vector3(kameraTr.position.x, -2.5f+kameraTr.position.y, 0), 2, true); //Kutsutaan pelikontrollerin powerupin aloitusta 
        // The name text shows for 1.5 seconds before the controller starts the power-up.
        yield return new WaitForSeconds(1.5f);
        pc.AloitaPowerup(nro);
    }
    
    /// <summary>
    /// Clears the running flag, removes the matching timer, then lowers listaNro by one for every
    /// later timer and repositions it, e.g. timers A, B, C in slots 0, 1, 2: ending B leaves A at 0
    /// and C moved to 1.
    /// </summary>
    public virtual void LopetaPowerUp(int pUpNro) { //Lopetetaan powerup jonka numero on pUpNro
        pUps[pUpNro].paalla = false;
        powerUppejaPaalla--;
        
        int vahennetty = default(int);
        for (int i = 0; i<iLaskimet.Count; i++) if (iLaskimet[i].nro == pUpNro) {
            iLaskimet.RemoveAt(i);
            vahennetty = i;
        }
        for (int i = vahennetty; i<iLaskimet.Count; i++) {
            iLaskimet[i].listaNro--;
            StartCoroutine(iLaskimet[i].AsetaListanMukaan());
        }
        
        pc.LopetaPowerup(pUpNro); //Kutsutaan pelikontrollerin powerupin lopetusta
    }
    
    public virtual void PaivitaAikaero(int _aikaero, bool _jatketaanpelia) { //Kutsutaan pelikontrollerin lähettämänä, kun laite on ollut poissa päältä
        // Subtracts the elapsed time from every running timer.
        for (int i = 0; i<iLaskimet.Count; i++) iLaskimet[i].VahennaAikaa(_aikaero);
    }
    
    [ContextMenu("Laheta Powerup")]
    public virtual void LahetaPalloSuoraan() {
    }
    
    public virtual void AsetaPowerupYleisLevel(int level) { //Kutsutaan pelikontrollerin lähettämänä
        yleisLevel = level; //Asetetaan powerupin yleinen level
    }
    
    /// <summary>
    /// Thresholds are checked in rising order, so the highest one reached wins, e.g. entry 0 at
    /// level 6 gets 35; below its first threshold an entry keeps its current aika, and entries
    /// other than 0 to 3 only store the level.
    /// </summary>
    public virtual void AsetaPowerupLevel(int pUpNro, int level) { //Kutsutaan pelikontrollerin lähettämänä
        pUps[pUpNro].level = level;
        PowerUP pr0 = pUps[pUpNro];
        if (pUpNro == 0) {
            if (level >= 1) pr0.aika = 25;
            if (level >= 3) pr0.aika = 30;
            if (level >= 5) pr0.aika = 35;
            if (level >= 7) pr0.aika = 40;
            if (level >= 11) pr0.aika = 45;
        } else if (pUpNro == 1) {
            if (level >= 3) pr0.aika = 30;
            if (level >= 7) pr0.aika = 35;
            if (level >= 11) pr0.aika = 40;
        } else if (pUpNro == 2) {
            if (level >= 1) pr0.aika = 90;
            if (level >= 2) pr0.aika = 90;
            if (level >= 3) pr0.aika = 120;
            if (level >= 4) pr0.aika = 120;
            if (level >= 5) pr0.aika = 150;
            if (level >= 6) pr0.aika = 150;
            if (level >= 7) pr0.aika = 180;
            if (level >= 8) pr0.aika = 180;
            if (level >= 9) pr0.aika = 240;
            if (level >= 10) pr0.aika = 240;
        } else if (pUpNro == 3) {
            if (level >= 1) pr0.aika = 90;
            if (level >= 2) pr0.aika = 90;
            if (level >= 3) pr0.aika = 120;
            if (level >= 4) pr0.aika = 120;
            if (level >= 5) pr0.aika = 180;
            if (level >= 6) pr0.aika = 180;
            if (level >= 7) pr0.aika = 240;
            if (level >= 8) pr0.aika = 240;
            if (level >= 9) pr0.aika = 240;
        }
    }
    
    public virtual void PowerUpPois() { //Kutsutaan pelikontrollerin lähettämänä, kun passiiviaika ohitetaan
        // odottaa lets the basket be clicked again.
        puTila = puTilat.odottaa;
    }
    
    public virtual void PowerUpValmis() { //Kutsutaan pelikontrollerin lähettämänä, kun passiiviaika on ohitettu
        // valmis blocks clicks on the basket.
        puTila = puTilat.valmis;
    }
}
