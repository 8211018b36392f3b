using UnityEngine;
using System;
using System.Globalization;
using System.Text;

// Tietoja: the game's shared helpers (amount and time texts, longs in PlayerPrefs, easing
// curves, small array helpers and the random names and speech lines).
public static class Tietoja {

	public static int stackerUnlockLevel = 15; //Stacker avautuu tällä levelillä (ennen ensimmäistä prestigeä)

	private const int miljardi = 1000000000;
	private static readonly CultureInfo kulttuuri = CultureInfo.InvariantCulture;

	// ------------------------------------------------------------------ Long PlayerPrefsiin

	// PlayerPrefs has only int: the long is kept in ints, as xx.cs tried out. The remainder under
	// the key itself (so HasKey(key) and old int saves still work), the billions under key+"Kertomat",
	// and the billions of billions, which no int of billions holds, under key+"Triljoonat".
	public static void TallennaLong(string avain, long arvo) {
		long kertomat = arvo / miljardi;
		int ylijaama = (int)(arvo - (long)miljardi * kertomat);
		PlayerPrefs.SetInt(avain, ylijaama);
		PlayerPrefs.SetInt(avain + "Kertomat", (int)(kertomat % miljardi));
		PlayerPrefs.SetInt(avain + "Triljoonat", (int)(kertomat / miljardi));
	}

	public static long LataaLong(string avain) {
		long tulos = PlayerPrefs.GetInt(avain);
		tulos += (long)miljardi * PlayerPrefs.GetInt(avain + "Kertomat");
		tulos += (long)miljardi * miljardi * PlayerPrefs.GetInt(avain + "Triljoonat");
		return tulos;
	}

	// ------------------------------------------------------------------ Rahamäärät

	// Under 100 million in full ("12,345,678"), then whole millions ("150m"), as PeliController.MuotoileRaha.
	public static string MuotoileRahamaara(int rahamaara) {
		if (rahamaara >= 100000000) return (rahamaara / 1000000) + "m";
		return Taysi(rahamaara);
	}

	// Under 100 million in full, under 10 billion in whole millions ("9999M"), then
	// two decimals: "12.34B", "12.34T", "12.34Q" (as PeliController.MuotoileRahaL, carried on).
	public static string MuotoileRahamaaraLong(long rahamaara) {
		if (rahamaara < 100000000L) return Taysi(rahamaara);
		if (rahamaara < 10000000000L) return (rahamaara / 1000000L) + "M";
		if (rahamaara < 10000000000000L) return Yksikolla(rahamaara, 1000000000L, "B", "0.00");
		if (rahamaara < 10000000000000000L) return Yksikolla(rahamaara, 1000000000000L, "T", "0.00");
		return Yksikolla(rahamaara, 1000000000000000L, "Q", "0.00");
	}

	// Under a million in full, then at most two decimals with a small suffix:
	// "1.5m", "2.25b", "10t", "1q", "1Q" (as PeliController.MuotoileRaha2L, carried on).
	public static string MuotoileRahamaara2Long(long rahamaara) {
		if (rahamaara < 1000000L) return Taysi(rahamaara);
		if (rahamaara < 1000000000L) return Yksikolla(rahamaara, 1000000L, "m", "0.##");
		if (rahamaara < 1000000000000L) return Yksikolla(rahamaara, 1000000000L, "b", "0.##");
		if (rahamaara < 1000000000000000L) return Yksikolla(rahamaara, 1000000000000L, "t", "0.##");
		if (rahamaara < 1000000000000000000L) return Yksikolla(rahamaara, 1000000000000000L, "q", "0.##");
		return Yksikolla(rahamaara, 1000000000000000000L, "Q", "0.##");
	}

	// Short text for small buttons: under a million in full, then at most four digits with
	// a suffix: "1M", "2.5M", "12.34B", "123.4T", "1234Q".
	public static string MuotoileRahamaara4Long(long rahamaara) {
		if (rahamaara < 1000000L) return Taysi(rahamaara);
		long yksikko = 1000000L;
		string[] liitteet = { "M", "B", "T", "Q" };
		int i = 0;
		while (i < liitteet.Length - 1 && rahamaara / yksikko >= 1000L) {
			yksikko *= 1000L;
			i++;
		}
		long kokonaiset = rahamaara / yksikko;
		string muoto = kokonaiset >= 1000 ? "0" : kokonaiset >= 100 ? "0.#" : kokonaiset >= 10 ? "0.##" : "0.###";
		return Yksikolla(rahamaara, yksikko, liitteet[i], muoto);
	}

