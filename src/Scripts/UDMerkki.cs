/*
 * Shows a prestige badge for either the current prestige count or the next one, depending on
 * asetettavanTyyppi at Start. Awake must find PeliController first. AsetaPrestige puts the badge
 * sprite on a SpriteRenderer with a number label, or on a UI Image when kaytetaanImagea is set.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UDMerkki : MonoBehaviour
{

	public AsetettavanTyypit asetettavanTyyppi = AsetettavanTyypit.eiMikaan;
	public SpriteRenderer mainSr;
	public Image mainImage;
	public TextMesh nroTeksti;

	public bool kaytetaanImagea=false;

	private PeliController pc;


	public UDMerkki ()
	{
	}
	public virtual void Awake ()
	{
		pc = (PeliController)GameObject.Find ("PeliController").GetComponent (typeof(PeliController));
	}

	public virtual void Start ()
	{
		// Any other type, including the default eiMikaan, leaves the badge untouched.
		if (asetettavanTyyppi == AsetettavanTyypit.asetaOmaPrestige) {
			AsetaPrestige (pc.HaePrestigeKerrat ());
		} else if (asetettavanTyyppi == AsetettavanTyypit.asetaSeuraavaPrestige) {
			AsetaPrestige (pc.HaePrestigeKerrat () + 1);
		}
	}

	public virtual void AsetaPrestige (int nro)
	{
		if (!kaytetaanImagea) {
			mainSr.sprite = pc.HaePrestigeMerkki (nro);
			// The number is shown only from 10 upward. For example, 7 shows nothing and 12 shows
			// "12".
			nroTeksti.text = nro > 9 ? nro.ToString () : string.Empty;

			// Numbers of three or more digits, such as 100, shrink the label to a fixed smaller
			// scale.
			if (nro > 99)
				nroTeksti.gameObject.GetComponent<Transform> ().localScale = new Vector2 (0.005502841f, 0.005502841f);
		} else {
			mainImage.sprite = pc.HaePrestigeMerkki (nro);
		}
	}

	public virtual void Main ()
	{
	}
}
