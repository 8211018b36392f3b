/*
 * Moves one spawned sprite in two timed phases on its local position: a 0.4 s quartic ease-out to
 * kohde, then a random 0.3–0.6 s sine ease-in to loppukohde. The renderer is then hidden, but the
 * object is not destroyed. A random z picked once per run holds through both phases.
 */
using UnityEngine;
using System.Collections;

// targetInd 0 = Coin, 1 = Vintage Coin, 2 = exp
public class LiikuKohteeseen : MonoBehaviour
{
    Transform tr;
    SpriteRenderer sr;

    void Awake ()
    {
        tr = GetComponent(typeof (Transform)) as Transform;
        sr = GetComponent(typeof (SpriteRenderer)) as SpriteRenderer;
    }

    public IEnumerator Liiku (Vector2 kohde, Vector2 loppukohde, int tyyppi)
    {
        float t = 0;
        float kesto = 0.4f;
        Vector2 alkuPos = tr.localPosition;

        float randZ;

        // Type 1 gets z between −6.3 and −6.05, every other type between −6 and −5.
        if (tyyppi == 1)
            randZ = Random.Range(-14.3f, -14.05f) + 8;
        else
            randZ = Random.Range(-14f, -13f) + 8;


        sr.sortingOrder = 15;

        while (t < kesto)
        {
            float x = Tietoja.QuarticEasingOut(t, alkuPos.x, kohde.x - alkuPos.x, kesto);
            float y = Tietoja.QuarticEasingOut(t, alkuPos.y, kohde.y - alkuPos.y, kesto);

            tr.localPosition = new Vector3(x, y, randZ);

            t += Time.deltaTime;
            yield return null;
        }

        yield return null;

        // The second phase starts wherever the first ended; the loops stop once t reaches the
        // duration without writing the exact end point, so each phase ends on its last eased
        // frame.
        t = 0;
        alkuPos = tr.localPosition;
        kesto = Random.Range(0.3f, 0.6f);

        while (t < kesto)
        {
            float x = Tietoja.SinEasingIn(t, alkuPos.x, loppukohde.x - alkuPos.x, kesto);
            float y = Tietoja.SinEasingIn(t, alkuPos.y, loppukohde.y - alkuPos.y, kesto);

            tr.localPosition = new Vector3(x, y, randZ);

            t += Time.deltaTime;
            yield return null;
        }

        sr.enabled = false;
    }
}
