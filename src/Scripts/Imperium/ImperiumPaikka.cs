/*
 * Holds a location's settings and rolls its VC loot amount.
 */
using UnityEngine;

[System.Serializable]
public class ImperiumPaikka {

	public string nimi;
	public Sprite pikkuSprite;
	public ImperiumKarttaObj karttaObj;
	public int unlockLvl;
	public int perusmatka;
	public int peruslootCoins;
	public VCLoot[] vcLoot;
	public int peruspalautuminen;
	public float palautumisPr;

	public ImperiumPaikka(){
		palautumisPr = 1;
	}

	/// <summary>
	/// Rolls once in [0,1] and returns the maara of the first entry whose Tietoja.TaulukonSumma
	/// over the tn values up to i exceeds the roll. If none does, it returns 0.
	/// </summary>
	public virtual int ArvoVCLoot(){
		float arvottu = UnityEngine.Random.Range(0f,1f);
		float[] dropprosentit = new float[vcLoot.Length];
		for(int i = 0; i < vcLoot.Length; i++){
			dropprosentit[i] = vcLoot[i].tn;
		}
		for(int i = 0; i < vcLoot.Length; i ++){
			if(arvottu < Tietoja.TaulukonSumma(dropprosentit, i)){
				return vcLoot[i].maara;
			}
		}
		return 0;

	}

}
