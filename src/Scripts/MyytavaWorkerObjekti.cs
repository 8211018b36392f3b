/*
 * Holds inspector references for a sellable worker display: a gold border object and name, prefix,
 * profession and price text meshes.
 */
using UnityEngine;

[System.Serializable]
public class MyytavaWorkerObjekti : MonoBehaviour
{

	public GameObject kultareuna;
	public TextMesh nimi;
	public TextMesh etuliite;
	public TextMesh ammatti;
	public TextMesh hinta;

	public MyytavaWorkerObjekti ()
	{
	}
	public virtual void Main ()
	{
	}
}
