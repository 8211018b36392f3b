/*
 * Runs a double-pay timer shown by a walking character and a countdown panel, with upgrade levels
 * that lengthen it. Start loads the saved remaining time and level, waits for PeliController's
 * away time, subtracts it, and resumes with Jatka if time is left. Aloita starts a fresh run. A
 * once-per-second tick counts down until Lopeta stops the character, notifies PeliController, and
 * brings the ad back four seconds later. Remaining time is saved on quit or pause once loading has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
[System.Serializable]
public class SarasvuoUpgrade{
	public long hinta;
	public int kesto;
	public int unlockPrestige;
	public SarasvuoUpgrade(long _hinta, int _kesto, int _unlockPrestige) {
		hinta = _hinta;
		kesto = _kesto;
		unlockPrestige = _unlockPrestige;
	}

}

public class SarasvuoScript : MonoBehaviour {
	public GameObject sarasvuoObj;
	public TextMesh aikateksti;
	public GameObject mainosObj;
	public GameObject aikapanelObj;
	public GameObject sarasvuoUpgradeIkkuna;
	public GameObject upgradeLukittuObj;
	public TextMesh upgradeLukittuTeksti;

	private PeliController pc;
	private Ihminen iSarasvuo;
	/// <summary>
	/// Level i costs 5*i, lasts i+1 hours in seconds (3600 to 28800), and unlocks at prestige i.
	/// </summary>
	private SarasvuoUpgrade[] upgradet = new SarasvuoUpgrade[] {
		new SarasvuoUpgrade(0,1*60*60,0),
		new SarasvuoUpgrade(5,2*60*60,1),
		new SarasvuoUpgrade(10,3*60*60,2),
		new SarasvuoUpgrade(15,4*60*60,3),
		new SarasvuoUpgrade(20,5*60*60,4),
		new SarasvuoUpgrade(25,6*60*60,5),
		new SarasvuoUpgrade(30,7*60*60,6),
		new SarasvuoUpgrade(35,8*60*60,7)
	};
	private int sarasvuoLevel;
	private bool inited;

	public int tuplapalkkaaJaljella;

	void Awake () {
		Init();
	}

	public virtual void Init() {
		pc = (PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController));
		iSarasvuo = (Ihminen)sarasvuoObj.GetComponent(typeof(Ihminen));
	}

	void Start () {
		StartCoroutine(LataaTiedot());
	}

	public virtual IEnumerator LataaTiedot() {
		tuplapalkkaaJaljella = PlayerPrefs.GetInt("TuplapalkkaaJaljella",0);
		sarasvuoLevel = PlayerPrefs.GetInt("SarasvuoLevel",0);

		while(pc.HaeAikaEro() == -1) yield return null;
		// A value of -1 from HaeAikaEro means not ready yet, hence the wait above; other negatives
		// count as 0.
		int aikaero = pc.HaeAikaEro();
		if(aikaero < 0) aikaero = 0;

		tuplapalkkaaJaljella -= aikaero;
		// For example, 5000 saved with 3000 away leaves 2000; the result is kept between 0 and the
		// current level's duration.
		tuplapalkkaaJaljella = Mathf.Clamp(tuplapalkkaaJaljella,0,HaeNykyinenMaxAika());

		if(tuplapalkkaaJaljella > 0) Jatka();

		inited = true;
	}

	public virtual void Aloita() {
		mainosObj.SetActive(false);
		aikapanelObj.SetActive(true);

		{
			Vector3 sijainti = iSarasvuo.myTransform.position;
			sijainti.x = -35.86f;
			iSarasvuo.myTransform.position = sijainti;
		}

		iSarasvuo.AloitaRndLiikkuminen(-40,3,true);
		iSarasvuo.AsetaLayer(-30);
		// A fresh start always gets the full duration of the current level.
		tuplapalkkaaJaljella = HaeNykyinenMaxAika();
		InvokeRepeating("TarkistaTuplapalkkaaJaljella",1f,1f);

		aikateksti.text = string.Empty + Tietoja.HaeMuotoiltuAikaCustom(tuplapalkkaaJaljella,"4C965FFF");
	}

	public virtual void Jatka() {
		mainosObj.SetActive(false);
		aikapanelObj.SetActive(true);

		{
			Vector3 sijainti = iSarasvuo.myTransform.position;
			sijainti.x = Random.Range(-41f,-39f);
			iSarasvuo.myTransform.position = sijainti;
		}

		iSarasvuo.AloitaRndLiikkuminen(-40,3,false);
		iSarasvuo.AsetaLayer(-30);
		InvokeRepeating("TarkistaTuplapalkkaaJaljella",1f,1f);

		pc.JatkaTuplaPalkkaa();

		aikateksti.text = string.Empty + Tietoja.HaeMuotoiltuAikaCustom(tuplapalkkaaJaljella,"4C965FFF");
	}


	public virtual void TarkistaTuplapalkkaaJaljella() {
		tuplapalkkaaJaljella--;
		aikateksti.text = string.Empty + Tietoja.HaeMuotoiltuAikaCustom(tuplapalkkaaJaljella,"4C965FFF");
		if(tuplapalkkaaJaljella <= 0) Lopeta();
	}

	public virtual void Lopeta() {
		CancelInvoke("TarkistaTuplapalkkaaJaljella");
		iSarasvuo.LopetaSarasvuoLiikkuminen();
		pc.OnTuplapalkkaLoppu();
		print("Tuplapalkka loppu!");
		Invoke("MainosPaalle",4f);
	}

	public virtual void MainosPaalle() {
		mainosObj.SetActive(true);
		aikapanelObj.SetActive(false);
	}

	public virtual SarasvuoUpgrade HaeNykyinenUpgrade() {
		// Levels past the table return the last entry.
		return sarasvuoLevel >= upgradet.Length ? upgradet[upgradet.Length-1] : upgradet[sarasvuoLevel];
	}

	public virtual SarasvuoUpgrade HaeSeuraavaUpgrade() {
		// At or past the last level, the next upgrade is the last entry again; for example, level
		// 7 gives upgradet[7].
		return sarasvuoLevel >= upgradet.Length-1 ? upgradet[upgradet.Length-1] : upgradet[sarasvuoLevel+1];
	}

	public virtual int HaeNykyinenMaxAika() {
		// Indexes without clamping, so sarasvuoLevel must stay within 0 to 7.
		return upgradet[sarasvuoLevel].kesto;
	}

	public virtual bool OnkoMaxLevel() {
		return sarasvuoLevel >= upgradet.Length-1;
	}

	public virtual void OnSarasvuoUpgradettu() {
		// The level is saved at once; remaining time is saved only by TallennaTiedot.
		sarasvuoLevel++;
		PlayerPrefs.SetInt("SarasvuoLevel",sarasvuoLevel);
	}

	public virtual void PaivitaAikaEro(int ero,bool jatketaankoPelia) {
		if(ero < 0) ero = 0;
		// Offline time only shortens a running timer and never pushes it below 0; reaching 0 is
		// handled by the next tick.
		if(jatketaankoPelia && tuplapalkkaaJaljella > 0){
			tuplapalkkaaJaljella -= ero;
			if(tuplapalkkaaJaljella < 0) tuplapalkkaaJaljella = 0;
		}
	}

	public virtual void TallennaTiedot() {
		// Skipped until LataaTiedot finishes, so the unloaded default of 0 can't overwrite the
		// saved value.
		if(!inited) return;

		PlayerPrefs.SetInt("TuplapalkkaaJaljella",tuplapalkkaaJaljella);
		PlayerPrefs.Save();
	}

	void OnApplicationQuit() {
		TallennaTiedot();
	}

	void OnApplicationPause(bool pause) {
		if(pause)	TallennaTiedot();
	}
}
