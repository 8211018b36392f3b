/*
 * Holds the display references for one top-worker entry; AsetaEsille sets the malli object's local
 * z to 900 and keeps its x and y.
 */
using UnityEngine;

[System.Serializable]
public class TopWorkerKohta : MonoBehaviour {
	public TextMesh nimi;
	public TextMesh rahateksti;
	public TextMesh tyoteksti;
	public SpriteRenderer tyoKuva;
	public Ihminen malli;
	public TopWorkerKohta (){

	}
	public void  AsetaEsille (){
		float zTaakse = 900f;
		Vector3 newPos = ((Transform)malli.gameObject.GetComponent(typeof(Transform))).localPosition;
		newPos.z = zTaakse;
		((Transform)malli.gameObject.GetComponent(typeof(Transform))).localPosition = newPos;
	}
}
