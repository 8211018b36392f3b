/*
 * Removes its own object once the PlayerPrefs key ImperiumissaVierailtu exists.
 */
using UnityEngine;

public class ImperiumAvattuNuoli : MonoBehaviour{

	void Awake () {
		if(PlayerPrefs.HasKey("ImperiumissaVierailtu"))	Destroy(gameObject);
	}
}
