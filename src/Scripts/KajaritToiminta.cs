/*
 * Toggles speaker music on each call. Turning it on lowers the MusicManager volume to 0.07 and
 * plays the next clip. Turning it off stops playback and sets the volume back to 0.5.
 */
using UnityEngine;

	[System.Serializable]
public class KajaritToiminta : MonoBehaviour
{
	public AudioSource aSource;
	public AudioClip[] kappaleet;
	
	private int nKappale = -1; //kajareiden tarkistusta varten, että soittaa satunnaisesti eri kappaleita
	private bool paalla;
	
	private MusicManager musicManager;
	
	
	public virtual void  Toiminta (){
		paalla = !paalla;
		
		// The MusicManager is looked up by name until one is found. If there is none, playback
		// still toggles but the volume does not change.
		if(musicManager == null && GameObject.Find("MusicManager") != null) musicManager = GameObject.Find("MusicManager").GetComponent(typeof(MusicManager)) as MusicManager;
		
		if(!paalla){
			aSource.Stop();
			if(musicManager != null) musicManager.AsetaMusiikinVolume(0.5f);
			
		} else {
			
			if(musicManager != null)  musicManager.AsetaMusiikinVolume(0.07f);
			
			nKappale = Tietoja.SeuraavanIndeksi(kappaleet.Length, nKappale, true);
			aSource.clip = kappaleet[nKappale];
			aSource.Play();
		}
	}
	
	void  OnDestroy (){
		// Puts the music volume back if the object is destroyed while the speakers are playing.
		if(paalla && musicManager != null)  musicManager.AsetaMusiikinVolume(0.5f);
	}
}
