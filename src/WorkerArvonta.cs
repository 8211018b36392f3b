using UnityEngine;
using System.Collections.Generic;

public class WorkerArvonta : MonoBehaviour {
	
	int m = 2000000;
	int[] e = new int[6]; // esine
	int[] t = new int[7]; // tiedot
	
	// Use this for initialization
	void  Start ()
	{
		int i;
		print("Tierjakauma:");
		
		// Runs m = 2,000,000 draws in Start and prints the average count per index.
		for(i = 0; i < m; i++)
		{
			Arvo();
		}
		
		for(i = 0; i < t.Length; i++)
		{
			print(i + " " + ((t[i] * 1.0f) / m));
		}
		
		print("-----------------");
		
		for(i = 0; i < e.Length; i++)
		{
			print((e[i] * 1.0f) / m);
		}

	}
	
	public virtual void  Arvo ()
	{
		int i;
		var tier = new int[7];
		
		// tier[4] is not reset below, so each draw starts with tier[3], tier[4] and tier[5] at 1.
		// Four more increments follow, so the printed tier averages sum to 7.
		tier[4] += 1;
		
		var lkm = new List<int>(); // lukkeja
		
		
		//Alusta arvontaan tarvittavat muuttujat
		tier[0] = 0;
		tier[1] = 0;
		tier[2] = 0;
		tier[3] = 1;
		tier[5] = 1;
		
		var miesTyo = Tietoja.ArvoEiParam(tier.Length, 4);
		var naisTyo = Tietoja.ArvoEiParam(tier.Length, 4, 2);
		var tyonantaja = Tietoja.ArvoEiParam(tier.Length, 4, 3);
		// Values 75–99 give a 25% chance of a drawn value. Otherwise the value is 4.
		var kerjaysinti = (Random.Range(0, 100) > 74) ? Tietoja.ArvoEiParam(tier.Length, 4, 1) : 4;
		
		// Arvotaan tietyt avaimet, ja sen jalkeen
		// arvotaan ainoastaan jompikumpi kahdesta tuplakamasta.
		while(naisTyo == miesTyo) naisTyo = Tietoja.ArvoEiParam(tier.Length - 1, 4);
		
		// Korjaillaan tietoja hieman yliarvottuja lukuja vastaan.
		// Muuta lukua jos naiset tai tyonantajat liian vahan kerjaajia
		
		if(naisTyo == 3 && (Random.Range(0.0f, 1.0f) < 0.1f)) naisTyo = 2;
		// These adjustments run in order, and later lines see earlier changes. A miesTyo moved to
		// 3 here is no longer ≤ 2 at the check further down.
		if(miesTyo == 0 && (Random.Range(0.0f, 1.0f) < 0.7f)) miesTyo = 3;
		if(tyonantaja == 5 && (Random.Range(0.0f, 1.0f) < 0.25f)) tyonantaja = 3;
		if(tyonantaja == 6 && (Random.Range(0.0f, 1.0f) < 0.77f)) tyonantaja = 5;
		if(miesTyo <= 2 && (Random.Range(0.0f, 1.0f) < 0.7f)) miesTyo = 6;
		if(naisTyo <= 3 && (Random.Range(0.0f, 1.0f) < 0.3f)) naisTyo = 6;
		if(tyonantaja == 5 && (Random.Range(0.0f, 1.0f) < 0.2f)) tyonantaja = 6;

		
		// Lisätään avainten lukumäärä yhdellä.
		tier[miesTyo] += 1;
		tier[naisTyo] += 1;
		tier[tyonantaja] += 1;
		tier[kerjaysinti] += 1;
		
		
		lkm.Add(0);
		lkm.Add(0);
		
		// asunto is 1 with a 1 in 5 chance.
		var asunto = (Random.Range(0, 5) != 0) ? 0 : 1;
		
		lkm.Add(asunto);
		lkm.Add(1);
		
		lkm.Add(Random.Range(0, 2));
		lkm.Add(Random.Range(0, 3));
		lkm.Add(Random.Range(1, 5));
		
		// lkm always holds seven entries with values 0 to 4, so the e averages sum to 7.
		for(i = 0; i < lkm.Count; i++)
		{
			var ind = lkm[i];
			e[ind] += 1;
		}
		
		// Lisätään tiedot pysyvään tietotaulukkoon
		for(i = 0; i < tier.Length; i++)
		{
			t[i] += tier[i];
		}
	}
	
	public virtual void  Main ()
	{
	}
}
