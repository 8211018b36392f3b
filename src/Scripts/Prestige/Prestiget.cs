/*
 * Level multipliers: the base looks up kertoimet by level and returns 1 past its end, while
 * CoinPrestige returns level + 1.
 */
using UnityEngine;

[System.Serializable]
public class Prestiget {
    public float[] kertoimet;
    
    public virtual float HaeKerroin(int level) {
        if (level >= kertoimet.Length) return 1;
        
        return kertoimet[level];
    }
}

[System.Serializable]
public class CoinPrestige : Prestiget {
    public override float HaeKerroin(int level) {
        Debug.Log("abc");
        return level + 1;
    }
}
