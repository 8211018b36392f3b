/*
 * Turns touches into paddle moves for the pong game. Only the instance on the left button, where
 * oikeaNappi is false, does any work. It casts a ray for each touch and calls pong's move methods
 * for whichever button is hit. It also forwards touch start and end to the two buttons' OnMouse
 * components.
 */
using System;
using UnityEngine;

[Serializable]
public class PongMouse : MonoBehaviour
{
	public bool oikeaNappi;	//tän scriptin instanssi
	public Pong pong;		//vasemmalla pongnappiini liitetyt scriptit, sisään inspectorissa
	
	public OnMouse vasOnMouse;
	public OnMouse oikOnMouse;

    private int liikkuu;
	public PongMouse()
	{
	}
	
	public void Awake()
	{
	    // The right-button instance leaves both OnMouse references unset, and its Update also
	    // returns before using them.
	    if (oikeaNappi) return;
        vasOnMouse = (this.GetComponent(typeof(OnMouse)) as OnMouse);		//hae periferaali
	    oikOnMouse = (GameObject.Find("OikeaPongNappi").GetComponent(typeof(OnMouse))) as OnMouse;
	} //===Awake()===
	
	public void Update()
	{
	    if (oikeaNappi) return;
        if (Input.touches.Length > 0)		// enimmäkseen liittyy tablettipeliin
	    {
            for (int i = 0; i < Input.touchCount; i++)
	        {
		        Touch myTouch = Input.GetTouch(i);
		        Ray ray = Camera.main.ScreenPointToRay(myTouch.position);		// Muodostetaan säde kameran ruudulta pelimaailmaan
		        RaycastHit raycastHit = default(RaycastHit);
		        // This uses 3D physics, so a button is found only through a 3D collider, and a
		        // touch that hits nothing is skipped.
		        if (Physics.Raycast(ray, out raycastHit))		//tarkistetaan täysnapit
                {
	                string na = raycastHit.transform.name;
	                // Movement runs on every frame a touch stays on a button, not only when it
	                // begins, so holding a button keeps the paddle moving.
	                if      (na == "VasenPongNappi") pong.LiikuVasemmalle();
                    else if (na == "OikeaPongNappi") pong.LiikuOikealle();
	
		            if (myTouch.phase == TouchPhase.Began) {
		                if (na == "VasenPongNappi") vasOnMouse.OnMouseDown();
	                    else if (na == "OikeaPongNappi") oikOnMouse.OnMouseDown();
	                }

	                if (myTouch.phase == TouchPhase.Ended){
                        if (na == "VasenPongNappi") vasOnMouse.OnMouseUp();
                        else if (na == "OikeaPongNappi") oikOnMouse.OnMouseUp();
	                }
	            } // ===Raycast===
	        } // ===for===
        }// ===touches===
    }// ===Update()===
}
