// Skaalaa tekstiä sen pituuden mukaan, jotta se mahtuu paikoilleen!

[System.Serializable]
public class TekstiSkaalaaja2 : UnityEngine.MonoBehaviour {
	public UnityEngine.TextMesh teksti;
	public UnityEngine.Transform tr;
	public System.Boolean uudetAsetukset;
	/// <summary>
	/// Captured once by Init from the transform's x scale and used as the base for both axes in the
	/// new settings branch, so repeated calls scale from the original size instead of compounding.
	/// </summary>
	private System.Single alkuKoko;
	
	private System.Boolean inited;

	// Alkuasetukset tietenkin...
	public virtual void Init () {
		this.alkuKoko = this.tr.localScale.x;
		this.inited = true;
	}
	
	// Asetetaan teksti ja sen koko tekstin pituuden avulla...
	public virtual void AsetaTeksti (System.String _teksti) {
		this.teksti.text = _teksti;		
		
		// Old settings use fixed absolute scales and leave the scale untouched for texts of six
		// characters or fewer, so an earlier shrink stays in place.
		if (this.uudetAsetukset == false) {
			
			if (_teksti.Length > 8) {
				this.tr.localScale = new UnityEngine.Vector2 (0.03f, 0.03f);
			} else if (_teksti.Length > 7) {
				this.tr.localScale = new UnityEngine.Vector2 (0.032f, 0.032f);
			} else if (_teksti.Length > 6) {
				this.tr.localScale = new UnityEngine.Vector2 (0.035f, 0.035f);
			}
			
		// Uudet asetukset: skaalataan alkuperäisen koon suhteen
		} else {
			if (this.inited == false) this.Init ();
			
			// Example: a 9-character text with alkuKoko 0.04 gives 0.0376 by 0.034, squashing
			// height more than width.
			if (_teksti.Length > 8) {
				this.tr.localScale = new UnityEngine.Vector2 (this.alkuKoko*0.94f, this.alkuKoko*0.85f);
			} else if (_teksti.Length > 7) {
				this.tr.localScale = new UnityEngine.Vector2 (this.alkuKoko*0.96f, this.alkuKoko*0.9f);
			} else if (_teksti.Length > 6) {
				this.tr.localScale = new UnityEngine.Vector2 (this.alkuKoko*0.98f, this.alkuKoko*0.95f);
			} else {
				this.tr.localScale = new UnityEngine.Vector2 (this.alkuKoko, this.alkuKoko);
			}
		}
	}
}
