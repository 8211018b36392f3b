/*
 * Spawns birds one at a time on a random timer and sends each one to a stop point that no other
 * bird targets. Start calls Aloita, which keeps rescheduling itself while pc.tutorial is below 50.
 * After that it schedules LahetaLintu. LahetaLintu spawns a bird, adds it to the linnut list and
 * calls Aloita again. PoistaLintu removes a bird from that list and destroys its object.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LintuControl : MonoBehaviour
{

	public GameObject lintuObj;

	public PeliController pc;


	public Vector3[] pysahdysPisteet;

	public LintuAlias[] lintuAliakset;


	private List<Lintu> linnut;


	public LintuControl ()
	{
		linnut = new List<Lintu> ();
	}
	public virtual void  Start ()
	{
		Aloita ();
	}

	public virtual void  Aloita ()
	{
		// Each branch schedules exactly one Invoke, so only one timer chain runs per call. Below
		// 50 it simply rechecks every 10 seconds.
		if (pc.tutorial < 50)
			Invoke ("Aloita", 10f);
		else
			Invoke ("LahetaLintu", ArvoOdotusaika ());
	}

	public virtual void LahetaLintu ()
	{
		// The live bird count is capped at the number of stop points, so HaeVapaaPiste's retry
		// loop still has an unused point to find. When the cap is reached, the spawn is skipped
		// and the timer is rescheduled.
		if (linnut.Count >= pysahdysPisteet.Length) {
			Debug.Log ("Liikaa lintuja, ei laheteta nykyista!");
			Aloita ();
			return;
		}

		GameObject obj = (GameObject)Instantiate (lintuObj, new Vector3 (0, 100f, 0), Quaternion.identity);
		obj.name = "Lintu" + linnut.Count;
		Lintu lintu = (Lintu)obj.GetComponent (typeof(Lintu));

		linnut.Add (lintu);

		lintu.AlustaJaLaheta (HaeVapaaPiste (), ArvoLintuAlias ());


		Aloita ();
	}

	public virtual void  PoistaLintu (Lintu _lintu)
	{
		linnut.Remove (_lintu);
		Destroy (_lintu.gameObject);
	}

	public virtual LintuAlias ArvoLintuAlias ()
	{
		if (lintuAliakset.Length <= 0)
			return null;


		// This is rejection sampling. A random alias is kept with probability tn; otherwise
		// another one is drawn. For example, an alias with tn 0.25 survives about a quarter of its
		// draws.
		int nr = Random.Range (0, lintuAliakset.Length);
		while (Random.Range (0f, 1f) > lintuAliakset [nr].tn)
			nr = Random.Range (0, lintuAliakset.Length);


		return lintuAliakset [nr];
	}

	public virtual Vector3 HaeVapaaPiste ()
	{
		Vector3 valittu = pysahdysPisteet [Random.Range (0, pysahdysPisteet.Length)];

		while (OnkoLinnuillaSamaaPistetta (valittu))
			valittu = pysahdysPisteet [Random.Range (0, pysahdysPisteet.Length)];




		return valittu;
	}

	public virtual bool OnkoLinnuillaSamaaPistetta (Vector3 _piste)
	{
		for (int i = 0; i < linnut.Count; i++) {
			if (linnut [i].HaeKohdePiste () == _piste) {
				return true;
			}
		} 
		return false;
	}

	public virtual float ArvoOdotusaika ()
	{
		// This uses the integer overload of Random.Range, so the upper bound is exclusive and the
		// delay is a whole number of seconds from 5 to 979.
		return Random.Range (5, 980);
	}

	public virtual void Main ()
	{
	}
}
