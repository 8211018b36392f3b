/*
 * Drives a wall clock's hands from the device's local time. Awake reads the time and sets the
 * hands. AsetaViisarit then runs every 60 seconds and moves its own minute counter forward. When
 * the app resumes, the real time is read again.
 */
using UnityEngine;

	[System.Serializable]
public class SeinakelloToiminta : MonoBehaviour
{
	
	public Transform tuntiviisari;
	public Transform minuuttiviisari;
	
	private int nTunti;
	private int nMinuutti;
	
	
	
	public virtual void  Awake (){
		HaeJaPaivitaAika();
		InvokeRepeating("AsetaViisarit", 60, 60);
	}
	
	public virtual void  HaeJaPaivitaAika ()
	{
		nTunti = System.DateTime.Now.Hour;
		nMinuutti = System.DateTime.Now.Minute;
		
				// Converts to a 12-hour clock. Hour 0 stays 0, and 13 becomes 1.
				if(nTunti >= 13) {
			nTunti-=12;
		}
		
		AsetaViisarit();
	}
	
	public virtual void  AsetaViisarit ()
	{
		float raampa = 90;
		
		// The angle runs backward from 360 at 6 degrees per minute, plus a 90-degree offset. For
		// example, minute 15 gives 270 + 90 = 360.
		float uuskulma = Mathf.Clamp((360-(nMinuutti*6)), 0, 360) + raampa;
		Vector3 minuuttiKulmat = minuuttiviisari.localEulerAngles;
		minuuttiKulmat.z = uuskulma;
		minuuttiviisari.localEulerAngles = minuuttiKulmat;
		
		// The hour hand moves only in 30-degree steps on whole hours. For example, hour 3 gives
		// 270 + 90 = 360.
		uuskulma = Mathf.Clamp((360-(nTunti*30)), 0, 360) + raampa;
		Vector3 tuntiKulmat = tuntiviisari.localEulerAngles;
		tuntiKulmat.z = uuskulma;
		tuntiviisari.localEulerAngles = tuntiKulmat;
		
		// The counter moves forward so the next timed call shows the following minute without
		// reading the clock again. At 60 the hour moves forward, and hour 13 wraps to 1.
		nMinuutti++;
		
		if(nMinuutti >= 61) nMinuutti = 1;
		if(nMinuutti == 60) {
			nTunti++;
			if(nTunti >= 13) nTunti = 1;
		}
	}
	
	public virtual void  OnApplicationPause ( bool pause  )
	{
		if(pause == false) HaeJaPaivitaAika();
	}
}
