/*
 * Serializable data for loot entries and levelled upgrades, with one ImperiumUpgradeTiedot per
 * level.
 */
using UnityEngine;

[System.Serializable]
public class VCLoot{
	public int maara;
	public float tn;

	public VCLoot(){

	}
}

[System.Serializable]
public class ImperiumUpgrade{

	public string nimi;
	public int level;
	public int unlockLvl;
	public ImperiumKauppaObj kauppaObj;
	public ImperiumUpgradeTiedot[] tiedot;



	public ImperiumUpgrade(){
		
	}

	/// <summary>
	/// At max level it only logs a warning and leaves level unchanged.
	/// </summary>
	public virtual void LevelUp(){
		if(OnkoMaxLevel()){
			Debug.LogWarning("Upgradettu paahan asti!");
			return;
		}
		level ++;
	}

	/// <summary>
	/// Returns the data for the next level to buy. At max it returns the last entry instead, so
	/// with 3 entries and level 3 you get tiedot[2].
	/// </summary>
	public virtual ImperiumUpgradeTiedot HaeNLvlTiedot(){
		return OnkoMaxLevel() ? tiedot[level-1] : tiedot[level];
	}
	public virtual bool OnkoMaxLevel(){
		return level < tiedot.Length ? false : true;
	}
}

[System.Serializable]
public class ImperiumUpgradeTiedot{

	public long hinta;
	public bool onkoVC;

	public string description;

	public ImperiumUpgradeTiedot(){
	
	}

}
