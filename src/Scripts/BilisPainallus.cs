/*
 * Moves one ball on a billiard-style table as a coroutine. Liiku sets a normalized direction and a
 * speed, then on each frame it moves the ball, lowers the speed and bounces the direction off
 * fixed local bounds. It stops when the speed reaches zero or the ball drops into a hole. When it
 * ends, it marks the ball ready and asks the shared BilisMaster to check readiness. Hole triggers
 * and ball contacts also go to that master, which can send a new direction back through
 * LaskeTormays.
 */
using UnityEngine;
using System.Collections;

	[System.Serializable]
public class BilisPainallus : MonoBehaviour
{
	public int nro;
	public Transform tr;
	public BilisMaster bm;
	public BoxCollider2D bc;
	public SpriteRenderer sr;
	public float nopeus;
	public Vector2 suunta = new Vector2(1,1);
	public bool valmis = true;
	
	/// <summary>
	/// Local-space bounds. When the ball passes one, the matching direction component is turned to
	/// point back inward.
	/// </summary>
	private Vector2 maxrajat = new Vector2(0.4198f,0.1988f);
	private Vector2 minrajat = new Vector2(-0.416f,-0.0313f);
	
	private Vector3 alkuPos; 
	
	
	public bool reiassa;
	
	
	void Awake ()
	{
		// Saved so that AsetaAlkuun can put the ball back at its starting spot.
		alkuPos = tr.localPosition;
	}
	
	public virtual IEnumerator  Liiku ( float _nopeus ,   float  _suuntaX ,   float  _suuntaY  )
	{
		valmis = false;
		nopeus = _nopeus;
		
		suunta.x = _suuntaX;
		suunta.y = _suuntaY;
		suunta.Normalize();
		
		while(nopeus > 0 && reiassa == false)
		{
			tr.Translate(suunta *nopeus * Time.deltaTime);
			// Speed falls by half a unit per second, so a ball launched at speed 1 stops after
			// about 2 seconds.
			nopeus -= Time.deltaTime/2;
			
			// Using Abs, or negated Abs, instead of a plain sign flip keeps the ball heading
			// inward even if it stays past a bound for several frames.
			if (tr.localPosition.y < minrajat.y) suunta.y = Mathf.Abs(suunta.y);
			if (tr.localPosition.y > maxrajat.y) suunta.y = Mathf.Abs(suunta.y)*-1f;
			if (tr.localPosition.x < minrajat.x) suunta.x = Mathf.Abs(suunta.x);
			if (tr.localPosition.x > maxrajat.x) suunta.x = Mathf.Abs(suunta.x)*-1f;
			
			yield return null;
		}
		
		yield return null;
		valmis = true;
		bm.TarkistaValmis();
	}
	
	void  OnTriggerEnter2D ( Collider2D coll  )
	{
		if(coll.gameObject.name == "Reika")	PalloReiassa();
	}
	
	void  OnCollisionEnter2D ( Collision2D coll  )
	{
		if(coll.gameObject.name == "BPallo") bm.AsetaTormays(nro);
	}
	
	public virtual void  PalloReiassa ()
	{
		reiassa = true;
		nopeus = 0;
		
		// Setting z to 100, together with turning off the collider and renderer, takes the ball
		// out of play until AsetaAlkuun restores its local position.
		tr.position = new Vector3(tr.position.x, tr.position.y, 100);
		
		bc.enabled = false;
		sr.enabled = false;
		
		
		bm.AsetaPalloReijassa();
	}
	
	public virtual void  AsetaAlkuun ()
	{
		nopeus = 0;
		reiassa = false;
		tr.localPosition = alkuPos;
		
		bc.enabled = true;
		sr.enabled = true;
	}
	
	public virtual void  LaskeTormays ( BilisPainallus toinen  )
	{
		print(string.Empty + toinen.suunta.x);
		suunta.x = toinen.suunta.x;
		suunta.y = toinen.suunta.y;
	}
	
	/// <summary>
	/// This version does not normalize uusiSuunta, so the vector's length scales the movement. It
	/// only has an effect while a Liiku loop is still running.
	/// </summary>
	public virtual void  LaskeTormays ( Vector2 uusiSuunta  ,   float  uusiNopeus  )
	{
		suunta = uusiSuunta;
		nopeus = uusiNopeus;
	}
}
