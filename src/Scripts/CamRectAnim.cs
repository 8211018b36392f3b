/*
 * On enable, widens the camera viewport from 0 to 0.96 of the screen over 0.4 seconds, one step
 * per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CamRectAnim : MonoBehaviour {
	public Camera cam;
    void OnEnable (){
		StartCoroutine(LeveysAnim(0,0.96f));
	}

	public virtual IEnumerator LeveysAnim(float _b, float _c) {
		float t = 0;
		float kesto = 0.4f;

		float b = _b;
		float c = _c;

		while(t < kesto){
			float uusiArvo = Tietoja.QuadrEasingOut(t,b,c,kesto);
			cam.rect = new Rect(cam.rect.x,cam.rect.y,uusiArvo,cam.rect.height);
			t += Time.deltaTime;
			yield return null;
		}
		// Snaps to the exact end width, since the loop stops before t reaches kesto.
		cam.rect = new Rect(cam.rect.x,cam.rect.y,0.96f,cam.rect.height);
	}

}
