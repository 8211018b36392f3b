/*
 * Sets the sorting order of a TextMesh renderer in Awake, or in Start when start is set. It can
 * also set the sorting layer name.
 */
using UnityEngine;

public class MuutaTekstiLayer : MonoBehaviour {

	public int uusiLayer = 0;
	public string uusiLayerStr;
	public bool start = false;
	public bool stackerLayer = false;

	public virtual void Awake() {
		if (!start) {
			MuutaLayer (uusiLayer);
		}
	}

	public virtual void Start() {
		if (start) {
			MuutaLayer(uusiLayer);
		}
	}

	public virtual void MuutaLayer(int _uusiLayer)
	{
		((TextMesh)(GetComponent<TextMesh>())).GetComponent<Renderer>().sortingOrder = _uusiLayer;
		if (uusiLayerStr != string.Empty) {
			((TextMesh)(GetComponent<TextMesh>())).GetComponent<Renderer>().sortingLayerName = uusiLayerStr;
		}
		// This runs after the uusiLayerStr assignment, so when both are set, "StackerLayer" wins.
		if (stackerLayer) {
			((TextMesh)(GetComponent<TextMesh>())).GetComponent<Renderer>().sortingLayerName = "StackerLayer";
		}
	}
}
