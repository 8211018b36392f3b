using System;

// Video ad types (PeliController.nVideoTyyppi): 0 = free Virtual Card, 1 = skip a worker's rest.
[Serializable]
public enum Video {
    CITIVAN_2FREETIME = 0,
    MAID_2NOREST = 1
}
