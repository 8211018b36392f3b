// Stand-in for the in-app purchase store (Google Play billing / App Store), on the object "PeliController".
// Not a store: every purchase request answers unpaid through the game's OstoEpaonnistui.
// Only a test may set VastaaMaksettu; then the purchase is recorded as the store does ("TehtyInAppOsto" = product id)
// and handed to the game's own RecoverMahdollinenTehtyOsto, which runs OstaVC for that product.
using UnityEngine;

public class PurchaseService : ServiceStandIn
{
	// Set only by a test's own code: static, so no scene value, player command or save can set it.
	public static bool VastaaMaksettu;

	public virtual void OstaTavaraDM(string tuote)
	{
		if (!VastaaMaksettu)
		{
			Debug.Log("[Store stand-in] purchase of " + tuote + ": not paid");
			VastaaPelille("OstoEpaonnistui");
			return;
		}
		Debug.Log("[Store stand-in] purchase of " + tuote + ": paid (set by a test)");
		PlayerPrefs.SetString("TehtyInAppOsto", tuote);
		VastaaPelille("RecoverMahdollinenTehtyOsto");
	}

	public virtual void OnTehtiinOstoDM(bool offer)
	{
		Debug.Log("[Store stand-in] purchase reported" + (offer ? " (offer)" : string.Empty));
	}
}
