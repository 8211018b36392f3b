using UnityEngine;
using System.Collections;

// Tutoriaalin osoitinsormi ("TutorialSormi"): PeliController siirtää sen osoittamaan seuraavaa painettavaa kohtaa,
// vilkuttaa sitä ja himmentää sen pois, kun pelaaja on oppinut asian.
[System.Serializable]
public class TutorialNuoli : MonoBehaviour {

	public SpriteRenderer sr;
	public float vilkutusVali = 0.5f;	//sekuntia näkyvänä ja himmeänä vuorotellen
	public float fadeKesto = 0.5f;

	private Transform tr;

	public virtual void Awake() {
		tr = (Transform) GetComponent(typeof(Transform));
		sr = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
	}

	public virtual void Siirra(Vector2 kohta) {	//kulma pysyy ennallaan
		tr.position = new Vector3(kohta.x, kohta.y, tr.position.z);
	}

	public virtual void Siirra(Vector2 kohta, float kulma) {	//180 = sormi osoittaa alaspäin
		Siirra(kohta);
		tr.localEulerAngles = new Vector3(0, 0, kulma);
	}

	public virtual void SiirraLocal(Vector3 kohta) {	//kun sormi on kameran lapsena
		tr.localPosition = kohta;
	}

	public virtual void AloitaVilkutus(bool nopea) {
		StopAllCoroutines();
		AsetaAlfa(1);
		StartCoroutine(Vilkuta(nopea ? vilkutusVali / 2 : vilkutusVali));
	}

	public virtual IEnumerator Vilkuta(float vali) {
		while (true) {
			yield return new WaitForSeconds(vali);
			AsetaAlfa(0.4f);
			yield return new WaitForSeconds(vali);
			AsetaAlfa(1);
		}
	}

	public virtual void AloitaFadeOut() {
		StopAllCoroutines();
		StartCoroutine(FadeOut());
	}

	public virtual IEnumerator FadeOut() {
		float alku = sr.color.a;
		float t = 0;
		while (t < fadeKesto) {
			AsetaAlfa(alku * (1 - t / fadeKesto));
			yield return null;
			t += Time.deltaTime;
		}
		AsetaAlfa(0);
	}

	public virtual void AsetaAlfa(float alfa) {
		Color vari = sr.color;
		vari.a = alfa;
		sr.color = vari;
	}

	public virtual void AsetaSortingLayer(string layer) {
		sr.sortingLayerName = layer;
	}

	public virtual string HaeSortingLayer() {
		return sr.sortingLayerName;
	}
}
