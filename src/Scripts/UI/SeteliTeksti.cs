/*
 * Shows an amount on a TextMesh in compact form. It nudges the text sideways when the amount
 * crosses 1000, to keep it centred.
 */
using UnityEngine;

public class SeteliTeksti : MonoBehaviour {
	public TextMesh teksti;
	public Transform tr;
	public int edellinenmaara = 0;

	public void AsetaTeksti(int maara) {
		// E.g. 9999 shows with a group separator, 12345 as 12.3k, and 123456, by integer division,
		// as 123k.
		if (maara < 10000) teksti.text = string.Empty + string.Format("{0:#,###0}", maara);
		else if (maara < 100000) teksti.text = "" + (maara / 1000f).ToString("F1") + "k";
		else teksti.text = string.Empty + (maara / 1000) + "k";
		// Tehdään säädöt tekstin keskityksen takaamiseksi kun merkkien määrä muuttuu
		if (edellinenmaara < 1000 && maara >= 1000) tr.localPosition = new Vector3(0.2206f, tr.localPosition.y, tr.localPosition.z);
		else if (edellinenmaara >= 1000 && maara < 1000) tr.localPosition = new Vector3(0.2602954f, tr.localPosition.y, tr.localPosition.z);
		edellinenmaara = maara;
	}
}
