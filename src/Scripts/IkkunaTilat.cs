/*
 * Window states held in PeliController.ikkunatila. Members are numbered from 0 in declared order,
 * so reordering or inserting changes the number serialized for each member.
 */
using System;

// Which window is open over the game (PeliController.ikkunatila); eiMikaan = none.
[Serializable]
public enum IkkunaTilat {
    /// <summary>
    /// As the zero value, this is also the default. CoinDetector.VoiHeittaa allows throwing only in
    /// this state.
    /// </summary>
    eiMikaan,
    Menu,
    MenuNakyma,
    ModalWindow,
    Kauppa,
    QuestIkkuna,
    SpecialOffer,
    PaivaBonusMenu,
    Tyo,
    TyoUpgrade,
    Tyohuone,
    TyontekijaOpiskelee,
    TopWorkerStats,
    VaateGrid,
    SarasvuoIkkuna,
    ImperiumKartta,
    ImperiumKauppa,
    ImperiumOstetaan,
    ImperiumPaikkaValinta,
    ImperiumValinta,
    VarastoAutoIkkuna,
    VarastoKauppa,
    VarastoMinipeli,
    Friends,
    FriendsValinta,
    KaverivalintaIkkuna
}
