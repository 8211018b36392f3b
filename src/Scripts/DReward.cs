using UnityEngine;
using System;

// Second-round art of a daily reward square (DailyReward.tier2Rewardit).
[Serializable]
public class DReward {
	public Sprite sprite;
	public Vector2 uusiKoko;
	public Vector2 uusiPaikka;
}
