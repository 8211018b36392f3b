/*
 * A bird's visit runs as one coroutine chain: Lenna flies it in and waits, then LennaPois flies it
 * out and hands it back to LintuControl. The tila field tracks the phase and gates taps, and a tap
 * cuts the chain short by jumping straight to LennaPois.
 */
using UnityEngine;
using System.Collections;

// Lintu, jonka LintuControl lähettää: lentää ruudun ulkopuolelta sille annettuun vapaaseen pysähdyspisteeseen,
// istuu hetken ja lentää pois (LintuControl poistaa sen). Painettu lintu maksaa palkinnon
// (pc.OnLintuPainettu: virtual card tai kolikoita) ja pyrähtää heti lentoon.
[System.Serializable]
public class Lintu : MonoBehaviour {

	public LintuTilat tila = LintuTilat.eiKaytossa;
	public bool vcLintu;
	public float vcLintuTn = 0.1f;	//todennäköisyys, että lintu antaa virtual cardin
	public float nopeus = 2.5f;
	public float istumisAika = 25f;
	public Vector2 lentoMatka = new Vector2(8f, 4f);	//mistä lintu tulee pisteeseen nähden

	private Transform tr;
	private PeliController pc;
	private Vector3 kohdePiste;
	private Vector3 poisPiste;

	public virtual void Awake() {
		tr = (Transform) GetComponent(typeof(Transform));
		pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
		((LintuOnMouse) GetComponent(typeof(LintuOnMouse))).lintu = this;
	}

	public virtual void AlustaJaLaheta(Vector3 piste, LintuAlias _alias) {
		kohdePiste = piste;
		// This is decided once per send; with vcLintuTn 0.1, about one bird in ten is a
		// virtual-card bird.
		vcLintu = UnityEngine.Random.value < vcLintuTn;
		float puoli = (UnityEngine.Random.Range(0, 2) == 0) ? -1f : 1f;
		// The start and exit points mirror each other across the perch, lentoMatka.y above it. For
		// perch (1,2,0), lentoMatka (8,4) and puoli -1, the bird starts at (-7,6,0) and leaves
		// toward (9,6,0).
		tr.position = new Vector3(piste.x + puoli * lentoMatka.x, piste.y + lentoMatka.y, piste.z);
		poisPiste = new Vector3(piste.x - puoli * lentoMatka.x, piste.y + lentoMatka.y, piste.z);
		StartCoroutine(Lenna());
	}

	public virtual IEnumerator Lenna() {
		tila = LintuTilat.lentaaKohteeseen;
		yield return StartCoroutine(LiikuKohti(kohdePiste));
		tila = LintuTilat.laskeutunut;
		yield return new WaitForSeconds(istumisAika);
		yield return StartCoroutine(LennaPois());
	}

	public virtual IEnumerator LennaPois() {
		tila = LintuTilat.lentaaPois;
		yield return StartCoroutine(LiikuKohti(poisPiste));
		tila = LintuTilat.eiKaytossa;
		((LintuControl) FindObjectOfType(typeof(LintuControl))).PoistaLintu(this);
	}

	public virtual IEnumerator LiikuKohti(Vector3 kohde) {
		tr.localScale = new Vector3(Mathf.Abs(tr.localScale.x) * (kohde.x < tr.position.x ? -1 : 1), tr.localScale.y, tr.localScale.z);
		while (tr.position != kohde) {
			Vector3 ero = kohde - tr.position;
			float matka = Mathf.Sqrt(ero.x * ero.x + ero.y * ero.y);
			float askel = nopeus * Time.deltaTime;
			// Snapping onto the target on the last step ends the loop. At nopeus 2.5 and 0.02 s
			// frames, a step is 0.05, so the 8.94 flight from (-7,6) to (1,2) takes about 179
			// frames.
			if (matka <= askel) tr.position = kohde;
			else tr.position = tr.position + ero * (askel / matka);
			yield return null;
		}
	}

	public virtual Vector3 HaeKohdePiste() {
		return kohdePiste;
	}

	public virtual void OnLintuPainettu() {
		// Only a bird that is flying in or perched pays; a tap while it flies away is ignored, so
		// it pays at most once per flight.
		if (tila != LintuTilat.lentaaKohteeseen && tila != LintuTilat.laskeutunut) return;
		StopAllCoroutines();
		StartCoroutine(LennaPois());
		pc.OnLintuPainettu(tr.position, vcLintu);
	}
}
