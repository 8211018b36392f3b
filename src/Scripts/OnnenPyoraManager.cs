using UnityEngine;
using System.Collections;

// Spin 2 Win -onnenpyörä ("OnnenPyoraManager"). Pienin panos (2 VC) on maksettu, kun pyörä ostettiin kaupasta
// ("Play Spin 2 win?"); PeliController.LataaOnnenPyora kertoo kolikkokertoimen ja pelaajan jäljellä olevat virtual cardit
// (AsetaYmparistoKerroin). "PanosNappi" nostaa panosta (MuutaPanos) niihin, joihin on varaa, "SpinNappi" pyöräyttää
// (AloitaPyoritys): korotus otetaan virtual cardeina (pc.HyvaksyOnnenpyoraPanos), pyörä pysähtyy satunnaiselle lohkolle
// ja lohkon voitto maksetaan pc.LopetaOnnenPyoraWrapper:lla (negatiivinen arvo = virtual cardeja).
// Yksi pyöräytys pyörää kohden; seuraava pyörä ostetaan taas kaupasta.
[System.Serializable]
public class OnnenPyoraManager : MonoBehaviour {

	public int[] panokset = new int[] {2, 5, 10, 25};	//virtual cardeja; ensimmäinen maksettiin ostaessa
	//lohkon voitto yhtä panostettua virtual cardia kohden: kolikoita (x kolikkokerroin) tai virtual cardeja
	public int[] lohkoVoitot = new int[] {2500, 5000, 1, 2500, 10000, 2500, 2, 1500};
	public bool[] lohkoOnkoVC = new bool[] {false, false, true, false, false, false, true, false};
	public float pyoritysAika = 4f;
	public int kierrokset = 5;
	public Transform pyora;
	public TextMesh panosTeksti;

	private PeliController pc;
	private int coinsKerroin = 1;
	private int setelit;
	private int panosInd;
	private bool valmiina;	//pyörä ladattu eikä vielä pyöräytetty
	private bool pyorii;

	public virtual void Awake() {
		pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
	}

	public virtual void AsetaYmparistoKerroin(int[] alkutiedot) {	//{kolikkokerroin, pelaajan virtual cardit}
		coinsKerroin = alkutiedot[0];
		setelit = alkutiedot[1];
		panosInd = 0;
		valmiina = true;
		pyorii = false;
		pyora.localEulerAngles = Vector3.zero;
		PaivitaPanosTeksti();
	}

	public virtual void MuutaPanos() {
		if (!valmiina || pyorii) return;
		panosInd = (panosInd + 1) % panokset.Length;
		if (HaeKorotus() > setelit) panosInd = 0;	//isompaan ei ole varaa: takaisin pienimpään
		PaivitaPanosTeksti();
	}

	public virtual void PaivitaPanosTeksti() {
		panosTeksti.text = "Bet: " + panokset[panosInd] + " VC";
	}

	public virtual void AloitaPyoritys() {
		if (!valmiina || pyorii) return;
		int korotus = HaeKorotus();
		if (korotus > setelit) return;
		pyorii = true;
		if (korotus > 0) {
			setelit -= korotus;
			pc.HyvaksyOnnenpyoraPanos(korotus);
		}
		StartCoroutine(Pyorita(panokset[panosInd], UnityEngine.Random.Range(0, lohkoVoitot.Length)));
	}

	public virtual int HaeKorotus() {	//mitä valittu panos maksaa ostaessa maksetun lisäksi
		return panokset[panosInd] - panokset[0];
	}

	public virtual IEnumerator Pyorita(int panos, int lohko) {
		float loppuKulma = 360f * kierrokset + lohko * (360f / lohkoVoitot.Length);
		float t = 0;
		while (t < pyoritysAika) {
			pyora.localEulerAngles = new Vector3(0, 0, -Tietoja.QuadrEasingOut(t, 0, loppuKulma, pyoritysAika));
			yield return null;
			t += Time.deltaTime;
		}
		pyora.localEulerAngles = new Vector3(0, 0, -loppuKulma);
		pyorii = false;
		valmiina = false;
		pc.LopetaOnnenPyoraWrapper(HaeVoitto(lohko, panos));
	}

	public virtual long HaeVoitto(int lohko, int panos) {
		if (lohkoOnkoVC[lohko]) return -(long) lohkoVoitot[lohko] * panos;
		return (long) lohkoVoitot[lohko] * panos * coinsKerroin;
	}
}
