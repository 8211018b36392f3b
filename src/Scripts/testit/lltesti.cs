/*
 * Test component that logs negated comparisons of placement and window states and, when A is
 * pressed, builds a list of TTesti entries and prints them sorted with LINQ.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class lltesti : MonoBehaviour
{
	public virtual void Testi()
	{
		var paikkaA = PaikkaTilat.Kerjays;
		var ikkunaA = IkkunaTilat.eiMikaan;

		var paikkaB = PaikkaTilat.Kirjasto;
		var ikkunaB = IkkunaTilat.Kauppa;

		// With paikkaA at Kerjays and ikkunaA at eiMikaan the inner test holds, so this logs
		// False; each later line that swaps in a B value logs True.
		Debug.Log(!(paikkaA == PaikkaTilat.Kerjays && ikkunaA == IkkunaTilat.eiMikaan));

		Debug.Log(!(paikkaB == PaikkaTilat.Kerjays && ikkunaA == IkkunaTilat.eiMikaan));

		Debug.Log(!(paikkaA == PaikkaTilat.Kerjays && ikkunaB == IkkunaTilat.eiMikaan));

		Debug.Log(!(paikkaB == PaikkaTilat.Kerjays && ikkunaB == IkkunaTilat.eiMikaan));

		// Kerjays passes the either-or check, so this also logs False, while Kirjasto on the next
		// line fails it and logs True.
		Debug.Log(!((paikkaA == PaikkaTilat.Kerjays || paikkaA == PaikkaTilat.Tyopaikka) && ikkunaA == IkkunaTilat.eiMikaan));

		Debug.Log(!((paikkaB == PaikkaTilat.Kerjays || paikkaB == PaikkaTilat.Tyopaikka) && ikkunaA == IkkunaTilat.eiMikaan));
	}

	public virtual void Update()
	{
		if(Input.GetKeyDown(KeyCode.A))
			TestiLinq();
	}

	public virtual void TestiLinq()
	{
		List<TTesti> ttestit = new List<TTesti>();

		ttestit.Add(new TTesti(200, "A"));
		ttestit.Add(new TTesti(100, "B"));
		ttestit.Add(new TTesti(300, "C"));

		int i;
		for(i = 0; i < 200; i++)
		{
			ttestit.Add(new TTesti(Random.Range(0,10000),"Uusi"));
		}

		// Sorted by nimi in descending order, so the 200 Uusi entries come first, followed by C, B
		// and A.
		List<TTesti> tulos = ttestit.OrderByDescending(rMaarat => rMaarat.nimi).ToList();

		// The loop bound is the source list's count, which equals the sorted copy's 203 entries.
		for(i = 0; i < ttestit.Count; i++)
			print(tulos[i].nimi + " " + tulos[i].maara);
	}
}
