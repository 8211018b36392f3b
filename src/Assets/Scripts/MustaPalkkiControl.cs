/*
 * Drives sprite effects for Unity scenes with coroutines. A banner sequence sets a sprite and
 * colour, restarts a root object, runs bar and fade animations, then reports back to pc after a
 * fixed wait. FadeAnim supplies alpha-fade and move coroutines that its subclasses sequence by
 * overriding Anim. The other behaviours move or animate sprites on random timers, play a sound on
 * a button press, show a prestige count as badges, shift objects when cc reports IPhoneX, and
 * adjust a cloud load timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public class MustaPalkkiControl : MonoBehaviour
{
	public PeliController pc;
	public GameObject mainObjt;
	public MustaPalkki[] palkki;
	public YmparistoKuvaTeksti paateksti;
	public YmparistoKuvaPalkki paaPalkki;
	/// <summary>
	/// Sets the sprite and colour before activation. If mainObjt is already active, it is switched
	/// off for one frame so that reactivating it runs OnEnable on its components again.
	/// </summary>
	public virtual IEnumerator Animaatio(BannerAsetukset
	banner)
	{
		paateksti.AsetaKuva(banner.kuva);
		paaPalkki.AsetaVari(banner.vari);
		if (mainObjt.activeInHierarchy)
		{
			mainObjt.SetActive(false);
			yield return null;
		}
		mainObjt.SetActive(true);
		for (int i = 0; i < palkki.Length; i++)
		{
			// Every bar starts its own coroutine here, so they all move together.
			StartCoroutine_Auto(palkki[i].AloitaLiike());
		}
		StartCoroutine_Auto(paateksti.Anim());
		StartCoroutine_Auto(paaPalkki.Anim());
		// The text fade takes 0.4 + 1.1 + 1.2 = 2.7 s and the bar fade 0.01 + 1.5 + 1.2 = 2.71 s,
		// so this call comes just before both finish.
		yield return new WaitForSeconds(2.6f);
		pc.LopetaYmparistoElokuva();
	}
	public virtual void Main()
	{
	}
}
[Serializable]
public class SpriteUVLiike : MonoBehaviour
{
	public Transform mainTr;
	public bool paalla;
	public float nopeus = 0.4f;
	public Vector2 paaty;
	private Vector3 alkuPos;
	private bool inited;
	public virtual void Init()
	{
		// The start position is taken only once, guarded by inited, so later re-enables reuse the
		// first position.
		alkuPos = mainTr.position;
		inited = true;
	}
	public virtual void AloitaLiike()
	{
		paalla = true;
		StartCoroutine_Auto(Logiikka());
	}
	public virtual IEnumerator Logiikka()
	{
		while (paalla)
		{
			// Mathf.Repeat wraps the growing time into [0, length). For example, nopeus 0.4 at
			// Time.time 10 gives 4, which wraps to 1 for a length of 3.
			float uusiX = Mathf.Repeat(Time.time * nopeus, paaty.x - alkuPos.y);
			float uusiY = Mathf.Repeat(Time.time * nopeus, paaty.y - alkuPos.y);
			// Only the wrapped y value is applied, offset from the start y; x and z are fixed
			// values.
			mainTr.position = new Vector3(-1.47f, uusiY + alkuPos.y, 3.84f);
			yield return null;
		}
	}
	/// <summary>
	/// Unity stops this behaviour's coroutines when the object is deactivated, so each enable
	/// starts a fresh Logiikka loop.
	/// </summary>
	public virtual void OnEnable()
	{
		if (!inited)
		{
			Init();
		}
		AloitaLiike();
	}
	public virtual void Main()
	{
	}
}
[Serializable]
public class Suihkukone : LiikkuvaASprite
{
	[Space(15)]
	public Sprite[] koneSpritet;
	public SpriteRenderer sr;
	public virtual IEnumerator AloitaLiike()
	{
		for (; ; )
		{
			sr.sprite = koneSpritet[UnityEngine.Random.Range(0, koneSpritet.Length)];
			// Random.Range(0, 2) returns 0 or 1. A result of 1 gives suunta -1, and 0 gives suunta
			// 1.
			int suunta = UnityEngine.Random.Range(0, 2) != 0
				? -1
				: 1;
			// Start x, scale sign and liikkuminen.x all follow suunta. With suunta 1 the plane
			// starts at x -5 with positive scale and liikkuminen.x 20, and with -1 all three are
			// mirrored.
			tr.position = new Vector3(-5f * suunta, UnityEngine.Random.Range(2.32f, 3.3f), tr.position.z);
			tr.localScale = new Vector3(Mathf.Abs(tr.localScale.x) * suunta, tr.localScale.y, 1f);
			liikkuminen.x = 20f * suunta;
			kesto = 12.5f;
			yield return StartCoroutine_Auto(base.Liiku());
			// After each pass it pauses between 5 and 120 s before picking a new sprite and side.
			yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 120f));
		}
	}
	public virtual void OnEnable()
	{
		StartCoroutine_Auto(AloitaLiike());
	}
}
[Serializable]
public class UIButtonAani : MonoBehaviour
{
	public UnityEngine.UI.Button button;
	public int aaniNro;
	private PeliController pc;
	public virtual void Start()
	{
		if (button == null)
		{
			return;
		}
		// aaniNro is copied into the closure at Start, so later changes to the field do not change
		// which sound the button plays.
		button.onClick.AddListener(new UnityEngine.Events.UnityAction(Adapt(new Action<int>(SoitaAani), aaniNro)));
	}
	public virtual void SoitaAani(int _nro)
	{
		if (pc == null)
		{
			// The controller is found by object name on the first click and cached for later
			// clicks.
			pc = (PeliController)((UnityEngine.GameObject)UnityEngine.GameObject.Find("PeliController")).GetComponent(typeof(PeliController));
		}
		if (pc == null)
		{
			return;
		}
		pc.SoitaAani(_nro);
	}
	public virtual Action Adapt(Action<int>
	callback, int
	value)
	{
		// Wraps the callback and value in an AdaptClosure, so a parameterless Action can call
		// callback(value).
		return new Action(new AdaptClosure(callback, value).Invoke);
	}
	public virtual void Main()
	{
	}
	[Serializable]
	internal class AdaptClosure
	{
		internal Action<int> callback;
		internal int value;
		public AdaptClosure(Action<int> callback, int value)
		{
			this.callback = callback;
			this.value = value;
		}
		public void Invoke()
		{
			callback(value);
		}
	}
}
[Serializable]
public class AlienTaulu : MonoBehaviour
{
	public VarastoSpriteAnim spriteAnim;
	public virtual void Start()
	{
		Toiminta();
	}
	public virtual void Toiminta()
	{
		// Toiminta is only called from Start, so a spin starts at most once, and only if the
		// animation is not already running.
		if (spriteAnim.OnkoKaynnissa())
		{
			return;
		}
		StartCoroutine_Auto(PyoritaAnimaatio());
	}
	public virtual IEnumerator PyoritaAnimaatio()
	{
		spriteAnim.PysaytaValittomasti();
		// Each spin uses a random speed between 0.06 and 0.1 and runs for 0.5 to 3 s before
		// stopping.
		spriteAnim.animNopeus = UnityEngine.Random.Range(0.06f, 0.1f);
		spriteAnim.Kaynnista();
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 3f));
		spriteAnim.PysaytaValittomasti();
	}
	public virtual void Main()
	{
	}
}
[Serializable]
public class AvaruusKasvi : FadeAnim
{
	public override IEnumerator Anim()
	{
		for (; ; )
		{
			// Pulses alpha 0.1→1→0.1, one second each way, for as long as the object stays
			// enabled.
			yield return StartCoroutine_Auto(Fade(0.1f, 1f, 1f));
			yield return StartCoroutine_Auto(Fade(1f, 0.1f, 1f));
		}
	}
}
[Serializable]
public class BadgeKaappi : MonoBehaviour
{
	public SpriteRenderer[] sr;
	public TextMesh kymppiTeksti;
	public Transform kymppiTekstiTr;
	private PeliController pc;
	private bool inited;
	public virtual void Aseta(int _prestige)
	{
		for (int i = 0; i < sr.Length; i++)
		{
			// The first _prestige renderers are shown. For example, 3 with five renderers shows
			// indexes 0 to 2.
			sr[i].enabled = _prestige > i;
		}
		// Below 10 the text is empty. From 10 up the number is shown, clamped to 999, so 1500
		// displays as 999.
		kymppiTeksti.text = _prestige < 10
			? string.Empty
			: RuntimeServices.op_Addition(string.Empty, Mathf.Clamp(_prestige, 10, 999));
		if (_prestige >= 10)
		{
			// Values of 100 or more get the smaller scale. Below 10 the scale is left unchanged.
			float scaleXY = _prestige < 100
				? 0.008478f
				: 0.00665f;
			kymppiTekstiTr.localScale = new Vector3(scaleXY, scaleXY, 1f);
		}
		// Marks the badges as set, so Start skips its own lookup if Aseta ran before Start.
		inited = true;
	}
	public virtual void Start()
	{
		if (inited)
		{
			return;
		}
		if (GameObject.Find("PeliController") != null)
		{
			pc = (PeliController)((UnityEngine.GameObject)UnityEngine.GameObject.Find("PeliController")).GetComponent(typeof(PeliController));
			// The player's own count is set first. It is replaced by the stranger's count in
			// BegChat away from the player's own storage, or by the chosen friend's count in
			// VarastoKaveri.
			Aseta(pc.HaePrestigeKerrat());
			if (pc.paikkatila == PaikkaTilat.BegChat && !pc.BegChatOllaankoOmassaVarastossa())
			{
				Aseta(pc.HaeStrangerinPrestigeKerrat());
			}
			else if (pc.paikkatila == PaikkaTilat.VarastoKaveri)
			{
				Aseta(pc.HaeValittuKaveri().prestigekerrat);
			}
		}
		else
		{
			// With no PeliController object in the scene, one badge is shown.
			Aseta(1);
		}
	}
	public virtual void Main()
	{
	}
}
[Serializable]
public class FadeAnim : MonoBehaviour
{
	protected SpriteRenderer sr;
	private Transform tr;
	public virtual void Awake()
	{
		sr = (SpriteRenderer)((UnityEngine.Component)this).GetComponent(typeof(SpriteRenderer));
		tr = (Transform)((UnityEngine.Component)this).GetComponent(typeof(Transform));
	}
	/// <summary>
	/// Default loop: alpha jumps back to 1 and fades to 0.1 over 1 s, repeatedly.
	/// </summary>
	public virtual IEnumerator Anim()
	{
		for (; ; )
			yield return StartCoroutine_Auto(Fade(1f, 0.1f, 1f));
	}
	/// <summary>
	/// Each frame advances t by deltaTime and applies LinearLiike(t, start, change, duration) to
	/// alpha only, keeping RGB. The final assignment lands exactly on loppu. If kesto is 0 or less,
	/// the loop is skipped and alpha is set at once.
	/// </summary>
	public virtual IEnumerator Fade(float alku, float loppu, float kesto)
	{
		float t = 0;
		float c = loppu - alku;
		while (t < kesto)
		{
			float ny = Tietoja.LinearLiike(t, alku, c, kesto);
			sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, ny);
			t += Time.deltaTime;
			yield return null;
		}
		sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, loppu);
	}
	/// <summary>
	/// Same as Fade, but uses the QuadrEasingOut curve.
	/// </summary>
	public virtual IEnumerator FadeMehustus(float alku, float loppu, float kesto)
	{
		float t = 0;
		float c = loppu - alku;
		while (t < kesto)
		{
			float ny = Tietoja.QuadrEasingOut(t, alku, c, kesto);
			sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, ny);
			t += Time.deltaTime;
			yield return null;
		}
		sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, loppu);
	}
	/// <summary>
	/// Moves x and y over kesto with the same timing as Fade, keeping z, and snaps to loppu at the
	/// end.
	/// </summary>
	public virtual IEnumerator Liiku(Vector2
	alku, Vector2
	loppu, float kesto)
	{
		float t = 0;
		Vector2 c = new Vector2(loppu.x - alku.x, loppu.y - alku.y);
		while (t < kesto)
		{
			float nx = Tietoja.LinearLiike(t, alku.x, c.x, kesto);
			float ny = Tietoja.LinearLiike(t, alku.y, c.y, kesto);
			tr.position = new Vector3(nx, ny, tr.position.z);
			t += Time.deltaTime;
			yield return null;
		}
		tr.position = new Vector3(loppu.x, loppu.y, tr.position.z);
	}
	/// <summary>
	/// sr is fetched here as well, because these setters may be called on an inactive object whose
	/// Awake has not yet run, as the banner sequence does.
	/// </summary>
	public virtual void AsetaKuva(Sprite kuva)
	{
		if (sr == null)
		{
			sr = (SpriteRenderer)((UnityEngine.Component)this).GetComponent(typeof(SpriteRenderer));
		}
		sr.sprite = kuva;
	}
	public virtual void AsetaVari(Color vari)
	{
		if (sr == null)
		{
			sr = (SpriteRenderer)((UnityEngine.Component)this).GetComponent(typeof(SpriteRenderer));
		}
		sr.color = vari;
	}
	/// <summary>
	/// Every enable starts Anim. Subclasses that override OnEnable with an empty body only animate
	/// when started from outside.
	/// </summary>
	public virtual void OnEnable()
	{
		StartCoroutine_Auto(Anim());
	}
	public virtual void Main()
	{
	}
}
[Serializable]
public class TahdenlentoGarage : MonoBehaviour
{
	public SpriteAnimaatio spriteAnim;
	public Transform tr;
	public virtual void Start()
	{
		StartCoroutine_Auto(Toiminta());
	}
	public virtual IEnumerator Toiminta()
	{
		for (; ; )
		{
			Tapahtuma();
			yield return new WaitForSeconds(UnityEngine.Random.Range(1.2f, 5f));
		}
	}
	public virtual void Tapahtuma()
	{
		// Picks a random local spot inside a fixed box and a random horizontal flip, then starts
		// the sprite animation. Toiminta repeats this every 1.2 to 5 s.
		tr.localPosition = new Vector3(UnityEngine.Random.Range(-0.85f, 0.85f), UnityEngine.Random.Range(-0.214f, 0.247f), tr.localPosition.z);
		tr.localScale = new Vector3((UnityEngine.Random.Range(0, 2) != 0
			? 1f
			: -1f), tr.localScale.y, tr.localScale.z);
		spriteAnim.Kaynnista();
	}
	public virtual void Main()
	{
	}
}
[Serializable]
public class YmparistoKuvaPalkki : FadeAnim
{
	public override IEnumerator Anim()
	{
		// A fade with equal start and end sets alpha to 0.882 almost at once. It then holds 1.5 s
		// and fades to 0 over 1.2 s.
		yield return StartCoroutine_Auto(FadeMehustus(0.882f, 0.882f, 0.01f));
		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine_Auto(FadeMehustus(0.882f, 0, 1.2f));
	}
	public override void OnEnable()
	{
	}
}
[Serializable]
public class YmparistoKuvaTeksti : FadeAnim
{
	public override IEnumerator Anim()
	{
		// Fades 0.3→1 in 0.4 s, holds 1.1 s, then fades out over 1.2 s, 2.7 s in all.
		yield return StartCoroutine_Auto(FadeMehustus(0.3f, 1f, 0.4f));
		yield return new WaitForSeconds(1.1f);
		yield return StartCoroutine_Auto(FadeMehustus(1f, 0, 1.2f));
	}
	public override void OnEnable()
	{
	}
}
[Serializable]
public class iPhoneXSiirtaja : MonoBehaviour
{
	public CameraControl cc;
	public Vector3 siirrettavaMaara;
	public bool uiElement;
	private Transform tr;
	public virtual IEnumerator Start()
	{
		// Waits one frame before finding cc and checking it.
		yield return null;
		if (cc == null)
		{
			cc = (CameraControl)((UnityEngine.GameObject)UnityEngine.GameObject.Find("Main Camera")).GetComponent(typeof(CameraControl));
		}
		if (cc.IPhoneX())
		{
			if (!uiElement)
			{
				tr = (Transform)((UnityEngine.Component)this).GetComponent(typeof(Transform));
				// The offset is added once to the world position, in both branches.
				tr.position = (tr.position + siirrettavaMaara);
			}
			else
			{
				RectTransform rTr = (RectTransform)((UnityEngine.GameObject)((UnityEngine.Component)this).gameObject).GetComponent(typeof(RectTransform));
				((Transform)rTr).position = (new Vector3(((Transform)rTr).position.x, ((Transform)rTr).position.y, ((Transform)rTr).position.z) + siirrettavaMaara);
			}
		}
	}
	public virtual void Main()
	{
	}
}
[Serializable]
public class CloudJSHelper : MonoBehaviour
{
	public UDMerkki cloudUDMerkki;
	public OnMouse loadMouse;
	[HideInInspector]
	public CloudLoadTimer cloudTimer;
	public virtual void Start()
	{
	}
	public virtual void LataaTiedot()
	{
		// Each call that finds the key adds another CloudLoadTimer component and points cloudTimer
		// at the newest one.
		if (PlayerPrefs.HasKey("CloudLoadTimer"))
		{
			CloudLoadTimer timer = (CloudLoadTimer)((UnityEngine.GameObject)((UnityEngine.Component)this).gameObject).AddComponent(typeof(CloudLoadTimer));
			cloudTimer = timer;
			cloudTimer.Init("CloudLoadTimer", PlayerPrefs.GetInt("CloudLoadTimer"));
		}
	}
	public virtual void PaivitaAikaero(int
	ero, bool
	jatketaankoPelia)
	{
		// When play is not continuing, the timer is loaded first. A positive ero is then
		// subtracted, so 300 s left with ero 120 leaves 180, while an ero of 0 or less changes
		// nothing.
		if (!jatketaankoPelia)
		{
			LataaTiedot();
		}
		if (cloudTimer != null && ero > 0)
		{
			cloudTimer.aikaaJaljella = (cloudTimer.aikaaJaljella - ero);
		}
	}
	public virtual void JSHelperAsetaCloudMerkki(int
	prestige)
	{
		cloudUDMerkki.AsetaPrestige(prestige);
	}
	public virtual void AsetaLoadMousePaalla(bool
	paalla)
	{
		loadMouse.AsetaPaalla(paalla);
	}
	public virtual void OnTimerValmis()
	{
	}
	public virtual int CloudTimerAikaaJaljella()
	{
		// Reports 0 when no timer has been created.
		return cloudTimer != null
			? cloudTimer.aikaaJaljella
			: 0;
	}
	public virtual void Main()
	{
	}
}
