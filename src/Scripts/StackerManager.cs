using UnityEngine;
using System.Collections;

// Virtual-Stack ("StackerManager"). Rivillä liikkuva palikkajono pysäytetään napautuksella (OnMouseDown / PysaytaRivi);
// palikat, jotka eivät ole alemman rivin päällä, putoavat pois, ja jono kapenee ylempänä. Rivillä minorRivi pelaaja
// valitsee: pieni palkinto ("MinorClaim" -> ClaimMinorPrize) tai jatko ("MinorContinue" -> JatkaMinorista).
// Ylimmän rivin jälkeen iso palkinto ("MajorClaim" -> ClaimMajorPrize). Päivässä on kolme haastetta
// ("Majorvoitot0-2"), kukin nopeampi ja palkinnoiltaan erilainen; pieni palkinto kerran haastetta kohden ("Minorvoitot0-2").
// Rivillä bonusRivi on bonuskolikko: jos sen on peittänyt ja peli kaatuu, saa lohdutuspalkinnon (-10).
// Palkinnot menevät pc.LopetaStackerWrapper:lle: <= 500 on virtual cardeja, muuten kolikoita.
[System.Serializable]
public class StackerManager : MonoBehaviour {

	public enum StackerTilat { odottaa, liikkuu, minorValinta, majorValinta, loppu }

	public int leveys = 7;
	public int korkeus = 12;
	public int minorRivi = 8;		//näin monen rivin jälkeen pieni palkinto
	public int bonusRivi = 5;
	public int alkuPituus = 3;
	public int[] kapeneminen = new int[] {4, 9};	//näiltä riveiltä alkaen jono on korkeintaan 2 ja 1 palikkaa
	public float alkuVali = 0.3f;	//sekuntia askelelle alimmalla rivillä
	public float nopeutus = 0.9f;	//askelväli kerrotaan tällä joka rivillä
	public long[] minorPalkinnot = new long[] {25000, 5, 50000};	//haasteittain; yli 500: kolikoita x ympäristökerroin
	public long[] majorPalkinnot = new long[] {15, 150000, 60};
	public int[] ymparistoKertoimet = new int[] {1, 3, 9, 24, 50, 100, 220, 480, 1000, 2100, 4500, 10000};

	public StackerTilat tila = StackerTilat.odottaa;
	public int haaste;
	public int rivi;

	private PeliController pc;
	private TextMesh ruudukko;
	private int ymparistoLevel;
	private int[] rivienAlut;
	private int[] rivienPituudet;
	private int paikka;
	private int suunta;
	private int pituus;
	private float ajastin;
	private int bonusSarake;
	private bool bonusKerattu;

	public virtual void Awake() {
		pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
		ruudukko = (TextMesh) GetComponent(typeof(TextMesh));
	}

	public virtual void AsetaYmparistoLevel(int level) {	//PeliController käynnistää pelin
		ymparistoLevel = level;
		haaste = 0;
		while (haaste < 2 && PlayerPrefs.HasKey("Majorvoitot" + haaste)) haaste++;
		rivienAlut = new int[korkeus];
		rivienPituudet = new int[korkeus];
		rivi = 0;
		pituus = alkuPituus;
		bonusSarake = UnityEngine.Random.Range(0, leveys);
		bonusKerattu = false;
		AloitaRivi();
	}

	public virtual void AloitaRivi() {
		for (int i = 0; i < kapeneminen.Length; i++)
			if (rivi >= kapeneminen[i] && pituus > 2 - i) pituus = 2 - i;
		paikka = 0;
		suunta = 1;
		ajastin = 0;
		tila = StackerTilat.liikkuu;
		Piirra();
	}

	public virtual float HaeAskelVali() {
		return alkuVali * Mathf.Pow(nopeutus, rivi) / (1 + 0.25f * haaste);
	}

	public virtual void Update() {
		if (tila != StackerTilat.liikkuu) return;
		ajastin += Time.deltaTime;
		while (ajastin >= HaeAskelVali()) {
			ajastin -= HaeAskelVali();
			paikka += suunta;
			if (paikka <= 0) { paikka = 0; suunta = 1; }
			else if (paikka + pituus >= leveys) { paikka = leveys - pituus; suunta = -1; }
		}
		Piirra();
	}

	public virtual void OnMouseDown() {
		PysaytaRivi();
	}

	public virtual void PysaytaRivi() {
		if (tila != StackerTilat.liikkuu) return;
		int alku = paikka;
		int loppu = paikka + pituus;
		if (rivi > 0) {	//alemman rivin ulkopuolelle jäävät palikat putoavat
			alku = Mathf.Clamp(alku, rivienAlut[rivi - 1], rivienAlut[rivi - 1] + rivienPituudet[rivi - 1]);
			loppu = Mathf.Clamp(loppu, rivienAlut[rivi - 1], rivienAlut[rivi - 1] + rivienPituudet[rivi - 1]);
		}
		pituus = loppu - alku;
		if (pituus <= 0) {
			tila = StackerTilat.loppu;
			Piirra();
			pc.LopetaStackerWrapper(bonusKerattu ? -10 : 0);
			return;
		}
		rivienAlut[rivi] = alku;
		rivienPituudet[rivi] = pituus;
		if (rivi == bonusRivi && bonusSarake >= alku && bonusSarake < loppu) bonusKerattu = true;
		rivi++;
		if (rivi >= korkeus) tila = StackerTilat.majorValinta;
		else if (rivi == minorRivi && !PlayerPrefs.HasKey("Minorvoitot" + haaste)) tila = StackerTilat.minorValinta;
		else AloitaRivi();
		Piirra();
	}

	public virtual void JatkaMinorista() {
		if (tila != StackerTilat.minorValinta) return;
		AloitaRivi();
	}

	public virtual void ClaimMinorPrize() {
		if (tila != StackerTilat.minorValinta) return;
		PlayerPrefs.SetInt("Minorvoitot" + haaste, 1);
		pc.StackerMinorPrize();
		Lopeta(minorPalkinnot[haaste]);
	}

	public virtual void ClaimMajorPrize() {
		if (tila != StackerTilat.majorValinta) return;
		PlayerPrefs.SetInt("Majorvoitot" + haaste, 1);
		pc.StackerMajorPrze();
		Lopeta(majorPalkinnot[haaste]);
	}

	public virtual void Lopeta(long palkinto) {
		tila = StackerTilat.loppu;
		if (palkinto > 500) palkinto *= ymparistoKertoimet[Mathf.Clamp(ymparistoLevel, 0, ymparistoKertoimet.Length - 1)];
		pc.LopetaStackerWrapper(palkinto);
	}

	public virtual void Piirra() {	//ruudukko ylhäältä alas: # palikka, $ bonuskolikko
		string s = string.Empty;
		for (int r = korkeus - 1; r >= 0; r--) {
			for (int x = 0; x < leveys; x++) {
				bool palikka = (r < rivi && x >= rivienAlut[r] && x < rivienAlut[r] + rivienPituudet[r])
					|| (r == rivi && tila == StackerTilat.liikkuu && x >= paikka && x < paikka + pituus);
				if (palikka) s += "#";
				else if (r == bonusRivi && x == bonusSarake && !bonusKerattu) s += "$";
				else s += ".";
			}
			s += (r == minorRivi - 1) ? " minor\n" : (r == korkeus - 1) ? " MAJOR\n" : "\n";
		}
		ruudukko.text = s;
	}
}
