// Stand-in for the cloud save (Google Play Saved Games / iCloud), on "PeliController" and "CloudManager".
// Never connected: saves and loads end in the game's failure callbacks OnCloudSaveComplete(false) / OnLoadFromCloud(false);
// no cloud saves are found.
using UnityEngine;

public class CloudSaveService : ServiceStandIn
{
	public virtual void Start()
	{
		VastaaPelille("AsetaiCloudConnected", false);
	}

	public virtual void CloudSaveDM()
	{
		Debug.Log("[Cloud stand-in] not connected: game not saved to cloud");
		VastaaPelille("OnCloudSaveComplete", false);
	}

	public virtual void LoadFromCloudDM()
	{
		Debug.Log("[Cloud stand-in] not connected: nothing loaded from cloud");
		VastaaPelille("OnLoadFromCloud", false);
	}

	public virtual void LoadAvailableCloudSavesDM()
	{
		Debug.Log("[Cloud stand-in] not connected: no cloud saves");
	}

	public virtual void ShowOldUI()
	{
		Debug.Log("[Cloud stand-in] not connected: no cloud UI");
	}
}
