/*
 * Describes one furnishing category: its options, the renderer and anchor object that show the
 * chosen option, and a display order of option indices. Init has to run before VaihdaSisustus,
 * because it stores the category index used to name and find spawned copies.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Sisustukset
{
	public string nimi;
	public GameObject paaObj;
	public SpriteRenderer sr;
	public VarastoSisustus[] valinnat;
	public int[] naytettavienJarjestys;
	public int naytettavanInd;
	public OnMouseVarasto varastoMouse;
	int kategoriaInd;
	
	public virtual void Init(int _kategoriaInd) 
	{
		kategoriaInd = _kategoriaInd;
		// A length mismatch resets the order to identity; for example, three options give {0,1,2}.
		if( naytettavienJarjestys.Length != valinnat.Length )
			LuoNaytettavienJarjestys();
	}
	
	public virtual void VaihdaSisustus( int nro ) 
	{

		if (nro >= valinnat.Length) {
			Debug.LogWarning( "Vaihdettavaa sisustusta ei loydetty!" );
			return;
		}

		sr.sprite = valinnat[nro].kuva;




		// A spawned copy is found again by this name, and the sprite is cleared while a copy is
		// showing.
		if (GameObject.Find("SisustusKopio"+kategoriaInd) != null)
			Object.Destroy(GameObject.Find("SisustusKopio"+kategoriaInd));
		if (valinnat[nro].obj != null) {
			GameObject uusiObj = (GameObject) Object.Instantiate( valinnat[nro].obj, paaObj.transform.position + (Vector3)valinnat[nro].offset, Quaternion.identity );
			uusiObj.name = "SisustusKopio"+kategoriaInd;
			sr.sprite = null;
		}
		else if (kategoriaInd != (int)VarastoSisustusTyypit.pooliTikkaine)
			((Transform)sr.gameObject.GetComponent( typeof(Transform) )).localPosition = valinnat[nro].offset;


		
	}
	
	public virtual int HaeVastaavaNaytettavanInd(int todellinenInd)
	{
		for(int i=0;i<naytettavienJarjestys.Length ; i++)
			if (naytettavienJarjestys[i] == todellinenInd)
				return i;
		// An index that is not found also returns 0, the same as the first position.
		return 0;
	}
	
	public virtual void LuoNaytettavienJarjestys() 
	{
		naytettavienJarjestys = new int[valinnat.Length];
		for (int i=0 ; i< naytettavienJarjestys.Length ; i++)
			naytettavienJarjestys[i] = i;
	}
	
	public virtual int[] RakennaTaulukkoHinnanMukaan() 
	{
		List<int> hinnat = new List<int>();
		for (int i=0 ; i< valinnat.Length ; i++)
			hinnat.Add( (int)valinnat[i].hinta );
		// Returns sorted prices, not option indices: prices 300, 100 and 200 give {100,200,300}.
		hinnat.Sort();
		return hinnat.ToArray();
	}
	
}
