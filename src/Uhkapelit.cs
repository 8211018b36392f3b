/*
 * Draws a scratch-card prize and lays out nine symbols so that a winning class appears exactly
 * three times and no other class appears more than twice. It counts scratched cells and pays out
 * through PeliController once all nine are cleared. Start runs ArvoArpa, which picks the prize and
 * calls RakennaArpa to set the sprites, then fills the prize table display. Loss streaks and
 * first-play flags persist in PlayerPrefs. animalFever scales both the payout and the displayed
 * table by the same factors.
 */
using UnityEngine;
using System.Collections;

public class Uhkapelit : MonoBehaviour
{
	public bool animalFever;
	public TextMesh[] tekstit;
	public SpriteRenderer[] sRends;
	public GameObject raaputusPikseli;
	
	/// <summary>
	/// Parallel with voittoOnkoSetelit, both indexed by prize class. Index 0 holds the no-win
	/// amount 0 once Main fills them.
	/// </summary>
	public int[] voittoLuokat = new int[13];
	public bool[] voittoOnkoSetelit = new bool[13];
	public Sprite[] voittoluokkaSpritet;
	
	public SpriteRenderer[] voittoluokkienSpritet;
	public TextMesh[] voittoluokkienTeksit;
	
	bool voittoOnSeteli;
	/// <summary>
	/// The drawn amount, already times 10 under animalFever; ArpaValmis rescales coin prizes before
	/// paying.
	/// </summary>
	long arpaVoitto;
	
	public int tuhottujenMaara;
	/// <summary>
	/// Set when payout starts; it blocks a second ArpaValmis and stops the camera moving up
	/// afterwards.
	/// </summary>
	bool valmis;
	
    // Use this for initialization
    public virtual void  Start (){
		ArvoArpa();
		TaydennaVoittoLuokkaTaulukko();
	}
	
	public virtual void  ArvoArpa (){
		var voitto = 0;
		
		// Random.Range excludes 10000000, so each branch covers the gap to its threshold. For
		// example, 0 wins on 6217544 of ten million draws, about 62%, and 2000 only on 9999999.
		var voittoluku = Random.Range(0, 10000000);
		if(voittoluku < 6217544)voitto = 0;
		else if(voittoluku < 7957544) voitto = 1;
		else if(voittoluku < 9157544) voitto = 3;
		else if(voittoluku < 9657544) voitto = 5;
		else if(voittoluku < 9837544) voitto = 8;
		else if(voittoluku < 9937544) voitto = 10;
		else if(voittoluku < 9987544) voitto = 20;
		else if(voittoluku < 9995544) voitto = 50;
		else if(voittoluku < 9998344) voitto = 100;
		else if(voittoluku < 9999594) voitto = 200;
		else if(voittoluku < 9999994) voitto = 500;
		else if(voittoluku < 9999999) voitto = 1000;
		else if(voittoluku < 10000000) voitto = 2000;
		
		// The streak counts raw losses before any consolation below, so a first-play consolation
		// leaves it incremented.
		if(voitto == 0) PlayerPrefs.SetInt("ArpaTappioputki", PlayerPrefs.GetInt("ArpaTappioputki") + 1);
		else PlayerPrefs.SetInt("ArpaTappioputki", 0);
		
		var animaliarpa = (animalFever == true) ? 1 : 0;
		
		// The first losing draw for each animalFever variant becomes a prize of 3, with a separate
		// key per variant.
		if(!PlayerPrefs.HasKey("ArpaEkakerta" + animaliarpa) && voitto == 0)
		{
			voitto = 3;
			PlayerPrefs.SetInt("ArpaEkakerta" + animaliarpa, 1);
			Debug.Log("Annettiin ensimmainen lohdutusvoitto arvasta");
		}
		else if(PlayerPrefs.GetInt("ArpaTappioputki", 0) >= 4 && voitto == 0)
		{
			voitto = 3;
			PlayerPrefs.SetInt("ArpaTappioputki", 0);
			Debug.Log("Pitka tappioputki arvassa, annettiin siita lohdutuspalkinto");
		}
		
		Debug.Log("Tappioputki " + PlayerPrefs.GetInt("ArpaTappioputki", 0));
		
		Debug.Log(voitto);
		RakennaArpa(voitto);
		arpaVoitto = voitto;
		
		// The lookup uses the unscaled amount, because values times 10, such as 30, are not in
		// voittoLuokat.
		if(voittoOnkoSetelit[HaeVoittoLuokka((int) arpaVoitto)]) voittoOnSeteli = true;
		else voittoOnSeteli = false;
		
		if(animalFever) arpaVoitto = voitto * 10;
	}
	
