/*
 * Each frame, sets the orthographic size so that one world unit covers pixelsToUnits screen pixels
 * vertically.
 */
using UnityEngine;

public class KameraScale : MonoBehaviour {
	public float pixelsToUnits;

	public KameraScale(){
		pixelsToUnits = 100;
	}

	public virtual void Update () {
		GetComponent<Camera>().orthographicSize = Screen.height / pixelsToUnits / 2;
		
	}
}
