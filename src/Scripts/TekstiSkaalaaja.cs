/*
 * Sets a UI Text's string and shrinks the font for longer strings: 28 above 8 characters, 30 at
 * exactly 8 and 34 at 7. Shorter strings leave the font size as it was.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TekstiSkaalaaja : MonoBehaviour {

	//asettaa tekstin varoen iphonella
	Text teksti;

	public void Awake ()
	{
		teksti = (Text)GetComponent(typeof(Text));
	}

	public void  AsetaTeksti (string _teksti)
	{
		teksti.text = _teksti;
		if (_teksti.Length > 8) teksti.fontSize = 28; else if (_teksti.Length > 7) teksti.fontSize = 30; else if (_teksti.Length > 6) teksti.fontSize = 34;
	}

}
