using System;

// How a passer-by gives (Ihminen.AlustaHeitto).
[Serializable]
public enum HeittoTyypit {
    eiMikaan,
    antaaTaskin,
    rahamies
}
