/*
 * Drives a cart that crosses the screen from right to left. Partway across, it pauses to throw
 * coins and notes, then jumps back to the right edge. Liiku moves it each frame and starts
 * HeitaTavarat once per pass. The tavaratheitetty flag keeps the throw to a single run and is
 * cleared when the pass ends.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Rahakiesi : MonoBehaviour {

	
	public bool testiversio;
	public Transform tr;
	public float nopeus = 2.0F;
	public GameObject heittoKolikko;
	public PeliController pc;
	public MusicManager mm;
	public CameraControl cc;
	public SpriteRenderer kiesiSr;
	public Sprite[] kiesiSpritet;
	
	private bool tavaratheitetty = false;
	private int heittoArvo;
	
	// Use this for initialization
	public virtual void  Start (){
		// In the test version, one pass starts immediately with a throw value of 1000.
		if(testiversio){
			StartCoroutine(Liiku(1000));
		}
		
		if(cc.IPhoneX()){
			tr.position = new Vector3(8,-3.84f,-0.43f);
		}
		
	}
	
	public virtual IEnumerator  Liiku ( int _heittoArvo  ){
		heittoArvo = _heittoArvo;
		
		if(((cc.HaeKameranPaikkaX())>-120)&&pc.paikkatila!=PaikkaTilat.BegChat){
			mm.SoitaAani(15);
		}
		
		// Moves left at nopeus units per second until x reaches -8. The start sound plays only
		// when the camera is right of -120 and the player is not in the beg chat.
		while(tr.position.x>-8){
			tr.Translate(Vector3.left*nopeus*Time.deltaTime);
			
			if(!tavaratheitetty){
				// Once x drops below -0.18, the throw runs. Yielding on the started coroutine
				// makes the cart stop until the throw finishes, which takes 3.5 seconds: 1 + 4×0.5
				// + 0.5.
				if(!((((tr.position.x>=-0.18f))))){
					yield return StartCoroutine(HeitaTavarat());	
				}
					
			}
			yield return null;
		}
		
		// Returns the cart to x = 8, using the lower y position on iPhone X to match Start.
		if(!cc.IPhoneX()){
			tr.position = new Vector3(8,-3.34f,-0.43f);
		}else{
			tr.position = new Vector3(8,-3.84f,-0.43f);
		}
		tavaratheitetty = false;
	}
	
	public virtual IEnumerator  HeitaTavarat (){
		tavaratheitetty = true;
		// Each slot is one throw, where 0 is a coin worth heittoArvo and 1 is a note worth 1. Slot
		// 2 starts as a note but becomes a coin with a 1-in-4 chance, since Range(0,4) yields 0 to
		// 3. Slot 3 becomes a note with a 1-in-10 chance.
		int[] heitettavatArvokkaat = new int[]{0,0,1,0};
		if(UnityEngine.Random.Range(0,4)==0){
			heitettavatArvokkaat[2] = 0;
		}
		
		if(UnityEngine.Random.Range(0,10)==0){
			heitettavatArvokkaat[3] = 1;
		}
		
		yield return new WaitForSeconds(1.0F);
		
		for(int i=0;i<4;i++){
			if(heitettavatArvokkaat[i]==-1){
				continue;
			}
			
			if(((cc.HaeKameranPaikkaX())>-120)&&pc.paikkatila!=PaikkaTilat.BegChat){
				mm.SoitaAani(16);
			}
			
			// Exactly one of these two flags is true for the values 0 and 1.
			bool heittaaSakin = ((((heitettavatArvokkaat[i]==0)? 1 : 0))!=0);
			bool heittaaSetelin = ((((heitettavatArvokkaat[i]==1)? 1 : 0))!=0);
			
			int heitonarvo = 1;
			if(heittaaSakin){
				heitonarvo = heittoArvo;
			}
			
			// Spawns the thrown item one unit above the cart and passes it the value and the item
			// kind.
			GameObject instance = (GameObject)(GameObject)Instantiate(heittoKolikko, transform.position+new Vector3(0,1.0F,0), transform.rotation);
			((Seteli)instance.GetComponent(typeof(Seteli))).Alusta(heitonarvo, heittaaSetelin, heittaaSakin);
			
			yield return new WaitForSeconds(0.5F);
			
		}
		
		yield return new WaitForSeconds(0.5f);
		
	}
	
	/// <summary>
	/// Levels 7 and 10 get their own sprite. Every other level uses the first sprite.
	/// </summary>
	public virtual void  OnVaihdaPaikka ( int yLevel  ){
		kiesiSr.sprite = kiesiSpritet[0];
			
		if(yLevel==7){
			kiesiSr.sprite = kiesiSpritet[1];	
		}
			
		if(yLevel==10){
			kiesiSr.sprite = kiesiSpritet[2];	
		}
	}
	
	public virtual void  Varise (){
		
	}
	
	public virtual void Main (){
	}
}
