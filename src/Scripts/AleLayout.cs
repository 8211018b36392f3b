using UnityEngine;
using System;

// The look of one seasonal sale (JouluMuutokset.MuutaAle).
[Serializable]
public class AleLayout {
	public Sprite alaosa;
	public Sprite keskiosa;
	public Sprite ostonappi;
	public Sprite valikkonappi;
	public Sprite[] aleSpritet;
	public Color tekstivari;
	public GameObject ylaosaObj;
}
