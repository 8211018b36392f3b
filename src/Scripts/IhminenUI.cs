using UnityEngine;
using UnityEngine.UI;

// A worker's figure drawn with UI images (the golden-worker rows of the prestige screen, PrestigeWorkerKohta.malli).
// The outfit code is Ihminen's: paita, housut, hattu, silmat, lasit, kengat, parta, vartalo; the sprites come from PelaajaController.
[System.Serializable]
public class IhminenUI : MonoBehaviour
{
	public Image paita;
	public Image housut;
	public Image hattu;
	public Image silmat;
	public Image lasit;
	public Image kengat;
	public Image parta;
	public Image vartalo;
	public Image paa;
	private PelaajaController pec;

	public virtual void Awake()
	{
		pec = (PelaajaController)GameObject.Find("PeliController").GetComponent(typeof(PelaajaController));
	}

	public virtual void VaihdaVaatteetKoodilla(int[] koodi)
	{
		int vartaloNro = (koodi.Length <= 7) ? 0 : koodi[7];
		paita.sprite = HaeSprite(pec.paidat, koodi[0]);
		housut.sprite = HaeSprite(pec.ylaHousut, koodi[1]);
		hattu.sprite = HaeSprite(pec.hatut, koodi[2]);
		silmat.color = pec.silmaVarit.Length > 0 ? pec.silmaVarit[Mathf.Clamp(koodi[3], 0, pec.silmaVarit.Length - 1)] : Color.white;
		lasit.sprite = HaeSprite(pec.lasit, koodi[4]);
		kengat.sprite = HaeSprite(pec.kengat, koodi[5]);
		parta.sprite = HaeSprite(pec.parrat, koodi[6]);
		vartalo.sprite = HaeSprite(pec.vartalot, vartaloNro);
		paa.sprite = (vartaloNro >= 0 && vartaloNro < pec.vartalot.Length) ? pec.vartalot[vartaloNro].paaSprite : null;
	}

	// -1 (or a number past the table) is "none"
	public virtual Sprite HaeSprite(Vaatteet[] taulukko, int nro)
	{
		return (nro >= 0 && nro < taulukko.Length) ? taulukko[nro].sprite : null;
	}
}
