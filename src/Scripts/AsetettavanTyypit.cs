using System;

// Which prestige badge UDMerkki shows at Start.
[Serializable]
public enum AsetettavanTyypit {
    eiMikaan,
    asetaOmaPrestige,
    asetaSeuraavaPrestige
}
