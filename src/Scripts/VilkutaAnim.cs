/*
 * Blinks rend on and off while the component is enabled, each phase lasting kesto seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
 
[System.Serializable]
public class VilkutaAnim : MonoBehaviour {


	public Renderer rend;
	public float kesto = 1;
	
	

	public virtual IEnumerator Anim() {
		for(;;) {
			rend.enabled = true;
			yield return new WaitForSeconds(this.kesto);
			rend.enabled = false;
			yield return new WaitForSeconds(this.kesto);
		}
	}
	


	public virtual void OnEnable() {
		// The string form of StartCoroutine lets OnDisable stop the coroutine by name.
		StartCoroutine("Anim");
	}
	


	public virtual void OnDisable() {
		StopCoroutine("Anim");
	}
	


	public virtual void Main() {
	}


}
