/*
 * Gift button that starts greyed out and ignores presses until SaaPainaa arms it; once armed, it
 * shows full colour and enables the linked UI buttons. A press disarms it, greying it and
 * disabling those buttons, then calls pc.LahetaGift.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class OnMouseGift : MonoBehaviour
{
    public Button[] muutGiftButtonit;

    private SpriteRenderer sRend;
    private PeliController pc;

    private bool painettu = true;

    public virtual void Awake()
    {
        pc = (PeliController) GameObject.Find("PeliController").GetComponent(typeof(PeliController));
        sRend = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
        sRend.color = new Color32(173,173,173,255);
    }

    public virtual void SaaPainaa()
    {
        painettu = false;
        sRend.color = new Color(1f, 1f, 1f, 1f);
        for (int i = 0; i < muutGiftButtonit.Length; i++) muutGiftButtonit[i].interactable = true;
        // Arming while pc.setelit is 0 or below disarms the button again at once.
        if(pc.setelit <= 0) AsetaPainettu();
    }

    public virtual void OnMouseDown()
    {
        if (painettu) return;
        AsetaPainettu();
        pc.LahetaGift();
    }

    public virtual void AsetaPainettu()
    {
        painettu = true;
        sRend.color = new Color32(173, 173, 173, 255);
        for (int i = 0; i < muutGiftButtonit.Length; i++) muutGiftButtonit[i].interactable = false;
    }
}
