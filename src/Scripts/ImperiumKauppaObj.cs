/*
 * Holds the text and sprite slots of one shop entry, and shows or hides its lock object.
 */
using UnityEngine;

public class ImperiumKauppaObj : MonoBehaviour {
	public TextMesh nimiTeksti;
	public TextMesh descriptionTeksti;
	public TextMesh levelTeksti;
	public TextMesh hintaTeksti;
	public SpriteRenderer valuuttaKuva;
	public GameObject lukkoObj;

	public virtual void AsetaValuuttaKuva (Sprite kuva){
		valuuttaKuva.sprite = kuva;
	}

	public virtual void AsetaLukko (bool aseta){
		lukkoObj.SetActive(aseta);
	}

}
