/*
 * Runs one dropped object from launch to pickup, in two modes chosen by heittoKolikko.
 * PudotaSeteli resets state, picks a landing depth and applies an upward force. Update then
 * watches seTila and switches from putoaa to pudonnut once the object drops below rndY, which
 * starts the KolikkoMaassa coroutine. Non-thrown objects then fly along a Bezier curve to a point
 * near the one from HaeKerjalaisenX/Y and deactivate after four seconds. Thrown ones lie with
 * their collider on until KolikkoKeratty or a timeout sets odottaa, and then they fly to their
 * target.
 */
using UnityEngine;
using System.Collections;

public class Seteli : MonoBehaviour {

	public bool heittoKolikko;
	public Sprite seteliSprite;
	public Sprite sakkiSprite;
	public Transform myTransform;
	public Rigidbody2D myRigidbody;
	public SpriteRenderer sr;
	public Sprite[] spritet;
	public int i;
	public seTilat seTila;
	public Vector2 heittoKolikkoRajat = new Vector2 (-3.1f, -1.9f);
	public float rndY;
	public float extraXKerroin = 1f;

	/// <summary>
	/// venailu blocks the landing check for the first 0.5 s after PudotaSeteli.
	/// </summary>
	bool venailu;
	bool alustettu = true;
	LoopClamp lc;
	PeliController pc;
	SpawnIhmiset spawner;
	int ohitettuLayer;
	float vMin = -12f;
	float vMax = 12f;
	float timer;
	Vector2 kerjVakio = new Vector2(-1.08f, -2.2f);
	Vector2 kohta1 = new Vector2(-1.08f, -2.2f);
	Vector2 kohta2;
	public float rndNro;
	float rndNopeus = 1;
	long heittoKerroin;
		
	bool seteli;
	bool sakki;

	public void Awake () {
		myTransform = GetComponent<Transform> ();
		myRigidbody = GetComponent<Rigidbody2D> ();
		lc = GetComponent<LoopClamp> ();
		pc = GameObject.Find ("PeliController").GetComponent<PeliController> ();
		spawner = GameObject.Find ("Spawner").GetComponent<SpawnIhmiset> ();
	}

	public void Start () {
		if (heittoKolikko)
			PudotaSeteli ();
	}

	public void Update () {
		if (seTila == seTilat.putoaa) {
			if (!heittoKolikko) {
				// Non-thrown objects reset rndY to 200 and clear venailu every frame, so they
				// count as landed as soon as their local y is below 200.
				rndY = 200f;
				venailu = false;
			}
			if (myTransform.localPosition.y < rndY && venailu == false) {
				if (!heittoKolikko) myRigidbody.gravityScale = 0;
				else myRigidbody.isKinematic = true;
				if (sakki) StartCoroutine (SakkiMaassaAnimaatio ());
				seTila = seTilat.pudonnut;
				StartCoroutine (KolikkoMaassa ());
				kohta2 = myTransform.position;
			}
			if (!heittoKolikko) {
				// As the object falls past each spawner row (row y minus 0.4), sortingOrder steps
				// -10, -9 and so on, for up to six rows.
				if (myTransform.localPosition.y < spawner.positionsY[ohitettuLayer] - 0.4f && ohitettuLayer < 6) {
					sr.sortingOrder = ohitettuLayer - 10;
					ohitettuLayer += 1;
				}
			}
			if (heittoKolikko) {
				// Lower objects sort higher: each unit down in world y adds 30, e.g. y = -2 gives
				// -128 + 60 = -68. The -130 and -127 bases order the kinds at equal height.
				if (!seteli) sr.sortingOrder = (int)(-128 + myTransform.position.y * -30);
				else if (sakki) sr.sortingOrder = (int)(-130 + myTransform.position.y * -30);
				else sr.sortingOrder = (int)(-127 + myTransform.position.y * -30);
			}				
		}
		else if (seTila == seTilat.pudonnut) {
			if (!heittoKolikko) KolikkoMagneetti (0.7f);
		}
		else if (seTila == seTilat.odottaa) {
			if (heittoKolikko) KolikkoMagneetti (5f);
		}
	}

