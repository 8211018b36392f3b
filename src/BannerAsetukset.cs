/*
 * Serializable pair of a sprite and a color, used by Paikat.banner.
 */
using UnityEngine;
using System;

[Serializable]
public class BannerAsetukset {
	public Sprite kuva;
	public Color vari;
}
