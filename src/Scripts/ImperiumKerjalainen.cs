/*
 * Dresses a figure with shirt, upper-leg and leg sprites; the one leg sprite goes to both entries
 * of jalatSr, which needs at least two.
 */
using UnityEngine;

public class ImperiumKerjalainen : MonoBehaviour {
	public string nimi = string.Empty;
	public SpriteRenderer paitaSr;
	public SpriteRenderer ylajalkaSr;
	public SpriteRenderer[] jalatSr;

	public virtual void AsetaVaatteet (Sprite paitaSprite, Sprite ylajalkaSprite, Sprite jalkaSprite){
		paitaSr.sprite = paitaSprite;
		ylajalkaSr.sprite = ylajalkaSprite;

		jalatSr[0].sprite = jalkaSprite;
		jalatSr[1].sprite = jalkaSprite;
	}

}
