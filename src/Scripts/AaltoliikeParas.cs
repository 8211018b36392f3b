/*
 * Oscillates the object vertically around its starting local position. Position is set directly
 * each frame instead of by adding offsets, so errors cannot accumulate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
 
[System.Serializable]
public class AaltoliikeParas : MonoBehaviour {


	public Vector2 nopeus;
	public float amplitudi;
	public float aloitusKohta;
	public bool paalla;
	private Transform tr;
	private float sinMuutos;
	private Vector3 alkupos;
	
	

	public AaltoliikeParas() {
		this.nopeus = new Vector2(0, 1.15f);
		this.amplitudi = 0.04f;
		this.paalla = true;
	}
	


	public virtual void Awake() {
		tr = (Transform)GetComponent(typeof(Transform));
	}
	


	public virtual void Start() {
		this.sinMuutos = this.aloitusKohta;
		// alkupos is captured in Start, so the sine is centred on wherever the object sits at that
		// moment.
		this.alkupos = this.tr.localPosition;
		StartCoroutine(this.Liiku());
	}
	


	public virtual IEnumerator Liiku() {
		while(true) {
		this.sinMuutos = this.sinMuutos + this.nopeus.y * Time.smoothDeltaTime;
		// With amplitudi 0.04, y swings between alkupos.y - 0.04 and alkupos.y + 0.04, and z is
		// set to 0.
		tr.localPosition = new Vector3(this.alkupos.x, this.amplitudi * Mathf.Sin(this.sinMuutos) + this.alkupos.y, 0);
		yield return null;
		}
	}
	


	public virtual void Main() {
	}


}