	public void Animaatio() {
		if (seteli || sakki) return;
		sr.sprite = spritet[i];
		if (i == spritet.Length-1) i = 0;
		else i += 1;
	}

	public IEnumerator SakkiMaassaAnimaatio() {
		// i is set to 10 at the end, so this plays once per object: sakkiMaassaSpritet
		// 0-1-2-3-2-1-0 at 0.06 s a frame, about 0.42 s, with SpriteAnimaatio2 paused.
		if (i == 10) yield break;
		GetComponent<SpriteAnimaatio2> ().Pysayta ();
		sr.sprite = pc.sakkiMaassaSpritet[0];
		yield return new WaitForSeconds (0.06f);
		sr.sprite = pc.sakkiMaassaSpritet[1];
		yield return new WaitForSeconds (0.06f);
		sr.sprite = pc.sakkiMaassaSpritet[2];
		yield return new WaitForSeconds (0.06f);
		sr.sprite = pc.sakkiMaassaSpritet[3];
		yield return new WaitForSeconds (0.06f);
		sr.sprite = pc.sakkiMaassaSpritet[2];
		yield return new WaitForSeconds (0.06f);
		sr.sprite = pc.sakkiMaassaSpritet[1];
		yield return new WaitForSeconds (0.06f);
		sr.sprite = pc.sakkiMaassaSpritet[0];
		yield return new WaitForSeconds (0.06f);
		GetComponent<SpriteAnimaatio2> ().Kaynnista ();
		i = 10;
	}

	public void PudotaSeteli() {
		// For non-thrown objects the fall state, flight timer, layer counter and colour are reset
		// here, so the object can be dropped again.
		if (!heittoKolikko) {
			rndY = -1000f;
			kohta2 = Vector2.zero;
			myRigidbody.gravityScale = 1f;
			timer = 0;
			ohitettuLayer = 0;
			lc.AsetaAlkuVari ();
		}
		alustettu = true;
		venailu = true;
		Invoke ("PoistaVenailu", 0.5f);
		// Heittokolikon pitää hankkia rajat 
		if (heittoKolikko) heittoKolikkoRajat = pc.paikka [pc.HaeSwIndeksi ()].heittoKolikoidenRajat;
		// Määritetään randomien perusteella paikka ja paina se transformiin
		rndY = Random.Range (heittoKolikkoRajat.x, heittoKolikkoRajat.y);
			// rndY serves both as the landing height and, scaled by 0.01, as the z depth.
			myTransform.localPosition = myTransform.localPosition = new Vector3 (myTransform.localPosition.x, myTransform.localPosition.y, rndY * 0.01f);
		// Dynaamisen heiton voimakaltevuus
		if (vMin == -12 && !heittoKolikko) myRigidbody.AddForce (new Vector2 (Random.Range (vMin, vMax) * extraXKerroin, Random.Range (200f, 380f)));
		if (vMin == -12 && heittoKolikko) myRigidbody.AddForce (new Vector2 (Random.Range (vMin, vMax) * extraXKerroin, Random.Range (220f, 250f)));
		// Heittokolikon putoamiseen millä nopeudella animoidaan
		float rndAnimaatioNopeus;
		// The frame interval is random per drop: 0.04-0.1 s, or 0.03-0.07 s for thrown objects.
		if (!heittoKolikko) rndAnimaatioNopeus = Random.Range (0.04f, 0.1f);
		else rndAnimaatioNopeus = Random.Range (0.03f, 0.07f);
		InvokeRepeating ("Animaatio", rndAnimaatioNopeus, rndAnimaatioNopeus);
		seTila = seTilat.putoaa;
	}

