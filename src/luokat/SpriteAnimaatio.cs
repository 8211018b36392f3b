// Spriteanimaatioluokka, joka animoi spriteä valitsemienne asetusten mukaisesti

[System.Serializable]
public class SpriteAnimaatio : UnityEngine.MonoBehaviour {
	public UnityEngine.Sprite[] spritet; // Animaatiossa näytettävät spritet		
	
	public System.Single animNopeus = 0.1f; // Montako sekuntia sprite on paikoillaan
	public System.Single delayPaadyssa; // Kun animaatio lakkaa, odotetaan paikoillaan yhtä monta sekuntia
	public System.Boolean aloitaAlussa = true; // Aloitetaanko animaatio heti
	public System.Int32 kierrokset; // Kuinka monta kierrosta animaatio "pyörii". Uusi kierros alkaa aina kun listan viimeinen sprite on näytetty. 0 jos ei haluta vahtia kierroksien määrää.
	
	private System.Int32 i; // Spriten vaihtamisen indeksi
	private System.Int32 pituus; // Spritelistan pituus koodissa
	
	private UnityEngine.SpriteRenderer rend; // Koodin "käyttämä" spriterenderoija 
	private System.Int32 menneetKierrokset;
	private System.Boolean animKaynnissa; // Jos halutaan tietää, onko animaatio käynnissa

	// Haetaan spriterenderoija samasta objektista
	public virtual void Awake () {
		this.rend = (UnityEngine.SpriteRenderer) this.GetComponent (typeof (UnityEngine.SpriteRenderer));
	}
	
	// Start-metodi, jota Unity ajaa ennen ensimmäistä kuvaa
	public virtual void Start () {
		this.Init ();
		
		if (this.aloitaAlussa == true) {
			this.Kaynnista ();
		}
	}

	// Init-metodi, joka laskee spritelistan pituuden
	public virtual void Init () {
		this.pituus = this.spritet.Length;
	}
	
	// Animaation käynnistys
	public virtual void Kaynnista () {
		if (this.animKaynnissa == false) {
			this.menneetKierrokset = 0;
			// The flag blocks a second InvokeRepeating. It stays true after Pysayta until
			// VaihdaAlkuperaiseen has run, so Kaynnista does nothing in that time.
			this.InvokeRepeating ("VaihdaSprite", this.animNopeus, this.animNopeus);
		}
		
		this.animKaynnissa = true;
	}
	
	// Animaation pysäytys, ja listan ensimmäinen sprite palautetaan animNopeus-viiveen jälkeen
	public virtual void Pysayta () {
		this.CancelInvoke ("VaihdaSprite");
		this.Invoke ("VaihdaAlkuperaiseen", this.animNopeus);
	}
	
	// Spritevaihtelu InvokeRepeatilla -> jos delay on suurempi kuin 0, otetaan se huomioon, kun vaihdetaan kierrosta
	public virtual void VaihdaSprite () {
		this.rend.sprite = this.spritet[this.i]; // Spriterenderoija -> spriteksi määriteltyjen spritejen listasta indeksinä
		this.i++; // Indeksiä kierrosta varten
		
		// Jos indeksi on sama kuin lista sprite, siirrytään seuraavaan kierrokseen
		if (this.i == this.pituus){
			this.i = 0; // takaisin 0 indeksi
			this.menneetKierrokset++; 
			
			if (this.kierrokset > 0 && this.menneetKierrokset >= this.kierrokset) {
				this.Pysayta ();
			} else if (this.delayPaadyssa > 0) {
				// The last sprite stays for delayPaadyssa + animNopeus. With 0.1 and 1, the next
				// round starts 1.1 s later.
				this.CancelInvoke ("VaihdaSprite");
				this.InvokeRepeating ("VaihdaSprite", this.delayPaadyssa + this.animNopeus, this.animNopeus);
			}
		}
	}
	
	// Nopea koodi aloittelijalle :D -> Spriteanimaatio pysähtyy, ja vaihdetaan spriteksi, joka on ollut listan ekana
	public virtual void VaihdaAlkuperaiseen () {
		this.rend.sprite = this.spritet[0];
		this.animKaynnissa = false;
	}

	// Asetetaan spriteksi... numero spritet listalta
	public virtual void AsetaSprite (System.Int32 nro) {
		this.rend.sprite = this.spritet[nro];
	}

	// Määritetään uudet spritet -> niitä voi vaihtaa koodissa animaation keskellä!
	public virtual void VaihdaSpritet (UnityEngine.Sprite[] uudetSpritet) {
		this.spritet = uudetSpritet;
		this.pituus = uudetSpritet.Length;
		// A shorter new list would leave i past its end, so the round starts over.
		if (this.i >= this.pituus) {
			this.i = 0;
		}
	}

	// Moneen kertaan luomani sprite -himmennysrutiini enumeraattorin kanssa
	public virtual System.Collections.IEnumerator FadeOutSr (System.Single fadeKesto) {
		// Alpha starts from 1 whatever it was before. Each frame takes deltaTime/fadeKesto off, so
		// with fadeKesto 0.5 at 60 frames a second it reaches 0 in about 30 frames.
		System.Single t = 1.0f;
		
		while (this.rend.color.a > 0) {
			this.rend.color = new UnityEngine.Color (this.rend.color.r, this.rend.color.g, this.rend.color.b, t);
			t -= UnityEngine.Time.deltaTime / fadeKesto;
			yield return null;
		}
	}
		
	
	
		
	// Palauttaa kaikki muuttujat alkuperäisiksi
	public virtual void Nollaa () {
		if (animKaynnissa) {
			this.CancelInvoke ("VaihdaSprite");
		}

		this.animKaynnissa = false;
		// spritet is null after this, so it must be set again, for example with VaihdaSpritet,
		// before the animation runs.
		this.spritet = null;
		this.animNopeus = 0.1f;
		this.delayPaadyssa = 0;
		this.aloitaAlussa = true;
		this.kierrokset = 0;
		this.menneetKierrokset = 0;
		this.i = 0;
	}

}
