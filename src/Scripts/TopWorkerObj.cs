/*
 * Shows one profession icon: Alusta sets its sprite and, when avattu is 0, a dark translucent
 * tint. Any other value, or a call to AsetaAvattu, gives plain opaque white.
 */
using UnityEngine;

[System.Serializable]
public class TopWorkerObj : MonoBehaviour {

	public SpriteRenderer sr;

	public TopWorkerObj (){

	}

	public void  Alusta (Sprite _kuva, int avattu){
		sr.sprite = _kuva;
		if (avattu == 0) sr.color = new Color(20/255f, 20/255f, 20/255f, 192/255f); else AsetaAvattu();
	}

	public void  AsetaAvattu (){
		sr.color = new Color(255/255f, 255/255f, 255/255f, 255/255f);
	}
}