	public void KolikkoMagneetti(float speed) {
		// Nyt käytetään bezier-käyrää, jossa on siirretty kontrollipiste pienemmäksi jolloin animaatiosta tulee
		// dynaamisemmin lentävä, lentorata riippuu kerääjän asemasta
		float xValue = -1;
		// timer runs from 0 to 1. At speed 0.7 and rndNopeus 1.6 it gains 1.12 per second, so the
		// flight takes about 0.9 s.
		timer = Mathf.Clamp (timer + Time.deltaTime * speed * rndNopeus, 0, 1f);
		if (heittoKolikko) {
			// Thrown objects move in a straight line from the landing point kohta2 to just below
			// kerjVakio, or to (0, 4.5) for seteli.
			if (!seteli) myTransform.position = Vector2.Lerp (kohta2, new Vector2 (kerjVakio.x + 0.05f, kerjVakio.y - 0.26f), timer);
			else myTransform.position = Vector2.Lerp (kohta2, new Vector2 (0, 4.5f) , timer);
		} else {
			int xKontrolli = 3;
			int yKontrolli = 5;
			// The control point is truncated to whole units. x is -1 for starts between -1.67 and
			// -0.61, (int)(x - 1.5) right of -0.6, and (int)(-1 + x/3) otherwise; e.g. kohta2 (2,
			// 1) with rndNro 1 gives control (0, 5).
			if (kohta2.x < -0.61f && kohta2.x > -1.67f) xKontrolli = (int)xValue;
			else if (kohta2.x > -0.6f) { xKontrolli = (int)(kohta2.x - 1.5f); } else xKontrolli = (int)(-1f + kohta2.x / 3);
		    yKontrolli = (int)(kohta2.y + 3.5f + rndNro);
				// Quadratic Bezier (1-t)^2·start + 2(1-t)t·control + t^2·end, from kohta2 to
				// kohta1.
				float P01_x = (1 - timer) * (1 - timer) * kohta2.x + 2 * (1 - timer) * timer * xKontrolli + timer * timer * kohta1.x;
				float P01_y = (1 - timer) * (1 - timer) * kohta2.y + 2 * (1 - timer) * timer * yKontrolli + timer * timer * kohta1.y;
			myTransform.position = new Vector2 (P01_x, P01_y);
		}
		// alustettu makes this run once per drop, at 80% of the flight; PudotaSeteli re-arms it.
		if (timer >= 0.8f && alustettu) {
			StopCoroutine ("KolikkoMaassa");
			lc.Kaynnista ();
			alustettu = false;
			if (!heittoKolikko) pc.KolikkoPerilla ();
		}
	}

	public float NormArvo() {
		// The result is 0 when kohta1.x is -1.08; e.g. -0.54 gives 1 and -2.16 gives -0.5.
		float normArvo = -1.08f / kohta1.x - 1;
		return normArvo;
	}

	public IEnumerator KolikkoMaassa() {
		// Landin keston määrittely
		rndNro = Random.Range (0.2f, 3f);
		rndNopeus = Random.Range(1.5f, 1.7f);
		// Määritellään, mihin paikkaan kolikko osuu
		kerjVakio.x = pc.HaeKerjalaisenX ();
		kerjVakio.y = pc.HaeKerjalaisenY ();
		// The target kohta1 is offset from the HaeKerjalaisenX/Y point by -0.32 to 0.68 in x and
		// -0.75 to 0.25 in y.
		kohta1.x = kerjVakio.x + Random.Range (-0.32f, 0.68f);
		kohta1.y = kerjVakio.y + Random.Range (-0.75f, 0.25f);
	// RIPPUU HEITTOKOLIKON TILANNE
		if (!heittoKolikko) {
			float rndAnimaatioNopeus = Random.Range (0.05f, 0.25f);
			InvokeRepeating ("Animaatio", rndAnimaatioNopeus, rndAnimaatioNopeus);
			yield return new WaitForSeconds (4);
			seTila = seTilat.odottaa;
			CancelInvoke ("Animaatio");
			gameObject.SetActive (false);
		} else {
			GetComponent<BoxCollider2D> ().enabled = true;
			CancelInvoke ("Animaatio");
			InvokeRepeating ("Animaatio", 0.1f, 0.1f);
			float maassaOdotusaika = 7.5f;
			// seteli and sakki objects lie 12.5 s instead of 7.5 s; one second after LoopClamp
			// starts they switch to odottaa and Update flies them off at speed 5.
			if (seteli || sakki) maassaOdotusaika = 12.5f;
			yield return new WaitForSeconds (maassaOdotusaika);
			lc.Kaynnista ();
			yield return new WaitForSeconds (1);
			seTila = seTilat.odottaa;
		}
	}

