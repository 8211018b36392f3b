using UnityEngine;

// Autotallin biljardipöydän napautus (OnMouseVarasto, biljardi): kun pallot ovat pysähtyneet, lyöntipallo
// lyödään satunnaiseen suuntaan satunnaisella voimalla. Pallot ovat saman objektin BilisMasterissa.
[System.Serializable]
public class BilisOnMouse : MonoBehaviour {

	public Vector2 lyontiVoima = new Vector2(0.6f, 1.2f);

	public virtual void ToimintaBilis() {
		BilisMaster bm = (BilisMaster) GetComponent(typeof(BilisMaster));
		if (bm.pallot.Length == 0 || !bm.KaikkiValmiina()) return;
		BilisPainallus lyontipallo = bm.pallot[0];
		float kulma = UnityEngine.Random.Range(0f, 2 * 3.14159f);
		lyontipallo.StartCoroutine(lyontipallo.Liiku(UnityEngine.Random.Range(lyontiVoima.x, lyontiVoima.y), Mathf.Cos(kulma), Mathf.Sin(kulma)));
	}
}
