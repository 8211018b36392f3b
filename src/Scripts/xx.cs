/*
 * Stores a long counter in PlayerPrefs, which holds only ints, by splitting it into a count of
 * billions and a remainder. Start loads the counter, adds three amounts one second apart, then
 * saves it.
 */
using UnityEngine;
using System.Collections;

	[System.Serializable]
public class xx : MonoBehaviour
{
	
	public long nro;
	
	private int miljardi = 1000000000;
	
	
	public virtual IEnumerator  Start ()
	{
		
		nro = LataaNro();
		
		LisaaNroon(1100000000);
		yield return new WaitForSeconds (1);
		LisaaNroon(2000000000);
		yield return new WaitForSeconds (1);
		LisaaNroon(2000000000);
		
		yield return new WaitForSeconds (1);
		
		TallennaNro();
	}
	
	
	public virtual void  LisaaNroon ( int lisays  )
	{
		nro += lisays;
		
		print(string.Empty + nro);
		
	}
	
	public virtual void  TallennaNro ()
	{
		// For example, 5100000000 splits into kerroin 5 and ylijaama 100000000.
		int nroKerroin = (int)( nro/ miljardi);
		int nroYlijaama = (int)(nro - (long)miljardi*nroKerroin);
		
		print("Kertomat: "+nroKerroin+", ylijaama: "+nroYlijaama);
		
		int nroInt = nroKerroin;
		
		
		
		PlayerPrefs.SetInt ("kertomatInt", nroInt);
		PlayerPrefs.SetInt ("ylijaama", nroYlijaama);
	}
	
	
	public virtual long LataaNro ()
	{
		int nroKertomat = PlayerPrefs.GetInt ("kertomatInt");
		int nroYlijaama = PlayerPrefs.GetInt ("ylijaama");
		
		
		long tulos = 0;
		
		tulos  = nroYlijaama;
		// Casting to long before multiplying avoids int overflow. Missing keys read as 0, so a
		// fresh install starts at 0.
		tulos += (long)miljardi * (long)nroKertomat;
		
		print(string.Empty + tulos);
		
		return tulos;
	}
}