	public bool TilaPudonnut() {
		return seTila == seTilat.pudonnut;
	}

	public void KolikkoKeratty() {
		// The seTila check makes a pickup count only once. The timeout in KolikkoMaassa also sets
		// odottaa, so a timed-out object adds nothing.
		if (seTila != seTilat.odottaa) {
			CancelInvoke ("Animaatio");
			InvokeRepeating ("Animaatio", 0.01f, 0.01f);
			if (!seteli) {
				if (!sakki) pc.LisaaSiivu (heittoKerroin, myTransform.position, 3);
				else pc.LisaaSiivu (heittoKerroin, myTransform.position, 5);
			} else pc.LisaaSeteli ((int)heittoKerroin, myTransform.position, 2);
			seTila = seTilat.odottaa;
		}
	}

	public void Alusta(long hKerroin, bool onSeteli, bool onSakki) {
		// The three-argument form uses the default ±12 x range, which leaves the push to
		// PudotaSeteli.
		Alusta (hKerroin, onSeteli, onSakki, -12f, 12f);
	}

	public void Alusta(long hKerroin, bool onSeteli, bool onSakki, float voimaMin, float voimaMax) {
		heittoKerroin = hKerroin;
		vMin = voimaMin;
		vMax = voimaMax;
		// Paina sprite spriteRendereriin
		if (onSeteli) seteli = true;
		// seteli is only ever set true, so a reused object stays a seteli. seteli objects get
		// scale 2.55 and a 0.6-wide collider; sakki objects get scale 4.14.
		if (seteli) {
			sr.sprite = seteliSprite;
			GetComponent<SpriteAnimaatio> ().Kaynnista ();
			myTransform.localScale = myTransform.localScale = new Vector3 (2.55f, myTransform.localScale.y, myTransform.localScale.z);
			myTransform.localScale = myTransform.localScale = new Vector3 (myTransform.localScale.x, 2.55f, myTransform.localScale.z);
			GetComponent<BoxCollider2D> ().size = GetComponent<BoxCollider2D> ().size = new Vector2 (0.6f, GetComponent<BoxCollider2D> ().size.y);
		}
		else if (onSakki) { 
			sakki = true;
			sr.sprite = sakkiSprite;
			myTransform.localScale = myTransform.localScale = new Vector3 (4.14f, myTransform.localScale.y, myTransform.localScale.z);
			myTransform.localScale = myTransform.localScale = new Vector3 (myTransform.localScale.x, 4.14f, myTransform.localScale.z);
			GetComponent<SpriteAnimaatio2> ().Kaynnista ();
		}
		// Dynaamisen heiton voimakaltevuus
		if (vMin != -12f && !heittoKolikko) myRigidbody.AddForce (new Vector2 (Random.Range (vMin, vMax) * extraXKerroin, Random.Range (200f, 380f)));
		// Thrown objects with a custom range get a weaker upward push, 70-140 against 220-250 for
		// the default range.
		if (vMin != -12f && heittoKolikko) myRigidbody.AddForce (new Vector2 (Random.Range (vMin, vMax) * extraXKerroin, Random.Range (70f, 140f)));

	}

	public void PoistaVenailu() { venailu = false; }
} 
