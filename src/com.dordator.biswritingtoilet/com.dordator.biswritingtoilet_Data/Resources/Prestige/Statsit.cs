/*
 * Holds serializable player statistics. The four prestige slots match the Prestige0–3 keys written
 * during a prestige reset.
 */
using UnityEngine;
[System.Serializable]
public class Statsit {
	
	public int kolikoitaHeitetty;
	public long rahaaKaytetty;
	public long rahaaJaljella;
	public int vcKaytetty;
	public long ennatysCPM;
	public int suoritetutTaskit;
	public int pongVoitot;
	public int bussimatka;
	public int jackScore;
	public int[] prestiget = new int[4];
	
}
