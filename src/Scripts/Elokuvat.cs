using UnityEngine;
using System;

// One trip ("movie") of PeliController.elokuva: its scene prefab and XP reward.
[Serializable]
public class Elokuvat {
	public GameObject myPrefab;
	public long palkintoExp;
}
