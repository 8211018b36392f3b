/*
 * Stacks the shop items unlocked at the current environment level into a column, moves locked
 * items out of view, places an end piece after the column and adjusts the category's camera limit
 * to fit. Awake must run before AsetaObjt, because it records the first item's Y and the starting
 * camera limit that every layout is computed from.
 */
using UnityEngine;

public class KategoriaManager : MonoBehaviour {
	public PeliController pc;
	public CameraControl cc;
	public int kategoriaNro;
	public KauppaObj[] asetettavat;
	public Transform tyhjaPala;
	public float vali = -1.4671f;
	
	float ensimmaisenY;
	float alkuPKameraMax;

	public virtual void Awake() {
		// The first item's starting Y anchors the column; an empty array uses 0.
		ensimmaisenY = asetettavat.Length > 0 ? asetettavat [0].tr.localPosition.y : 0;
		alkuPKameraMax = cc.HaeKategorianRajat (kategoriaNro).max;
	}

	public virtual void AsetaObjt() {
		int i = 0;
		for (int j = 0; j < asetettavat.Length; j++) {
			if (pc.ymparistolevel >= asetettavat [j].avattavaYLevel) {
				// i counts only visible items, so locked items leave no gaps: with vali -1.4671
				// and first Y 0, the third visible item lands at -2.9342.
				float uusiY = ensimmaisenY + vali * i;
				Vector3 uusiPos = asetettavat [j].tr.localPosition;
				uusiPos.y = uusiY;
				asetettavat [j].tr.localPosition = uusiPos;
				i++;
			} else {
				float uusiY = -100;
				Vector3 uusiPos = asetettavat [j].tr.localPosition;
				uusiPos.y = uusiY;
				asetettavat [j].tr.localPosition = uusiPos;
			}
		}

		float ekstra = 2.281548f;
		float uusiYY = ensimmaisenY + vali * i + ekstra;
		Vector3 uusiPos2 = tyhjaPala.localPosition;
		uusiPos2.y = uusiYY;
		tyhjaPala.localPosition = uusiPos2;

		// The limit is computed from the value saved in Awake, so repeated calls don't accumulate:
		// with 3 visible items the max becomes the original max plus 4.4013.
		cc.AsetaKategorianRajat (kategoriaNro, alkuPKameraMax - vali * i);
	}

}
