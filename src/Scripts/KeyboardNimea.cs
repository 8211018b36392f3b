using UnityEngine;

// "RenameWorker": työntekijän uudelleennimeämisen näppäimistö. AvaaKeyboard avaa sen; kun nimi on kirjoitettu ja
// näppäimistön valmis-nappia painettu (KirjoitusValmis), nimi annetaan PeliControllerin NimeaminenValmis-rutiinille,
// joka kysyy vahvistuksen ja veloittaa virtual cardin. Tyhjä nimi perii nimeämisen.
[System.Serializable]
public class KeyboardNimea : MonoBehaviour {

	public int maxPituus = 15;
	public bool auki;

	private PeliController pc;

	public virtual void Awake() {
		pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
	}

	public virtual void AvaaKeyboard() {
		auki = true;
	}

	public virtual void KirjoitusValmis(string teksti) {
		if (!auki) return;
		auki = false;
		string nimi = (teksti == null) ? string.Empty : teksti.Trim();
		if (nimi.Length > maxPituus) nimi = nimi.Substring(0, maxPituus);
		pc.StartCoroutine(pc.NimeaminenValmis(nimi));
	}
}
