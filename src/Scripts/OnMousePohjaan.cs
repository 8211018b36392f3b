/*
 * A sprite button that can be clicked once: the click tints it painettuVari and blocks further
 * clicks until SaaPainaa clears the tint. An object named "VRInvite" also sends AvaaDropdownPanel
 * to the "Network" object.
 */
using UnityEngine;

public class OnMousePohjaan : MonoBehaviour {

	public bool painettuVakiona;
	/// <summary>
	/// Awake always overwrites this default, through either AsetaPainettu or SaaPainaa.
	/// </summary>
	bool painettu = true;
	public Color32 painettuVari = new Color32 (173, 173, 173, 255);

	SpriteRenderer sRend;
	PeliController pc;
	string nimi;

	public virtual void Awake() {
		pc = (PeliController)GameObject.Find ("PeliController").GetComponent (typeof(PeliController));
		sRend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		nimi = gameObject.name;
		if (painettuVakiona) {
			AsetaPainettu();
		} else {
			SaaPainaa();
		}
	}
	
	public virtual void SaaPainaa() {
		painettu = false;
		sRend.color = new Color (1, 1, 1, 1);
	}
	
	public virtual void OnMouseDown() {
		if (painettu) {
			return;
		}
		AsetaPainettu ();
		if (nimi == "VRInvite") {
			GameObject.Find ("Network").SendMessage("AvaaDropdownPanel", true);
		}
	}

	public virtual void AsetaPainettu() {
		painettu = true;
		sRend.color = painettuVari;
	}
	
}
