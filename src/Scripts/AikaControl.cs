/*
 * Every second, starting one second after Start, logs the current second. It also shows weekday,
 * minute and second in the GUIText of object teksti.
 */
using UnityEngine;
using System;
 
[System.Serializable]
public class AikaControl : MonoBehaviour {


	

	public AikaControl() {
	}
	


	public virtual void Start() {
		InvokeRepeating("Aika", 1, 1);
	}
	


	public virtual void Aika() {
		Debug.Log(DateTime.Now.Second);
		((GUIText)GameObject.Find("teksti").GetComponent(typeof(GUIText))).text = string.Empty + DateTime.Now.DayOfWeek + "     " + DateTime.Now.Minute + "   " + DateTime.Now.Second;
	}
	


	public virtual void Main() {
	}


}
