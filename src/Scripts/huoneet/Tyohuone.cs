/*
 * Runs one workroom in the scene as a numbered state whose index picks sign sprites from the
 * worker controller's state table and is saved to PlayerPrefs under the room number. Awake looks
 * up the two scene controllers and the child components, and Start and LataaTiedot restore saved
 * data. VaihdaHuonetila then applies each state change: it animates the sign, shows or hides the
 * stats bar, notifies both controllers and saves. While the room is in state 4 it also feeds a
 * per-minute wage to the game controller, scaled by a boost multiplier taken from a fixed table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class Tyohuone : MonoBehaviour {

	public int huoneNro; 
	public int tyontekijaNro;  	// -1 == ei tyontekijaa
	public bool huoneenTiedotLadattu;
	public int hinta;
	public Transform myTransform;

	public GameObject sBarObj;
	public SpriteRenderer kylttiSr;

	private int tyoAikaJaljella;
	private PeliController pc;
	private TyontekijaController tc;
	private StatsBar sBar;

	public SpriteRenderer tyoSprite;
	public int huonetila;
	private string[] HuoneTilat = new string[7];
	private bool animPaalla;
	private float minuuttiLisa;
	public long palkallistaAikaaJaljella;
	private bool poistaminenKaynnissa = false;
	public float todellinenMinuuttiLisa;

	/// <summary>
	/// Boost multipliers indexed by boost level; there are 19 entries, so valid levels are 0 to 18.
	/// </summary>
	private float[] pDayTaulukko = new float[]{2,2,5,5,10,10,18,18,25,25,32,40,50,61,75,90,115,150,300};
	private int palkkaBoostLevel;	//palkkabost lvl
	/// <summary>
	/// A value of 1 means no boost, because the wage code registers only the share above 1 as an
	/// extra.
	/// </summary>
	private float palkkaKerroin = 1;

	/// <summary>
	/// Starts with no worker; LataaTiedot overwrites this only when a saved worker exists.
	/// </summary>
	public Tyohuone() {
		tyontekijaNro = -1;
	}
	
	/// <summary>
	/// Takes the first StatsBar among the children and the last child SpriteRenderer named
	/// Tyosprite, then renames the object using huoneNro as it stands at Awake.
	/// </summary>
	public virtual void Awake () {
		myTransform = GetComponent (typeof(Transform)) as Transform;

		tc = GameObject.Find ("TyoController").GetComponent(typeof(TyontekijaController)) as TyontekijaController;
		pc = GameObject.Find ("PeliController").GetComponent(typeof(PeliController)) as PeliController;

		var bars = new StatsBar[0];
		bars = GetComponentsInChildren<StatsBar> ();
		sBar = bars [0];
		var tyoObjs = new SpriteRenderer[0];
		tyoObjs = GetComponentsInChildren<SpriteRenderer> ();
		for(int a = 0; a<tyoObjs.Length;a++)
			if(tyoObjs[a].gameObject.name == "Tyosprite") tyoSprite = tyoObjs[a];

		gameObject.name = "huone" + huoneNro;
	}

	public virtual void Start () {
		if(huonetila != 4) sBarObj.SetActive(false);
		kylttiSr.sprite = tc.tyohuonetilat [huonetila].spritet.Length > 0 ? tc.tyohuonetilat [huonetila].spritet [0] : null;
		// The key checked is room 1's state key whatever this room is, so a saved room 1 state
		// makes every room reload its own saved value, which is 0 when absent.
		if(PlayerPrefs.HasKey("Level") || PlayerPrefs.HasKey("Huonetila" + 1))
		{
			huonetila = PlayerPrefs.GetInt ("Huonetila" + huoneNro);
			VaihdaHuonetila (huonetila); 
		}

	}

	/// <summary>
	/// Only states 0 and 1 go through VaihdaHuonetila here; higher saved states are stored in the
	/// field without any sign, bar or controller update.
	/// </summary>
	public virtual void LataaTiedot(){ 										// ladataan tallennetut asetukset
		huonetila = PlayerPrefs.GetInt ("Huonetila" + huoneNro);
		if(PlayerPrefs.HasKey("HuoneenTyontekija" + huoneNro)) tyontekijaNro = PlayerPrefs.GetInt ("HuoneenTyontekija" + huoneNro);
		if(huonetila < 2) VaihdaHuonetila(huonetila);

		huoneenTiedotLadattu = true;
	}
	
	/// <summary>
	/// Plays the old state's sprites forward, then a blank frame if there were any, then the new
	/// state's sprites backward at 0.03 s each. It ends on sprite 0, the same static sign that
	/// VaihdaHuonetila sets; the new state is read from huonetila when the coroutine starts.
	/// </summary>
	public virtual IEnumerator HuoneAnimaatio(int _vanhatila)
	{
		animPaalla = true;
		int uusitila = huonetila;
		float odotus = 0.03f;
		bool ensimmainenAnim = tc.tyohuonetilat[_vanhatila].spritet.Length>0 ? true : false;
		for(int y2=0;y2<tc.tyohuonetilat[_vanhatila].spritet.Length;y2++){					
			kylttiSr.sprite = tc.tyohuonetilat[_vanhatila].spritet[y2];
			yield return new WaitForSeconds (odotus);
		}
		if(ensimmainenAnim)
		{
		 	kylttiSr.sprite = null;
			yield return new WaitForSeconds (odotus);
		}
		for (int y3=tc.tyohuonetilat [uusitila].spritet.Length-1;y3>=0;y3--) {
			kylttiSr.sprite = tc.tyohuonetilat [uusitila].spritet [y3];
			yield return new WaitForSeconds (odotus);
		}
		animPaalla = false;
	}
	
	/// <summary>
	/// The old state is captured before huonetila is overwritten, and the sign animation runs only
	/// when the state actually changes while the player is at Tyopaikka.
	/// </summary>
	public virtual void VaihdaHuonetila(int uusiTila)
	{
		if(uusiTila == 4) sBarObj.SetActive(true);
		else sBarObj.SetActive(false);
		kylttiSr.sprite = tc.tyohuonetilat [uusiTila].spritet.Length > 0 ? tc.tyohuonetilat [uusiTila].spritet [0] : null;
		int vanhatila = huonetila;
		huonetila = uusiTila;
		if(uusiTila != vanhatila)
		{
			if(pc.paikkatila == PaikkaTilat.Tyopaikka)
			{
				// StopCoroutine by name halts only coroutines that were started by name, which is
				// how this one is started.
				if(animPaalla) StopCoroutine ("HuoneAnimaatio"); 
				StartCoroutine ("HuoneAnimaatio",vanhatila);
			}
		}
		pc.AvaaHuoneNakymaJosPaalla (uusiTila, huoneNro);
		
		// Worker effects need an assigned worker: state 2 lights the room and shows a ready
		// message, states 3, 5 and 6 turn the light off, and state 5 also shows a rest message.
		if(tyontekijaNro != -1)
		{
			if(uusiTila == 2)
			{
				tc.SytytaHuonevalo();
				StartCoroutine(tc.ValmisViesti(tyontekijaNro));
			} 
			else if(uusiTila == 3 || uusiTila == 5 || uusiTila == 6)
			{
				tc.SammutaHuonevalo();
			} 
			if(uusiTila == 5) StartCoroutine(tc.LepoViesti(tyontekijaNro));
		}
		// Saved on every call, including repeated calls with the same state.
		PlayerPrefs.SetInt("Huonetila" + huoneNro, uusiTila);
	}

	public virtual void OstaHuone()
	{
		VaihdaHuonetila (1);
		pc.AvaaHuoneObjektit (false);

	}

	public virtual void AsetaTyontekija(int tyoNro) // saapuu 
	{
		tyontekijaNro = tyoNro;
		PlayerPrefs.SetInt("HuoneenTyontekija" + huoneNro, tyoNro);
	}

	public virtual void AsetaProsentti(float pr) // Saa tyontekijalta 
	{
		sBar.AsetaPituus(pr);
	}

	public virtual void AsetaJaljellaOlevaTyo(int jt) // Saa tyontekijalta 
	{
		tyoAikaJaljella = jt;
	}

	public virtual void LisaaPalkka(long palkka, int aikaaJaljella) // Huone saa peliCLtiltä
	{
		// The value is made a float before dividing, so palkka 600 over 300 gives 2, times 60 is
		// 120; an aikaaJaljella of 0 yields infinity rather than an exception.
		minuuttiLisa = ((1f * palkka) / aikaaJaljella)*60;
		palkallistaAikaaJaljella = aikaaJaljella;
		pc.LisaaPalkka (minuuttiLisa, tyontekijaNro);
		// The boost is registered as a separate extra of minuuttiLisa times (kerroin - 1), so base
		// plus extra equals minuuttiLisa times kerroin.
		if(palkkaKerroin <= 1) return;
			pc.LisaaPalkka(minuuttiLisa * (palkkaKerroin-1), tyontekijaNro);
	}

	public virtual void LyhennaPalkallistaAikaa(long lyhennys)
	{
		palkallistaAikaaJaljella -= lyhennys;
	}

	/// <summary>
	/// Uses the current palkkaKerroin, so the removed extra equals the added one only while the
	/// multiplier is the same as when it was registered.
	/// </summary>
	public virtual void PoistaPalkka () // lopeta palkka
	{
		pc.PoistaPalkka (minuuttiLisa, tyontekijaNro);
		if(palkkaKerroin <= 1) return;
		pc.PoistaPalkka(minuuttiLisa * (palkkaKerroin-1), tyontekijaNro);
	}
	/// <summary>
	/// Level 2 gives kerroin 5, so with minuuttiLisa 120 an extra 480 is added, 600 in total; the
	/// extra is added only while the room is in state 4.
	/// </summary>
	public virtual void AloitaPalkkaBoost(int uusiPLevel)
	{
		palkkaBoostLevel = uusiPLevel;
		palkkaKerroin = pDayTaulukko [palkkaBoostLevel];
		if(huonetila != 4) return;
		pc.LisaaPalkka(minuuttiLisa * (palkkaKerroin-1), tyontekijaNro);

	}
	/// <summary>
	/// Removes the extra only in state 4, mirroring AloitaPalkkaBoost, before resetting the
	/// multiplier to 1.
	/// </summary>
	public virtual void LopetaPalkkaBoost()
	{
		if(huonetila == 4)pc.PoistaPalkka(minuuttiLisa * (palkkaKerroin-1), tyontekijaNro);
		palkkaBoostLevel = 0;
		palkkaKerroin = 1;
	}

	/// <summary>
	/// Returns 0 outside state 4; otherwise it returns the rounded boosted rate, so 120 with
	/// kerroin 2 gives 240.
	/// </summary>
	public virtual int HaeTodellinenMinuuttiLisa()
	{ int r;
		if(huonetila != 4){ r = 0;
		}else{
			float tulos = 0;
			tulos = minuuttiLisa * palkkaKerroin;
			r = (int) Mathf.Round (tulos);
		}    
		return r;
	}
	
	public virtual void OnMouseDown() // Ota polku
	{
		StartCoroutine(pc.AloitaLiikutaankoTarkistus());
	}

	/// <summary>
	/// Records this room as the selected one in the worker controller before opening the room view
	/// for the current state.
	/// </summary>
	public virtual void OnMouseUp() // nProto
	{
		tc.nHuoneNro = huoneNro;
		tc.AsetaNTyoNro (huoneNro);
		pc.AvaaHuoneNakyma(huonetila);

	}

	public virtual void Main ()
	{
		HuoneTilat = new string[]{"Lukittu","Tyhja","Odottaa tyontekijaa","Kavellaan","Kaytossa","Lepaa", "Koulutuksessa"};
	}
}
/// <summary>
/// Entry of the controller's state table; Tyohuone indexes that table by state number and treats an
/// empty spritet array as no sign sprite.
/// </summary>
[System.Serializable]
public class TyohuoneTila{
	public string nimi;
	public Sprite[] spritet;
}
