/*
 * Holds one prestige row's data (earlier points, points added this session, colour code) and
 * passes ball clearing and colouring to its PrestigeKohta view.
 */
using UnityEngine;

[System.Serializable]
public class Prestige {
    public string nimi;
    public int pisteet;
    public int pisteitalisatty;
    public string varikoodi;
    public PrestigeKohta kohta;
    
    public virtual  string HaeKerroinTeksti() {
        int p = pisteet + pisteitalisatty;
        // Bonus is 15% per total point, e.g. 2 earlier plus 1 added gives 45; it is colour-coded
        // only when points were added.
        string a = (pisteitalisatty <= 0) ? p*15 + string.Empty : Tietoja.MuutaTekstiVarikoodi(p*15 + string.Empty, "00FF00FF");
        return ("Workers will make +" + a + "% more money");
    }
    
    public virtual void NollaaPallot() {
        pisteitalisatty = 0;
        kohta.NollaaPallot();
    }
    
    public virtual void VarjaaPallot() {
        kohta.VarjaaPallot(pisteitalisatty);
    }
}
