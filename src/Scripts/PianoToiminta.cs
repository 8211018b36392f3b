/*
 * Each call to Toiminta plays one random clip from clips as a one-shot on mainSource, so sounds
 * can overlap.
 */
using UnityEngine;

	[System.Serializable]
public class PianoToiminta : MonoBehaviour
{
	
	public AudioClip[] 	clips;
	public AudioSource mainSource;
	
	private AudioSource[] aSource;
	
	
	public virtual void  Toiminta ()
	{
		mainSource.PlayOneShot(clips[Random.Range(0, clips.Length)]);
	}
}
