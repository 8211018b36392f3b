/*
 * Each test runs a game flow against a service that PeliController carries as a component:
 * purchases, rewarded video, the friends list and the friends server. Game.Get is called on
 * PeliController for each service before the flow starts. Results are read from the controller's
 * fields, PlayerPrefs and the dialog text.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The platform services through the game's own code: the store, the rewarded video, the friends list and server.
public class ServicesTests
{
	[Fact]
	public void BuyingVirtualCardsGrantsTheProductWhenTheStoreAnswersPaid()
	{
		PeliController pc = Game.Returning();
		Game.Get<PurchaseService>("PeliController");
		// The product table is private, so reflection reads it to get the card amount of product
		// 2.
		int[] ostettavatVC = (int[])typeof(PeliController).GetField("ostettavatVC", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pc);
		int ennen = pc.setelit;

		// VastaaMaksettu is static, so finally resets it and later tests see no paid answer.
		PurchaseService.VastaaMaksettu = true;
		try
		{
			pc.OstoPyynto(2);
			Engine.Run(2f);
		}
		finally { PurchaseService.VastaaMaksettu = false; }

		Assert.Equal(ennen + ostettavatVC[2], pc.setelit);
		// A paid purchase sets OnOstettu and leaves no TehtyInAppOsto key.
		Assert.Equal(1, PlayerPrefs.GetInt("OnOstettu", 0));
		Assert.False(PlayerPrefs.HasKey("TehtyInAppOsto"));
	}

	[Fact]
	public void RewardedVideoThatCannotBeShownGivesNothing()
	{
		PeliController pc = Game.Returning();
		Game.Get<AdsService>("PeliController");
		int ennen = pc.setelit;

		// With no ad to show the coroutine pays nothing and TunninKatsotutVideot stays 0.
		pc.StartCoroutine(pc.VideoMainosLuottokorttiin());
		Engine.Run(1f);
		pc.AsetaYNVastaus(true);
		Engine.Run(2f);

		Assert.Equal(ennen, pc.setelit);
		Assert.Equal(0, PlayerPrefs.GetInt("TunninKatsotutVideot", 0));
		Assert.Equal("There's no video ad\navailable at this time :(", Engine.FindAny("tausta_teksti").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void GiftTimerRunsOutAndTheGiftsCanBeSentAgain()
	{
		PeliController pc = Game.Returning();
		FriendsControl fc = Game.Get<FriendsControl>("FriendControl");
		// An interval of 3 lets the timer run out within the five seconds waited.
		fc.giftienLahetysVali = 3;
		pc.VastaanotaOmatTiedot("k7|Pekka|3|1|12|4|1|2");

		pc.LahetaKaikilleGifts();
		// Saving writes the timer to giftAjastinKey; once it expires the key is deleted and the
		// send button returns.
		fc.TallennaTiedot();
		Assert.Equal(3, PlayerPrefs.GetInt(FriendsControl.giftAjastinKey));
		Assert.False(fc.lahetaGiftsNappi.activeSelf);
		Engine.Run(5f);

		Assert.True(fc.lahetaGiftsNappi.activeSelf);
		Assert.False(PlayerPrefs.HasKey(FriendsControl.giftAjastinKey));
	}

	[Fact]
	public void UnreachableFriendsServerIsReported()
	{
		PeliController pc = Game.Returning();
		Game.Get<FriendsServer>("PeliController");

		// The name is set first, then accepting it with no reachable server saves no OmaID.
		pc.KayttajanNimeaminenValmis("Pekka");
		pc.StartCoroutine(pc.HyvaksyKayttajanimi());
		Engine.Run(1f);
		pc.AsetaYNVastaus(true);
		Engine.Run(2f);

		Assert.False(PlayerPrefs.HasKey("OmaID"));
		Assert.Equal("Couldn't connect to\nthe server.\n\nPlease try again later!", Engine.FindAny("tausta_teksti").GetComponent<TextMesh>().text);
	}
}
