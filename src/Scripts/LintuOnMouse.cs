/*
 * Forwards a mouse press on this object's collider to the linked bird's OnLintuPainettu handler.
 */
using UnityEngine;

[System.Serializable]
public class LintuOnMouse : MonoBehaviour
{

	public Lintu lintu;

	public LintuOnMouse ()
	{
	}
	public virtual void OnMouseDown ()
	{
		lintu.OnLintuPainettu ();
	}

	public virtual void Main ()
	{
	}
}
