/*
 * A task whose progress is nPisteet measured against targetpisteet, shown as a fraction and as
 * text.
 */
using System;
using UnityEngine;

[Serializable]
public class SuoritettavaTask : Task
{
	public long nPisteet;
	
	public SuoritettavaTask(string _nimi, string _desc, TaskTyyppi _tyyppi, long _targetpisteet, TaskPalkinto _palkinto, Sprite _kuva)
	{
		nimi = _nimi;
		desc = _desc;
		tyyppi = _tyyppi;
		targetpisteet = _targetpisteet;
		palkinto = _palkinto;
		kuva = _kuva;
	}
	
	public virtual float HaeProsentti()
	{
		// OstaPaikka and UltimateDonation report only 0 or 1. Tyhja shows 0.99 until done. Other
		// types report the clamped ratio, for example 30/120 gives 0.25.
		return (tyyppi != TaskTyyppi.OstaPaikka && tyyppi != TaskTyyppi.UltimateDonation) ? ((tyyppi != TaskTyyppi.Tyhja) ? Mathf.Clamp(1f * (float)nPisteet / (1f * (float)targetpisteet), 0f, 1f) : ((nPisteet < targetpisteet) ? 0.99f : 1f)) : ((nPisteet < targetpisteet) ? 0f : 1f);
	}
	
	public virtual string HaeOsuusTeksti()
	{
		// The shown count is capped at the target, so 150 of 100 reads as 100/100.
		return Tietoja.MuotoileRahamaara2Long((long)Mathf.Clamp((float)nPisteet, 0f, (float)targetpisteet)) + "/" + Tietoja.MuotoileRahamaara2Long(targetpisteet);
	}
	
	public virtual bool OnkoSuoritettu()
	{
		return nPisteet >= targetpisteet;
	}
	
	public virtual void Tulosta()
	{
		Debug.Log(nimi + ", " + tyyppi.ToString() + ", " + nPisteet + "/" + targetpisteet);
	}
}
