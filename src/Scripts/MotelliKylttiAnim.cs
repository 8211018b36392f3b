/*
 * Makes the sign flicker. OnEnable starts two endless coroutines that run side by side. One waits
 * 5 to 30 seconds and then blinks the renderer off and on twice, each step lasting 0.03 to 0.08
 * seconds. The other toggles the sprite's alpha between 0.91 and 1 every thirtieth of a second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MotelliKylttiAnim : MonoBehaviour
{

	public SpriteRenderer sr;

	public MotelliKylttiAnim ()
	{
	}
	public virtual IEnumerator AnimLoop ()
	{
		while (true) {
			yield return new WaitForSeconds (Random.Range (5f, 30f));
			for (int i = 0; i < 2; i++) {
				sr.enabled = false;
				yield return new WaitForSeconds (Random.Range (0.03f, 0.08f));
				sr.enabled = true;
				yield return new WaitForSeconds (Random.Range (0.03f, 0.08f));
			}
		}
	}

	public virtual IEnumerator OpacityLoop ()
	{
		while (true) {
			sr.color = new Color (1, 1, 1, 0.91f);
			yield return new WaitForSeconds (1f / 30f * 1);
			sr.color = new Color (1, 1, 1, 1);
			yield return new WaitForSeconds (1f / 30f * 1);
		}
	}

	public virtual void OnEnable ()
	{
		StartCoroutine (AnimLoop ());
		StartCoroutine (OpacityLoop ());
	}

	public virtual void Main ()
	{
	}
}
