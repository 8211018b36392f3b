/*
 * Replaces the painting's sprite with one from kuvat, chosen by Tietoja.ArvoEiParam from the
 * previous index, and remembers the new index.
 */
using UnityEngine;

	[System.Serializable]
public class MaalausToiminta : MonoBehaviour
{
	public Sprite[] kuvat;
	public SpriteRenderer sr;
	
	private int edellinenNro = -1; //ettei tule samaa kuvaa peräkkäin
	
	
	
	public virtual void  ToimintaMaalaus (){
		int uusi = Tietoja.ArvoEiParam(kuvat.Length, edellinenNro);
		sr.sprite = kuvat[uusi];
		
		edellinenNro = uusi;
	}
}
