using UnityEngine;

// "FriendsValikko": friends-valikon näppäimistö. AvaaKeyboard(1) avaa sen käyttäjänimelle ("Friends_Kirjaudu"),
// AvaaKeyboard(2) seurattavan kaverin nimelle ("Friends_HaeKaveri"). Kun teksti on kirjoitettu ja valmis-nappia
// painettu (KirjoitusValmis), nimi annetaan PeliControllerille: käyttäjänimi KayttajanNimeaminenValmis-rutiinille,
// kaverin nimi AloitaSeuraaKayttajaaNimella-rutiinille. Tyhjä tai liian pitkä nimi annetaan niiden omina koodeina.
[System.Serializable]
public class KeyboardKaverit : MonoBehaviour {

	public int maxPituus = 15;
	public int tila;				// 0 kiinni, 1 käyttäjänimi, 2 kaverin haku

	private PeliController pc;

	public virtual void Awake() {
		pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
	}

	public virtual void AvaaKeyboard(int uusiTila) {
		tila = uusiTila;
	}

	public virtual void KirjoitusValmis(string teksti) {
		int valmisTila = tila;
		tila = 0;
		string nimi = (teksti == null) ? string.Empty : teksti.Trim();
		if (valmisTila == 1) {
			if (nimi == string.Empty || nimi.Length > maxPituus) nimi = "INVALID_USERNAME";
			pc.KayttajanNimeaminenValmis(nimi);
		} else if (valmisTila == 2) {
			if (nimi == string.Empty) nimi = "EMPTY_USERNAME";
			else if (nimi.Length > maxPituus) nimi = "INVALID_USERNAME";
			pc.AloitaSeuraaKayttajaaNimella(nimi);
		}
	}
}
