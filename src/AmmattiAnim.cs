/*
 * Declares the serializable enums the game code shares, grouped into regions. Enums without
 * explicit values count up from zero in declaration order.
 */
using System;
#region Siistityt

[Serializable]
public enum animTilat {
    eiAnim,
    tummennus,
    tummennus2
}
[Serializable]
public enum plTilat {
    idle,
    liikkuu1,
    liikkuu2,
    odottaa1,
    odottaa2
}
[Serializable]
public enum ruudunpaikat {
    topLeft,
    topRight,
    topCenter,
    bottomLeft,
    bottomRight,
    bottomCenter,
    center
}
[Serializable]
public enum PaikkaTilat {
    /// <summary>
    /// The values jump from 2 to 10, so casting an int such as 3 to this enum gives a value with no
    /// named member.
    /// </summary>
    Kerjays = 0,
    Tyopaikka = 1,
    Kirjasto = 2,
    Vaatevaihto = 10,
    Arpa = 11,
    Pong = 12,
    BegChat = 13,
    Stacker = 14,
    Varasto = 15,
    VarastoKaveri = 16
}
[Serializable]
public enum LintuTilat
{
    eiKaytossa,
    lentaa,
    lentaaKohteeseen,
    laskeutunut,
    lentaaPois
}
[Serializable]
public enum aaniTilat {
    eiAanta,
    aaniMouseDown,
    aaniMouseUp
}
[Serializable]
public enum States
{
    idle = 0x0,
    kavely,
    hyppy
}
#endregion
#region Typot
/// <summary>
/// Tyypit2 and Tyypit3 hold the same two names in opposite order, so sprite is 0 here but 1 in
/// Tyypit3.
/// </summary>
[Serializable]
internal enum Tyypit2
{
    sprite,
    teksti
}
[Serializable]
internal enum Tyypit3
{
    teksti,
    sprite
}
[Serializable]
internal enum MikroTilat
{
    alku,
    kaynnissa,
    valmis,
    lopussa
}
#endregion
#region Ammatit
[Serializable]
public enum ammatit {
    /// <summary>
    /// Numbering starts at 1, so Businessman is 13 and the default value 0 has no named member.
    /// </summary>
    ConstructionWorker = 1,
    Electrician,
    FactoryWorker,
    Technician,
    Postman,
    Artist,
    Scientist,
    Novelist,
    Journalist,
    Salesman,
    Professor,
    ComputerEngineer,
    Businessman
}
#endregion
#region VarastoSisustusTyypit
[Serializable]
public enum VarastoSisustusTyypit
{
    auto,
    oikeaVarasto,
    vasenVarasto,
    lattia,
    seina,
    taulu,
    pooliTikkaine
}
#endregion
