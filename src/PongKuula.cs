using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PongKuula : MonoBehaviour
{
    public AudioSource aaniS;        //heijastus äänilähde

    public float kulma;				//kuulan lentokulma x-suunnassa
    public float yNopeus;			//nopeus y-suunnassa
    public float nopeusKerroin;		//kasvattaa nopeutta jos kuula on pitkään lentoilmassa ilman, että mailat heijastavat sitä


    public bool peliAlkanut;

    //välimuistia 
    private Transform myTransform;
    private Rigidbody2D rig;

    public PongKuula()
    {
        yNopeus = 2.0F;
        nopeusKerroin = 1.0F;
    }

    public void Awake()
    {
        myTransform = GetComponent(typeof(Transform)) as Transform;
        rig = this.gameObject.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D;
    }

    public void Start()
    {
        // Invoked by method name, so renaming AloitaPeli silently stops the ball from ever
        // starting; it stays still for the first five seconds.
        Invoke("AloitaPeli", 5.0F);
    }

    public void AloitaPeli()
    {
        peliAlkanut = true;
    }

    public void FixedUpdate()
    {
        if (peliAlkanut)
        {
            float deltaTime = Time.fixedDeltaTime;						// liikuttaa kuulaa kulman mukaan, nopeus aikayksikössä
            // Velocity is kulma on x and yNopeus * nopeusKerroin on y; at yNopeus 4 and kerroin
            // 1.5 the ball covers 6 units per second on y.
            rig.MovePosition(rig.position + new Vector2(kulma, yNopeus * nopeusKerroin) * deltaTime);
        }
    }
    
    //maila heijastaa kuulaa
    public void OnCollisionEnter2D(Collision2D cInfo)
    {
        float num;
        float num2;
        // Paddles, wall and back lines are recognised by GameObject name, so renaming them in the
        // scene breaks bouncing and scoring.
        if (cInfo.gameObject.name == "P1")		//vasen maila
        {
            // P1 always sends the ball towards positive y and P2 towards negative y, whatever
            // direction it came from.
            yNopeus = 4f;
            kulma = UnityEngine.Random.Range(-3f, 3f);		//muutetaan kulmaa satunnaisesti
            if (nopeusKerroin < 2.1f)		//nopeus tasolle jossa peli vielä ok
            {
                // Starting from 1.0, about 22 paddle hits bring the multiplier to roughly 2.1,
                // after which it stops growing.
                nopeusKerroin += 0.05f;
            }
            aaniS.Play();
            if (myTransform.position.y < cInfo.gameObject.transform.position.y)		//nostetaan kuula vähän ylöspäin jos se hajontakulman takia osuu mailaan
            {
                num = cInfo.gameObject.transform.position.y + 0.05f;
                myTransform.position = new Vector3(myTransform.position.x, num, 0f);
            }
        }
        else if (cInfo.gameObject.name == "P2")		//oikea maila
        {
            yNopeus = -4f;
            kulma = UnityEngine.Random.Range(-3f, 3f);
            if (nopeusKerroin < 2.1f)
            {
                nopeusKerroin += 0.05f;
            }
            aaniS.Play();
            if (myTransform.position.y > cInfo.gameObject.transform.position.y)
            {
                num2 = cInfo.gameObject.transform.position.y - 0.05f;
                myTransform.position = new Vector3(myTransform.position.x, num2, 0f);
            }
        }
        else if (cInfo.gameObject.name == "Seina")		//seinä
        {
            // A wall only mirrors the sideways component; the y direction is unchanged.
            kulma *= -1f;
            aaniS.Play();
        }
    }
    
    //kuula tuloo takarajan läpi
    public void OnTriggerEnter2D(Collider2D tInfo)
    {
        if (tInfo.gameObject.name == "Takaraja1" || tInfo.gameObject.name == "Takaraja2")		//kuula tuli takarajan läpi ja piste pitää antaa
        {
            if (tInfo.gameObject.name == "Takaraja1")
            {
                ((PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController))).LopetaPongWrapper(false);	//maila 1 jäi kuulasta paitsioon -> voittaja on pl2
            }
            else if (tInfo.gameObject.name == "Takaraja2")
            {
                ((PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController))).LopetaPongWrapper(true);	//maila 2 jäi kuulasta paitsioon -> voittaja on pl1
            }
            // The ball is parked at the origin with zero speed; peliAlkanut stays true and
            // nopeusKerroin keeps its raised value.
            yNopeus = 0f;
            kulma = 0f;
            myTransform.position = new Vector3(0f, 0f, 0f);
        }
    }

    public float HaeKuulaX()
    {
        // Local position, not world position.
        return myTransform.localPosition.x;
    } //===haeKuulaX()===
} //==PongKuula==
