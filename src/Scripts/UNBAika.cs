using System;
using System.Collections;
using UnityEngine;

// UNBAika: the game's clock ("unbiased time"), a component on the "PeliController" object. HaeAika gives the
// time of day for the day change, the night and the time the player was away. It tells PeliController when the
// game starts and when it comes back from a pause, and notes the time when the player leaves (pause, quit).
public class UNBAika : MonoBehaviour
{
	public virtual DateTime HaeAika() {
		return DateTime.Now;
	}

	public virtual IEnumerator Start() { //a frame later, when every Start of the scene has run and the saves are loaded
		yield return null;
		((PeliController)GetComponent(typeof(PeliController))).TarkastaAika(false);
	}

	public virtual void OnApplicationPause(bool pause) {
		PeliController pc = (PeliController)GetComponent(typeof(PeliController));
		if (pause) pc.TallennaAika();
		else pc.TarkastaAika(true);
	}

	public virtual void OnApplicationQuit() {
		((PeliController)GetComponent(typeof(PeliController))).TallennaAika();
	}
}
