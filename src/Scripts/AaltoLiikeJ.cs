/*
 * Bobs the object every frame while paalla is true. It adds a constant x speed and a sine-driven y
 * speed whose phase advances by nopeus.y per second. AsetaPaalla pauses or resumes the movement.
 */
using UnityEngine;
using System;
 
[System.Serializable]
public class AaltoLiikeJ : MonoBehaviour {


	public Vector2 nopeus;
	public float amplitudi;
	public float alkuSinMuutos;
	public bool paalla;
	private Transform tr;
	private float sinMuutos;
	
	

	public AaltoLiikeJ() {
		this.nopeus = new Vector2(0, 1.15f);
		this.amplitudi = 0.04f;
		this.paalla = true;
	}
	


	public virtual void Awake() {
		tr = (Transform)GetComponent(typeof(Transform));
		this.sinMuutos = this.alkuSinMuutos;
	}
	


	public virtual void Update() {
		if(this.paalla) this.Liiku();
	}
	


	public virtual void Liiku() {
		// The phase starts at alkuSinMuutos, copied in Awake, so objects given different values
		// bob out of step.
		this.sinMuutos = this.sinMuutos + this.nopeus.y * Time.smoothDeltaTime;
		var x = (float)this.nopeus.x;
		var muutos = new Vector3(x, this.amplitudi * Mathf.Sin(this.sinMuutos), 0);
		tr.Translate(muutos * Time.smoothDeltaTime);
	}
	


	public virtual void AsetaPaalla(bool _paalla) {
		paalla = _paalla;
	}
	


	public virtual void Main() {
	}


}