	public virtual int HaeVoittoLuokka ( int voitto ){
		for(var i = 0; i < voittoLuokat.Length; i++)
		{
			if(voitto == voittoLuokat[i]) return i;
		}
		Debug.Log("taalla");
		// Any value missing from voittoLuokat falls back to class 1.
		return 1;
	}
	
	public virtual void  RakennaArpa ( int voitto  ){
		int i;
		var arvat = new int[9];
		// -10 marks an empty cell; every fill loop below retries random cells until it finds one.
		for(i = 0; i < arvat.Length; i++) arvat[i] = -10;
		
		// Tää oli joskus sama kuin voitto, pitää muistaa päivittää infotekstit jos muutat tätä
		arvat[8] = -10;
		
		var tuplat = new int[13];
		// tuplat marks used classes so that each decoy class is distinct and never the prize
		// class. On a loss, class 0 is marked, which keeps it off the card.
		tuplat[HaeVoittoLuokka(voitto)] = 1;
		
		var ind = 0;
		var luokkaInd = 0;
				
		// Lajitellaan voiton perusteella arvan tyyppi
		// 1. Ei voittoa
		// 2. Yksi voitto
		// 3. Kolmoisvoitto
		if(voitto != 0)
		{
			for(i = 0; i < 3; i++)
			{
				ind = Random.Range(0, 9);
				while(arvat[ind] != -10)
				{
					ind = Random.Range(0, 9);
				}
				arvat[ind] = voitto;
			}
		}
		
		// ind on random, jos arvat-taulukon kohdassa ei ole arvoa
		// Muuten arvonta tehdään uudestaan
		
		var resultHakkeja = 0;
		var resultVoittohakkeja = 0;
		
		// The cells always total nine: a win fills 3 + 2k + 2(3 - k), and a loss fills 2k + 2(4 -
		// k) + 1. For example, a win with k = 2 pairs gives 3 + 4 + 2.
		if(voitto != 0)
		{
			resultVoittohakkeja = Random.Range(1, 4);
			resultHakkeja = (3 - resultVoittohakkeja) * 2;
		}
		else
		{
			resultVoittohakkeja = Random.Range(1, 5);
			resultHakkeja = (4 - resultVoittohakkeja) * 2 + 1;
		}
		
		for(var j = 0; j < resultVoittohakkeja; j++)
		{
			// The range starts at 1, so decoys never use the no-win class.
			luokkaInd = Random.Range(1, voittoLuokat.Length);
			while(tuplat[luokkaInd] != 0)
			{
				luokkaInd = Random.Range(1, voittoLuokat.Length);
			}
			tuplat[luokkaInd] = 1;
			for(i = 0; i < 2; i++)
			{
				ind = Random.Range(0, 9);
				while(arvat[ind] != -10)
				{
					ind = Random.Range(0, 9);
				}
				arvat[ind] = voittoLuokat[luokkaInd];
			}
		}
		
		for(i = 0; i < resultHakkeja; ++i)
		{
			luokkaInd = Random.Range(1, voittoLuokat.Length);
			while(tuplat[luokkaInd] != 0)
			{
				luokkaInd = Random.Range(1, voittoLuokat.Length);
			}
			tuplat[luokkaInd] = 1;
			ind = Random.Range(0, 9);
			while(arvat[ind] != -10)
			{
				ind = Random.Range(0, 9);
			}
			arvat[ind] = voittoLuokat[luokkaInd];
		}
		
		// All nine cells are filled by this point, so each gets its class sprite.
		for(i = 0; i < 9; i++)
		{
			var luokka = HaeVoittoLuokka(arvat[i]);
			sRends[i].sprite = voittoluokkaSpritet[luokka];
		}
	}

