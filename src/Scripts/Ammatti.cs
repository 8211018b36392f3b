/*
 * Serializable data holder for one profession entry: its sprites, tier, rest time and task list.
 */
using UnityEngine;
using System;

[Serializable]
public class Ammatti {
	public string nimi;
	public int tier;
	public Sprite valokuva;
	public Sprite pikkukuva;
	public int lepoaika;
	public Tyotehtavat[] tyoTehtavat;
}
