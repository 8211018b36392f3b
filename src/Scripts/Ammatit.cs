using System;

// Profession numbers (ammattiNro, index of TyontekijaController.ammatit). The numbers follow
// the profession outfits in Ihminen.VaihdaVaateKokonaisuus whose hats PeliController unlocks
// on hire (e.g. Mailman = hat 19/20 = the 7th outfit); 5 and 8 are not named here
// (8, the golden Businessman of the ammatit list, is paid in VC and handled apart).
[Serializable]
public enum Ammatit {
    Customer = 0,
    InventorySpecialist = 1,
    HRWorker = 2,
    Trainer = 3,
    Distributor = 4,
    Mailman = 6,
    CasinoEmployee = 7,
    LegalSpecialist = 9,
    Detective = 10,
    ITSupport = 11,
    MathMan = 12,
    MediaSpecialist = 13,
    SocialMediaSpecialist = 14,
    Businessman = 15,
    EmperorWorker = 16
}
