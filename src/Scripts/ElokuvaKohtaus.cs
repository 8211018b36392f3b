using UnityEngine;
using System.Collections;

// Matkan ("elokuvan") kohtaus: PeliController.elokuva[nro].myPrefab:n juuri, jonka AloitaElokuva luo kohtaan x=-160.
// Kohtaus kestää kesto sekuntia, sitten matka palautetaan pelikontrollerille (LopetaElokuvaWrapper: kauppa, kamera,
// xp-palkinto) ja kohtaus poistuu.
[System.Serializable]
public class ElokuvaKohtaus : MonoBehaviour {

	public int nro;				//elokuvan numero (PeliController.elokuva)
	public float kesto = 10f;	//kohtauksen pituus sekunteina

	public virtual IEnumerator Start() {
		yield return new WaitForSeconds(kesto);
		((PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController))).LopetaElokuvaWrapper(nro);
		Destroy(gameObject);
	}
}
