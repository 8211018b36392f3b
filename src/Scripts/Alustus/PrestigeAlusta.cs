/*
 * Runs a prestige point allocation window, where a budget of points (maxpisteet) is spread over
 * the Prestige rows and each row is drawn by a PrestigeKohta row of balls. Start sizes each row's
 * balls, and AlustaTiedot loads the earlier points and the budget. Every change (add, remove, row
 * click, bought point) ends in PaivitaIkkuna, which rewrites the texts and switches the donate and
 * buy-point buttons. Points left are never stored: they are worked out each time as the budget
 * minus the points added this session.
 */
using UnityEngine;

[System.Serializable]
public class PrestigeAlusta : MonoBehaviour {
    public TextMesh pointsLeft;
    public Prestige[] prestiget;
    public PeliController pc;
    
    public OnMouse donateMouse;
    public GameObject donatilmoitusObj;
    
    public OnMouse ostopisteMouse;
    public TextMesh ostopisteTeksti;
    
    /// <summary>
    /// Budget of points to place; it is also the base for pricing, since the price index is
    /// maxpisteet - 3.
    /// </summary>
    private int maxpisteet = 3;
    
    /// <summary>
    /// Entry k is the price when the budget is 3 + k, e.g. with a budget of 5 the next point costs
    /// 1100.
    /// </summary>
    private int[] pistehinnat = new int[]{ 300, 700, 1100, 1500, 2000, 2600 }; //Eri pisteiden hinta, kun ostetaan lisää pisteitä
    
    public virtual void Start() {
        // Ball count of the third row is 1 + prestige count minus the value stored in
        // pc.prestiget[2], clamped to 1..4, e.g. 3 prestiges and a stored 1 give 3 balls.
        int h = Mathf.Clamp(1 + pc.HaePrestigeKerrat() - (int) pc.prestiget[2], 1, 4);
        // InitPallot returns at once if it already ran, so these sizes take effect only on the
        // first Start.
        prestiget[0].kohta.InitPallot(2);
        prestiget[1].kohta.InitPallot(4);
        prestiget[2].kohta.InitPallot(h);
        prestiget[3].kohta.InitPallot(2);
        PaivitaIkkuna();
    }
    
    /// <summary>
    /// aiemmatpisteet must have at least as many entries as prestiget; session points and balls are
    /// cleared before the earlier points are stored, and a budget of e.g. 12 is clamped to 9.
    /// </summary>
    public virtual void AlustaTiedot(int[] aiemmatpisteet, int maxpoints) {
        for (int i = 0; i<prestiget.Length; i++) {
            prestiget[i].NollaaPallot();
            prestiget[i].pisteet = aiemmatpisteet[i];
        }
        maxpisteet = Mathf.Clamp(maxpoints, 3, 9);
        PaivitaIkkuna();
    }
    
    public virtual void PaivitaIkkuna() {
        for (int i = 0; i<prestiget.Length; i++) {
            Prestige om = prestiget[i];
            // Shown total is earlier points plus points added this session.
            om.kohta.pisteetYhtTeksti.text = string.Empty + (om.pisteitalisatty+om.pisteet);
            om.kohta.paateksti.text = pc.HaePrestigeTeksti(i, om.varikoodi, om.pisteitalisatty);
        }
        pointsLeft.text = string.Empty + PisteitaJaljella();
        ostopisteTeksti.text = string.Empty + HaePisteHinta();
        // Donate is enabled only when every point is placed; the notice object shows in all other
        // cases.
        donateMouse.AsetaPaalla(PisteitaJaljella() == 0);
        donatilmoitusObj.SetActive(!(PisteitaJaljella() == 0));
        // Buying stays enabled while the table has a price, i.e. with 6 prices up to a budget of
        // 8.
        ostopisteMouse.AsetaPaalla((maxpisteet - 3 < pistehinnat.Length));
    }
    
    /// <summary>
    /// Adds a point only while budget remains; unlike OnKohtaPainettu it neither checks the row's
    /// ball count nor colours balls.
    /// </summary>
    public virtual void LisaaPoint(int nro) {
        if (PisteitaJaljella() <= 0) return;
        prestiget[nro].pisteitalisatty++;
        PaivitaIkkuna();
    }
    
    /// <summary>
    /// Points added this session never go below zero; earlier points are not touched.
    /// </summary>
    public virtual void VahennaPoint(int nro) {
        if (prestiget[nro].pisteitalisatty <= 0) return;
        prestiget[nro].pisteitalisatty--;
        PaivitaIkkuna();
    }
    
    /// <summary>
    /// Each click adds a point and colours that many balls; when the budget is spent or the row is
    /// full, the click clears the row and returns its points, e.g. a 2-ball row goes 1, 2, then 0.
    /// </summary>
    public virtual void OnKohtaPainettu(int nro) {
        Prestige om = prestiget[nro];
        if(PisteitaJaljella() <= 0 || om.pisteitalisatty >= om.kohta.pallot.Length) {
            om.NollaaPallot();
            PaivitaIkkuna();
            return;
        }
        
        om.pisteitalisatty++;
        om.VarjaaPallot();
        PaivitaIkkuna();
        return;
    }
    
    /// <summary>
    /// Only raises the budget; the new price and button states come from PaivitaIkkuna.
    /// </summary>
    public virtual void OnPisteOstettu() {
        maxpisteet++;
        PaivitaIkkuna();
    }
    
    public virtual int PisteitaJaljella() {
        int m = maxpisteet;
        // E.g. a budget of 5 with 2 and 1 points added leaves 2.
        foreach (Prestige om in prestiget) m -= om.pisteitalisatty;
        return m;
    }
    
    public virtual int HaePisteHinta() { //Kuinka paljon ostettaessa on maksaa
        // Past the table (budget 9 or more) the price falls back to 2000 with a warning.
        if (maxpisteet - 3 >= pistehinnat.Length) { //Jos ei ole muita lukuja, palautetaan 2000
            Debug.LogWarning("Hintaa ei ole asetettu!"); //Warn
            return 2000;
        } else {
            return pistehinnat[maxpisteet - 3];
        }
    }
    
    public virtual int[] HaeAsetetutPisteet() {
        // Always four entries read from the first four rows, so prestiget needs at least four.
        int[] apam = new int[3+1];
        for (int i = 0; i<apam.Length; i++) apam[i] = prestiget[i].pisteitalisatty;
        return apam;
    }
}
