/*
 * Serializable plain data: a label string, a colour, two float multipliers and a count.
 */
using UnityEngine;
using System;

[Serializable]
public class Etuliite {
	public string etuLiite;
	public Color vari;
	public float palkkaKerroin;
	public float tyoaikaKerroin;
	public int vasymysKerrat;
}
