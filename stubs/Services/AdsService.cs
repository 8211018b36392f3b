// Stand-in for the ad networks (AdMob interstitials, rewarded video / Unity Ads), on "PeliController" and "Mainokset".
// There is never an ad to show: rewarded videos answer VideoMainosEpaonnistui, availability is VideoSaatavilla(false),
// interstitials and the ad-free switch are a log line.
using UnityEngine;

public class AdsService : ServiceStandIn
{
	public virtual void Start()
	{
		VastaaPelille("VideoSaatavilla", false);
	}

	public virtual void NaytaVideoMainos()
	{
		Debug.Log("[Ads stand-in] no video ad to show");
		VastaaPelille("VideoMainosEpaonnistui");
	}

	public virtual void LahetaUnityAdsLataus()
	{
		Debug.Log("[Ads stand-in] no video ad loaded");
		VastaaPelille("VideoSaatavilla", false);
	}

	public virtual void LoadAdMobIntersitial()
	{
		Debug.Log("[Ads stand-in] no interstitial loaded");
	}

	public virtual void ShowAdMobIntersitial()
	{
		Debug.Log("[Ads stand-in] no interstitial to show");
	}

	public virtual void AsetaAdFree()
	{
		Debug.Log("[Ads stand-in] ad-free set");
	}
}
