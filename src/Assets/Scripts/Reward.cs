/*
 * Two serializable data holders, editable in the Unity inspector, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class RewardLaatikko
{
    public Sprite[] spritet;

    public int vaadittavatPaivat;
    public float tekstiGrafiikkaPosY = 1.386f;
}

[System.Serializable]
public class Palkinto 
{
    public long coins;
    public int vc;
    public int arpa;
}
