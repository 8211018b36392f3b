/*
 * Makes a group of UI images act like radio buttons: the pressed index shows its pressed sprite
 * and every other image its normal one.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]

public class ToggleObjekti 
{
	public Image sr;
	public Sprite normaaliSprite,painettuSprite;
}

[System.Serializable]
public class ToggleGroupOma : MonoBehaviour
{
	
	public ToggleObjekti[] togglet;
	
	public virtual void OnToggleDown(int nro)
	{
	
		for(int i=0; i<togglet.Length ; i++)
			if( i == nro )
				togglet[i].sr.sprite = togglet[i].painettuSprite;
			else
				togglet[i].sr.sprite = togglet[i].normaaliSprite;

	}
	
}
