using UnityEngine;
using System.Collections;

// "Bansku": ruudun napautus heittää kolikon kerjäläiselle (pc.LisaaSiivu, joka lähettää kolikon Spawnerista).
// Mighty toss: monen peräkkäisen heiton jälkeen heitto voi lähettää useita kolikoita kerralla; kaupan
// coin toss -päivitys (AsetaCoinComboLevel) nostaa sen todennäköisyyttä. Coin Cannon -powerupin aikana
// pohjassa pidetty sormi ampuu kolikoita jatkuvasti, sitä tiheämmin mitä korkeampi powerupin taso (AsetaLevel).
[System.Serializable]
public class CoinDetector : MonoBehaviour {

	public int comboLevel;			//Mighty toss -päivityksen taso
	public int level;				//Coin Cannon -powerupin taso
	public bool cannonPaalla;
	public float comboVali = 0.6f;	//tätä tiheämmät heitot ovat peräkkäisiä
	public int comboRaja = 5;		//peräkkäisiä heittoja ennen kuin Mighty toss voi tulla
	public float mightyTossTn = 0.05f;	//perustodennäköisyys, jokainen päivitystaso lisää saman verran
	public int mightyTossMin = 4;
	public int mightyTossMax = 8;
	public float cannonVali = 0.2f;	//laukausten väli tasolla 0

	private PeliController pc;
	private bool painettu;
	private int perakkaiset;
	private float edellinenHeitto = -10f;
	private float edellinenLaukaus = -10f;

	public virtual void Awake() {
		pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
	}

	public virtual void OnMouseDown() {
		painettu = true;
		Heita();
	}

	public virtual void OnMouseUp() {
		painettu = false;
	}

	public virtual void Heita() {	//yksi napautus
		if (!VoiHeittaa()) return;
		if (Time.time - edellinenHeitto < comboVali) perakkaiset++;
		else perakkaiset = 1;
		edellinenHeitto = Time.time;

		int maara = 1;
		if (perakkaiset >= comboRaja && UnityEngine.Random.value < mightyTossTn * (comboLevel + 1)) {
			maara = UnityEngine.Random.Range(mightyTossMin, mightyTossMax + 1);
			perakkaiset = 0;
			pc.SpawnTeksti("Mighty toss!", new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), 1.5f, -1), 1);
		}
		pc.LisaaSiivu(maara, HaeHeittoKohta());
	}

	public virtual bool VoiHeittaa() {
		return pc.paikkatila == PaikkaTilat.Kerjays && pc.ikkunatila == IkkunaTilat.eiMikaan;
	}

	public virtual Vector3 HaeHeittoKohta() {
		Vector3 kohta = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		return new Vector3(kohta.x, kohta.y, 0);
	}

	public virtual void AsetaLevel(int uusiLevel) {
		level = uusiLevel;
	}

	public virtual void AsetaCoinComboLevel(int uusiLevel) {
		comboLevel = uusiLevel;
	}

	public virtual IEnumerator AloitaCoinCannon() {
		cannonPaalla = true;
		while (cannonPaalla) {
			if (painettu && Time.time - edellinenLaukaus >= HaeLaukausVali() && VoiHeittaa()) {
				edellinenLaukaus = Time.time;
				pc.LisaaSiivu(1, HaeHeittoKohta());
			}
			yield return null;
		}
	}

	public virtual float HaeLaukausVali() {
		return Mathf.Clamp(cannonVali - 0.015f * level, 0.05f, cannonVali);
	}

	public virtual void LopetaCoinCannon() {
		cannonPaalla = false;
	}
}
