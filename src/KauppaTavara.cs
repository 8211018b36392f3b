/*
 * Tracks a shop item's bought level against its lvlTiedot table. level counts purchased upgrades,
 * and most getters read the entry at index level, which is the next upgrade, or level - 1 once
 * maxLevel is set. maxLevel is cached, so Start, LevelUp or AsetaLevel must run after level
 * changes before the getters give correct results. The Alusta overloads write fields of existing
 * lvlTiedot entries directly.
 */
using UnityEngine;
using System;

[Serializable]
public class KauppaTavara {
	public string nimi;
	public bool luottokortteina;
	public int level;
	public LevelTiedot[] lvlTiedot;
	
	public string[] nimet;
	
	public Sprite[] spritet;
	
	/// <summary>
	/// True when level equals lvlTiedot.Length. For example, with three entries and level 3, the
	/// getters read index 2 instead of index 3.
	/// </summary>
	bool maxLevel;
	
	public virtual void  Start (){
		if(level == lvlTiedot.Length) maxLevel = true;
	}
	
	public virtual void  LevelUp (){
		level += 1;
		if(level == lvlTiedot.Length) maxLevel = true;
	}
	
	public virtual void  AsetaLevel ( int uusiLevel  ){
		level = uusiLevel;
		maxLevel = (level == lvlTiedot.Length);
	}
	
	public virtual String HaeTiedot (){
		if(maxLevel)
			return lvlTiedot[level - 1].tiedot;
		else 
			return lvlTiedot[level].tiedot;
	}
	
	public virtual long HaeHinta (){
		if(maxLevel)
			return lvlTiedot[level - 1].hinta;
		else 
			return lvlTiedot[level].hinta;
	}

	
	public virtual float HaeLisa (){
		if(maxLevel)
			return lvlTiedot[level - 1].lisa;
		else
			return lvlTiedot[level].lisa;
	}
	
	public virtual float HaeLisaIndeksilta ( int ind  ){
		return lvlTiedot[ind].lisa;
	}
	
	/// <summary>
	/// Sums the bonuses of bought levels only, indices 0 to level - 1. For example, level 2 adds
	/// entries 0 and 1.
	/// </summary>
	public virtual float HaeLisienSumma (){
		var lisa = 0f;
		
		for(var i = 0; i < level; i++)
		{
			lisa = lisa + lvlTiedot[i].lisa;
		}
		
		return lisa;
		
	}
	
	public virtual String HaeNimi (){
		// nimet uses the same indexing as lvlTiedot, and an empty array returns null instead of
		// indexing.
		if(nimet.Length != 0)
		{
			if(maxLevel)
				return nimet[level - 1];
			else 
				return nimet[level];
		}
		else return null;
	}
	
	public virtual Sprite HaeSprite (){
		// spritet follows the same rule: max-level fallback, or null when the array is empty.
		if(spritet.Length != 0)
		{
			if(maxLevel)
				return spritet[level - 1];
			else 
				return spritet[level];
		}
		else return null;
	}
	
	public virtual bool OnkoMaxLevel (){
		return maxLevel;
	}
	
	// Mitkä ovat levelistä tietoja
	public virtual int HaeVaadittavaLevel ()
	{
		if(maxLevel)
			return lvlTiedot[level - 1].unlockedAtLevel;
		else 
			return lvlTiedot[level].unlockedAtLevel;
	}
	
	public virtual int HaeVaadittavaYmparistoLevel ()
	{
		if(maxLevel)
			return lvlTiedot[level - 1].unlockedAtKerjayspaikka;
		else 
			return lvlTiedot[level].unlockedAtKerjayspaikka;
	}
	
	// Alustetaan parhaan laitteen tiedot
	public virtual void  Alusta ( string _nimi, int _level, String _tiedot, int _hinta, float _lisa  ){
		// "tyhja" acts as a marker that leaves nimi unchanged; the overloads without a name pass
		// it for that purpose.
		if(_nimi != "tyhja") nimi = _nimi;
		lvlTiedot[_level].tiedot = _tiedot;
		lvlTiedot[_level].hinta = _hinta;
		lvlTiedot[_level].lisa = _lisa;
	}
	
	public virtual void  Alusta ( int _level, String _tiedot  ){
		lvlTiedot[_level].tiedot = _tiedot;
	}
	
	public virtual void  Alusta ( string _nimi, int _level, String _tiedot, int _hinta  ){
		Alusta(_nimi, _level, _tiedot, _hinta, 0);
	}
	
	public virtual void  Alusta ( int _level, String _tiedot, int _hinta  ){
		Alusta("tyhja", _level, _tiedot, _hinta, 0);
	}
}
