// Stand-in for the local notifications plugin, on the object "PeliController": a log line each
// (the two notification switches, and the longest work time the "workers done" notification would wait for).
using UnityEngine;

public class NotificationsService : ServiceStandIn
{
	public virtual void Notification1Paalle(int paalla)
	{
		Debug.Log("[Notifications stand-in] notification 1 " + (paalla != 0 ? "on" : "off"));
	}

	public virtual void Notification2Paalle(int paalla)
	{
		Debug.Log("[Notifications stand-in] notification 2 " + (paalla != 0 ? "on" : "off"));
	}

	public virtual void AsetaPisinTyoAika(int sekunnit)
	{
		Debug.Log("[Notifications stand-in] workers done in " + sekunnit + " s");
	}
}
