using UnityEngine;

// One worker's card in the hired-workers list (TyontekijaController.PaivitaOmatTyoObjektit): three a floor row.
[System.Serializable]
public class HiredWorkersObjekti : MonoBehaviour
{
	public TextMesh nimiteksti;
	public TextMesh levelteksti;
	public SpriteRenderer tilaSr;
	public SpriteRenderer valokuva;
	public SpriteRenderer reunaSr;
	public StatsBar levelBar;
	public OnMouseMyytava onMouseMyytava;
	public GameObject malliObj;
	public GameObject kultareuna;
}
