using System;

// What FaderV2 does at Start; eiMikaan (the default) does nothing.
[Serializable]
public enum AlkuAnimaatiot {
    eiMikaan,
    fade,
    fadeIn,
    fadeInOut
}