	public virtual void  RaaputaRuutu ( int ruutuNro  ){
		tuhottujenMaara += 1;
		// Only the ninth scratch starts the payout; later calls do not equal 9.
		if(tuhottujenMaara == 9) StartCoroutine(ArpaValmis());
	}
	
	public virtual void NaytaVoittoluokkaTaulukko ()
	{
		var cam = (Transform) GameObject.Find("Main Camera").GetComponent(typeof(Transform));
		
		// Toggles the camera y between 0 and 10; after the card is finished it only returns to 0.
		if(cam.position.y == 0 && !valmis)
		{
			var kyssari = 10f;
			var foo = cam.position;
			foo.y = kyssari;
			cam.position = foo;
		}
		else
		{
			var kyssari2 = 0f;
			var foo2 = cam.position;
			foo2.y = kyssari2;
			cam.position = foo2;
		}
	}
	
	public virtual void TaydennaVoittoLuokkaTaulukko()
	{		
		var pcScript = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
		var ymparistoKerroin = pcScript.HaeVaihtocoinsKerroin();
		
		for(var i = 0; i < voittoluokkienSpritet.Length; i++)
		{	
			// Entry i shows class i + 1, which skips the no-win class 0.
			voittoluokkienSpritet[i].sprite = voittoluokkaSpritet[i + 1];
			if(voittoOnkoSetelit[i + 1])
			{
				if(!animalFever) voittoluokkienTeksit[i].text = "" + pcScript.MuotoileRaha(voittoLuokat[i + 1]);
				else voittoluokkienTeksit[i].text = "" + pcScript.MuotoileRaha(voittoLuokat[i + 1] * 10);
			}
			else
			{
				long kerroin = voittoLuokat[i + 1];
				// This matches ArpaValmis: under animalFever the display shows amount × 5000 × k ×
				// 15, equal to the payout amount × 10 × 7500 × k. For example, 3 with k = 1 gives
				// 225000.
				var kerrottava = kerroin * 5000 * ymparistoKerroin; 
				if(!animalFever) voittoluokkienTeksit[i].text = "" + Tietoja.MuotoileRahamaara2Long(kerrottava);
				else voittoluokkienTeksit[i].text = "" + Tietoja.MuotoileRahamaara2Long((long) (kerrottava * 10 * 1.5f));
			}
		}
	}
	
	public virtual void RakennaRaaputusPinta ()
	{
		var xAlku = -2.236351f;
		var yAlku = -2.082758f;
		
		// Builds a 35 by 35 grid, 1225 objects spaced 0.128 apart, with x reset at each row.
		for(var y = 0; y < 35; y++)
		{
			for(var x = 0; x < 35; x++)
			{
				var kyssari = (GameObject) Instantiate(raaputusPikseli, new Vector3(xAlku, yAlku, -4), transform.rotation);
				xAlku += 0.128f;
			}
			yAlku += 0.128f;
			xAlku = -2.236351f;
		}
	}
	
	public virtual IEnumerator ArpaValmis ()
	{
		if(valmis) yield break;
		valmis = true;
		
		var pcScript = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
		
		if(!voittoOnSeteli)
		{
			var ymparistoKerroin = pcScript.HaeVaihtocoinsKerroin();
			
			// Note prizes skip this step and are paid as drawn.
			if(!animalFever) arpaVoitto = arpaVoitto * 5000 * ymparistoKerroin;
			else arpaVoitto = arpaVoitto * 7500 * ymparistoKerroin;
		}
		
		pcScript.AloitaArpaValmis(arpaVoitto, voittoOnSeteli);
		
		// Keeps the card for five seconds after the handoff before destroying it.
		yield return new WaitForSeconds(5);
		Destroy(this.gameObject);
	}
	
	public virtual void  Main (){
		voittoLuokat = new int[] {0, 1, 3, 5, 8, 10, 20, 50, 100, 200, 500, 1000, 2000};
		voittoOnkoSetelit = new bool[] {false, true, false, true, false, true, true, false, true, false, true, false, true};
	}
}
