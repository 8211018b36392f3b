/*
 * Runs a short cutscene in which a car drives across the screen while the camera and background
 * follow it, with randomly dressed walking figures around it. Awake finds the game controller and,
 * if it exists, applies the stored car sprite, speed and night background. With no controller,
 * Awake starts the Kaynnista sequence itself. Kaynnista fades in, starts LiikutaAutoa, waits out
 * the drive time, has a passenger comment and then calls LopetaScene. A click during the drive
 * ends the scene early, and the shared sceneSkipattu flag stops LopetaScene from running a second
 * time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class AutoSceneManager : MonoBehaviour
{
	public GameObject auto;
	public Ihminen iElokuvaMalli;
	public Ihminen[] iMuutMallit;
	public LoopClamp[] fade;
	public Transform taustaPaaTr;
	public Sprite taustaYoSprite;
	public SpriteRenderer[] taustaSr;
	PeliController pc;
	Transform camTr;
	SpriteRenderer autoSr;
	bool sceneSkipattu;
	float autonAlkuKohta = -7;
	float autonLoppuKohta = 30;
	float autonNopeus = 4;


	public virtual void Awake() 
	{
	
		if (GameObject.Find("PeliController") != null)
			pc = (PeliController)GameObject.Find("PeliController").GetComponent( typeof(PeliController) );
		else
			StartCoroutine( "Kaynnista" );
		
		
		camTr = (Transform)GameObject.Find("Main Camera").GetComponent( typeof(Transform) );
		
		autoSr = (SpriteRenderer)auto.GetComponent( typeof(SpriteRenderer) );
		
		// Alusta dereferences pc, so it is called only when the controller exists.
		if (GameObject.Find("PeliController") != null)
			Alusta();
		
	}
	public virtual void Alusta() 
	{
		int nykyinenInd = pc.varasto.HaeNykyisetSisustukset()[0];
		Sprite spr = pc.varasto.kategoriat[0].valinnat[ nykyinenInd ].kuva;
		autoSr.sprite = spr;
		autonNopeus = pc.varasto.HaeNAutonNopeus();
		
		if (pc.OnkoYo())
			for (int i=0 ; i< taustaSr.Length ; i++)
				taustaSr[i].sprite = taustaYoSprite;
		
	}

	public virtual void Start() 
	{
		
		// About one time in seven the model gets a random accessory instead of a random outfit.
		if (Random.Range( 0, 7 ) == 0)	iElokuvaMalli.VaihdaRndAsuste();
		else							iElokuvaMalli.ArvoVaatteet();
		iElokuvaMalli.nainen = ( Random.Range( 0, 2 ) == 0 ? true : false );
		iElokuvaMalli.AsetaLayer( 39 );
		GameObject.Find("ElokuvaKupla").GetComponent<Renderer>().sortingOrder = 40;

		// Each model position has its own layer and height entry.
		int[] muidenLayerit = { 31,41,23,35 };
		float[] yKorkeudet = { -0.23f,-0.38f,-0.11f,-0.29f };
		for( int i=0 ; i<iMuutMallit.Length ; i++ )
		{
			// The first two extra models always appear, and each later one is hidden with a 50%
			// chance.
			if( i>1 && Random.Range( 0, 2 ) == 0 )
			{
				iMuutMallit[i].gameObject.SetActive(false);
				continue;
			}
			
			if (Random.Range( 0, 7 ) == 0)	iMuutMallit[i].VaihdaRndAsuste();
			else							iMuutMallit[i].ArvoVaatteet();
			iMuutMallit[i].nainen = ( Random.Range( 0, 2 ) == 0 ? true : false );
			float mk = Random.Range( 0f,12.5f );
			int spriteDir = (Random.Range( 0,2 ) == 0 ? -1 : 1);
			float yK= yKorkeudet[i];
			Vector3 paikka = iMuutMallit[i].transform.localPosition;
			paikka.y = yK;
			iMuutMallit[i].transform.localPosition = paikka;
			iMuutMallit[i].AsetaLayer( muidenLayerit[i] );
			// Left-facing models are mirrored on x and their two offsets are swapped; for example,
			// mk = 5 gives muutos1.x = -200 and muutos2.x = -185.
			if( spriteDir==-1 )
			{
				Vector3 skaala = iMuutMallit[i].transform.localScale;
				skaala.x = skaala.x*spriteDir;
				iMuutMallit[i].transform.localScale = skaala;
				iMuutMallit[i].muutos1.x = -205+mk;
				iMuutMallit[i].muutos2.x = -190+mk;
			}
			else
			{
				iMuutMallit[i].muutos1.x = -190+mk;
				iMuutMallit[i].muutos2.x = -205+mk;
			}
			iMuutMallit[i].MuutaSpriteNopeus( Random.Range(0.02f,0.07f) );
			iMuutMallit[i].LaskeKohdat();
			iMuutMallit[i].Kaynnista();
			iMuutMallit[i].state = States.kavely;
		}
	}

	public IEnumerator Kaynnista() 
	{
		fade[0].Kaynnista();
		
		yield return new WaitForSeconds(1);

		fade[1].Kaynnista();
		
		yield return null;
		
		if (pc != null)
			pc.AsetaKameranPaikka( -200,0 );

		yield return new WaitForSeconds(1);
		StartCoroutine( LiikutaAutoa() );
		
		// At the default speed 4 this waits (30 - (-7)) / 4 = 9.25 s.
		yield return new WaitForSeconds(LaskeAutomatkanKesto());
		
		if (pc != null) {
			string kommentti = null;
			// Range(1,11) yields 1 to 10, so a generic comment is picked 40% of the time;
			// otherwise a speed under 7 picks a slow-car comment.
			if( Random.Range(1,11) <=4 )
				kommentti = Tietoja.ArvoAutoKommentti();
			else
				kommentti = (autonNopeus<7 ? Tietoja.ArvoHidasAutoKommentti() : Tietoja.ArvoNopeaAutoKommentti());
			StartCoroutine(((Ihminen)GameObject.Find("AutoElokuvaMalli1").GetComponent( typeof(Ihminen) )).Puhu(kommentti,3));
		}
		
		yield return new WaitForSeconds(2.7f);
		
		StartCoroutine( LopetaScene() );
		
	}


	public IEnumerator LiikutaAutoa() 
	{
		Transform autoTr = (Transform)auto.GetComponent( typeof(Transform) );
		while(true)
		{
			if (Input.GetMouseButtonDown(0)  &&  !sceneSkipattu) 
			{
				// LopetaScene runs up to its first yield inside StartCoroutine, so it reads
				// sceneSkipattu before the flag is set below; setting the flag first would make it
				// exit at once.
				StartCoroutine( LopetaScene() );
				StopCoroutine( "Kaynnista" );
				sceneSkipattu = true;
			}
			autoTr.Translate (new Vector3(autonNopeus, 0, 0) * Time.deltaTime);
			// Outside the range from 0 to autonLoppuKohta the car keeps moving, but the camera and
			// background stay where they are.
			if (autoTr.localPosition.x <= 0 || autoTr.localPosition.x >= autonLoppuKohta)
				{yield return null;continue;}
			
			Vector3 kameranPaikka = camTr.position;
			kameranPaikka.x = autoTr.position.x;
			camTr.position = kameranPaikka;
			LiikutaTaustaa( Time.deltaTime );
			yield return null;
		}
	}
	public virtual void LiikutaTaustaa( float dt ) 
	{
		// The background always moves at 0.425 times the car speed, for example 1.7 units/s at
		// speed 4.
		float liikNopeus = 1.7f * (autonNopeus/4);
		taustaPaaTr.Translate (new Vector3(liikNopeus, 0, 0) * dt);
	}
	
	public virtual float LaskeAutomatkanKesto() 
	{
		return (autonLoppuKohta-autonAlkuKohta) / autonNopeus;
	}

	public IEnumerator LopetaScene() 
	{
		
		// After a skip, any later call, such as the one from Kaynnista, does nothing.
		if (sceneSkipattu)
			yield break;
		
		
		((Transform)fade[2].gameObject.GetComponent( typeof(Transform) )).parent = camTr;	
		Vector3 fadePaikka = ((Transform)fade[2].gameObject.GetComponent( typeof(Transform) )).localPosition;
		fadePaikka.x = 0;
		((Transform)fade[2].gameObject.GetComponent( typeof(Transform) )).localPosition = fadePaikka;
		fade[2].Kaynnista();
		yield return new WaitForSeconds(1.1f);
		if (pc != null)
			pc.StartCoroutine("LopetaAutoAnimaatio");
		Destroy(fade[2].gameObject);
		// Destroying this object also ends the LiikutaAutoa loop that is still running.
		Destroy(gameObject);

	}
	
}
