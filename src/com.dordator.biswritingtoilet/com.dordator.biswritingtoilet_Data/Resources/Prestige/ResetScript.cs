/*
 * When level 1 loads, deletes every PlayerPrefs key, saves the empty state and reloads level 0.
 * SammutaPeli separately quits the application.
 */
using UnityEngine;

[System.Serializable]
public class ResetScript : MonoBehaviour {

	// Use this for initialization

	public virtual void  Start (){
	}
	
	
	
	public virtual void  OnLevelWasLoaded ( int lvl  ){
		if(lvl==1){
			AloitaTietojenPoistaminen();	
		}
		
	}
	
	public virtual void  AloitaTietojenPoistaminen (){
		PoistaVanhatTiedot();
		LataaUudestaan();
	}
	
	
	public virtual void  PoistaVanhatTiedot (){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();	
	}
	
	public virtual void  SammutaPeli (){
		Application.Quit();
	}
	
	public virtual void  LataaUudestaan (){
		Application.LoadLevel(0);
	}
}
