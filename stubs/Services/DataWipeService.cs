// Stand-in for the data wipe ("PoistaKaikkiTiedot"), on the object "PeliController": the game's reset
// (ResetGame after its own PlayerPrefs.DeleteAll, and Start when the tutorial was left half-way) asks it to erase everything.
// No online data exists to erase; the local wipe and restart are handed to the game's own ResetScript on the same object.
using UnityEngine;

public class DataWipeService : ServiceStandIn
{
	public virtual void PoistaKaikkiTiedot()
	{
		Debug.Log("[Data wipe stand-in] no online data to erase; local data wiped by the game");
		SendMessage("AloitaTietojenPoistaminen");
	}
}
