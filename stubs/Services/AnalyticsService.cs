// Stand-in for the analytics service, on the object "PeliController": each event is a log line.
using UnityEngine;

public class AnalyticsService : ServiceStandIn
{
	public virtual void AnalyticsPaikka(int paikka)
	{
		Debug.Log("[Analytics stand-in] location " + paikka);
	}

	public virtual void AnalyticsMainosTyyppi(int tyyppi)
	{
		Debug.Log("[Analytics stand-in] video ad type " + tyyppi);
	}

	public virtual void AnalyticsMainTask(int ind)
	{
		Debug.Log("[Analytics stand-in] main task " + ind);
	}
}
