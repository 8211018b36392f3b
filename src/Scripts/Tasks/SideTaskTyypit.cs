/*
 * A task variant that also carries a clothing code, a story text and a flag that keeps it out of
 * daily tasks.
 */
using System;
using UnityEngine;

[Serializable]
public class SideTaskTyypit : Task
{
	public string vKoodi = "0,0,0,0,0,0,0";
	
	[Multiline]
	public string tarina = string.Empty;
	
	public bool eiDailyTask;
}
