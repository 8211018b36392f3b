/*
 * Places a sprite at a chosen screen corner, edge center or center, measured from the camera's
 * current view. Awake caches this object's components and registers with the CameraControl on the
 * "Main Camera" object. Start then calls AsetaPaikka, which works out the view's half extents,
 * moves the sprite inward by half its own bounds so its edge meets the screen edge, adds the
 * xMuutos and yMuutos offsets, and can override local z. The inited flag makes the positioning
 * happen once.
 */
using UnityEngine;

[System.Serializable]
public class SpritePosition : MonoBehaviour {

//sciptin tarkoitus, että sprite asettuu tietylle paikalle kameran koosta ja paikasta riippumatta
	public ruudunpaikat ruudunpaikka;
	public float xMuutos;
	public float yMuutos;
	public float omaZ;
	public bool AsetaStartissa;
    public bool varmistaLoopClamp;
	Transform myTransform;
	SpriteRenderer sRend;
	CameraControl cc;
	/// <summary>
	/// Set at the end of the first AsetaPaikka, so every later call returns at once and the
	/// position stays fixed.
	/// </summary>
	bool inited;
	public void Awake () {
		myTransform = (Transform)GetComponent(typeof(Transform));
		sRend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		cc = (CameraControl)GameObject.Find("Main Camera").GetComponent(typeof( CameraControl));
		cc.LisaaSpritePosition(this);
	}
	
	public void Start ()
	{
		AsetaPaikka();
		if (!AsetaStartissa) Debug.LogWarning("SpritePosition AsetaStartissa asetettu Awakeen, obj = " + gameObject.name);
	}

	public void  AsetaPaikka (){
		if (inited) return;
		Camera cam = cc.cam;

		Transform tr = cc.HaeTr();
		
		// orthographicSize is half the view height in world units, so these are the distances from
		// the view center to its top and right edges; e.g. size 5 and aspect 0.5 give 5 and 2.5.
		float cameraHeight = cam.orthographicSize;      
		float cAspect = cam.aspect;
		float cameraWidth = cAspect * cameraHeight;

		// In the IPhoneX case the half height is fixed at 5 and the half width comes from a linear
		// formula on the aspect; e.g. aspect 0.46182266 gives ekaOsuus 0.55 and a half width of
		// 2.75.
		if (cc.IPhoneX())
        {
			cameraHeight = 5f;
			float defaultAspec = 0.46182266f;
			float ekaOsuus = 0.55f + (cAspect-defaultAspec)*1.13f;

			cameraWidth = ekaOsuus * cameraHeight;
		}
		Bounds spriteBounds = sRend.bounds;
		
		
		Vector3 asetettavaPos = new Vector3(0f,0f,0f);

//asetetaan laidoilleen kuvan kokojen mukaisesti
		if (ruudunpaikka == ruudunpaikat.topLeft)	{
			// Corner anchor: start at the view corner relative to the camera transform, then move
			// inward by half the sprite's world size; e.g. half width 2.5 and sprite width 1 give
			// x = camX - 2.5 + 0.5 = camX - 2.
			asetettavaPos = new Vector3(-cameraWidth, cameraHeight, 0.0f) + tr.position;	
			asetettavaPos += new Vector3(
				spriteBounds.size.x/2,
				-spriteBounds.size.y/2,
				0.0f);
		} else if (ruudunpaikka == ruudunpaikat.bottomLeft)	{
			asetettavaPos = new Vector3(-cameraWidth,-cameraHeight, 0.0f)+ tr.position;	
			asetettavaPos += new Vector3(
				spriteBounds.size.x/2,
				spriteBounds.size.y/2,
				0.0f);
		} else if (ruudunpaikka == ruudunpaikat.topRight)	{
			asetettavaPos = new Vector3(cameraWidth,cameraHeight, 0.0f)+ tr.position;	
			asetettavaPos += new Vector3(
				-spriteBounds.size.x/2,
				-spriteBounds.size.y/2,
				0.0f);
		}
		else if (ruudunpaikka == ruudunpaikat.bottomRight)	{
			asetettavaPos = new Vector3(cameraWidth,-cameraHeight, 0.0f)+ tr.position;	
			asetettavaPos += new Vector3(
				-spriteBounds.size.x/2,
				spriteBounds.size.y/2,
				0.0f);
		}
		else if (ruudunpaikka == ruudunpaikat.topCenter)	{
			asetettavaPos = new Vector3(0f,cameraHeight, 0.0f)+ tr.position;	
			asetettavaPos += new Vector3(0,
				-spriteBounds.size.y/2,
				0.0f);
		}
		else if (ruudunpaikka == ruudunpaikat.bottomCenter)	{
			asetettavaPos = new Vector3(0f,-cameraHeight, 0.0f)+ tr.position;	
			asetettavaPos += new Vector3(0,
				spriteBounds.size.y/2,
				0.0f);
		}
		else if (ruudunpaikka == ruudunpaikat.center)	{
			// Center ignores the sprite bounds; an enum value with no branch leaves the position
			// at the origin, without the camera position added.
			asetettavaPos = new Vector3(0f,0f, 0.0f) + tr.position;
		}

		// The added 1 puts z one unit past the camera transform's z unless omaZ replaces it below.
		asetettavaPos += new Vector3( xMuutos, yMuutos, 1f );	
		myTransform.position = asetettavaPos;
		//asetetaan z arvo ysjasta pois
		if (omaZ != 0)
        {
  			float newZ = omaZ;
			Vector3 pos = myTransform.localPosition;
			pos.z = newZ;
			myTransform.localPosition = pos;
		}
		// SendMessage calls AsetaPaalla(true) on every component of this object that has that
		// method, and Unity logs an error if none does.
		if(varmistaLoopClamp) SendMessage("AsetaPaalla", true);
		inited = true;
	}

}
