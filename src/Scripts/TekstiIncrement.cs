/*
 * Animates a TextMesh counting up from zero to a target amount, formatting each value with
 * Tietoja's money formatters. AloitaAnimaatio steps at a fixed interval over 1.5 seconds.
 * Animaatio2 and Animaatio2Long advance every frame over one second, and they are started by name
 * so PysaytaAnimaatio can stop them by name and show a chosen value. Every animation ends by
 * writing the exact target when the running count missed it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TekstiIncrement : MonoBehaviour {
	TextMesh teksti;
	int targetMaara;
	public bool muotoilu2;

	public void Awake (){
		teksti = (TextMesh)GetComponent(typeof(TextMesh));
	}
	
	public void Start ()
	{
	}
	
	public void  AsetaTeksti (string asetettavaTeksti){
		teksti.text = asetettavaTeksti;
	}
	
	public IEnumerator AloitaAnimaatio (int maara)
	{
		float kesto = 1.5f;
		float intervalFPS = 30f;
		// Small amounts use fewer ticks so each tick adds about one; e.g. maara 60 gives 40 ticks
		// per second, interval 0.025, 60 intervals and an increment of 1.
		if (maara < 120) intervalFPS = (1f*maara)/kesto;
		float t = 0;
		int asetetut = 0;
		float interval = 1f/intervalFPS;

		float intervalienMaara = kesto/interval;
		int intervalLisays = Mathf.FloorToInt((1f*maara)/(intervalienMaara));
		print("IntervalLisays " + intervalLisays);
		// The loop stops one interval early and the increment is floored, so the count usually
		// falls short and the check below jumps to maara.
		while(t< kesto-interval) {
			asetetut += intervalLisays;
			teksti.text = "" + Tietoja.MuotoileRahamaaraLong(asetetut);
			yield return new WaitForSeconds(interval);
			t+= interval;
		}
		int virhe = maara - asetetut;
		print("Virhe " + virhe);
		if (virhe != 0){
			teksti.text = "" + Tietoja.MuotoileRahamaaraLong(maara);
		}
	
	}

	public  IEnumerator AloitaAnimaatio2 (int maara){
		// Started by string name so the name-based StopCoroutine calls in PysaytaAnimaatio can
		// stop it.
		yield return StartCoroutine
			("Animaatio2", maara);
	}
	public IEnumerator Animaatio2 (int maara){
		float kesto = 1f;
		// Amounts under 3 finish in half a second.
		if (maara < 3)
			kesto *=0.5f;
		float t = 0;
		float asetetut = 0;
		while(t< kesto-Mathf.Epsilon) {
			 // Each frame adds its share of the target, so the total nears maara after kesto
			 // seconds; the float is floored for display.
			 asetetut += (maara*Time.deltaTime/kesto);
			if (muotoilu2)
				teksti.text = "" + Tietoja.MuotoileRahamaara2Long(Mathf.FloorToInt(asetetut));
			else
				teksti.text = "" + Tietoja.MuotoileRahamaaraLong(Mathf.FloorToInt(asetetut));	
			t+= Time.deltaTime;
			yield return null;
		}
		
		float virhe = 1f*maara - asetetut;
		if (virhe != 0){
			if (muotoilu2)
				teksti.text = "" + Tietoja.MuotoileRahamaara2Long(maara);
			else
				teksti.text = "" + Tietoja.MuotoileRahamaaraLong(maara);
		}
	}


	public IEnumerator  AloitaAnimaatio2Long (long maara)
	{
		yield return StartCoroutine
			("Animaatio2Long", maara);
	}
	public IEnumerator Animaatio2Long (long maara)
	{
		float kesto = 1f;
		if (maara < 3)
			kesto *=0.5f;
		float t = 0;
		float asetetut = 0;
		while(t< kesto-Mathf.Epsilon) {
			 asetetut += (maara*Time.deltaTime/kesto);
			if (muotoilu2)
			{
				// Only the muotoilu2 branch keeps the long range here; the other branch floors to
				// int.
				long tempLong = (long)asetetut;
				teksti.text = "" + Tietoja.MuotoileRahamaara2Long(tempLong);
			}
			else
				teksti.text = "" + Tietoja.MuotoileRahamaaraLong(Mathf.FloorToInt(asetetut));	
			t+= Time.deltaTime;
			yield return null;
		}
		
		float virhe = 1f*maara - asetetut;
		if (virhe != 0){
			if (muotoilu2)
				teksti.text = "" + Tietoja.MuotoileRahamaara2Long(maara);
			else
				teksti.text = "" + Tietoja.MuotoileRahamaaraLong(maara);
		}
	}

	
	public void PysaytaAnimaatio (long pysaytysmaara){
		StopCoroutine(
				"Animaatio2");
		StopCoroutine(
				"Animaatio2Long");

		if (muotoilu2)
			teksti.text = "" + Tietoja.MuotoileRahamaara2Long(pysaytysmaara);
		else  teksti.text = "" + Tietoja.MuotoileRahamaaraLong(pysaytysmaara);
			return;
	}

}
