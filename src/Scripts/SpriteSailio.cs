/*
 * Holds the kultareunat sprite array set in the inspector; it has no logic of its own.
 */
using UnityEngine;

[System.Serializable]
public class SpriteSailio : MonoBehaviour
{

	public Sprite[] kultareunat;

	public SpriteSailio ()
	{
	}
	public virtual void Main ()
	{
	}
}
