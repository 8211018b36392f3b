using UnityEngine;

// Pongin maila. Pelaajan maila ("P1") liikkuu PongMousen napeista (LiikuVasemmalle / LiikuOikealle, joka ruudunpäivitys
// napin ollessa pohjassa); muukalaisen maila (tekoaly, "P2") seuraa kuulaa omalla, hitaammalla nopeudellaan.
[System.Serializable]
public class Pong : MonoBehaviour {

	public bool tekoaly;
	public PongKuula kuula;
	public float nopeus = 4f;
	public float tekoalyNopeus = 2.5f;
	public float rajaX = 2.2f;	//maila pysyy kentällä -rajaX ... rajaX

	private Transform tr;

	public virtual void Awake() {
		tr = (Transform) GetComponent(typeof(Transform));
	}

	public virtual void LiikuVasemmalle() {
		Liiku(-nopeus * Time.deltaTime);
	}

	public virtual void LiikuOikealle() {
		Liiku(nopeus * Time.deltaTime);
	}

	public virtual void Liiku(float muutos) {
		tr.localPosition = new Vector3(Mathf.Clamp(tr.localPosition.x + muutos, -rajaX, rajaX), tr.localPosition.y, tr.localPosition.z);
	}

	public virtual void Update() {
		if (!tekoaly || !kuula.peliAlkanut) return;
		float askel = tekoalyNopeus * Time.deltaTime;
		Liiku(Mathf.Clamp(kuula.HaeKuulaX() - tr.localPosition.x, -askel, askel));
	}
}
