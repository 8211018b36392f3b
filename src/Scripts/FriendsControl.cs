using UnityEngine;
using System.Collections.Generic;

// Kaverilista objektissa "FriendControl": palvelimelta saadut kaverit (KaveriJ), niiden giftit ja viestit,
// kaverivalintaikkuna ja giftien lahetyksen ajastin (KaveriTimer).
// Omat tiedot tulevat palvelimelta (PeliController.VastaanotaOmatTiedot) muodossa: yksi kaveri riville,
// "kaverikoodi[#giftattu[#lukemattomatViestit]]", kaverikoodi kuten KaveriJ sen purkaa (id|nimi|garage|vaatteet|level|yLevel|prestiget|elain).
[System.Serializable]
public class FriendsControl : MonoBehaviour
{
	public List<KaveriJ> kaverit = new List<KaveriJ>();

	public Transform[] kaveriKohdat;			// Kaverilistan rivit friends-valikossa, yksi kaveri riville.
	public GameObject lahetaGiftsNappi;			// "Friends_LahetaGifts": piilossa, kunnes giftit voi taas lahettaa.
	public TextMesh virheTeksti;				// Yhteysvirhe kaverilistassa.
	public TextMesh valintaNimiTeksti;			// Kaverivalintaikkunan nimi.
	public TextMesh valintaTiedotTeksti;		// Kaverivalintaikkunan level ja prestiget.
	public GameObject valintaGarageNappi;		// Garageen voi menna vain, jos kaverin garage on avattu.
	public int giftienLahetysVali = 86400;		// Sekunteja seuraavaan giftien lahetykseen.

	public const string giftAjastinKey = "KaveriGiftitLahetetty";

	private List<int> lukemattomat = new List<int>();
	private KaveriTimer giftAjastin;
	private int nValittu = -1;

	public virtual void Start()
	{
		if (PlayerPrefs.HasKey(giftAjastinKey)) // Giftien lahetyksen ajastin jatkuu edellisesta kerrasta.
		{
			int aikaa = PlayerPrefs.GetInt(giftAjastinKey);
			if (aikaa > 0) AloitaGiftAjastin(aikaa);
			else PlayerPrefs.DeleteKey(giftAjastinKey);
		}
		PaivitaLista();
	}

	public virtual void AsetaOmatTiedot(string omatTiedotStr) // Palvelimen lataamat omat tiedot: seuratut kaverit.
	{
		kaverit.Clear();
		lukemattomat.Clear();
		string[] rivit = omatTiedotStr.Split('\n');
		for (int i = 0; i < rivit.Length; i++)
		{
			if (rivit[i].Trim() == string.Empty) continue;
			string[] osat = rivit[i].Trim().Split('#');
			KaveriJ kaveri = new KaveriJ(osat[0]);
			if (osat.Length > 1) kaveri.giftattu = int.Parse(osat[1]);
			kaverit.Add(kaveri);
			lukemattomat.Add(osat.Length > 2 ? int.Parse(osat[2]) : 0);
		}
		nValittu = -1;
		AsetaFirebaseFailed(false);
		PaivitaLista();
		PaivitaIlmoitukset();
	}

	public virtual void AsetaFirebaseFailed(bool failed)
	{
		virheTeksti.text = failed ? "Connection error!" : string.Empty;
	}

	public virtual bool OnkoKaverina(string nimi)
	{
		for (int i = 0; i < kaverit.Count; i++)
			if (kaverit[i].nimi == nimi) return true;
		return false;
	}

	public virtual void RakennaValintaIkkuna(int nro)
	{
		nValittu = nro;
		KaveriJ kaveri = kaverit[nro];
		valintaNimiTeksti.text = kaveri.nimi;
		valintaTiedotTeksti.text = "Level " + kaveri.level + "\nUltimate Donations: " + kaveri.prestigekerrat;
		valintaGarageNappi.SetActive(kaveri.OnkoAvattuGarage());
	}

	public virtual void OtaGift(int nro) // Gift otettu; avain poistuu, kun palvelin on hyvaksynyt sen otetuksi.
	{
		kaverit[nro].giftattu = 0;
		PlayerPrefs.SetInt("KaveriGiftOtettu" + kaverit[nro].id, 1);
		PaivitaLista();
		PaivitaIlmoitukset();
	}

	public virtual Vector3 HaeGiftPaikka(int nro)
	{
		if (nro < kaveriKohdat.Length) return kaveriKohdat[nro].position;
		return transform.position;
	}

	public virtual void OnViestiLuettu(int nro)
	{
		if (nro < lukemattomat.Count) lukemattomat[nro] = 0;
		PaivitaIlmoitukset();
	}

	public virtual void OnKohtaPoistettu() // Valittu kaveri poistettu palvelimelta.
	{
		if (nValittu < 0 || nValittu >= kaverit.Count) return;
		kaverit.RemoveAt(nValittu);
		lukemattomat.RemoveAt(nValittu);
		nValittu = -1;
		PaivitaLista();
		PaivitaIlmoitukset();
	}

	public virtual void OnLahetaGifKaikille() // Giftit lahetetty kaikille: seuraavat vasta ajastimen jalkeen.
	{
		if (giftAjastin != null) return;
		AloitaGiftAjastin(giftienLahetysVali);
	}

	public virtual void OnTimerValmis(string key)
	{
		if (key == giftAjastinKey)
		{
			giftAjastin = null;
			lahetaGiftsNappi.SetActive(true);
		}
	}

	public virtual void TallennaTiedot()
	{
		if (giftAjastin != null) giftAjastin.TallennaTiedot();
	}

	public virtual void AloitaGiftAjastin(int aikaa)
	{
		lahetaGiftsNappi.SetActive(false);
		giftAjastin = (KaveriTimer)gameObject.AddComponent(typeof(KaveriTimer));
		giftAjastin.Init(giftAjastinKey, aikaa);
	}

	public virtual void PaivitaLista()
	{
		for (int i = 0; i < kaveriKohdat.Length; i++)
		{
			bool naytetaan = i < kaverit.Count;
			kaveriKohdat[i].gameObject.SetActive(naytetaan);
			if (!naytetaan) continue;
			TextMesh teksti = (TextMesh)kaveriKohdat[i].GetComponent(typeof(TextMesh));
			teksti.text = kaverit[i].nimi + "  Lvl " + kaverit[i].level + (kaverit[i].giftattu > 0 ? "  Gift!" : string.Empty);
		}
	}

	public virtual void PaivitaIlmoitukset() // Giftien animaatiot ja uusien viestien ikonit PeliControllerissa.
	{
		int giftit = 0;
		bool viesteja = false;
		for (int i = 0; i < kaverit.Count; i++)
		{
			if (kaverit[i].giftattu > 0) giftit++;
			if (lukemattomat[i] > 0) viesteja = true;
		}
		PeliController pc = (PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController));
		pc.AsetaGiftAnimaatiot(giftit);
		pc.AsetaFriendsViestiIkonit(viesteja);
	}
}
