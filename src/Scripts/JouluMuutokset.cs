/*
 * Reskins the shop and menus for a seasonal sale, and lays out the special-offer window and its
 * menu entry. MuutaAle and MuutaJoulu swap button sprites, text colours and panel parts, and
 * record the sale in nykyinenAle. AsetaSpecialOfferTekstit later reads nykyinenAle to pick which
 * countdown objects to show. AlustaSpecialOfferIkkuna and AlustaSpecialOfferValikko take an offer
 * index, clamp it into offerLayout, and position scene objects found by name, with price strings
 * from PeliController. HaeAleLayout maps a sale type to its AleLayout.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class OfferLayout {
	[Header("Ikkuna")]
	public Sprite tausta;
	public Sprite aletag;
	public Vector3 aikaPos;
	public Vector3 ostonappiPos;
	public float merkkienPosY;
	public Vector3 ruksinPos;
	public GameObject[] omatObjektit;
	public int oikeaHintaInd;
	public int vertailtavaHintaInd = -1;

	[Header("VC-Valikko")]
	public GameObject omatValikkoObjt;
	public string offerNimi;
}

public class JouluMuutokset : MonoBehaviour {
	public PeliController pc;

	[Header("Joulu")]
	public Sprite alaosa;
	public Sprite ylaosa;
	public Sprite keskiosa;
	public Sprite ostonappi;
	public Color tekstivari;
	public Sprite valikkonappi;
	public SpriteRenderer valikkonappiSr;
	public AleLayout joulu;

	[Header("Ystavanpaiva")]
	public AleLayout ystavanpaiva;
	[Header("Halloween")]
	public AleLayout halloween;

	public Image[] ostoNapitI;
	public Text[] ostotekstit;
	public Text popupremoveteksti;

	public Image alaosaI;
	public Image ylaosaI;
	public Image keskiosaI;
	public GameObject ylaosaObj;
	public GameObject[] normaalinTilanObjt;

	public GameObject[] joulualetagit;

	[Header("Muuta")]
	public GameObject specialOfferNappi;
	public GameObject specialOfferHuutoIlm;
	public GameObject specialOfferLoppuaika;

	public TextMesh specialOfferTekstiMenu;
	public Text specialOfferTekstiMNakyma;
	public TextMesh specialOfferTekstiIkkuna;
	public TekstiSkaalaaja2 specialOffferHintaTeksti;
	public TekstiSkaalaaja2 specialOffferHintaTeksti2;
	public TekstiSkaalaaja2 specialOfferVertailtavaHintaTeksti;
	public Text specialOfferCoinsTekstiMNakyma;
	public TextMesh specialOfferCoinsTekstiIkkuna;

	public GameObject specialOfferMainMenuObj;
	public TextMesh specialOfferMainMenuTeksti;

	//Special offer layoutit
	public SpriteRenderer offerTaustaSr;
	public SpriteRenderer offerAletag;
	public OfferLayout[] offerLayout;

	private Alennukset nykyinenAle = Alennukset.eiMitaan;

	/// <summary>
	/// Applies the AleLayout of the given sale type; an unmatched type such as eiMitaan gets the
	/// joulu layout but is still stored as the current sale.
	/// </summary>
	public virtual void MuutaAle(Alennukset tyyppi) {
		AleLayout aleL = HaeAleLayout(tyyppi);
		nykyinenAle = tyyppi;
		for (int i = 0; i < ostoNapitI.Length; i++) {
			ostoNapitI[i].sprite = aleL.ostonappi;
			ostotekstit[i].color = aleL.tekstivari;
		}
		popupremoveteksti.color = aleL.tekstivari;
		alaosaI.sprite = aleL.alaosa;
		ylaosaI.gameObject.SetActive(false);
		aleL.ylaosaObj.SetActive(true);
		keskiosaI.sprite = aleL.keskiosa;
		valikkonappiSr.sprite = aleL.valikkonappi;
		// Sale tag i takes aleL.aleSpritet[i], so that array needs at least as many entries as
		// joulualetagit.
		for(int i = 0; i < joulualetagit.Length; i++){
			joulualetagit[i].SetActive(true);
			((Image)joulualetagit[i].GetComponent(typeof(Image))).sprite = aleL.aleSpritet[i];
		}
		// The second argument is true only when tyyppi was eiMitaan.
		pc.AvaaValikot(normaalinTilanObjt, nykyinenAle == Alennukset.eiMitaan);

	}

	/// <summary>
	/// Same reskin as MuutaAle, but it takes this component's own Joulu fields instead of the joulu
	/// AleLayout, and it leaves the tag sprites as they are.
	/// </summary>
	public virtual void MuutaJoulu() {
		for (int i = 0; i < ostoNapitI.Length; i++) {
			ostoNapitI[i].sprite = ostonappi;
			ostotekstit[i].color = tekstivari;
		}
		popupremoveteksti.color = tekstivari;
		alaosaI.sprite = alaosa;
		ylaosaI.gameObject.SetActive(false);
		ylaosaObj.SetActive(true);
		keskiosaI.sprite = keskiosa;
		valikkonappiSr.sprite = valikkonappi;
		foreach(GameObject aletagi in joulualetagit) {
			aletagi.SetActive(true);
		}
		nykyinenAle = Alennukset.Joulu;
		// nykyinenAle was just set to Joulu, so this always passes false.
		pc.AvaaValikot(normaalinTilanObjt, nykyinenAle == Alennukset.eiMitaan);	
	}

	public virtual void AlustaSpecialOfferIkkuna(int offerTyyppi) {
		// Clamps the index into offerLayout; for example, 5 with three layouts becomes 2 and -1
		// becomes 0.
		offerTyyppi = Mathf.Clamp(offerTyyppi,0,offerLayout.Length-1);

		OfferLayout of_ = offerLayout[offerTyyppi];

		offerTaustaSr.sprite = of_.tausta;

		((Transform)specialOfferTekstiIkkuna.gameObject.GetComponent(typeof(Transform))).localPosition = of_.aikaPos;

		{
			// Only the y of the three offer sprites changes; their x and z keep their scene
			// values.
			Vector3 sijainti = ((Transform)GameObject.Find("OfferSprite0").GetComponent(typeof(Transform))).localPosition;
			sijainti.y = of_.merkkienPosY;
			((Transform)GameObject.Find("OfferSprite0").GetComponent(typeof(Transform))).localPosition = sijainti;
		}
		{
			Vector3 sijainti = ((Transform)GameObject.Find("OfferSprite1").GetComponent(typeof(Transform))).localPosition;
			sijainti.y = of_.merkkienPosY;
			((Transform)GameObject.Find("OfferSprite1").GetComponent(typeof(Transform))).localPosition = sijainti;
		}
		{
			Vector3 sijainti = ((Transform)GameObject.Find("OfferSprite2").GetComponent(typeof(Transform))).localPosition;
			sijainti.y = of_.merkkienPosY;
			((Transform)GameObject.Find("OfferSprite2").GetComponent(typeof(Transform))).localPosition = sijainti;
		}

		((Transform)GameObject.Find("SpecialOfferOstaOikea").GetComponent(typeof(Transform))).localPosition = of_.ostonappiPos;

		((Transform)GameObject.Find("SpecialOfferPoistu").GetComponent(typeof(Transform))).localPosition = of_.ruksinPos;

		offerAletag.sprite = of_.aletag;

		// Offer indices above 1 show the fixed label BUY NOW! instead of a price.
		string oikeaHintaTeksti = offerTyyppi > 1 ? "BUY NOW!" : pc.HaeOikeaHinta(of_.oikeaHintaInd);
		specialOffferHintaTeksti.AsetaTeksti(oikeaHintaTeksti);

		// With no comparison index, both the comparison text and the second price text are
		// blanked.
		string vertailtavaHintaTeksti = of_.vertailtavaHintaInd >= 0 ? pc.HaeOikeaHinta(of_.vertailtavaHintaInd) : string.Empty;
		specialOfferVertailtavaHintaTeksti.AsetaTeksti(vertailtavaHintaTeksti);

		string hinta2Teksti = of_.vertailtavaHintaInd >= 0 ? pc.HaeOikeaHinta(of_.oikeaHintaInd) : string.Empty;
		specialOffferHintaTeksti2.AsetaTeksti(hinta2Teksti);

		// Each pass disables one layout's objects and then re-enables the chosen layout's objects.
		// After the loop only the chosen objects are active, including any that other layouts
		// share.
		for (int i = 0; i < offerLayout.Length; i++) {
			foreach(GameObject go in offerLayout[i].omatObjektit) {
				go.SetActive(false);
			}
			foreach(GameObject go in offerLayout[offerTyyppi].omatObjektit) {
				go.SetActive(true);
			}
		}
	}

	public virtual void AlustaSpecialOfferValikko(int offerTyyppi) {
		offerTyyppi = Mathf.Clamp(offerTyyppi,0,offerLayout.Length-1);

		// The menu price text is found as OstoTekstia6. It sits lower, at y -23.7, when a
		// comparison price is shown, and at y -8.5 otherwise.
		OfferLayout of_ = offerLayout[offerTyyppi];

		((TekstiSkaalaaja)GameObject.Find("OstoTekstia"+6).GetComponent(typeof(TekstiSkaalaaja))).AsetaTeksti(pc.HaeOikeaHinta(of_.oikeaHintaInd));
		((RectTransform)GameObject.Find("OstoTekstia"+6).GetComponent(typeof(RectTransform))).anchoredPosition = of_.vertailtavaHintaInd >= 0 ? new Vector2(-123.2f, -23.7f) : new Vector2(-123.2f,-8.5f);

		// Blank when the offer has no comparison index.
		string hintaVertailuTeksti = of_.vertailtavaHintaInd >= 0 ? pc.HaeOikeaHinta(of_.vertailtavaHintaInd) : string.Empty;
		((TekstiSkaalaaja)GameObject.Find("OstoTekstia6Vertailu").GetComponent(typeof(TekstiSkaalaaja))).AsetaTeksti(hintaVertailuTeksti);
		// Hides every offer's menu object, then shows only the chosen one.
		for (int i = 0; i < offerLayout.Length; i++) {
			offerLayout[i].omatValikkoObjt.SetActive(false);
		}
		offerLayout[offerTyyppi].omatValikkoObjt.SetActive(true);
	}

	public virtual void AsetaSpecialOffer(bool paalle) {
		specialOfferNappi.SetActive(paalle);
	}

	public virtual void AsetaSpecialOfferTekstit(int aikaaJaljella) {
		specialOfferTekstiMNakyma.text = string.Empty+Tietoja.HaeAikaDigitaalinen(aikaaJaljella);
		specialOfferTekstiIkkuna.text = string.Empty+Tietoja.HaeAika(aikaaJaljella);
		// With no sale running, the exclamation object shows above 84600 and the end-time object
		// at 84600 or below, so exactly one of them is active.
		if(nykyinenAle == Alennukset.eiMitaan){
			specialOfferHuutoIlm.SetActive(aikaaJaljella > 84600);
			specialOfferLoppuaika.SetActive(aikaaJaljella < 84601);
			// The menu countdown text is refreshed only in the end-time case.
			if(aikaaJaljella < 84601) specialOfferTekstiMenu.text = string.Empty+Tietoja.HaeAikaDigitaalinen(aikaaJaljella);
		}else{
			// During a sale the exclamation object stays on and the end-time object stays off.
			specialOfferHuutoIlm.SetActive(true);
			specialOfferLoppuaika.SetActive(false);
			specialOfferMainMenuObj.SetActive(false);
		}
		// Decided after both branches: the main-menu object is active only from 0 to 7200
		// inclusive, so 7201 or -1 hides it. Its text still updates for negative values.
		specialOfferMainMenuObj.SetActive(aikaaJaljella < 2*60*60+1 && aikaaJaljella >= 0);
		if(aikaaJaljella < 2*60*60+1) specialOfferMainMenuTeksti.text = string.Empty+Tietoja.HaeAikaDigitaalinen(aikaaJaljella);
	}

	public virtual void AsetaSpecialOfferCoinsMaarateksti(string teksti) {
		specialOfferCoinsTekstiMNakyma.text = string.Empty+teksti;
		specialOfferCoinsTekstiIkkuna.text = string.Empty+teksti;
	}

	public virtual Alennukset HaeNykyinenAle() {
		return nykyinenAle;
	}

	/// <summary>
	/// Unknown types, eiMitaan included, fall back to the joulu layout.
	/// </summary>
	public virtual AleLayout HaeAleLayout(Alennukset tyyppi) {
		switch (tyyppi) {
			case Alennukset.Ystavanpaiva:
				return ystavanpaiva;
			case Alennukset.Joulu:
				return joulu;
			case Alennukset.Halloween:
				return halloween;
			default:
				return joulu;
		}
	}
}
