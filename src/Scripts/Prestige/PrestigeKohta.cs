/*
 * Draws one prestige row: it builds a row of ball sprites under itself once, then shows points by
 * switching each ball between sprite 0 and sprite 1.
 */
using UnityEngine;

[System.Serializable]
public class PrestigeKohta : MonoBehaviour {
    public TextMesh paateksti;
    public TextMesh pisteetYhtTeksti;
    public GameObject lisaaObj;
    public GameObject vahemmanObj;
    public GameObject prestigepallo;
    
    private bool inited;
    
    public SpriteRenderer[] pallot;
    public Sprite[] pallotSpritet;
    
    public virtual void InitPallot(int maara) {
        // A second call keeps the first set of balls, so the count cannot be changed later.
        if (inited) return;
        pallot = new SpriteRenderer[maara];
        for (int i = 0; i<maara; i++) {
            GameObject ai = (GameObject) Instantiate(prestigepallo, transform.position, Quaternion.identity);
            Transform via = (Transform) ai.GetComponent(typeof(Transform));
            via.parent = (Transform) GetComponent(typeof(Transform));
            pallot[i] = (SpriteRenderer) ai.GetComponent(typeof(SpriteRenderer));
            // Balls are spaced 1/1.9 apart from local x -0.45, e.g. the third sits at about 0.60.
            via.localPosition = new Vector3(-0.45f + (i/1.9f), 0.02f, 0.9f);
        }
        inited = true;
    }
    
    public virtual void VarjaaPallot(int maara) {
        // Counts above the ball count are ignored; this only colours balls, so lowering a count
        // needs NollaaPallot first.
        if (maara > pallot.Length) return;
        for (int i = 0; i<maara; i++) {
            pallot[i].sprite = pallotSpritet[1];
        }
    }
    
    public virtual void NollaaPallot() {
        foreach (SpriteRenderer sr in pallot) {
            sr.sprite = pallotSpritet[0];
        }
    }
}
