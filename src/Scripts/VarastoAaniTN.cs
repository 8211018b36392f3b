/*
 * Plays a random sound chosen by weighted rejection sampling. Clips flagged odotaLoppuun block
 * further plays until shortly before they end.
 */
using UnityEngine;

	[System.Serializable]
public class VarastoAaniTN : MonoBehaviour
{
	public VarastoAani[] aanet;
	public AudioSource mainSource;
	
	private AudioSource[] aSource;
	private bool soittaminenLukittu;
	
	
	public virtual void  Toiminta ()
	{
		if(soittaminenLukittu) return;
		
		// An index is drawn and redrawn whenever a roll is above that entry's tn. An entry with tn
		// 0.5 is accepted on about half of its draws.
		int valittu = Random.Range(0, aanet.Length);
		while(Random.Range(0f, 1f) > aanet[valittu].tn) valittu = Random.Range(0, aanet.Length);
		
		mainSource.PlayOneShot(aanet[valittu].aani);
		
		if(aanet[valittu].odotaLoppuun)
		{
			soittaminenLukittu = true;
			// Unlocks 0.2 seconds before the clip ends, and never sooner than 0.05 seconds.
			Invoke("PoistaLukitus", Mathf.Clamp(aanet[valittu].aani.length - 0.2f, 0.05f, 100000f));
		}
	}
	
	public virtual void  PoistaLukitus ()
	{
		soittaminenLukittu = false;
	}
}
