using UnityEngine;

	[System.Serializable]
public class VarastoAani
{
	public AudioClip aani;
	[Range(0f, 1f)]
	public float tn = 1f; //todennäköisyys, jolla ääni valitaan
	public bool odotaLoppuun;
}
