/*
 * Two test components that print to the console on Start: one prints formatted money amounts for
 * powers of ten, and the other rewrites a string's last character and lists character codes.
 */
using UnityEngine;

[System.Serializable]
public class MuotoiluTesti : MonoBehaviour
{
	public virtual void Start()
	{
		long arvo = 1;
		// Twenty steps cover 1 up to 10^19, which still fits in a long.
		for(int i = 0; i < 20; i++)
		{
			MuotoileJaTulosta(arvo);
			arvo *= 10;
		}
	}

	public virtual void MuotoileJaTulosta(long maara)
	{
		print(Tietoja.MuotoileRahamaara2Long(maara));
	}
}

[System.Serializable]
public class SalausTesti : MonoBehaviour
{
	public virtual void Start()
	{
		string salaus = "ABM";
		int niputus = salaus[2];
		niputus -= 10;
		char muutettu = (char)niputus;
		print(muutettu);
		string uusiSalaus = salaus;
		// Swaps the last character for the shifted one.
		uusiSalaus = uusiSalaus.Remove(uusiSalaus.Length-1,1).Insert(uusiSalaus.Length-1, muutettu.ToString());
		print("Uusi: " + uusiSalaus);
		for(int i = 0; i < 300; i++)
		{
			char chari = (char)i;
			print(i + " " + chari);
		}
	}
}
