/*
 * Parses a semicolon-separated string holding level, prestige count and lastModified text. inited
 * is set only when exactly three parts are found.
 */
using UnityEngine;
using System;
 
[System.Serializable]
public class SaveGameMetadataJS {


	public int level;
	public int prestigeKerrat;
	public string lastModified;
	[HideInInspector]
	public bool inited;
	
	

	public SaveGameMetadataJS(string str) {
		lastModified = string.Empty;
		var s = str.Split(";"[0]);
		if(s.Length != 3) Debug.LogError("Virhe splittauksessa SaveGameMetadataJS!"); else {
			// An unparsable number is logged and falls back to 0, but inited still becomes true.
			if(!int.TryParse(s[0], out level)) {
				Debug.LogError("Parse error");
				this.level = 0;
			}
			if(!int.TryParse(s[1], out prestigeKerrat)) {
				Debug.LogError("Parse error");
				prestigeKerrat = 0;
			}
			lastModified = s[2];
			inited = true;
		}
	}


}
