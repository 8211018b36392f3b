/*
 * Pressing this object starts PeliController's AloitaLiikutaankoTarkistus coroutine. Releasing it
 * calls the sellable gold border handler, but only when the object's name is Kultareuna_Myytava.
 */
using UnityEngine;

[System.Serializable]
public class OnMouseScroll : MonoBehaviour
{

	private PeliController pc;
	private string nimi;


	public OnMouseScroll ()
	{
	}
	public virtual void Awake ()
	{
		pc = (PeliController)GameObject.Find ("PeliController").GetComponent (typeof(PeliController));
		// The name is cached once here, so renaming the object later does not change the check in
		// OnMouseUp.
		nimi = gameObject.name;
	}

	public virtual void OnMouseDown ()
	{
		StartCoroutine (pc.AloitaLiikutaankoTarkistus ());
	}

	public virtual void OnMouseUp ()
	{
		if (nimi == "Kultareuna_Myytava")
			pc.OnMyytavaKultareunaPainettu ();
	}

	public virtual void Main ()
	{
	}
}
