/*
 * Serializable holder of an int maara and a string nimi, both set by its constructor.
 */
using UnityEngine;

[System.Serializable]
public class TTesti {
	public int maara;
	public string nimi;

	public TTesti(int _maara, string _nimi)
	{
		maara = _maara;
		nimi = _nimi;
	}
}
