/*
 * Serializable power-up record; aika starts at 60, all else default.
 */
using UnityEngine;
using System;

[Serializable]
public class PowerUP {
	public string nimi;
	public int level;
	public int aika = 60;
	public bool paalla;
	public Sprite sprite;
	public Sprite koriSprite;
	public bool ajaton;
}
