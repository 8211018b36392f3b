/*
 * Serializable data for one furnishing option: text, sprite, prefab, offset, price, level and
 * unlock flag.
 */
using UnityEngine;
using System;

[System.Serializable]
public class VarastoSisustus
{
	public string nimi;
	[Multiline]
	public string desc;
	public Sprite kuva;
	public GameObject obj;
	public Vector2 offset;
	public long hinta;
	[Range(0, 11)]
	public int ymparistolevel;
	public bool avattu;
}
