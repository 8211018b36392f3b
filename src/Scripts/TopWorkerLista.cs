/*
 * Builds a grid of icons, one for each profession in tc.ammatit, drawn dimmed or unlocked. Start
 * reads each unlock flag from PlayerPrefs, creates an icon under unlockedWorkerParent and
 * initializes it, and then SiirraWorkerit lays out tiers 0 to 6 as rows. AsetaUnlockedWorkers
 * later lights the icons unlocked in either the given array or the saved flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class TopWorkerLista : MonoBehaviour {

	public TyontekijaController tc;
	/// <summary>
	/// Indexed by profession number, because icons are added in ammatit order; SiirraWorkerit
	/// depends on this.
	/// </summary>
	List<TopWorkerObj> workerObj;

	int[] unlockedWorkers;

	public Transform unlockedWorkerParent;

	public GameObject topWorkerObj;

	public TopWorkerLista (){
		workerObj = new List<TopWorkerObj>();
	}

	public void Start ()
	{
		unlockedWorkers = new int[tc.ammatit.Length];

		//jos kartta unlock unlockedille paikalle, muuten lukkoon
		for(int i = 0; i < tc.ammatit.Length; i++)
        {
			unlockedWorkers[i] = PlayerPrefs.GetInt("AmmattiUnlocked" + i, 0);

			GameObject nTopWorkerObj = Instantiate(topWorkerObj) as GameObject;
			nTopWorkerObj.name = "WorkerUnlock" + i;
			((Transform)nTopWorkerObj.GetComponent(typeof(Transform))).parent = unlockedWorkerParent;
			((Transform)nTopWorkerObj.GetComponent(typeof(Transform))).localPosition = new Vector3((-2f + i*0.2f), 0, 0);
			workerObj.Add((TopWorkerObj)nTopWorkerObj.GetComponent(typeof(TopWorkerObj)));
			workerObj[i].Alusta(tc.ammatit[i].pikkukuva, unlockedWorkers[i]);
		}
		SiirraWorkerit(0);
		SiirraWorkerit(1);
		SiirraWorkerit(2);
		SiirraWorkerit(3);
		SiirraWorkerit(4);
		SiirraWorkerit(5);
		SiirraWorkerit(6);
	}

	public void  SiirraWorkerit (int _tier){
	//asetetaan paikalleen
		int[] ammatit = tc.HaeTyontekijoidenNumerotTierilla(_tier);
		float lisasiirto = 0;
		if (_tier == 4)
			lisasiirto = 0.77f;
		// Tiers 4, 5 and 6 are drawn in rows 5, 4 and 5, and tier 4 is also shifted right by 0.77.
		if (_tier == 4) _tier += 1;
		else if (_tier == 5) _tier -= 1;
		else if (_tier == 6) _tier -= 1;

		for (int i = 0; i < ammatit.Length; i++)
		{
			// Column i sits at x = -0.644 + 0.45i and row r at y = 1.11 - 0.49r; e.g. the second
			// profession in tier 1 goes to (-0.194, 0.62).
			int omaNum= ammatit[i];
			((Transform)workerObj[omaNum].GetComponent(typeof(Transform))).localPosition = new Vector3((-0.644f + i*0.45f +lisasiirto), 1.11f-_tier*0.49f, 0);
		}
	}

	public void AsetaUnlockedWorkers (int[] uWorkers){
		for(int i = 0; i < tc.ammatit.Length; i++)
        {
			// uWorkers must be at least as long as ammatit; this only unlocks icons and never dims
			// one again.
			if (uWorkers[i] == 1 || unlockedWorkers[i] == 1)
            {
				workerObj[i].AsetaAvattu();
			}
		}
	}

	public  int[] HaeUnlockedWorkers (){
		return unlockedWorkers;
	}
}
