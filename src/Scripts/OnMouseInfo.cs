/*
 * Each mouse press opens pc's info window for infoNro; pc is found by object name in Awake.
 */
using UnityEngine;

[System.Serializable]
public class OnMouseInfo : MonoBehaviour
{
    public int infoNro;

    private PeliController pc;

    public virtual void Awake()
    {
        pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
    }

    public virtual void OnMouseDown()
    {
        pc.InfoIkkuna(infoNro);
    }
}
