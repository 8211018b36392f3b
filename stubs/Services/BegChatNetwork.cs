// Stand-in for the BegChat multiplayer network (the "Network" object of the chat with strangers).
// The chat server is never reachable: once the game has opened BegChat (its "Pongline" object exists),
// the connection fails through the game's PongLineEpaonnistui; quitting answers LopetaPongline(false);
// what the game sends to the other player is a log line.
using UnityEngine;

public class BegChatNetwork : ServiceStandIn
{
	private GameObject ilmoitettuPeli;
	private float seuraavaTarkistus;

	public virtual void Update()
	{
		if (Time.time < seuraavaTarkistus) return;
		seuraavaTarkistus = Time.time + 1f;

		GameObject peli = GameObject.Find("Pongline"); // "notInScene": null until the game has made it
		if (peli == null || peli == ilmoitettuPeli) return;
		ilmoitettuPeli = peli;
		Debug.Log("[BegChat stand-in] unreachable: failed to connect");
		VastaaPelille("PongLineEpaonnistui");
	}

	public virtual void AloitaLopetaPeli()
	{
		Debug.Log("[BegChat stand-in] chat ended");
		VastaaPelille("LopetaPongline", false);
	}

	public virtual void AloitaSeuraavaPeli()
	{
		Debug.Log("[BegChat stand-in] unreachable: no next stranger");
		VastaaPelille("PongLineEpaonnistui");
	}

	public virtual void LahetaGift()
	{
		Loki("gift not delivered");
	}

	public virtual void VastaanotaOmatPrestigeKerrat(int kerrat)
	{
		Loki("prestige count not sent");
	}

	public virtual void VastaanotaOmaVarasto(string varasto)
	{
		Loki("garage not sent");
	}

	public virtual void VastaanotaVarastoAvattu(bool avattu)
	{
		Loki("garage state not sent");
	}

	public virtual void VastaanotaOmaID(string id)
	{
		Loki("own id not sent");
	}

	public virtual void VastaanotaOmaElainLevel(int level)
	{
		Loki("pet level not sent");
	}

	public virtual void VastaanotaVaatekoodi(string koodi)
	{
		Loki("clothes not sent");
	}

	public virtual void AsetaIPhoneX()
	{
		Loki("iPhone X layout");
	}

	public virtual void LahetaVarastoOnMouse(int kategoria)
	{
		Loki("garage tap " + kategoria + " not sent");
	}

	public virtual void AvaaDropdownPanel(bool avaa)
	{
		Loki("no invite panel");
	}

	private void Loki(string mita)
	{
		Debug.Log("[BegChat stand-in] unreachable: " + mita);
	}
}
