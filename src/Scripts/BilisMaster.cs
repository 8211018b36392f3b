using UnityEngine;

// Autotallin biljardin pallojen isäntä (BilisPainallus.bm). Kun kaksi palloa törmää, kumpikin ilmoittaa siitä
// (AsetaTormays); parin toinen ilmoitus jakaa liikkeen: nopeampi pallo antaa suuntansa ja suurimman osan vauhdistaan
// törmätylle ja kimpoaa itse sivuun. Kun kaikki pallot ovat pysähtyneet (TarkistaValmis), pussiin mennyt lyöntipallo
// palaa alkuun, ja kun kaikki muut pallot on pussitettu, koko pöytä asetetaan alkuun.
[System.Serializable]
public class BilisMaster : MonoBehaviour {

	public BilisPainallus[] pallot;	//0 = lyöntipallo, indeksi = BilisPainallus.nro
	public AudioSource tormaysAani;
	public AudioSource reikaAani;
	public float siirtyvaOsuus = 0.8f;	//törmätylle siirtyvä osa vauhdista
	public float jaavaOsuus = 0.3f;

	private int tormaaja = -1;
	private float tormaysAika;

	public virtual bool KaikkiValmiina() {
		for (int i = 0; i < pallot.Length; i++)
			if (!pallot[i].valmis) return false;
		return true;
	}

	public virtual void AsetaTormays(int nro) {
		if (tormaaja == -1 || tormaaja == nro || tormaysAika != Time.time) {	//odotetaan parin toista ilmoitusta
			tormaaja = nro;
			tormaysAika = Time.time;
			return;
		}
		BilisPainallus a = pallot[tormaaja];
		BilisPainallus b = pallot[nro];
		tormaaja = -1;

		BilisPainallus lyoja = (a.nopeus >= b.nopeus) ? a : b;
		BilisPainallus kohde = (lyoja == a) ? b : a;
		Vector2 suunta = lyoja.suunta;
		float vauhti = lyoja.nopeus;
		if (kohde.valmis) kohde.StartCoroutine(kohde.Liiku(vauhti * siirtyvaOsuus, suunta.x, suunta.y));
		else kohde.LaskeTormays(suunta, vauhti * siirtyvaOsuus);
		lyoja.LaskeTormays(new Vector2(-suunta.y, suunta.x), vauhti * jaavaOsuus);
		tormaysAani.Play();
	}

	public virtual void AsetaPalloReijassa() {
		reikaAani.Play();
	}

	public virtual void TarkistaValmis() {
		if (!KaikkiValmiina()) return;
		if (pallot[0].reiassa) pallot[0].AsetaAlkuun();
		bool kaikkiPussissa = pallot.Length > 1;
		for (int i = 1; i < pallot.Length; i++)
			if (!pallot[i].reiassa) kaikkiPussissa = false;
		if (kaikkiPussissa)
			for (int i = 0; i < pallot.Length; i++) pallot[i].AsetaAlkuun();
	}
}
