using System;

// Seasonal sales (JouluMuutokset).
[Serializable]
public enum Alennukset {
    eiMitaan,
    Joulu,
    Ystavanpaiva,
    Halloween
}
