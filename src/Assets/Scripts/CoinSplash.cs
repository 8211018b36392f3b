/*
 * Plays a reward burst. Aloita picks a sprite count from the amount, starts the matching counter
 * animation and sound on pc, and spawns that many copies of targetObjt[targetInd] under parentTr
 * at keskipiste. It sends each copy to a random point around the centre and then to
 * targetTransformit[targetInd] through LiikuKohteeseen, and destroys them all 2 s later.
 * TekstiAnimaatio separately counts a text field toward a new value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinSplash : MonoBehaviour
{
    public PeliController pc;

    // OBJT
    public GameObject[] targetObjt;

    // TRs
    public Transform[] targetTransformit;
    public Transform parentTr;

    [Range(0, 5000000)]
    public int testCoins = 1000;
    [Range(0, 4000)]
    public int testVC = 5;
    [Range(0, 5000000)]
    public int testXp = 1000;

    public int rahat = 10000;

    /// <summary>
    /// Runs the coroutine on this component with tNro 4.
    /// </summary>
    public void Aloita (int targetInd, long rahamaara, Vector2 keskipiste)
        => StartCoroutine(Aloita(targetInd, rahamaara, keskipiste, 4));

    // targetInd 0 = Coin, 1 = Vintage Coin, 2 = exp
    public IEnumerator Aloita (int targetInd, long rahamaara, Vector2 keskipiste, int tNro)
    {
        List<GameObject> obj = new List<GameObject>();

        // Zero or negative amounts show nothing and skip the counter animation and sound.
        if (rahamaara <= 0)
            yield break;

        int maara = default(int);
        
        // Count grows in bands: 5000 gives floor(2.63 + 10) = 12, 50000 gives floor(12.5 + 15) =
        // 27, 500000 gives floor(22.2 + 36) = 58, and anything above 1000000 gives 100.
        if (rahamaara < 20001)
            maara = Mathf.FloorToInt((rahamaara * 1f) / 1900f + 10f);
        else if (rahamaara < 100001)
            maara = Mathf.FloorToInt((rahamaara * 1f) / 4000f + 15f);
        else if (rahamaara < 1000001)
            maara = Mathf.FloorToInt((rahamaara * 1f) / 22500f + 36f);
        else
            maara = 100;

        // Type 2 shows a third as many, e.g. 27 becomes 9; type 1 ignores the bands and shows one
        // sprite per unit up to 100.
        if (targetInd == 2)
        {
            maara /= 3;
        }

        if (targetInd == 1)
        {
            maara = (int)Mathf.Clamp(rahamaara, 0, 100);
        }

        // Counter time grows 0.000008 s per unit above 1000 within 0.45–2.5 s; e.g. 100000 gives
        // 0.45 + 0.792 = 1.242 s, and amounts under 1000 stay at 0.45.
        float incrKesto = Mathf.Clamp(0.45f + ((rahamaara - 1000) * 0.000008f), 0.45f, 2.5f);

        if (pc != null)
            if (targetInd == 0)
                StartCoroutine(pc.LisaaSiivuAnimaatio(rahamaara, tNro, incrKesto, 0.7f)); 
            else if (targetInd == 1)
                StartCoroutine(pc.LisaaSeteliAnimaatio((int)rahamaara, incrKesto, 0.7f));
            else if (targetInd == 2)
                StartCoroutine(pc.LisaaExpAnimaatio(rahamaara, incrKesto, 0.7f));

        if (pc != null)
            pc.SoitaAani(21);

        for (int i = 0; i < maara; i++)
        {
            GameObject instance = Instantiate(targetObjt[targetInd], new Vector3(keskipiste.x, keskipiste.y, 0), Quaternion.identity) as GameObject;
            (instance.GetComponent(typeof (Transform)) as Transform).parent = parentTr;
            (instance.GetComponent(typeof (Transform)) as Transform).localPosition = keskipiste;
            obj.Add(instance);
        }

        for (int i = 0; i < obj.Count; i++)
        {
            float kulma = Random.Range(0f, 1) * 3.14f * 2;
            // The radius ceiling widens with the count: 100 sprites reach up to 1 + 0.013 × 90 =
            // 2.17.
            float sade = Random.Range(0.5f, 1 + 0.013f * (maara - 10));
            Vector2 kohde = new Vector2(Mathf.Cos(kulma) * sade + keskipiste.x, Mathf.Sin(kulma) * sade + keskipiste.y);

            StartCoroutine((obj[i].GetComponent(typeof (LiikuKohteeseen)) as LiikuKohteeseen).Liiku(kohde, targetTransformit[targetInd].localPosition, targetInd));
        }

        // 2 s covers the 0.4 s scatter plus at most a 0.6 s flight; Poista skips entries already
        // destroyed.
        yield return new WaitForSeconds(2);

        Poista(obj.ToArray());
    }

    public void Poista (GameObject[] obj)
    {
        for (int i = 0; i < obj.Length; i++)
            if (obj[i] != null)
                Destroy(obj[i]);
    }

    public IEnumerator TekstiAnimaatio (int alkumaara, int loppumaara)
    {
        TextMesh kolikkoTeksti = GameObject.Find("Kolikkoteksti").GetComponent(typeof (TextMesh)) as TextMesh;

        float t = 0;

        float kesto = 0.5f;
        // rahat takes the whole difference at once, before the 0.7 s wait and the 0.5 s count; the
        // text shows the linear value rounded up each frame and is set to the exact final value
        // after the loop.
        float c = loppumaara - alkumaara;

        rahat = (int)(rahat + c);

        yield return new WaitForSeconds(0.7f);
    
        while (t < kesto)
        {
            float asetettumaara = Tietoja.LinearLiike(t, alkumaara, c, kesto);
            kolikkoTeksti.text = string.Empty + Tietoja.MuotoileRahamaara(Mathf.CeilToInt(asetettumaara));
            t += Time.deltaTime;
            yield return null;
        }

        kolikkoTeksti.text = string.Empty + Tietoja.MuotoileRahamaara(Mathf.CeilToInt(loppumaara));
    }
}
