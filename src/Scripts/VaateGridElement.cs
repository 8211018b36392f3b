/*
 * A clothing grid cell exposing an image, a button and a marker overlay. Its helpers set the
 * marker sprite and scale the cell uniformly.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class VaateGridElement : MonoBehaviour
{

	public Image kuva;
	public Button nappi;
	public Image gridMerkki;
	public RectTransform tr;

	public VaateGridElement ()
	{
	}
	public virtual void AsetaGridMerkki (Sprite _sprite)
	{
		// A null sprite makes the marker fully transparent, so no blank white rectangle is drawn.
		gridMerkki.color = new Color (1, 1, 1, _sprite != null ? 1 : 0);
		gridMerkki.sprite = _sprite;
	}

	public virtual void AsetaKoko (float koko)
	{
		tr.localScale = new Vector2 (koko, koko);
	}

	public virtual void Main ()
	{
	}
}
