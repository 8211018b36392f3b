/*
 * Serializable settings for one place, with sprites, vectors, floats, a BannerAsetukset and an
 * optional extra GameObject. Only artikkeli, laatikonPos, laatikonKoko and scKameraSize have
 * non-default starting values; there is no behaviour.
 */
using UnityEngine;
using System;

[Serializable]
public class Paikat{
	public string nimi;
	public string artikkeli = "a ";
	public Sprite sprite;
	public Sprite yoSprite;
	public Sprite pikkuKuva;
	public Vector3 koko;
	public float yPaikka;
	public Vector3 kerjalaisenPaikka;
	public Vector3 kerjalaisenKoko;
	public Vector3 lemmikinPaikka;
	public Vector3 laatikonPos = new Vector3(0, -2.28f, -0.47f);
	public Vector2 laatikonKoko = new Vector2(1.268284f, 1.268284f);
	public BannerAsetukset banner;
	public Vector2 scKameraPaikka;
	public float scKameraSize = 2.1f;
	public Vector2 heittoKolikoidenRajat;
	public float[] kavelevienY;
	public GameObject ylimaarainenObj;
}
