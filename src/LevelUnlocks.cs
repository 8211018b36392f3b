/*
 * Two Unity-serializable plain data classes with public fields and no methods.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelUnlock
{
	public int vaateInd;
	public string vaatekappale;
	public string extraTeksti;
}

[Serializable]
public class LevelUnlockit
{
	public string teksti;
}
