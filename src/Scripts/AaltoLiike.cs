/*
 * Moves the object rightward along a sine-shaped path once Kaynnista starts the Liiku coroutine.
 * Movement stops when its world x reaches paatepiste.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
 
[System.Serializable]
public class AaltoLiike : MonoBehaviour {


	public float paatepiste;
	private Transform myTransform;
	
	

	public AaltoLiike() {
	}
	


	public virtual void Awake() {
		myTransform = (Transform)GetComponent(typeof(Transform));
	}
	


	public virtual void Kaynnista() {
		StartCoroutine(this.Liiku());
	}
	


	public virtual IEnumerator Liiku() {
		while(myTransform.position.x < paatepiste) {
		// Vertical speed depends on the current x, so the wiggle follows position rather than
		// time.
		myTransform.Translate(new Vector3(0.7f, 0.15f * Mathf.Sin(myTransform.position.x * 2), 0) * Time.deltaTime);
		yield return new WaitForSeconds(0);
		}
	}
	


	public virtual void Main() {
	}


}
