/*
 * Serializable pair of yLevel and level; the one-argument constructor starts level at 0.
 */
using UnityEngine;

[System.Serializable]
public class PrestigeUnlock {
    public int yLevel;
    public int level;
    
    public PrestigeUnlock(int _ylevel) {
        yLevel = _ylevel;
        level = 0;
    }
    
    public PrestigeUnlock(int _ylevel, int _level) {
        yLevel = _ylevel;
        level = _level;
    }
}
