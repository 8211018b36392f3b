/*
 * Declares two serializable state enums, each numbered from zero in declaration order.
 */
using System;

#region PongKuula
[Serializable]
public enum seTilat {
    odottaa,
    putoaa,
    pudonnut
}
#endregion

#region PongMouse
[Serializable]
public enum puTilat
{
    odottaa,
    liikkuu,
    painettu,
    valmis
}
#endregion
