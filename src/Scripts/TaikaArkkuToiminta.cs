/*
 * Gives a coin reward from a chest once per day. When Toiminta is called with true, it compares
 * today's day of the year with the value stored in PlayerPrefs. It stores today and pays only if
 * the two differ. The payout goes through the PeliController, which is fetched lazily.
 */
using UnityEngine;

	[System.Serializable]
public class TaikaArkkuToiminta : MonoBehaviour
{
	
	private PeliController pc;
	
	private bool avattu;
	
	
	public virtual void  LataaJaAlustaTiedot ()
	{
		if(GameObject.Find("PeliController") != null)
			pc = GameObject.Find("PeliController").GetComponent(typeof(PeliController)) as PeliController;
	}
	
	public virtual void  Toiminta ( bool _avattu  )
	{
		avattu = _avattu;
		//varmuuden vuoksi koitetaan vielä hakea pc, jos oli päivittänyt liian aikaisin aloituksessa
		if(pc == null){
			LataaJaAlustaTiedot();
		}
		
		if(pc == null) return;
		
		if(avattu){
			int tanaan = System.DateTime.Now.DayOfYear;
			// The default of -1 means the first opening always pays.
			if(PlayerPrefs.GetInt("TaikaArkkuOtettu", -1) != tanaan) {
				PlayerPrefs.SetInt("TaikaArkkuOtettu", tanaan);
				OtaPalkinto();
			}
			
		}

	}
		
	public virtual void  OtaPalkinto ()
	{
		int kerroin = pc.HaeVaihtocoinsKerroin();
		
		int palkinto = 20000 * kerroin;
		// For example, a multiplier of 2 pays 40000. At environment level 0 with no prestige, the
		// reward is fixed at 10000.
		if(pc.ymparistolevel == 0 && pc.HaePrestigeKerrat() == 0) palkinto = 10000;
		
		Transform tr = gameObject.GetComponent(typeof(Transform)) as Transform;
		pc.coinSplash.Aloita(0, palkinto, new Vector2(tr.position.x-40, tr.position.y+40));
	}
}
