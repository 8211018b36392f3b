/*
 * MonoBehaviour whose Start, Update and Main bodies are all empty.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour {
	
	void  Start (){
	}
	
	void  Update (){
	}
	
	public virtual void  Main (){}
}
