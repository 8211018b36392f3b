/*
 * Parses a friend record from a '|'-separated string; fields 0 to 6 are required, and field 7
 * (elainLevel) is optional and defaults to 0.
 */
using System;

[Serializable]
public class KaveriJ{
	public string id;
	public string nimi;
	public string garagekoodi;
	public int[] vKoodi;
	public string level;
	public int yLevel;
	public int prestigekerrat;
	public int giftattu;

	public int elainLevel;
	public KaveriJ(string kaverikoodi){
		string[] splitit = kaverikoodi.Split("|"[0]);

		id = splitit[0];
		nimi = splitit[1];
		garagekoodi = splitit[2];
		vKoodi = Tietoja.PuraStrTaulukko(splitit[3]);

		level = splitit[4];
		yLevel = UnityScript.Lang.UnityBuiltins.parseInt(splitit[5]);
		prestigekerrat = UnityScript.Lang.UnityBuiltins.parseInt(splitit[6]);

		elainLevel = splitit.Length < 8 ? 0 : UnityScript.Lang.UnityBuiltins.parseInt(splitit[7]);

		giftattu = 0;
	}

	/// <summary>
	/// True unless both yLevel and prestigekerrat are 0; for example, yLevel 0 with prestigekerrat
	/// 2 gives true.
	/// </summary>
	public virtual bool OnkoAvattuGarage() {
		bool asetus = yLevel == 0;
		if(asetus) asetus = prestigekerrat == 0;
		return !asetus;
	}

	public virtual string HaeID() {
		return id;
	}
}
