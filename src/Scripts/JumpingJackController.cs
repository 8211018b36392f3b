using UnityEngine;
using System.Collections.Generic;

// Jumping Jack -minipelin ohjain ("Jumping Jack -controller", jackPeliObj:n kopio "JackMinipeli").
// PeliController lähettää AsetaKone(id): kenen autotallin kone on, ja peli alkaa. Jack hyppää napautuksesta
// (OnMouseDown / Hyppaa) vastaan tulevien esteiden yli; jokainen ohitettu este on piste ja esteet nopeutuvat.
// Osuma esteeseen lopettaa pelin: oma ennätys tallennetaan ("JackOmaScore") ja pisteet palaavat pc.LopetaJumpingJack:lle.
[System.Serializable]
public class JumpingJackController : MonoBehaviour {

	public int pisteet;
	public bool kaynnissa;
	public float painovoima = -30f;
	public float hyppyNopeus = 11f;
	public float alkuNopeus = 4f;		//esteiden nopeus
	public float nopeutus = 0.15f;		//lisää nopeutta joka pisteestä
	public float esteenKorkeus = 0.8f;
	public float osumaLeveys = 0.5f;	//esteen ja Jackin keskipisteiden etäisyys, jolla ne koskettavat
	public Vector2 esteVali = new Vector2(1.2f, 2.4f);	//sekuntia esteiden välillä
	public float alkuX = 6f;
	public float loppuX = -6f;

	private PeliController pc;
	private TextMesh pisteTeksti;
	private List<float> esteet = new List<float>();	//esteiden x-paikat, Jack on kohdassa 0
	private float jackY;
	private float jackNopeusY;
	private float seuraavaEste;

	public virtual void Awake() {
		pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
		pisteTeksti = (TextMesh) GetComponent(typeof(TextMesh));
	}

	public virtual void AsetaKone(string id) {
		pisteet = 0;
		esteet.Clear();
		jackY = 0;
		jackNopeusY = 0;
		seuraavaEste = esteVali.y;
		kaynnissa = true;
		PaivitaTeksti();
	}

	public virtual void OnMouseDown() {
		Hyppaa();
	}

	public virtual void Hyppaa() {
		if (kaynnissa && jackY <= 0) jackNopeusY = hyppyNopeus;
	}

	public virtual void Update() {
		if (!kaynnissa) return;
		float dt = Time.deltaTime;
		if (jackY > 0 || jackNopeusY > 0) {
			jackNopeusY += painovoima * dt;
			jackY += jackNopeusY * dt;
			if (jackY <= 0) { jackY = 0; jackNopeusY = 0; }
		}

		float nopeus = alkuNopeus + nopeutus * pisteet;
		for (int i = esteet.Count - 1; i >= 0; i--) {
			float x = esteet[i];
			float uusiX = x - nopeus * dt;
			esteet[i] = uusiX;
			if (Mathf.Abs(uusiX) < osumaLeveys && jackY < esteenKorkeus) {
				Lopeta();
				return;
			}
			if (x >= -osumaLeveys && uusiX < -osumaLeveys) pisteet++;	//este ohitettu
			if (uusiX < loppuX) esteet.RemoveAt(i);
		}

		seuraavaEste -= dt;
		if (seuraavaEste <= 0) {
			esteet.Add(alkuX);
			seuraavaEste = UnityEngine.Random.Range(esteVali.x, esteVali.y);
		}
		PaivitaTeksti();
	}

	public virtual void PaivitaTeksti() {
		pisteTeksti.text = "Score: " + pisteet + "\nBest: " + PlayerPrefs.GetInt("JackOmaScore", 0);
	}

	public virtual void Lopeta() {
		kaynnissa = false;
		if (pisteet > PlayerPrefs.GetInt("JackOmaScore", 0)) PlayerPrefs.SetInt("JackOmaScore", pisteet);
		PaivitaTeksti();
		pc.LopetaJumpingJack(pisteet);
	}
}
