/*
 * Shared task data: name, description, image, type, target score, a hidden ID and the reward.
 */
using System;
using UnityEngine;

[Serializable]
public class Task
{
	public string nimi;
	
	[Multiline]
	public string desc;
	
	public Sprite kuva;
	
	public TaskTyyppi tyyppi;
	
	public long targetpisteet;
	
	[HideInInspector]
	public string ID;
	
	public TaskPalkinto palkinto;
}
