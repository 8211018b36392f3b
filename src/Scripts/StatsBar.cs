/*
 * Drives a progress bar by scaling one axis of its transform to a fraction of a full length,
 * optionally recoloring it by that fraction. Awake records the full length from the starting x or
 * y scale, as xBar selects. Start may first stretch a level bar to the screen aspect, which also
 * updates that length, and then applies vakioPituus when it is not 1. After that, AsetaPituus sets
 * the scale to full length times the fraction.
 */
using UnityEngine;

[System.Serializable]
public class StatsBar : MonoBehaviour {
	public bool xBar;
	public float vakioPituus;
	public bool varinMuutos;
	public Color[] varit;
	public bool guiTex;
	public bool varmistaProsentti;
	public bool omaLevelBar;
	public bool skaalausValmis;
	/// <summary>
	/// Scale on the bar's axis that counts as 100%; AsetaPituus calls made before Start use the
	/// unstretched value.
	/// </summary>
	float taysiPituus;
	Transform myTransform;
	SpriteRenderer rend;
	GUITexture gRend;
	public StatsBar (){

		xBar = true;
		vakioPituus = 1;
		skaalausValmis = true;
	}
	 
	public void  Awake ()
	{
		myTransform = gameObject.GetComponent<Transform>();
		if (varinMuutos)
        {
	if (!guiTex) {
				rend = gameObject.GetComponent<SpriteRenderer>();
		} else {
				gRend = gameObject.GetComponent<GUITexture>();
			}}
		// Without a GUIText component the SpriteRenderer is fetched even when varinMuutos is off,
		// so MuutaVari also has a renderer in that case.
		if (!GetComponent<GUIText>())
		{
           rend = gameObject.GetComponent<SpriteRenderer>();
        }

		
		if (xBar)
        {
			taysiPituus = myTransform.localScale.x;
		} else
        {
			taysiPituus = myTransform.localScale.y;
		}
	}
	public void  Start ()
	{
		//jos on levelbar, taipuu maksimileveyteen leveyden mukaan
		if (omaLevelBar)
        {
			float leveys = Screen.width*1f;
			float korkeus = Screen.height;

			float aspektiSuhde = leveys/korkeus;
			

			float kaytettyWidth = 9f;
			float kaytettyHeight = 16f;
			float kaytettyAspect = kaytettyWidth/kaytettyHeight;
			// Aspect difference from a 9:16 reference, with each unit adding 56 to x scale; e.g.
			// screen aspect 0.6 adds (0.6-0.5625)*56 = 2.1.
			float aspektiero = aspektiSuhde - kaytettyAspect;

			if (!((CameraControl)GameObject.Find("Main Camera").GetComponent(typeof(CameraControl))).IPhoneX())
            {
				taysiPituus = myTransform.localScale.x + aspektiero*56;
									float xScale = myTransform.localScale.x + aspektiero*56f;
				Vector3 uusiScale = myTransform.localScale;
				uusiScale.x = xScale;
				myTransform.localScale = uusiScale;
			} else
            {
				taysiPituus = myTransform.localScale.x - 2.3f;
				float xScale = myTransform.localScale.x + -2.3f;
				Vector3 uusiScale = myTransform.localScale;
				uusiScale.x = xScale;
				myTransform.localScale = uusiScale;
			}
			// AsetaPituus returns early while this is false, so it marks that stretching is done.
			skaalausValmis = true;
		}

		if (vakioPituus != 1)
        {
			AsetaPituus(vakioPituus);
		}
	}

	public void AsetaPituus (float prosentti){
		if (!skaalausValmis) return;
		
		// Without clamping, a fraction above 1 scales past the full length and a negative one
		// flips the bar.
		if (varmistaProsentti) prosentti = Mathf.Clamp(prosentti, 0f, 1f);
		
		float staatti = taysiPituus*prosentti;

		if (xBar)
        {
			float xScale = staatti;
			Vector3 uusiScale = myTransform.localScale;
			uusiScale.x = xScale;
			myTransform.localScale = uusiScale;
		} else {
			float yScale = staatti;
			Vector3 uusiScale = myTransform.localScale;
			uusiScale.y = yScale;
			myTransform.localScale = uusiScale;
		}
		
		// Colors by threshold: below 0.2 uses varit[0], below 0.5 varit[1], below 0.85 varit[2]
		// and otherwise varit[3], so varit needs four entries; e.g. 0.6 picks varit[2].
		if (varinMuutos && !guiTex)	{
			if (prosentti < 0.2f) {
				rend.color = varit[0];
			}
			else if (prosentti < 0.5f) {
				rend.color = varit[1];
			}
			else if (prosentti < 0.85f) {
				rend.color = varit[2];
			}
			else {
				rend.color = varit[3];
			}
		}
	}


	public void  MuutaVari (Color uusiVari){
		rend.color = uusiVari;
	}




}
