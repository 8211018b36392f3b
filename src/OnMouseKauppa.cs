/*
 * Mouse handler: pressing starts PeliController's AloitaLiikutaankoTarkistus coroutine and, when
 * animaatio is set, greys the sprite; releasing starts OstaTavara with nro and tyyppiNro and
 * restores the cached colour.
 */
using UnityEngine;

public class OnMouseKauppa : MonoBehaviour
{
	public int tyyppiNro;
	public int nro;
	public bool animaatio;
	Color alkuVari;
	SpriteRenderer sRend;
	PeliController pc;
	
	public virtual void Awake ()
	{
		pc = ((PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController)));
		// The renderer and its starting colour are cached only when animaatio is set, so every
		// later use is guarded by the same flag.
		if (this.animaatio)
		{
			this.sRend = ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer)));
			this.alkuVari = this.sRend.color;
		}
	}
	
	public virtual void OnMouseDown ()
	{
		StartCoroutine(pc.AloitaLiikutaankoTarkistus());
		if (this.animaatio)
		{
			this.sRend.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}
	}
	
	public virtual void OnMouseUp ()
	{
		StartCoroutine(pc.OstaTavara(this.nro, this.tyyppiNro));
		if (this.animaatio)
		{
			this.sRend.color = this.alkuVari;
		}
	}
}
