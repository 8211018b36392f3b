// Stand-in for the screenshot, share and save-to-gallery plugin, on the object "PeliController": a log line each.
using UnityEngine;

public class ScreenshotShareService : ServiceStandIn
{
	public virtual void OtaScr()
	{
		Debug.Log("[Screenshot stand-in] screenshot taken (no image)");
	}

	public virtual void JaaKuva()
	{
		Debug.Log("[Screenshot stand-in] nothing shared");
	}

	public virtual void TallennaKuva()
	{
		Debug.Log("[Screenshot stand-in] nothing saved to the gallery");
	}
}
