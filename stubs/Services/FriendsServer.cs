// Stand-in for the friends server (Firebase: usernames, following, gifts, private messages),
// on "PeliController" (the *Wrapper requests) and "FriendControl" (PrivaPaivitaViestit).
// The server is never reachable: each request the player waits on ends in the game's own failure callback
// (OnKayttajanLuominenFail_PC, FirebaseFailed); background refreshes are a log line.
using UnityEngine;

public class FriendsServer : ServiceStandIn
{
	public virtual void LuoKayttajaJosVapaaWrapper(string[] tiedot)
	{
		Debug.Log("[Friends server stand-in] unreachable: username " + tiedot[0] + " not created");
		VastaaPelille("OnKayttajanLuominenFail_PC");
	}

	public virtual void LataaOmatTiedotWrapper(bool vainGiftit)
	{
		if (vainGiftit)
		{
			Debug.Log("[Friends server stand-in] unreachable: gifts not refreshed");
			return;
		}
		Epaonnistui("friends list not loaded");
	}

	public virtual void PaivitaOmatTiedotWrapper(string kerjalaiskoodi)
	{
		Debug.Log("[Friends server stand-in] unreachable: own data not updated");
	}

	public virtual void SeuraaKayttajaaNimellaWrapper(string nimi)
	{
		Epaonnistui(nimi + " not followed");
	}

	public virtual void UnfollowaaKayttajaaWrapper(string id)
	{
		Epaonnistui(id + " not unfollowed");
	}

	public virtual void LahetaGiftsWrapper()
	{
		Epaonnistui("gifts not sent");
	}

	public virtual void PoistaGift(string id)
	{
		Epaonnistui("gift from " + id + " not marked taken");
	}

	public virtual void PrivaPaivitaViestit(string id)
	{
		Epaonnistui("messages with " + id + " not loaded");
	}

	public virtual void FBAsetaTarkasteltavanID(string id)
	{
		Debug.Log("[Friends server stand-in] viewing " + id);
	}

	public virtual void PaivitaJackCacheSeuraavalla()
	{
		Debug.Log("[Friends server stand-in] unreachable: Jumping Jack scores not cached");
	}

	private void Epaonnistui(string mita)
	{
		Debug.Log("[Friends server stand-in] unreachable: " + mita);
		VastaaPelille("FirebaseFailed");
	}
}
