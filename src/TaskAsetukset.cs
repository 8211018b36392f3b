/*
 * Declares a serializable enum whose two members take the values 0 and 1.
 */
using System;

[Serializable]
public enum TaskAsetukset
{
    Tyhja,
    PalkkiEiSuhteellinen
}
