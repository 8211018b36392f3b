/*
 * Drag-scrolls one vertical target chosen by the integer mode tila: mode 1 moves this object
 * itself, and modes 2–8 move one of the assigned transforms in the opposite direction. While the
 * primary button is held, Update moves the target by the pointer's step. After release, Update
 * keeps the last step going as momentum that decays each frame. LateUpdate then clamps the moved
 * target's y to that mode's min/max pair; mode 0 or pysaytetty stops input, and eiRajoja stops
 * clamping. VaihdaTila sets the mode and recomputes the mode 2/3 bounds from this object's current
 * y, and dySumma lets callers test whether a drag moved far enough to count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// Current mode: 0 idles, 1 scrolls this object, 2–8 scroll hireTarget, omatTarget, cpmTarget,
    /// powerupTarget, ymparistoTr, specialTr or imperiumKauppaTr in that order; any other value
    /// moves nothing and clamps nothing.
    /// </summary>
    public int tila;
    public bool pysaytetty;

    public Camera cam;

    public Transform hireTarget;
    public Transform omatTarget;
    public Transform cpmTarget;
    public Transform powerupTarget;

    public Transform ymparistoTr;
    public Transform specialTr;
    public Transform imperiumKauppaTr;

    /// <summary>
    /// Each minYn/maxYn pair below bounds the y of mode n's target in LateUpdate; minY/maxY belong
    /// to mode 1.
    /// </summary>
    public float minY = -2;
    public float maxY = 10;

    public float minY2;
    public float maxY2 = 12;

    public float minY3;
    public float maxY3;

    public float minY4;
    public float maxY4;

    public float minY5;
    public float maxY5;

    public float minY6;
    public float maxY6;

    public float minY7;
    public float maxY7;

    public float minY8;
    public float maxY8;

    public float mouseSensitivity = 1f;

    /// <summary>
    /// Screen-height scale for drag steps, set once in Start.
    /// </summary>
    float pixKerroin = 1;
    /// <summary>
    /// Pointer y from the previous held frame.
    /// </summary>
    float lastPosition;

    /// <summary>
    /// Size of the last drag step, capped at 35, reused as the momentum speed after release.
    /// </summary>
    float lastDeltaY = 0;
    /// <summary>
    /// Sum of capped drag steps since AloitaPaikallaanTarkistus last cleared it.
    /// </summary>
    float dySumma = 0;
    /// <summary>
    /// True when the last drag step y was positive; momentum continues in that direction.
    /// </summary>
    bool ylos;

    /// <summary>
    /// Cached in Awake; LateUpdate clamps through hireTr, omatTr, cpmTr and powerupTr rather than
    /// the public fields.
    /// </summary>
    Transform tr;
    Transform hireTr;
    Transform omatTr;
    Transform cpmTr;
    Transform powerupTr;

    bool iPhoneX;

    /// <summary>
    /// Filled through LisaaSpritePosition; each entry gets AsetaPaikka once in Start, so entries
    /// added later get no call from here.
    /// </summary>
    List<SpritePosition> spritePositionit = new List<SpritePosition>();

    /// <summary>
    /// When true, LateUpdate skips every clamp.
    /// </summary>
    public bool eiRajoja;

    void Awake ()
    {
        // All four target fields must be assigned before Awake, as each is dereferenced here.
        tr = GetComponent(typeof (Transform)) as Transform;
        hireTr = hireTarget.GetComponent(typeof (Transform)) as Transform;
        omatTr = omatTarget.GetComponent(typeof (Transform)) as Transform;
        cpmTr = cpmTarget.GetComponent(typeof (Transform)) as Transform;
        powerupTr = powerupTarget.GetComponent(typeof (Transform)) as Transform;

        TarkastaIPhoneX();

        // Uses a larger orthographic size of 5.9 on screens TarkastaIPhoneX flagged.
        if (IPhoneX())
            cam.orthographicSize = 5.9f;

        print("iPhoneX " + iPhoneX);
    }

    void Start ()
    {
        tila = 0;

        float h = Screen.height;
        // Example: 1136 px tall gives 1 + (960 − 1136) × 0.0003 = 0.9472, 960 gives exactly 1, 800
        // gives 1.048, so taller screens scale drag steps down.
        pixKerroin = (1 + ((960 - h) * 0.0003f));

        for (int i = 0; i < spritePositionit.Count; i++)
            spritePositionit[i].AsetaPaikka();
    }
    
    public void TarkastaIPhoneX ()
    {
        float height = Screen.height;
        float width = Screen.width;

        // Flags an exact 1125×2436 resolution or any width/height ratio under 0.55, e.g. 1080×2340
        // gives about 0.46; the flag is only ever set here, never cleared.
        if ((Screen.width == 1125) && (Screen.height == 2436) || ((width / height) < 0.55f))
            iPhoneX = true;
    }   

    public void LisaaSpritePosition (SpritePosition sp)
        => spritePositionit.Add(sp);

    public bool IPhoneX ()
        => iPhoneX;

    public Transform HaeTr ()
        => tr;

    /// <summary>
    /// Recomputes the mode 2/3 bounds at once, with no extra for maxY3.
    /// </summary>
    public void VaihdaTila (int uusiTila)
    {
        tila = uusiTila;
        LaskeUudetRajat();
    }

    void Update ()
    {
        // Mode 0 or pysaytetty freezes both dragging and momentum; lastDeltaY is kept, so momentum
        // resumes once unpaused.
        if (tila != 0 && !pysaytetty)
        {
            // Resetting on press keeps the first held frame from jumping by the distance moved
            // since the previous drag.
            if (Input.GetMouseButtonDown(0))
                lastPosition = Input.mousePosition.y;

            if (Input.GetMouseButton(0))
            {
                // Example: pointer up 20 px with pixKerroin 1 gives y = −20; mode 1 translates
                // this object by −20 × mouseSensitivity, while modes 2–8 negate again and move
                // their target by +20 × mouseSensitivity.
                float y = (Input.mousePosition.y - lastPosition) * -1 * pixKerroin;

                if (tila == 1)
                    transform.Translate(0, y * mouseSensitivity, 0);
                else if (tila == 2)
                    hireTarget.Translate(0, y * mouseSensitivity * -1, 0);
                else if (tila == 3)
                    omatTarget.Translate(0, y * mouseSensitivity * -1, 0);
                else if (tila == 4)
                    cpmTarget.Translate(0, y * mouseSensitivity * -1, 0);
                else if (tila == 5)
                    powerupTarget.Translate(0, y * mouseSensitivity * -1, 0);
                else if (tila == 6)
                    ymparistoTr.Translate(0, y * mouseSensitivity * -1, 0);
                else if (tila == 7)
                    specialTr.Translate(0, y * mouseSensitivity * -1, 0);
                else if (tila == 8)
                    imperiumKauppaTr.Translate(0, y * mouseSensitivity * -1, 0);

                lastPosition = Input.mousePosition.y;

                // Capping at 35 keeps one fast flick from starting an arbitrarily fast glide.
                lastDeltaY = Mathf.Abs(y);

                if (lastDeltaY > 35)
                    lastDeltaY = 35;

                // Grows by the capped step each held frame; OllaankoPaikallaan compares the total
                // with 10.
                dySumma += lastDeltaY;

                if (y > 0)
                    ylos = true;
                else 
                    ylos = false;
            }
            else if (tila == 1 && (lastDeltaY > 1f))
            {
                if (ylos)
                    transform.Translate(0, lastDeltaY * mouseSensitivity, 0);
                else 
                    transform.Translate(0, -1 * lastDeltaY * mouseSensitivity, 0);

                lastDeltaY -= Time.deltaTime * 18;
            }
            else if (tila == 2 && (lastDeltaY > 1f))
            {
                if (ylos)
                    hireTarget.Translate(0, -1 * lastDeltaY * mouseSensitivity, 0);
                else 
                    hireTarget.Translate(0, lastDeltaY * mouseSensitivity, 0);

                lastDeltaY -= Time.deltaTime * 18;
            }
            else if (tila == 3 && (lastDeltaY > 1f))
            {
                if (ylos)
                    omatTarget.Translate(0, -1 * lastDeltaY * mouseSensitivity, 0);
                else 
                    omatTarget.Translate(0, lastDeltaY * mouseSensitivity, 0);

                lastDeltaY -= Time.deltaTime * 18;
            }
            else if (tila == 4 && (lastDeltaY > 1f))
            {
                if (ylos)
                    cpmTarget.Translate(0, -1 * lastDeltaY * mouseSensitivity, 0);
                else 
                    cpmTarget.Translate(0, lastDeltaY * mouseSensitivity, 0);

                lastDeltaY -= Time.deltaTime * 18;
            }
            else if (tila == 5 && (lastDeltaY > 1f))
            {
                if (ylos)
                    powerupTarget.Translate(0, -1 * lastDeltaY * mouseSensitivity, 0);
                else 
                    powerupTarget.Translate(0, lastDeltaY * mouseSensitivity, 0);

                lastDeltaY -= Time.deltaTime * 18;
            }
            else if (tila == 6 && (lastDeltaY > 1f))
            {
                if (ylos)
                    ymparistoTr.Translate(0, -1 * lastDeltaY * mouseSensitivity, 0);
                else 
                    ymparistoTr.Translate(0, lastDeltaY * mouseSensitivity, 0);

                lastDeltaY -= Time.deltaTime * 18;
            }
            else if (tila == 7 && (lastDeltaY > 1f))
            {
                if (ylos)
                    specialTr.Translate(0, -1 * lastDeltaY * mouseSensitivity, 0);
                else 
                    specialTr.Translate(0, lastDeltaY * mouseSensitivity, 0);

                lastDeltaY -= Time.deltaTime * 18;
            }
            else if (tila == 8 && (lastDeltaY > 1f))
            {
                if (ylos)
                    imperiumKauppaTr.Translate(0, -1 * lastDeltaY * mouseSensitivity, 0);
                else 
                    imperiumKauppaTr.Translate(0, lastDeltaY * mouseSensitivity, 0);

                lastDeltaY -= Time.deltaTime * 18;
            }
            else 
                lastDeltaY = 0;
        }
    }

    /// <summary>
    /// Runs after Update's movement, so each frame renders with the target already clamped.
    /// </summary>
    void LateUpdate () 
    {
        if (tila == 0 || eiRajoja)
            return;

        if (tila == 1)
        {
            // Only y is clamped; x and z keep whatever the drag or other calls set.
            float clampedY = Mathf.Clamp(tr.position.y, minY, maxY);
            Vector3 vec = tr.position;
            vec.y = clampedY;
            tr.position = vec;
        }
        else if (tila == 2)
        {
            float clampedY = Mathf.Clamp(hireTr.position.y, minY2, maxY2);
            Vector3 vec = hireTr.position;
            vec.y = clampedY;
            hireTr.position = vec;
        }
        else if (tila == 3)
        {
            float clampedY = Mathf.Clamp(omatTr.position.y, minY3, maxY3);
            Vector3 vec = omatTr.position;
            vec.y = clampedY;
            omatTr.position = vec;
        }
        else if (tila == 4)
        {
            float clampedY = Mathf.Clamp(cpmTr.position.y, minY4, maxY4);
            Vector3 vec = cpmTr.position;
            vec.y = clampedY;
            cpmTr.position = vec;
        }
        else if (tila == 5)
        {
            float clampedY = Mathf.Clamp(powerupTr.position.y, minY5, maxY5);
            Vector3 vec = powerupTr.position;
            vec.y = clampedY;
            powerupTr.position = vec;
        }
        else if (tila == 6)
        {
            float clampedY = Mathf.Clamp(ymparistoTr.position.y, minY6, maxY6);
            Vector3 vec = ymparistoTr.position;
            vec.y = clampedY;
            ymparistoTr.position = vec;
        }
        else if (tila == 7)
        {
            float clampedY = Mathf.Clamp(specialTr.position.y, minY7, maxY7);
            Vector3 vec = specialTr.position;
            vec.y = clampedY;
            specialTr.position = vec;
        }
        else if (tila == 8)
        {
            float clampedY = Mathf.Clamp(imperiumKauppaTr.position.y, minY8, maxY8);
            Vector3 vec = imperiumKauppaTr.position;
            vec.y = clampedY;
            imperiumKauppaTr.position = vec;
        }
    }

    public void LaskeUudetRajat ()
        => LaskeUudetRajat(0);

    /// <summary>
    /// Only in modes 2 and 3: both lower bounds become this object's y − 0.65, maxY2 its y + 11 and
    /// maxY3 its y + omaLisa; e.g. y 3 and omaLisa 4 give minY2 = minY3 = 2.35, maxY2 = 14, maxY3 =
    /// 7. Other modes leave all bounds unchanged.
    /// </summary>
    public void LaskeUudetRajat (float omaLisa)
    {
        if (tila == 2 || tila == 3)
        {
            minY2 = HaeKameranPaikkaY() - 0.65f;
            maxY2 = HaeKameranPaikkaY() + 11;
            minY3 = HaeKameranPaikkaY() - 0.65f;
            maxY3 = HaeKameranPaikkaY() + omaLisa;
        }
    }

    bool liikkuminenJaadytetty;

    /// <summary>
    /// Restores this object's starting y about once per frame until JatkaLiiketta clears the flag,
    /// while x and z stay free; every running copy stops on that same flag.
    /// </summary>
    public IEnumerator JaadytaLiikkuminen ()
    {
        liikkuminenJaadytetty = true;
        float alkuY = tr.position.y;

        while (liikkuminenJaadytetty)
        {
            yield return new WaitForSeconds(0);

            if (tr.position.y != alkuY)
            {
                tr.position = new Vector3(tr.position.x, alkuY, tr.position.z);
            }
        }
    }

    public void JatkaLiiketta ()
        => liikkuminenJaadytetty = false;

    /// <summary>
    /// Sets the mode 1 bounds only.
    /// </summary>
    public void UudetRajat (float miY, float maY)
    {
        minY = miY;
        maxY = maY;
    }

    /// <summary>
    /// Sets x, then y; z is kept.
    /// </summary>
    public void AsetaKameranPaikka (float x, float y)
    {
        float vX = x;
        tr.position = new Vector3(vX, tr.position.y, tr.position.z);

        float vY = y;
        tr.position = new Vector3(tr.position.x, vY, tr.position.z);
    }

    public void AsetaKameranPaikkaX (float x)
    {
        float vX = x;
        tr.position = new Vector3(vX, tr.position.y, tr.position.z);
    }

    public void AsetaKameranPaikkaY (float y)
    {
        float vY = y;
        tr.position = new Vector3(tr.position.x, vY, tr.position.z);
    }

    /// <summary>
    /// The implicit Vector3-to-Vector2 conversion drops z.
    /// </summary>
    public Vector2 HaeKameranPaikka ()
        => tr.position;

    public float HaeKameranPaikkaX ()
        => tr.position.x;

    public float HaeKameranPaikkaY ()
        => tr.position.y;

    /// <summary>
    /// Indices 0–3 map to the bounds of modes 4–7; any other index returns null, so callers must
    /// check.
    /// </summary>
    public KameranRajat HaeKategorianRajat (int kInd)
    {
        switch (kInd)
        {
            case 0:
                return new KameranRajat(minY4, maxY4);

            case 1:
                return new KameranRajat(minY5, maxY5);

            case 2:
                return new KameranRajat(minY6, maxY6);

            case 3:
                return new KameranRajat(minY7, maxY7);

            default:
                return null; 
        }
    }

    /// <summary>
    /// Same 0–3 to modes 4–7 mapping as HaeKategorianRajat, but only the upper bound changes; other
    /// indices are ignored.
    /// </summary>
    public void AsetaKategorianRajat (int kInd, float rajaMax)
    {
        switch (kInd)
        {
            case 0:
                maxY4 = rajaMax;
                break;

            case 1:
                maxY5 = rajaMax;
                break;
            
            case 2:
                maxY6 = rajaMax;
                break;

            case 3:
                maxY7 = rajaMax;
                break;
        }
    }

    /// <summary>
    /// Starts a stillness check by clearing the drag total.
    /// </summary>
    public void AloitaPaikallaanTarkistus ()
        => dySumma = 0;

    /// <summary>
    /// True while the capped drag steps since the last reset sum to under 10.
    /// </summary>
    public bool OllaankoPaikallaan ()
        => dySumma < 10 ? true : false;
}
