/*
 * Sets the draw order of a window's background, text, image and button sprites, and moves the
 * button groups forward or back in depth.
 */
using UnityEngine;

public class IkkunaScript : MonoBehaviour {

	public SpriteRenderer tausta;
	public Renderer teksti;
	public SpriteRenderer kuva;
	public SpriteRenderer cNappiSr;
	public SpriteRenderer yNappiSr;
	public SpriteRenderer nNappiSr;
	public GameObject ynNappiObj;
	public GameObject contNappiObj;

	/// <summary>
	/// The order inside the window is fixed: background at the base, buttons at +1, text at +2 and
	/// image at +4, so the image draws over the text and the text over the buttons.
	/// </summary>
	public virtual void MuutaLayer(int uusiLayer) {
		tausta.sortingOrder = uusiLayer;
		teksti.sortingOrder = uusiLayer + 2;
		kuva.sortingOrder = uusiLayer + 4;
		cNappiSr.sortingOrder = uusiLayer + 1;
		yNappiSr.sortingOrder = uusiLayer + 1;
		nNappiSr.sortingOrder = uusiLayer + 1;
	}

	/// <summary>
	/// Gives the same result as MuutaLayer(1).
	/// </summary>
	public virtual void MuutaLayeritAlkuun() {
		tausta.sortingOrder = 1;
		teksti.sortingOrder = 3;
		kuva.sortingOrder = 5;
		cNappiSr.sortingOrder = 2;
		yNappiSr.sortingOrder = 2;
		nNappiSr.sortingOrder = 2;
	}

	/// <summary>
	/// Only local z changes on both button groups: true sets -8.82 and false sets -7.643715,
	/// keeping x and y.
	/// </summary>
	public virtual void AsetaNapitEteen(bool eteen) {
		if (eteen) {
			float uusiZ = -8.82f;
			Vector3 uusipohja = ynNappiObj.GetComponent<Transform>().localPosition;
			uusipohja.z = uusiZ;
			ynNappiObj.GetComponent<Transform>().localPosition = uusipohja;

			float uusiZa = -8.82f;
			Vector3 uusipohja2 = contNappiObj.GetComponent<Transform>().localPosition;
			uusipohja2.z = uusiZa;
			contNappiObj.GetComponent<Transform>().localPosition = uusipohja2;
		} else {
			float uusiZ = -7.643715f;
			Vector3 uusipohja = ynNappiObj.GetComponent<Transform>().localPosition;
			uusipohja.z = uusiZ;
			ynNappiObj.GetComponent<Transform>().localPosition = uusipohja;

			float uusiZa = -7.643715f;
			Vector3 uusipohja2 = contNappiObj.GetComponent<Transform>().localPosition;
			uusipohja2.z = uusiZa;
			contNappiObj.GetComponent<Transform>().localPosition = uusipohja2;
		}
	}

}
