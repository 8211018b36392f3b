/*
 * Counts down a place's recovery once per second, writes progress to
 * imperium.paikka[paikkaNro].palautumisPr, and calls PalautuminenValmiina when time runs out. Init
 * must run before AloitaPalautuminen.
 */
using UnityEngine;

public class PalautumisAjastin : MonoBehaviour {
	public Imperium imperium;
	public int paikkaNro;
	public int aikaaJaljella;
	public int alkuPAika;

	public virtual void Init(int _paikkaNro, int _aikaaJaljella, int _alkuPAika) {
		imperium = (Imperium)GetComponent(typeof(Imperium));
		paikkaNro = _paikkaNro;
		aikaaJaljella = _aikaaJaljella;
		alkuPAika = _alkuPAika;
	}

	public virtual void AloitaPalautuminen() {
		// Progress is 1 minus remaining time over start time, as floats; for example, 30 left of
		// 120 gives 0.75.
		imperium.paikka[paikkaNro].palautumisPr = 1f - aikaaJaljella / (1f*alkuPAika);
		InvokeRepeating("TarkistaAika",1f,1f);
	}

	public virtual void TarkistaAika() {
		imperium.paikka[paikkaNro].palautumisPr = 1f - aikaaJaljella / (1f*alkuPAika);
		aikaaJaljella--;
		// Completion comes one tick after reaching 0, so progress 1 is written first.
		if(aikaaJaljella < 0) AjastinValmis();
	}

	public virtual void VahennaAikaaJaljella(int ero) {
		aikaaJaljella -= ero;
		print("Ajastin" + paikkaNro +" vahennettiin aikaa "+ero);
	}

	public virtual void AjastinValmis() {
		CancelInvoke("TarkistaAika");

		imperium.PalautuminenValmiina(paikkaNro);
	}

	public virtual void LopetaAjastin() {
		CancelInvoke("TarkistaAika");
		Destroy(this);
	}
}
