/*
 * Makes a character talk. Start caches the PeliController, gives the character a random shirt and
 * fixed trousers, and schedules PuhuKokoajan every 5 seconds, starting after half a second.
 */
using UnityEngine;

	[System.Serializable]
public class MartianToiminta : MonoBehaviour
{

	public Ihminen iScript;

	private string[] kommentit = new string[] { "egaugnal ruoy\ndnatsrednu t'nod i!", "sram morf olleh!", "htraE no efil\nereht sI?", "ereh gniod I\nma tahW!?" };
	

	private PeliController pc;
	
	
	public virtual void  Awake (){
	}
	
	public virtual void  Start (){
		pc = GameObject.Find("PeliController").GetComponent(typeof(PeliController)) as PeliController;
		
		InvokeRepeating("PuhuKokoajan", 0.5f, 5f);
		
		// Random.Range with ints excludes the upper bound, so 31 gives shirts 10 to 30.
		iScript.VaihdaVaate("paita", Random.Range(10, 31)); //paitoja on nro 10-30
		iScript.VaihdaVaate("housut", 4);
	}
	
	public virtual void  PuhuKokoajan ()
	{
		// Speaks only if entry 11 of category 2 is unlocked or the place state is BegChat. Each
		// tick then has a one-in-four chance to show a random line for 5 seconds.
		if(!pc.varasto.kategoriat[2].valinnat[11].avattu && pc.paikkatila != PaikkaTilat.BegChat) return;
		
		if(Random.Range(0, 4) == 0) StartCoroutine(iScript.Puhu(kommentit[Random.Range(0, kommentit.Length)], 5f));
		
	}
}