	private static string Taysi(long maara) {
		return maara.ToString("#,##0", kulttuuri);
	}

	// maara / yksikko cut (not rounded) to the decimals of the format, then the suffix
	private static string Yksikolla(long maara, long yksikko, string liite, string muoto) {
		int desimaalit = muoto.Length > 2 ? muoto.Length - 2 : 0;
		decimal kerroin = (decimal)Math.Pow(10, desimaalit);
		decimal arvo = Math.Floor((decimal)maara / yksikko * kerroin) / kerroin;
		return arvo.ToString(muoto, kulttuuri) + liite;
	}

	// ------------------------------------------------------------------ Tekstit ja värit

	// Unity rich text: the text in the colour (hex RRGGBB or RRGGBBAA).
	public static string MuutaTekstiVarikoodi(string teksti, string varikoodi) {
		return "<color=#" + varikoodi + ">" + teksti + "</color>";
	}

	// Every run of digits in the text in the colour ("Beggar<color=#..>42</color>").
	public static string MuotoileNumeroTekstit(string teksti, string varikoodi) {
		if (string.IsNullOrEmpty(teksti)) return string.Empty;
		StringBuilder sb = new StringBuilder();
		int i = 0;
		while (i < teksti.Length) {
			if (char.IsDigit(teksti[i])) {
				int alku = i;
				while (i < teksti.Length && char.IsDigit(teksti[i])) i++;
				sb.Append(MuutaTekstiVarikoodi(teksti.Substring(alku, i - alku), varikoodi));
			} else {
				sb.Append(teksti[i]);
				i++;
			}
		}
		return sb.ToString();
	}

