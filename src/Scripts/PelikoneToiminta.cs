/*
 * Runs a three-reel slot machine. ToimintaPelikone plays a sound, spins every reel, waits 1 to 2.5
 * seconds, then stops the reels one per second on the result from ArvoTulos. If the result
 * contains no 0, it is a win that pays 1000 times the coin multiplier through the coin splash. The
 * paalla flag turns away new spins while one is running.
 */
using UnityEngine;
using System.Collections;

	[System.Serializable]
public class PelikoneToiminta : MonoBehaviour
{
	//logiikka pelikoneen toiminnasta
	
	public GameObject nappiObj;
	public GameObject voittoObj;
	public VarastoSpriteAnim[] rullaAnim; //muistathan laittaa varastospriteanim skriptit spriteihin
	public Sprite[] rullaTyhjaJaSeiska;
	
	
	private bool paalla;
	private PeliController pc;
	
	public virtual IEnumerator  ToimintaPelikone ()
	{
		if(paalla == true) yield break; //ettei soittele päällekkäin
		
		paalla = true;
		
		// The PeliController is looked up lazily. The payout further down checks only that the
		// object exists before it uses pc.
		if(pc == null && GameObject.Find("PeliController")!= null) pc = GameObject.Find("PeliController").GetComponent(typeof(PeliController)) as PeliController;
		if(pc != null) pc.SoitaAani(9);
		
		
		voittoObj.SetActive(false);
		nappiObj.SetActive(true);
		
		foreach(	VarastoSpriteAnim r in rullaAnim  )
		r.Kaynnista();
		
		yield return new WaitForSeconds(Random.Range(1f, 2.5f));
		
		int[] tulos = ArvoTulos();
		
		for(int i = 0; i < tulos.Length; i++)
		{
			yield return new WaitForSeconds(1f);
			VarastoSpriteAnim r = rullaAnim[i];
			
			r.PysaytaValittomasti();
			// A 1 shows rullaTyhjaJaSeiska[1], and any other value shows slot 0.
			r.AsetaSprite(tulos[i] == 1 ? rullaTyhjaJaSeiska[1] : rullaTyhjaJaSeiska[0]);
		}
		
		if(!OnkoNumeroa(tulos, 0))
		{
			print("Voitto");
			
			voittoObj.SetActive(true);
			
			
			if(GameObject.Find("PeliController") != null){
				// For example, a multiplier of 3 pays 3000.
				int palkinto = 1000 * pc.HaeVaihtocoinsKerroin();
				pc.coinSplash.Aloita(0, palkinto, new Vector2((GetComponent(typeof(Transform)) as Transform).position.x-40, (GetComponent(typeof(Transform)) as Transform).position.y+40));
				pc.SoitaAani(6);
			}
		}
		
		
		nappiObj.SetActive(false);
		
		paalla = false;
	}
	
	public virtual int[] ArvoTulos ()
	{
		int[] arvottuTulos = new int[3];
		
		// The reels come up 1 with chances of 0.75, 0.4 and 0.3. All three are 1, which is a win,
		// with chance 0.75*0.4*0.3 = 0.09.
		arvottuTulos[0] = Random.Range(0.0f, 1.0f) >= 0.75f ? 0 : 1;
		arvottuTulos[1] = Random.Range(0.0f, 1.0f) >= 0.4f ? 0 : 1;
		arvottuTulos[2] = Random.Range(0.0f, 1.0f) >= 0.3f ? 0 : 1;
		
		
		//varmistellaan, ettei tule liian pieni tulos
		if(!OnkoNumeroa(arvottuTulos, 1)) arvottuTulos[Random.Range(0,3)] = 1;
		
		// The adjustment above only turns an all-zero result into a single 1, which is still not a
		// win, so the win chance stays at 0.09.
		return arvottuTulos;
	}
	
	/// <summary>
	/// Linear search that returns true at the first match. An empty array gives false.
	/// </summary>
	public virtual bool  OnkoNumeroa ( int[] taul  ,   int  nro  )
	{
		//tarkistetaan, että löytyykö taulukosta haettua numeroa
		for(int i = 0; i < taul.Length; i++) if(taul[i] == nro) return true;
		return false;
	}
}
