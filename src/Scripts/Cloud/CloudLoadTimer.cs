/*
 * Counts down a number of seconds once Init is called. The remaining count is saved to PlayerPrefs
 * under key on quit or pause. At zero it notifies CloudJSHelper, deletes the key and removes this
 * component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
 
[System.Serializable]
public class CloudLoadTimer : MonoBehaviour {


	public int aikaaJaljella;	
	
	private string key;
	private CloudJSHelper cloudHelper;
	private bool inited;
	
	

	public virtual void Awake() {
		cloudHelper = (CloudJSHelper)GetComponent(typeof(CloudJSHelper));
	}


	public virtual void Init(string _key, int _aikaaJaljella) {
		key = _key;
		aikaaJaljella = _aikaaJaljella;
		// A count of zero or less starts no coroutine, so the helper is not notified and the timer
		// stays inited.
		if(aikaaJaljella > 0) StartCoroutine(PaivitaAikaa());
		inited = true;
	}
	


	public virtual IEnumerator PaivitaAikaa() {
		while(aikaaJaljella > 0) {
			yield return new WaitForSeconds(1);
			aikaaJaljella--;
		}
		cloudHelper.OnTimerValmis();
		inited = false;
		PlayerPrefs.DeleteKey(key);
		Destroy(this);
	}
	


	public virtual void TallennaTiedot() {
		if(!inited) Debug.LogWarning("Timer not inited!"); else PlayerPrefs.SetInt(key, aikaaJaljella);
	}
	


	public virtual void OnApplicationQuit() {
		TallennaTiedot();
	}
	


	public virtual void OnApplicationPause(bool pause) {
		if(pause) TallennaTiedot();
	}
	


	public virtual void Main() {
	}


}
