/*
 * Serializable job record: task text, time, pay and sprite.
 */
using UnityEngine;
using System;

[Serializable]
public class Tyotehtavat {
	public string tyotehtava;
	public int tyoaika;
	public float palkka;
	public Sprite sprite;
}