	public static string RoomalainenNumero(int nro) {
		int[] arvot = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
		string[] merkit = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < arvot.Length; i++) {
			while (nro >= arvot[i]) {
				sb.Append(merkit[i]);
				nro -= arvot[i];
			}
		}
		return sb.ToString();
	}

	// ------------------------------------------------------------------ Ajat

	// The two biggest units: "1d 2h", "3h 4m", "5m 6s", "7s" (as TyontekijaController.LaskeAika).
	public static string HaeAika(int sekunnit) {
		return HaeMuotoiltuAikaCustom(sekunnit, null);
	}

	// Clock text "hh:mm:ss" (hours may pass 24).
	public static string HaeAikaDigitaalinen(int sekunnit) {
		if (sekunnit < 0) sekunnit = 0;
		int tunnit = sekunnit / 3600;
		int minuutit = (sekunnit % 3600) / 60;
		return tunnit.ToString("00") + ":" + minuutit.ToString("00") + ":" + (sekunnit % 60).ToString("00");
	}

	// As HaeAika, the unit letters in the colour (as TyontekijaController.LaskeMuotoiltuAika).
	public static string HaeMuotoiltuAikaCustom(int sekunnit, string varikoodi) {
		if (sekunnit < 0) sekunnit = 0;
		int paivat = sekunnit / 86400;
		sekunnit -= paivat * 86400;
		int tunnit = sekunnit / 3600;
		sekunnit -= tunnit * 3600;
		int minuutit = sekunnit / 60;
		sekunnit -= minuutit * 60;
		if (paivat > 0) return paivat + Yksikko("d", varikoodi) + " " + tunnit + Yksikko("h", varikoodi);
		if (tunnit > 0) return tunnit + Yksikko("h", varikoodi) + " " + minuutit + Yksikko("m", varikoodi);
		if (minuutit > 0) return minuutit + Yksikko("m", varikoodi) + " " + sekunnit + Yksikko("s", varikoodi);
		return sekunnit + Yksikko("s", varikoodi);
	}

	// As HaeMuotoiltuAikaCustom in gold (the bus tour signs).
	public static string HaeMuotoiltuAikaKulta(int sekunnit) {
		return HaeMuotoiltuAikaCustom(sekunnit, "dec789");
	}

	private static string Yksikko(string kirjain, string varikoodi) {
		return varikoodi == null ? kirjain : MuutaTekstiVarikoodi(kirjain, varikoodi);
	}

	// ------------------------------------------------------------------ Liikekäyrät (t, b = alku, c = muutos, d = kesto)

	public static float LinearLiike(float t, float b, float c, float d) {
		if (d <= 0) return b + c;
		return c * t / d + b;
	}

	public static float QuadrEasingOut(float t, float b, float c, float d) {
		if (d <= 0) return b + c;
		t /= d;
		return -c * t * (t - 2) + b;
	}

	public static float QuarticEasingOut(float t, float b, float c, float d) {
		if (d <= 0) return b + c;
		t = t / d - 1;
		return -c * (t * t * t * t - 1) + b;
	}

	public static float SinEasingIn(float t, float b, float c, float d) {
		if (d <= 0) return b + c;
		return (float)(-c * Math.Cos(t / d * (Math.PI / 2)) + c + b);
	}

	// ------------------------------------------------------------------ Taulukot

	// "3,0,12" -> {3,0,12}; an empty text gives an empty table, a part that is no number gives 0.
	public static int[] PuraStrTaulukko(string teksti) {
		if (string.IsNullOrEmpty(teksti)) return new int[0];
		string[] osat = teksti.Split(',');
		int[] taulu = new int[osat.Length];
		for (int i = 0; i < osat.Length; i++) {
			int arvo;
			taulu[i] = int.TryParse(osat[i].Trim(), NumberStyles.Integer, kulttuuri, out arvo) ? arvo : 0;
		}
		return taulu;
	}

	public static string RakennaStrTaulukko(int[] taulu) {
		if (taulu == null) return string.Empty;
		return string.Join(",", taulu);
	}

	// Sum of taulu[0..viimeinen], both ends included (the running total for a drop roll).
	public static float TaulukonSumma(float[] taulu, int viimeinen) {
		float summa = 0;
		for (int i = 0; i <= viimeinen && i < taulu.Length; i++) summa += taulu[i];
		return summa;
	}

	// The next (or previous) index, round the end to the other end.
	public static int SeuraavanIndeksi(int pituus, int nykyinen, bool eteenpain) {
		if (pituus <= 0) return 0;
		int seuraava = nykyinen + (eteenpain ? 1 : -1);
		return ((seuraava % pituus) + pituus) % pituus;
	}

	public static void TulostaRiville(int[] taulu) {
		Debug.Log(taulu == null ? string.Empty : string.Join(" ", taulu));
	}

	// ------------------------------------------------------------------ Arvonnat

	// A random index 0..maara-1 other than eiTama (and eiTamakaan); if none is left, any index.
	public static int ArvoEiParam(int maara, int eiTama) {
		return ArvoEiParam(maara, eiTama, eiTama);
	}

	public static int ArvoEiParam(int maara, int eiTama, int eiTamakaan) {
		int sallitut = 0;
		for (int i = 0; i < maara; i++) if (i != eiTama && i != eiTamakaan) sallitut++;
		if (sallitut == 0) return UnityEngine.Random.Range(0, maara);
		int valittu = UnityEngine.Random.Range(0, sallitut);
		for (int i = 0; i < maara; i++) {
			if (i == eiTama || i == eiTamakaan) continue;
			if (valittu == 0) return i;
			valittu--;
		}
		return 0;
	}

	public static int ArvoTaulukosta(int[] taulu) {
		return taulu[UnityEngine.Random.Range(0, taulu.Length)];
	}

	private static string Arvo(string[] lauseet) {
		return lauseet[UnityEngine.Random.Range(0, lauseet.Length)];
	}

	// "Pat" is here for the Postman Pat surprise (TyontekijaController).
	private static readonly string[] miestenNimet = { "Pat", "Mike", "John", "Kevin", "Steve", "Bob", "Tony", "Gary", "Frank", "Larry", "Eddie", "Sam", "Jack", "Pete", "Ron", "Ted" };
	private static readonly string[] naistenNimet = { "Anna", "Mary", "Linda", "Susan", "Kate", "Jenny", "Lisa", "Emma", "Rose", "Nancy", "Betty", "Amy", "Sarah", "Julia", "Wendy", "Tina" };

	public static string ArvoNimi() { return Arvo(miestenNimet); }
	public static string ArvoNimiN() { return Arvo(naistenNimet); }

	// the beggar asks passers-by
	public static string ArvoPyynto() {
		return Arvo(new string[] { "Spare some\nchange?", "Any coins,\nplease?", "Every penny\ncounts!", "God bless\nyou!", "I'll be rich\none day!", "Just a coin\nor two?" });
	}

	// a passer-by gives coins
	public static string ArvoKohteliaisuus() {
		return Arvo(new string[] { "Here you go!", "Have a\nnice day!", "Buy yourself\nsomething nice", "Good luck!", "Keep it up!" });
	}

	public static string ArvoKohteliaisuusMars() {
		return Arvo(new string[] { "Take it,\nearthling!", "Bleep bloop!", "Space coins\nfor you!", "Greetings\nfrom Mars!", "Zorp!" });
	}

	// a passer-by with a task asks for help, then answers
	public static string ArvoHelpKommentti() {
		return Arvo(new string[] { "Hey, could\nyou help me?", "I need a\nfavor!", "Psst! I have\na job for you", "Help me out?" });
	}

	public static string ArvoPettymysKommentti() {
		return Arvo(new string[] { "Oh well...", "Fine, I'll ask\nsomeone else", "What a\nshame", "Suit yourself!" });
	}

	public static string ArvoKiitosKommentti() {
		return Arvo(new string[] { "Thanks a lot!", "You're the\nbest!", "Great, let's\ndo this!", "I knew I could\ncount on you!" });
	}

	// Motivator Mike
	public static string ArvoSarasvuoKommentti() {
		return Arvo(new string[] { "Work smarter,\nnot harder!", "Believe in\nyourself!", "Success is\na choice!", "Double the pay,\ndouble the fun!", "No excuses!", "You can do it!" });
	}

	// workers on their way in: low prefixes grumble, the rest look forward to it
	public static string ArvoNegatKommentti() {
		return Arvo(new string[] { "Ugh, work\nagain...", "Is it Friday\nyet?", "I need\ncoffee", "Five more\nminutes..." });
	}

	public static string ArvoPositKommentti() {
		return Arvo(new string[] { "Let's do this!", "I love\nmy job!", "Time to\nshine!", "Another day,\nanother coin!" });
	}

	// a worker at work; a few professions (ammatit[] numbers) have lines of their own
	public static string ArvoTyontekijanKommentti(int ammattiNro) {
		string[] omat = null;
		if (ammattiNro == 1) omat = new string[] { "Special\ndelivery!", "So many\nletters!" };
		else if (ammattiNro == 3) omat = new string[] { "Abracadabra!", "Pick a card,\nany card" };
		else if (ammattiNro == 8) omat = new string[] { "Time is\nmoney!", "Buy low,\nsell high!" };
		else if (ammattiNro == 11) omat = new string[] { "Ho ho ho!", "Have you been\ngood this year?" };
		else if (ammattiNro == 16) omat = new string[] { "It's alive!!", "MORE POWER!" };
		if (omat != null && UnityEngine.Random.Range(0, 2) == 0) return Arvo(omat);
		return Arvo(new string[] { "Hard work\npays off!", "Almost\ndone!", "Is it payday\nyet?", "I'm on it!", "Busy busy!" });
	}

	// the garage car trip
	public static string ArvoAutoKommentti() {
		return Arvo(new string[] { "Nice ride!", "Road trip!", "I love\nthis car!" });
	}

	public static string ArvoHidasAutoKommentti() {
		return Arvo(new string[] { "Is this thing\neven moving?", "A bike would\nbe faster...", "Slow and\nsteady..." });
	}

	public static string ArvoNopeaAutoKommentti() {
		return Arvo(new string[] { "Woohoo!\nSo fast!", "Feel the\nspeed!", "Hold on\ntight!" });
	}

	// the beggars waiting for the bus tour
	public static string ArvoBussiodotusKommentti() {
		return Arvo(new string[] { "When do we\nleave?", "Road trip,\nanyone?", "The bus is\nready to go!", "Let's see\nthe world!" });
	}
}
