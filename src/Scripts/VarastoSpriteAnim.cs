/*
 * Cycles a SpriteRenderer through spritet with a repeating Invoke every animNopeus seconds. It can
 * pause for delayPaadyssa at the end of each round and stop after kierrokset rounds. animKaynnissa
 * keeps Kaynnista from stacking invokes. The stop methods differ in whether they cancel at once
 * or, after one more interval, show the first frame or a blank sprite.
 */
using UnityEngine;

    [System.Serializable]
public class VarastoSpriteAnim : MonoBehaviour
{
    public Sprite[] spritet;
    public float animNopeus = 0.1f; //kuinka nopeasti spriten vaihtuminen tapahtuu
    public float delayPaadyssa; //kuinka kauan odotetaan kun yksi animaation kierros on loppu
    public bool aloitaAlussa = true;
    public int kierrokset;
	
    /// <summary>
    /// Index of the next frame. It survives stops, so a restart continues from where it left off.
    /// </summary>
    int i;
    int pituus;
    SpriteRenderer rend;
    int menneetKierrokset;

    private bool animKaynnissa;

    void Awake ()
    {
        rend = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
    }

    // Use this for initialization
    void Start ()
    {
        // pituus is set here, and VaihdaSprite compares i against it to find the end of a round.
        pituus = spritet.Length;
        if (aloitaAlussa) Kaynnista();
    }


    public void Kaynnista()
    {
        if (!animKaynnissa)
        {
            menneetKierrokset = 0;
            // Resets the round count but not the frame index.
            InvokeRepeating("VaihdaSprite", animNopeus, animNopeus);
        }
        animKaynnissa = true;
    }

    public void Pysayta()
    {
        CancelInvoke("VaihdaSprite");
        // After one more interval, shows the first frame and clears the running flag.
        Invoke("VaihdaAlkuperaiseen", animNopeus);
    }

    public void PysaytaValittomasti()
    {
        CancelInvoke("VaihdaSprite");
        animKaynnissa = false;
    }

    public virtual void VaihdaSprite()
    {
        rend.sprite = spritet[i];
        i++;

        if (i == pituus)
        {
            i = 0;
            menneetKierrokset++;

            // kierrokset 0 loops forever. kierrokset 2 stops after the second full pass.
            if (kierrokset > 0 && menneetKierrokset >= kierrokset)
            {
                Pysayta();
            } else
            {
                if (delayPaadyssa > 0)
                {
                    CancelInvoke("VaihdaSprite");
                    // Restarting the repeat delays the next frame by delayPaadyssa + animNopeus,
                    // and then the normal rate resumes.
                    InvokeRepeating("VaihdaSprite", delayPaadyssa + animNopeus, animNopeus);
                }
            }
        }
    }

    public void VaihdaAlkuperaiseen()
    {
        rend.sprite = spritet[0];
        animKaynnissa = false;
    }

    public void AsetaSprite(int nro)
    {
        rend.sprite = spritet[nro];
    }

    public void AsetaSprite(Sprite _sprite)
    {
        rend.sprite = _sprite;
    }

    public void VaihdaTyhja()
    {
        i = 0;
        rend.sprite = null;
        animKaynnissa = false;
    }

    public void PysaytaJaVaihdaTyhja()
    {
        CancelInvoke("VaihdaSprite");
        // After one more interval, clears the sprite and resets the frame index.
        Invoke("VaihdaTyhja", animNopeus);
    }

    public bool OnkoKaynnissa()
    {
        return animKaynnissa;
    }

}
