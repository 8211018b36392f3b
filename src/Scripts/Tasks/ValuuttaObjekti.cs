/*
 * Groups currency texts with their matching images for the UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ValuuttaObjekti
{
	public Text[] valuuttatekstit;
	
	public Image[] valuuttakuvat;
}
