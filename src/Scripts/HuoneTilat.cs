using System;

// Room state numbers of TyontekijaController.HaeNHuoneTila(); Varasto = 3 as in
// the readable twin (PeliController.GarageWindowsAndMenus.cs: HaeNHuoneTila() == 3).
[Serializable]
public enum HuoneTilat {
    /// <summary>
    /// Keep this at 3, the number the room state uses for storage.
    /// </summary>
    Varasto = 3
}
