/*
 * Sets a bar's fill by scaling skaalattava along x or y to a fraction of the full length. That
 * full length is read from its scale in Awake.
 */
using UnityEngine;
using System;
 
[System.Serializable]
public class StatusBarUusi : MonoBehaviour {


	public Transform skaalattava;
	public bool xBar = true;
	public bool varmistaRajat = true;
	private float taysiPituus;
	
	

	public StatusBarUusi() {
	}
	


	public virtual void Awake() {
		if(this.skaalattava == null) Debug.LogWarning("Objekti puuttuu statusbarista " + gameObject.name); else {
			this.taysiPituus = !this.xBar ? this.skaalattava.localScale.y : this.skaalattava.localScale.x;
		}
	}
	


	public virtual void Start() {
	}
	


	public virtual void AsetaPituus(float pr) {
		// With varmistaRajat, the fraction maps into 0.01 to 1, so an empty bar keeps a sliver: 0
		// gives 0.01, 0.5 gives 0.505, and 1 stays 1.
		if(this.varmistaRajat) pr = Mathf.Clamp(pr * 0.99f + 0.01f, 0.01f, 1);
		var pituus = (float)(pr * this.taysiPituus);
		var vektori = new Vector3();
		if(xBar) {
			vektori = new Vector3(pituus, this.skaalattava.localScale.y, this.skaalattava.localScale.z);
			this.skaalattava.localScale = vektori;
		} else {
			vektori = new Vector3(this.skaalattava.localScale.x, pituus, this.skaalattava.localScale.z);
			this.skaalattava.localScale = vektori;
		}
	}
	


	public virtual void Main() {
	}


}
