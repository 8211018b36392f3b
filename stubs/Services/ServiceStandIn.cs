// Common part of the service stand-ins in this folder (not a service itself): a service answers the game
// a moment later, as a store, ad network or server answer would come, never inside the game's own call.
using System.Collections;
using UnityEngine;

public class ServiceStandIn : MonoBehaviour
{
	public const float vastausViive = 0.5f;

	protected void VastaaPelille(string viesti)
	{
		StartCoroutine(VastaaViiveella(viesti, null, false));
	}

	protected void VastaaPelille(string viesti, object arvo)
	{
		StartCoroutine(VastaaViiveella(viesti, arvo, true));
	}

	private IEnumerator VastaaViiveella(string viesti, object arvo, bool onArvo)
	{
		yield return new WaitForSeconds(vastausViive);
		GameObject pc = GameObject.Find("PeliController");
		if (onArvo) pc.SendMessage(viesti, arvo);
		else pc.SendMessage(viesti);
	}
}
