/*
 * Extends OnMouse so pressing also tints the extra renderers in lisatummennettavat, and releasing
 * returns them to white.
 */
using UnityEngine;
using System;
 
[System.Serializable]
public class OnMouseTummennus : OnMouse {


	public Renderer[] lisatummennettavat;
	
	

	public OnMouseTummennus() {
	}
	


	public override void OnMouseDown() {
		base.OnMouseDown();
		this.TummennaLisaRends();
	}
	


	public override void OnMouseUp() {
		base.OnMouseUp();
		this.TummennaLisaRendsTakaisin();
	}
	


	public virtual void TummennaLisaRends() {
		var tummaColor = new Color();
		// The tint depends on the inherited animTila: tummennus gives half grey at 0.8 alpha, and
		// tummennus2 gives a lighter, opaque grey. Any other state keeps the default color, all
		// zeros.
		if(this.animTila == animTilat.tummennus) tummaColor = new Color(0.5f, 0.5f, 0.5f, 0.8f); else if(this.animTila == animTilat.tummennus2) tummaColor = new Color(0.59f, 0.59f, 0.59f, 1);
		for(int i = 0; i < lisatummennettavat.Length; i++) {
			lisatummennettavat[i].material.color = tummaColor;
		}
	}
	


	public virtual void TummennaLisaRendsTakaisin() {
		for(int i = 0; i < lisatummennettavat.Length; i++) {
			lisatummennettavat[i].material.color = new Color(1, 1, 1, 1);
		}
	}


}
