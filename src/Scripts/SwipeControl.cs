/*
 * Turns a horizontal touch drag into a step between camera views indexed by kuvakulma, passing
 * PeliController the name of the view to move to. Start picks the first view from the camera's x.
 * Each SwipeX call reads the first touch: state 1 adds up the scaled drag until it passes xMuutos,
 * state 2 takes one step through RajaCheck2 and moves the camera, and state 3 holds until no touch
 * remains and then resets to 1.
 */
using UnityEngine;

[System.Serializable]
public class SwipeControl : MonoBehaviour {
	public Transform kamera;
	public float xMuutos;
	public int kohtienMaara;
	public int kosketusState;
	public bool paalla;
	float dx;
	float iDx;
	float storedIDX;
	float xPikselit;
	float yPikselit;
	PeliController pc;
	public int kuvakulma;
	
	public SwipeControl (){
		xMuutos = 0.2f;
		kohtienMaara = 2;
		kosketusState = 1;
		paalla = true;
	}

	public void  Awake ()
	{
		pc = (PeliController)GameObject.Find("PeliController").GetComponent(typeof(PeliController));
	}
	 
	public void  Start (){
		xPikselit = Screen.width;
		// Camera x of -80, -40, 0 or 40 maps to views 0 to 3; any other x leaves kuvakulma at its
		// serialized value.
		float ykoord = kamera.position.x;
		if (ykoord == -80f) kuvakulma = 0;
		else if (ykoord == -40f) kuvakulma = 1;
		else if (ykoord == 0f) kuvakulma = 2;
		else if (ykoord == 40f) kuvakulma = 3;
	}


	public void  SwipeX ()
	{
		if (Input.touchCount > 0)
		{
			// The drag is divided by the screen width in pixels, so the threshold does not depend
			// on resolution; it is also multiplied by frame time.
			dx = Input.GetTouch(0).deltaPosition.x*Time.deltaTime*( 1/xPikselit);
			
			if (kosketusState == 1)
			{
				iDx += dx;
				storedIDX = iDx;
				
				if (Mathf.Abs(iDx) <= xMuutos) return;
				
				// From here the direction comes from storedIDX, the total at the moment the
				// threshold was crossed.
				kosketusState = 2;
			}
			else if (kosketusState == 2)
			{
				iDx = 0;
				RajaCheck2();
				SiirraKamera();
				
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					kosketusState = 3;
				}  
			}
		}
		else 
		{
			kosketusState = 1;
			iDx = 0;
		}   
	}
	
	public void  SiirraKamera (){
		if (kuvakulma == 0) pc.SiirraKamera("Kirjasto");
		else if (kuvakulma == 1) pc.SiirraKamera("Tyot");
		else if (kuvakulma == 2) pc.SiirraKamera("Home");
		else if (kuvakulma == 3) pc.SiirraKamera("Vaatevaihto");
		else if (kuvakulma == -1) pc.SiirraKamera("Imperium");
	}
	
	public void  LisaaKuvakulma (){
		if (kuvakulma < kohtienMaara-1)
		{
			kuvakulma++;
			SiirraKamera();
		}
	}
	
	public void  VahennaKuvakulma (){
		if (kuvakulma > -1)
		{
			kuvakulma--;
			SiirraKamera();
		} 
	}
	
	public void  RajaCheck2 (){
		// A negative drag moves forward and a positive one moves back, kept within 0 to
		// kohtienMaara-1. The state always becomes 3, so one swipe moves at most one step, and
		// unlike VahennaKuvakulma it cannot reach -1.
		if (storedIDX < -xMuutos && kuvakulma < kohtienMaara-1)
		{
			kuvakulma++;
		}else if (storedIDX > xMuutos && kuvakulma > 0)
		{
			kuvakulma--;
		} 

		kosketusState = 3  ;
	}
}
