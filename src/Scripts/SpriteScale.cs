/*
 * Widens a sprite to the screen's aspect ratio, once, from Start. Its x scale grows by the
 * difference between the screen aspect and kaytettyWidth/kaytettyHeight, times numero (6.4 by
 * default); e.g. a 0.6 screen against 0.5625 adds 0.0375*6.4 = 0.24. In the IPhoneX case x scale
 * shrinks by a fixed 0.25 instead. Each call adds to the current scale, so repeated calls
 * compound.
 */
using UnityEngine;

[System.Serializable]
public class SpriteScale : MonoBehaviour {

	//Scripti spritejen zzooimiseen erinäisille laitteille sopivaksi
	public CameraControl cc;
	public float kaytettyWidth;
	public float kaytettyHeight;
	
	public float numero;

	public bool asetaStartissa;

	Transform myTransform;

	public SpriteScale (){
		numero = 6.4f;
	}

	public void Start() {
		Skaalaa();
	}

	public void  Skaalaa ()
	{
		float leveys = Screen.width*1f;
		float korkeus = Screen.height;
		float aspektiSuhde = leveys/korkeus;
		float kaytettyAspekti = kaytettyWidth/kaytettyHeight;
		float aspektiero = aspektiSuhde - kaytettyAspekti;
		myTransform = (Transform)GetComponent(typeof(Transform));

		if (!cc.IPhoneX())
        {
			float xScale = myTransform.localScale.x + aspektiero * numero;
			Vector3 uusiScale = myTransform.localScale;
			uusiScale.x = xScale;
			myTransform.localScale = uusiScale;
		} else
        {
			float xScale = myTransform.localScale.x + -.25f;
			Vector3 uusiScale = myTransform.localScale;
			uusiScale.x = xScale;
			myTransform.localScale = uusiScale;
		}
	}
	

}
