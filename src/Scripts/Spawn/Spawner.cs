/*
 * Pools dropped money objects. Awake creates kMaara inactive copies, parked at y = 100 under
 * Kierratettavat. Spawn activates the first inactive copy at the given point and calls
 * PudotaSeteli. KierrataObj hands an object back by deactivating it. When every copy is in use,
 * the pool grows by one.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class Spawner : MonoBehaviour
{
	public GameObject kolikkoObject;
	
	public int kMaara;
	
	public Transform[] seteliTr;
	
	public List<GameObject> kolikot;
	
	public Spawner()
	{
		kolikot = new List<GameObject>();
	}
	
	// Use this for initialization
	public virtual void Awake()
	{
		for (int i = 0; i < kMaara; i++)
		{
			// Same placement and parenting as LisaaMaxKolikoidenmaaraa; a copy stays inactive
			// until Spawn takes it.
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(kolikkoObject);
			kolikot.Add(gameObject);
			float korkeus = 100f;
			Vector3 position = kolikot[i].transform.position;
			position.y = korkeus;
			kolikot[i].transform.position = position;
			kolikot[i].transform.parent = (Transform)GameObject.Find("Kierratettavat").GetComponent(typeof(Transform));
			gameObject.SetActive(false);
		}
	}
	
	public virtual void LisaaMaxKolikoidenmaaraa(int lisaysMaara)
	{
		for (int i = 0; i < lisaysMaara; i++)
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(kolikkoObject);
			kolikot.Add(gameObject);
			float korkeus = 100f;
			Vector3 position = gameObject.transform.position;
			position.y = korkeus;
			gameObject.transform.position = position;
			gameObject.transform.parent = (Transform)GameObject.Find("Kierratettavat").GetComponent(typeof(Transform));
			gameObject.SetActive(false);
		}
	}
	
	public virtual void Spawnaa(int maara, Vector3 koord)
	{
		for (int i = 0; i < maara; i++)
		{
			Spawn(koord);
		}
	}
	
	public virtual void Spawn(Vector3 koord)
	{
		GameObject gameObject = EtsiKierratettavaObj();
		if (gameObject == null)
		{
			return;
		}
		gameObject.SetActive(true);
		gameObject.transform.position = koord;
		((Seteli)gameObject.GetComponent(typeof(Seteli))).PudotaSeteli();
	}
	
	public virtual void KierrataObj(GameObject obj)
	{
		obj.SetActive(false);
	}
	
	public virtual GameObject EtsiKierratettavaObj()
	{
		for (int i = 0; i < kolikot.Count; i++)
		{
			if (!kolikot[i].activeInHierarchy)
			{
				return kolikot[i];
			}
		}
		// Every copy is active, so one is added and the new, still inactive, one is returned for
		// Spawn to activate.
		LisaaMaxKolikoidenmaaraa(1);
		return kolikot[kolikot.Count - 1];
	}
}
