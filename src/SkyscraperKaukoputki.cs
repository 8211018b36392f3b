/*
 * Toggles a frame: VaihdaTila shows or hides kehysObj and moves iKerjalainen 100 units down when
 * opening and up when closing. It then refreshes the bubble position and enables bColl only while
 * closed. AsetaAlkuun forces the open state first, so the closing shift is applied once to the
 * freshly set position.
 */
using UnityEngine;

public class SkyscraperKaukoputki : MonoBehaviour {
	public GameObject kehysObj;
	bool avattu = true;
	public PeliController pc;
	public Ihminen iKerjalainen;
	public BoxCollider2D bColl;


	public void MuutaTila() {
		VaihdaTila (!avattu);
	}

	public void VaihdaTila(bool uusitila) {
		avattu = uusitila;
		kehysObj.SetActive (avattu);
		if (avattu) iKerjalainen.myTransform.position = iKerjalainen.myTransform.position = new Vector3 (iKerjalainen.myTransform.position.x, iKerjalainen.myTransform.position.y - 100, iKerjalainen.myTransform.position.z);
		else iKerjalainen.myTransform.position = iKerjalainen.myTransform.position = new Vector3 (iKerjalainen.myTransform.position.x, iKerjalainen.myTransform.position.y + 100, iKerjalainen.myTransform.position.z);
		iKerjalainen.TarkistaMuutetaankoKuplanPaikka ();
		bColl.enabled = !avattu;
	}

	public void AsetaAlkuun() {
		if (!avattu) {
			avattu = true;
			kehysObj.SetActive (true);
		}
		// The closing call that follows shifts this position up by 100, so iKerjalainen ends 100
		// above kerjalaisenPaikka with the frame hidden.
		iKerjalainen.myTransform.position = iKerjalainen.myTransform.position = pc.paikka [pc.HaeSwIndeksi ()].kerjalaisenPaikka;
		VaihdaTila (false);
	}
}
