using UnityEngine;
using System.Collections;

// Käynnissä olevan powerupin laskuri (PowerupControl.pUpObj:n kopio): näyttää powerupin kuvan ja jäljellä olevan ajan
// kameran yläreunassa omalla paikallaan (listaNro). Kun aika loppuu, powerup lopetetaan (PowerupControl.LopetaPowerUp,
// joka kutsuu pc.LopetaPowerup) ja laskin poistuu.
[System.Serializable]
public class Poweruplaskin : MonoBehaviour {

	public int listaNro;	//monesko laskin listassa
	public int nro;			//powerupin numero (PowerupControl.pUps)
	public SpriteRenderer kuvaSr;
	public TextMesh aikaTeksti;
	public int tutorialAika = 20;	//tutoriaalin rush hour: "For the next 20 seconds..."
	public Vector3 ekaPaikka = new Vector3(-2.2f, 3.3f, 5f);	//ensimmäisen laskimen paikka kameraan nähden
	public float vali = 0.9f;
	public float siirtoAika = 0.3f;

	private int aikaJaljella;
	private Transform tr;

	public virtual void Awake() {
		tr = (Transform) GetComponent(typeof(Transform));
		tr.parent = (Transform) GameObject.Find("Main Camera").GetComponent(typeof(Transform));
	}

	public virtual void AsetaSprite(Sprite s) {
		kuvaSr.sprite = s;
	}

	public virtual void AloitaAika(int aika, int jarjestys, int pUpNro) {	//kutsuttuna lauseena laskin käynnistää ajan itse
		int yleisLevel = ((PowerupControl) GameObject.Find("powerup").GetComponent(typeof(PowerupControl))).yleisLevel;	//"Powerup duration": +50%, sitten +25% levelia kohden
		if (yleisLevel > 0) aika += aika * (yleisLevel + 1) / 4;
		StartCoroutine(AloitaAika(aika, jarjestys, pUpNro, false));
	}

	public virtual IEnumerator AloitaAika(int aika, int jarjestys, int pUpNro, bool tutorial) {
		nro = pUpNro;
		listaNro = jarjestys - 1;
		aikaJaljella = tutorial ? tutorialAika : aika;
		StartCoroutine(AsetaListanMukaan());
		while (aikaJaljella > 0) {
			aikaTeksti.text = HaeAikaTeksti();
			yield return new WaitForSeconds(1);
			aikaJaljella--;
		}
		aikaJaljella = 0;
		aikaTeksti.text = HaeAikaTeksti();
		((PowerupControl) GameObject.Find("powerup").GetComponent(typeof(PowerupControl))).LopetaPowerUp(nro);
		Destroy(gameObject);
	}

	public virtual IEnumerator AsetaListanMukaan() {	//siirtyy listan paikalleen, kun edellä oleva laskin on poistunut
		Vector3 alku = tr.localPosition;
		Vector3 kohde = ekaPaikka + new Vector3(vali * listaNro, 0, 0);
		float t = 0;
		while (t < siirtoAika) {
			tr.localPosition = Vector3.Lerp(alku, kohde, t / siirtoAika);
			yield return null;
			t += Time.deltaTime;
		}
		tr.localPosition = kohde;
	}

	public virtual void VahennaAikaa(int sekunnit) {	//laite oli poissa päältä
		aikaJaljella -= sekunnit;
	}

	public virtual string HaeAikaTeksti() {
		int s = aikaJaljella < 0 ? 0 : aikaJaljella;
		return (s / 60) + ":" + (s % 60 < 10 ? "0" : "") + (s % 60);
	}
}
