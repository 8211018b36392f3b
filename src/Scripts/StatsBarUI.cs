/*
 * Shows a 0 to 1 fraction as an Image fill. Small changes are tweened over about half a second and
 * large ones are applied at once. The fill is kept at least 0.01.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[Serializable]
public class StatsBarUI : MonoBehaviour
{
	public Image muuttuvaosa;
	
	public bool kaytaAnimaatiota;
	
	private float taysipituus;
	
	private float edellinenProsentti;
	
	private bool animPaalla;
	
	public StatsBarUI()
	{
		kaytaAnimaatiota = true;
	}
	
	public virtual void Aseta(float prosentti, bool anim)
	{
		// Tweens only when the change from the last value is below 0.2. For example, 0.5 to 0.6
		// tweens and 0.5 to 0.8 jumps. The new value is stored in every case.
		if (kaytaAnimaatiota && anim != false && !(Mathf.Abs(prosentti - edellinenProsentti) >= 0.2f))
		{
			if (animPaalla)
			{
				StopCoroutine("AsetaAnimaatio");
				animPaalla = false;
			}
			StartCoroutine_Auto(AsetaAnimaatio(prosentti, edellinenProsentti));
		}
		else
		{
			muuttuvaosa.fillAmount = Mathf.Clamp(prosentti, 0.01f, 1f);
		}
		edellinenProsentti = prosentti;
	}
	
	public virtual IEnumerator AsetaAnimaatio(float targetProsentti, float alkuProsentti)
	{
		if (animPaalla)
		{
			yield break;
		}
		float t = 0f;
		animPaalla = true;
		// A target of 1 or more skips the tween. The loop stops at 0.47 s but scales by t/0.5, so
		// the last frame reaches about 94 percent before the final snap.
		if (!(targetProsentti >= 1f))
		{
			while (t < 0.47f)
			{
				float lisays = (targetProsentti - alkuProsentti) * (t / 0.5f);
				muuttuvaosa.fillAmount = Mathf.Clamp(alkuProsentti + lisays, 0.01f, 1f);
				yield return null;
				t += Time.deltaTime;
			}
		}
		muuttuvaosa.fillAmount = Mathf.Clamp(targetProsentti, 0.01f, 1f);
		animPaalla = false;
	}
	
	public virtual IEnumerator TestiAnimaatio()
	{
		float t = 0f;
		while (true)
		{
			muuttuvaosa.fillAmount = t * 0.01f;
			t += Time.deltaTime;
			yield return null;
		}
	}
}
