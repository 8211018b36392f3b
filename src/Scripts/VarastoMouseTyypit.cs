using System;

// What a tap on a garage object does (OnMouseVarasto.animTyyppi).
[Serializable]
public enum VarastoMouseTyypit {
    edestakas,
    edestakasPoispaalta,
    vainKerranPaalle,
    biljardi,
    pelikone,
    maalaus,
    kajarit,
    piano,
    aaniTN,
    taikaArkku,
    hackingMachine,
    jumpingJack,
    alienTaulu,
    avaruusMikro
}
