/*
 * Serializable task data; vKoodi defaults to seven comma-separated zeros.
 */
using System;
using UnityEngine;

[Serializable]
public class Taskit
{
	public string nimi;
	public string kysymys;
	public int paaty;
	public string vKoodi;
	public Taskit () : base()
	{
		this.vKoodi = "0,0,0,0,0,0,0";
	}
}
