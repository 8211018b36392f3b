/*
 * Per-level shop data, read through KauppaTavara's level-indexed getters.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelTiedot {
	[Multiline]
	public String tiedot;
	public long hinta;
	public float lisa;
	public int unlockedAtLevel;
	public int unlockedAtKerjayspaikka;
}
