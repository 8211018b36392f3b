using UnityEngine;
using System.Collections;

// Marsin pölypilvi ("MarsPoly", ympäristö 9): AloitaLiike käynnistää pölyn ajelehtimisen ruudun poikki
// oikealta vasemmalle satunnaisin väliajoin (kuten SpaceCenterAuto).
[System.Serializable]
public class MarsPoly : MonoBehaviour {

	public bool paalla;
	public float nopeus = 0.8f;
	public float reuna = 6f;		//pöly kulkee x = reuna ... -reuna
	public int rndOdotusMax = 15;

	private Transform tr;

	public virtual void Awake() {
		tr = (Transform) GetComponent(typeof(Transform));
	}

	public virtual void AloitaLiike() {
		if (paalla) return;
		paalla = true;
		StartCoroutine(Logiikka());
	}

	public virtual IEnumerator Logiikka() {
		while (paalla) {
			tr.position = new Vector3(reuna, tr.position.y, tr.position.z);
			while (tr.position.x > -reuna) {
				tr.Translate(new Vector3(-nopeus * Time.deltaTime, 0, 0));
				yield return null;
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(0, rndOdotusMax));
		}
	}

	public virtual void OnDisable() {	//ympäristö vaihtui: liike pysähtyi, seuraava AloitaLiike aloittaa alusta
		paalla = false;
	}
}
