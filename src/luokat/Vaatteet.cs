/// <summary>
/// Serializable data holders for clothing items (sprite, name, unlock state, price, unlock text),
/// with Vartalot adding per-body sprite sets for legs, shoes, beards and hats.
/// </summary>
[System.Serializable]
public class Vaatteet {
  public UnityEngine.Sprite sprite;
  public System.String nimi;
  public System.Boolean avattu;
  public System.Int64 hinta;
  public System.String unlockteksti;
  public System.Boolean variMahdollisuus;
  public System.Boolean vainMiehille;
  private System.Int32 ind;
}

[System.Serializable]
public class Vartalot : Vaatteet {
  public UnityEngine.Sprite paaSprite;
  public UnityEngine.Sprite[] omatJalat;
  public UnityEngine.Sprite[] omatKengat;
  public UnityEngine.Sprite[] omatParrat;
  public UnityEngine.Sprite[] omatHatut;
}
