/*
 * Holds an inspector-set array of Prestiget multiplier tables; Awake does nothing.
 */
using UnityEngine;

[System.Serializable]
public class PrestigeControl : MonoBehaviour {
    public Prestiget[] prestige;
    
    public virtual void Awake() {
        
    }
}
