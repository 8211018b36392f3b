/*
 * Shifts a text object horizontally to follow the screen aspect, once, from Awake or from Start
 * depending on asetaStartissa. Outside the IPhoneX case, world x moves by the screen aspect's
 * difference from kaytettyWidth/kaytettyHeight (9:16 by default) times numero, rightward or
 * leftward as siirretaanOikealle says; e.g. aspect 0.6 moves it 0.0375*6.4 = 0.24.
 */
using UnityEngine;

[System.Serializable]
public class TextPosition : MonoBehaviour {

	//metodi tekstien sijoittamiseen a la sprite positioneriin
	public CameraControl cc;
	public float kaytettyWidth;
	public float kaytettyHeight;
	
	public float numero;
	public bool siirretaanOikealle;

	public bool asetaStartissa;

	Transform myTransform;
	
	public TextPosition (){
		kaytettyWidth = 9;
		kaytettyHeight = 16;
		numero = 6.4f;
		siirretaanOikealle = true;
	}
	
	public void  Awake ()
	{
		// AsetaPaikka looks cc up itself when it is unassigned, so positioning already works from
		// Awake.
		if (!asetaStartissa)
		AsetaPaikka();
	}
	
	
	public void Start() {
		if (asetaStartissa)
		AsetaPaikka();
	}
	

	
	public void  AsetaPaikka (){

		if (cc == null)
		cc = (CameraControl)GameObject.Find("Main Camera").GetComponent(typeof(CameraControl));
		myTransform = (Transform)GetComponent(typeof(Transform));

		// In the IPhoneX case local x is set outright, not shifted: -2.11 plus -5 times the
		// aspect's difference from the constant. The rest of the method is skipped.
		if (cc.IPhoneX())
        {
			float defaultAspec = 0.46182266f;
			float aspectDif = cc.cam.aspect - defaultAspec;
			float absolute = aspectDif * -5f;
			myTransform.localPosition = new Vector3(-2.11f + absolute, myTransform.localPosition.y, myTransform.localPosition.z);
			return;
		}


		float leveys = Screen.width*1f;
		float korkeus = Screen.height;
		float aspektiSuhde = leveys/korkeus;
		float kaytettyAspekti = kaytettyWidth/kaytettyHeight;
		float aspektiero = aspektiSuhde - kaytettyAspekti;
		if (aspektiero == 0) return;
		if (siirretaanOikealle)
        {
			float xPos = myTransform.position.x + aspektiero*numero;
			Vector3 uusiPos = myTransform.position;
			uusiPos.x = xPos;
			myTransform.position = uusiPos;
		} else
        {
			float xPos = myTransform.position.x - aspektiero*numero;
			Vector3 uusiPos = myTransform.position;
			uusiPos.x = xPos;
			myTransform.position = uusiPos;
		}
	}
}
