/*
 * Moves a pet's head down 0.05 units for 0.25 seconds and back up after 1.5–6 seconds, in an
 * endless loop. It also schedules random horizontal flips and swaps the head and leg sprites by
 * pet number.
 */
using UnityEngine;

public class Lemmikki : MonoBehaviour {
	public Sprite[] elainpaat;
	public Sprite[] elainjalat;
	public Sprite[] kokoKuvat;
	public SpriteRenderer jalkaRend;
	public Transform lemmikkiTr;

	Transform myTransform;
	public SpriteRenderer myRend;
	float alkuY;
	bool alhaalla;
	
	public virtual void Awake() {
		myTransform = GetComponent<Transform>();
	}

	public virtual void Start () {
		alkuY = myTransform.position.y;
		LiikutaPaata ();
	}

	public virtual void LiikutaPaata() {
		if (alhaalla) {
			Vector3 pos = myTransform.position;
			pos.y = alkuY;
			myTransform.position = pos;
			alhaalla = false;
			Invoke("LiikutaPaata", Random.Range(1.5f, 6f));
		} else {
			Vector3 pos = myTransform.position;
			pos.y = alkuY - 0.05f;
			myTransform.position = pos;
			alhaalla = true;
			Invoke("LiikutaPaata", 0.25f);
			// A flip is scheduled on every down step with a delay of up to 15 seconds, so several
			// flips can be pending at once.
			Invoke("Kaanny", Random.Range(0.25f, 15));
		}
	}

	public virtual void Kaanny() {
		Vector3 pos = lemmikkiTr.localScale;
		pos.x = lemmikkiTr.localScale.x * -1;
		lemmikkiTr.localScale = pos;
	}

	/// <summary>
	/// Call this after moving the pet; when the head is down, the resting Y is 0.05 above the
	/// current position, so the next up step returns to the right height.
	/// </summary>
	public virtual void AsetaUusiPaikka() {
		if (alhaalla) {
			alkuY = myTransform.position.y + 0.05f;
		} else {
			alkuY = myTransform.position.y;
		}
	}

	public virtual void VaihdaLemmikki(int uusiLemmikki) {
		// 0 clears both sprites; any other number n uses element n-1, so pet 1 uses the first head
		// and leg sprites.
		if (uusiLemmikki == 0) {
			myRend.sprite = null;
			jalkaRend.sprite = null;
		} else {
			myRend.sprite = elainpaat [uusiLemmikki - 1];
			jalkaRend.sprite = elainjalat [uusiLemmikki - 1];
		}
	}

	public virtual void Paalle(bool _paalle) {
		myRend.enabled = _paalle;
		jalkaRend.enabled = _paalle;
	}
}
