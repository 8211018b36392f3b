using UnityEngine;
using System.Collections;

// Autotallin hakkerointikone (OnMouseVarasto, hackingMachine), TaikaArkkuToiminnan tapaan: päälle kytkettynä
// (Toiminta(true)) kone hakkeroi hetken. Kerran päivässä murto onnistuu ja antaa kolikoita; muulloin ruutu kertoo,
// että tälle päivälle on jo hakkeroitu. Pois kytkeminen keskeyttää hakkeroinnin.
[System.Serializable]
public class HackingMachineToiminta : MonoBehaviour {

	public TextMesh naytto;
	public float hakkerointiAika = 3f;
	public int palkintoMin = 5000;		//x kolikkokerroin
	public int palkintoMax = 15000;

	private PeliController pc;
	private bool paalla;

	public virtual void LataaJaAlustaTiedot() {
		if (GameObject.Find("PeliController") != null)
			pc = GameObject.Find("PeliController").GetComponent(typeof(PeliController)) as PeliController;
	}

	public virtual void Toiminta(bool _paalla) {
		paalla = _paalla;
		if (pc == null) LataaJaAlustaTiedot();
		if (pc == null) return;

		StopAllCoroutines();
		if (paalla) StartCoroutine(Hakkeroi());
		else naytto.text = string.Empty;
	}

	public virtual IEnumerator Hakkeroi() {
		naytto.text = "Hacking...";
		yield return new WaitForSeconds(hakkerointiAika);
		int tanaan = System.DateTime.Now.Year * 1000 + System.DateTime.Now.DayOfYear;
		if (PlayerPrefs.GetInt("HackingMachineHakkeroitu", -1) == tanaan) {
			naytto.text = "ACCESS DENIED\nTry again tomorrow";
			yield break;
		}
		PlayerPrefs.SetInt("HackingMachineHakkeroitu", tanaan);
		naytto.text = "ACCESS GRANTED";
		int palkinto = UnityEngine.Random.Range(palkintoMin, palkintoMax + 1) * pc.HaeVaihtocoinsKerroin();
		Transform tr = gameObject.GetComponent(typeof(Transform)) as Transform;
		pc.coinSplash.Aloita(0, palkinto, new Vector2(tr.position.x - 40, tr.position.y + 40));
	}
}
