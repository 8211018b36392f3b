/*
 * Mouse handler: pressing always starts AloitaLiikutaankoTarkistus, and when omaTyontekija is set
 * it first writes myyntiNro to nTyoNro on the TyontekijaController; releasing starts
 * PalkkaaTyontekija(myyntiNro) unless omaTyontekija is set, in which case it calls
 * AvaaTarkastelu(false).
 */
using UnityEngine;

public class OnMouseMyytava : MonoBehaviour
{
	public int myyntiNro;
	public bool omaTyontekija;
	PeliController pc;
	TyontekijaController tc;
	
	public virtual void Awake ()
	{
		this.pc = ((PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController)));
		this.tc = ((TyontekijaController)GameObject.Find("TyoController").GetComponent(typeof(TyontekijaController)));
	}
	
	public virtual void OnMouseDown ()
	{
		if (this.omaTyontekija)
		{
			tc.nTyoNro = this.myyntiNro;
			StartCoroutine(pc.AloitaLiikutaankoTarkistus());
		}
		else
		{
			StartCoroutine(pc.AloitaLiikutaankoTarkistus());
		}
	}
	
	public virtual void OnMouseUp ()
	{
		if (!this.omaTyontekija)
		{
			StartCoroutine(pc.PalkkaaTyontekija(this.myyntiNro));
		}
		else
		{
			this.pc.AvaaTarkastelu(false);
		}
	}
}
