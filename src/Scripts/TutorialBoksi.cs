/*
 * Slides a tutorial box down over half a second and passes status bar updates on to the StatsBar.
 * SiirraAlas picks the start and end y for the IPhoneX case or the other case and runs SiirraObj.
 * SiirraObj eases tr's local y each frame with Tietoja.QuadrEasingOut, then sets the end value
 * directly, because the last eased frame stops before t reaches kesto.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialBoksi : MonoBehaviour {

	public Transform tr;
	public CameraControl cc;
	public GameObject statusBarHeadObj;
	public StatsBar statusBar;

	public GameObject tekstitaustaObj;
	
	public GameObject tekstiObj;
	

	public TutorialBoksi (){

	}

	public void  SiirraAlas (){
		if (!cc.IPhoneX())
			StartCoroutine_Auto(SiirraObj(4.871f, 3.380089f, 0.5f));
		else StartCoroutine_Auto(SiirraObj(5.63f, 3.74f, 0.5f));
		return;
	}
	public IEnumerator SiirraObj (float alkuarvo, float loppuarvo, float kesto){
		float t = 0;
		float muutos = loppuarvo - alkuarvo;
		while(t < kesto){
				float uusiY = Tietoja.QuadrEasingOut(t, alkuarvo, muutos, kesto);
				tr.localPosition = new Vector3(tr.localPosition.x, uusiY, tr.localPosition.z);
				yield return null;
				t+= Time.deltaTime;
			}
			tr.localPosition = new Vector3(tr.localPosition.x, loppuarvo, tr.localPosition.z);
	}

	public void  AsetaStatusBar (float prosentti){
		statusBar.AsetaPituus(prosentti);
	}

	public void  YlimaaraisetPoisPaalta (){
		statusBarHeadObj.SetActive(false);
	}
}
