// Stand-in for Google Play Games (sign-in, leaderboards, achievements), on the object "PeliController".
// The player is never signed in: the game hears AsetaYhdistetty(false); scores and achievements are a log line.
using UnityEngine;

public class GooglePlayService : ServiceStandIn
{
	private int nLeaderboard;

	public virtual void Start()
	{
		EiKirjautunut();
	}

	public virtual void MuutaGooglePlayPaalle()
	{
		Debug.Log("[Google Play stand-in] sign-in failed");
		EiKirjautunut();
	}

	public virtual void AsetaNLeaderboard(int nro)
	{
		nLeaderboard = nro;
	}

	public virtual void AsetaLeaderboards(int arvo)
	{
		Debug.Log("[Google Play stand-in] not signed in: leaderboard " + nLeaderboard + " score " + arvo + " not sent");
	}

	public virtual void AsetaLeaderboardsLong(long arvo)
	{
		Debug.Log("[Google Play stand-in] not signed in: leaderboard " + nLeaderboard + " score " + arvo + " not sent");
	}

	public virtual void AvaaLeaderboards()
	{
		Debug.Log("[Google Play stand-in] not signed in: no leaderboards to show");
		EiKirjautunut();
	}

	public virtual void NaytaAchievements()
	{
		Debug.Log("[Google Play stand-in] not signed in: no achievements to show");
		EiKirjautunut();
	}

	public virtual void Achievement(int nro)
	{
		Debug.Log("[Google Play stand-in] not signed in: achievement " + nro + " not sent");
	}

	private void EiKirjautunut()
	{
		VastaaPelille("AsetaYhdistetty", false);
	}
}
