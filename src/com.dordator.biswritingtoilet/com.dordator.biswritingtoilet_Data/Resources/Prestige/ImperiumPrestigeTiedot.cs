/*
 * Holds serializable data about a group of beggars carried across a prestige reset. The data is a
 * count plus one entry per beggar with gender, clothing code, shirt and leg values.
 */
using UnityEngine;
using Boo.Lang;
[System.Serializable]
public class ImperiumPrestigeTiedot {
	
	public int kerjalaistenMaara;
	public IKerjalainenTiedot[] kerjalaiset;
	
	public virtual void  Init ( int _kerjalaistenMaara  ){
		kerjalaistenMaara = _kerjalaistenMaara;
		Debug.Log("kMaara "+kerjalaistenMaara);
		
		// When the count is zero or negative, no array is built and kerjalaiset stays unchanged,
		// possibly null.
		if(kerjalaistenMaara>0){
			kerjalaiset = new IKerjalainenTiedot[kerjalaistenMaara];
			
			for(int i=0;i<kerjalaiset.Length;i++){	
				kerjalaiset[i] = new IKerjalainenTiedot();
			}
		}
		
	}
	[System.Serializable]
	public class IKerjalainenTiedot {		
	
		public int imperiumSukupuoli;
		public string imperiumVKoodi;
		public int imperiumPaita;
		public int imperiumJalka;
		
	}
}
