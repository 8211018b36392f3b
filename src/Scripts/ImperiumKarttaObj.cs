/*
 * Switches a map city between a locked look (grey sprite, name shown as "???", no press animation)
 * and its normal look.
 */
using UnityEngine;

public class ImperiumKarttaObj : MonoBehaviour {

	public SpriteRenderer kaupunkiSr;
	public TextMesh nimiTeksti;

	private string tempNimi = string.Empty;
	private OnMouseImperium kaupunkiOnMouse;

	void Awake () {
		kaupunkiOnMouse = (OnMouseImperium)GetComponent(typeof(OnMouseImperium));
		// Keeps the scene's name so that unlocking can restore it after "???" has replaced it.
		tempNimi = nimiTeksti.text;
	}

	public virtual void AsetaLukko (bool aseta){
		if(aseta){
			kaupunkiOnMouse.animTila = animTilat.eiAnim;
			kaupunkiSr.color = new Color(0.61f,0.61f,0.61f,1f);
			nimiTeksti.text = "???";
		}else{
			kaupunkiOnMouse.animTila = animTilat.tummennus2;
			kaupunkiSr.color = Color.white;
			nimiTeksti.text = tempNimi;
		}
	}

}
