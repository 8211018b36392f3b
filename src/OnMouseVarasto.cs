/*
 * Handles clicks on a storage furnishing item: each click flips a toggle state and triggers the
 * behaviour chosen by animTyyppi. That behaviour can be a looping animation, a pair of swapped
 * objects, or an action on a companion component. On the first click the item finds the Varasto
 * controller and registers itself under its category index. While the controller is in BegChat
 * state, each click is also forwarded to the Network object.
 */
using UnityEngine;


[System.Serializable]
public class OnMouseVarasto : MonoBehaviour
{
	
	public VarastoSpriteAnim anim;
	public VarastoMouseTyypit animTyyppi = VarastoMouseTyypit.edestakas;
	public VarastoSisustusTyypit kategoria = VarastoSisustusTyypit.auto;
    [Header("Jos edestakasPoispaalta")] 
    public GameObject poisotettava=null;
    public GameObject poisotettava2=null;
	/// <summary>
	/// Starts false, so the first click switches things on; it flips on every Toiminta call,
	/// whatever the type.
	/// </summary>
	bool edestakasKohta=false;
	VarastoControl varasto;
    int kategoriaInd;
	
	public virtual void OnMouseDown() 
	{
		// If no Varasto object exists yet, registration is tried again on the next click.
		if (varasto == null)
			Rekisteroi();
		if (varasto != null  &&  varasto.pc.paikkatila == PaikkaTilat.BegChat)
			GameObject.Find("Network").SendMessage( "LahetaVarastoOnMouse", kategoriaInd );
		Toiminta();
	}
	
	public virtual void Rekisteroi() 
	{
		if (GameObject.Find("Varasto") == null)
			return;
		varasto = (VarastoControl)GameObject.Find("Varasto").GetComponent( typeof(VarastoControl) );
		// The enum value serves as the category index given to Varasto.
		kategoriaInd = (int)kategoria;
		varasto.RekisteroiOnMouseSisustus(this, kategoriaInd);
	}
	
	public virtual void Toiminta() 
	{
		Toiminta( false );
	}
	
	/// <summary>
	/// begchatista matters only for jumpingJack, which then skips its action, but the toggle still
	/// flips.
	/// </summary>
	public virtual void Toiminta(bool begchatista) 
	{
		edestakasKohta = !edestakasKohta;
		
		if (animTyyppi == VarastoMouseTyypit.edestakas)
		{
			if( edestakasKohta )
				anim.Kaynnista();
			else
				anim.PysaytaJaVaihdaTyhja();
		}
        else if (animTyyppi == VarastoMouseTyypit.edestakasPoispaalta)
        {
            // Exactly one of the two objects is shown: the first click hides poisotettava and
            // shows poisotettava2, and the next click reverses this.
            poisotettava.SetActive(!edestakasKohta);
            poisotettava2.SetActive(edestakasKohta);
        }
        else if (animTyyppi == VarastoMouseTyypit.vainKerranPaalle)
        {
            // This gives the same result every time, so repeated clicks change nothing.
            poisotettava.SetActive(false);
            poisotettava2.SetActive(true);
        }
		else if (animTyyppi == VarastoMouseTyypit.biljardi)
			((BilisOnMouse)GetComponent( typeof(BilisOnMouse) )).ToimintaBilis();
		else if (animTyyppi == VarastoMouseTyypit.pelikone)
			StartCoroutine(((PelikoneToiminta)GetComponent( typeof(PelikoneToiminta) )).ToimintaPelikone());
		else if (animTyyppi == VarastoMouseTyypit.maalaus)
			((MaalausToiminta)GetComponent( typeof(MaalausToiminta) )).ToimintaMaalaus();
		else if (animTyyppi == VarastoMouseTyypit.kajarit)
		{
            poisotettava.SetActive(!edestakasKohta);
            poisotettava2.SetActive(edestakasKohta);
            ((KajaritToiminta)GetComponent( typeof(KajaritToiminta) )).Toiminta();
		}
		else if (animTyyppi == VarastoMouseTyypit.piano)
			((PianoToiminta)GetComponent( typeof(PianoToiminta) )).Toiminta();
		else if (animTyyppi == VarastoMouseTyypit.aaniTN)
			((VarastoAaniTN)GetComponent( typeof(VarastoAaniTN) )).Toiminta();
        else if (animTyyppi == VarastoMouseTyypit.taikaArkku)
        {
            poisotettava.SetActive(!edestakasKohta);
            poisotettava2.SetActive(edestakasKohta);
            ((TaikaArkkuToiminta)GetComponent(typeof(TaikaArkkuToiminta))).Toiminta(edestakasKohta);
        }
        else if (animTyyppi == VarastoMouseTyypit.hackingMachine)
        {
            poisotettava.SetActive(!edestakasKohta);
            poisotettava2.SetActive(edestakasKohta);
            ((HackingMachineToiminta)GetComponent( typeof(HackingMachineToiminta) )).Toiminta(edestakasKohta);
        }
		else if (animTyyppi == VarastoMouseTyypit.jumpingJack)
		{
			if( !begchatista )
				((JumpingJackToiminta)GetComponent( typeof(JumpingJackToiminta) )).Toiminta();
		}
		else if (animTyyppi == VarastoMouseTyypit.alienTaulu)
			((AlienTaulu)GetComponent( typeof(AlienTaulu) )).Toiminta();
		else if (animTyyppi == VarastoMouseTyypit.avaruusMikro)
			((AvaruusMikroToiminta)GetComponent( typeof(AvaruusMikroToiminta) )).Toiminta();
				
	}
}
