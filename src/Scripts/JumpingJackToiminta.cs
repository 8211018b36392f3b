/*
 * Starts the jumping-jack action by finding the PeliController object by name and calling
 * AloitaJumpingJack on it.
 */
using UnityEngine;

	[System.Serializable]
public class JumpingJackToiminta : MonoBehaviour
{
	
	public virtual void  Toiminta ()
	{
		( GameObject.Find("PeliController").GetComponent(typeof(PeliController)) as PeliController ).AloitaJumpingJack();
	}
}
