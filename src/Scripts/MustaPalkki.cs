/*
 * Slides a black bar into view. ylaPalkki sets the sign: the top bar starts at local y -6.2 with
 * liikkuminen.y -3, and the bottom bar mirrors both values. After a 1.5 second wait it moves for
 * one second through LiikuMehustus.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MustaPalkki : LiikkuvaASprite
{

	public bool ylaPalkki;

	public MustaPalkki ()
	{
	}
	public override void Anim ()
	{
	}

	public override IEnumerator AloitaLiike ()
	{
		int kerroin = ylaPalkki ? 1 : -1;

		tr.localPosition = new Vector3 (0, -6.2f * kerroin, tr.localPosition.z);
		liikkuminen.y = -3f * kerroin;
		kesto = 1f;
		yield return new WaitForSeconds (1.5f);

		yield return StartCoroutine (LiikuMehustus ());
	}
}
