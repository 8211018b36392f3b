/*
 * Checks the task system of a returning game: points go only to a task of the matching type and
 * stop at its target, a whole count sets the points rather than adding, a reward is claimed once,
 * tasks come back after a quit and restart, the daily task changes on a new day, and a passer-by
 * offers a side task. Slot 0 holds the main task, 1 the side task and 2 the daily task, as the
 * calls to HaeSuoritettavaTask show.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class TaskTests
{
	/// <summary>
	/// Picks the first side task of the given type by its index, sets it up through AlustaSideTask
	/// and returns what now runs in slot 1.
	/// </summary>
	static SuoritettavaTask AloitaSivuTask(PeliController pc, TaskTyyppi tyyppi)
	{
		pc.nSideTask = pc.sivutaskit.FindIndex(s => s.tyyppi == tyyppi);
		pc.AlustaSideTask(false);
		return pc.HaeSuoritettavaTask(1);
	}

	[Fact]
	public void PointsCountOnlyOnTaskOfThatTypeAndCompleteAtTarget()
	{
		PeliController pc = Game.Returning();
		SuoritettavaTask task = AloitaSivuTask(pc, TaskTyyppi.Kolikonheitto);
		// A type the task doesn't track adds nothing, however large the amount.
		pc.TaskPiste(TaskTyyppi.TeeRahaa, 1000L);
		Assert.Equal(0L, task.nPisteet);
		pc.TaskPiste(TaskTyyppi.Kolikonheitto, task.targetpisteet - 1);
		Assert.False(pc.OnkoTaskSuoritettu(1));
		pc.TaskPiste(TaskTyyppi.Kolikonheitto, 1L);
		Assert.True(pc.OnkoTaskSuoritettu(1));
		// Points past the target are cut to it: one short, plus 1, plus 5 leaves exactly
		// targetpisteet.
		pc.TaskPiste(TaskTyyppi.Kolikonheitto, 5L);
		Assert.Equal(task.targetpisteet, task.nPisteet);
	}

	[Fact]
	public void WholeCountSetsPointsOfMainTask()
	{
		PeliController pc = Game.Returning();
		pc.nMainTask = pc.maintaskit.FindIndex(t => t.tyyppi == TaskTyyppi.SaavutaLevel);
		pc.AlustaMainTask();
		SuoritettavaTask task = pc.HaeSuoritettavaTask(0);
		// A short run of the game is enough for the level task to hold 1 point before any call.
		Engine.Run(0.2f);
		Assert.Equal(1L, task.nPisteet);
		pc.TaskPiste(TaskTyyppi.SaavutaLevel, task.targetpisteet - 1, true);
		// With the flag set the count replaces the points, so the repeated call still leaves
		// targetpisteet - 1.
		pc.TaskPiste(TaskTyyppi.SaavutaLevel, task.targetpisteet - 1, true);
		Assert.Equal(task.targetpisteet - 1, task.nPisteet);
		pc.TaskPiste(TaskTyyppi.SaavutaLevel, task.targetpisteet, true);
		Assert.True(pc.OnkoTaskSuoritettu(0));
	}

	[Fact]
	public void RewardIsClaimedOnce()
	{
		PeliController pc = Game.Returning();
		SuoritettavaTask task = AloitaSivuTask(pc, TaskTyyppi.OhikulkijoiltaRahaa);
		pc.TaskPiste(TaskTyyppi.OhikulkijoiltaRahaa, task.targetpisteet);
		int vc = pc.setelit;
		int sivutaskit = PlayerPrefs.GetInt("SideTaskit", 0);
		pc.OtaSuoritettuTask(1);
		// The second claim finds the slot empty: cards and the SideTaskit counter rise once, and
		// nSideTask drops to -1.
		pc.OtaSuoritettuTask(1);
		Engine.Run(2f);
		Assert.Equal(vc + task.palkinto.vc, pc.setelit);
		Assert.Equal(sivutaskit + 1, PlayerPrefs.GetInt("SideTaskit", 0));
		Assert.Null(pc.HaeSuoritettavaTask(1));
		Assert.Equal(-1, pc.nSideTask);
	}

	[Fact]
	public void TasksAreSavedAndLoaded()
	{
		PeliController pc = Game.Returning();
		string prefs = PlayerPrefs.FilePath;
		// The returning save already has main task 0 complete; claiming it moves nMainTask on to
		// 1.
		Assert.True(pc.OnkoTaskSuoritettu(0));
		pc.OtaSuoritettuTask(0);
		Assert.Equal(1, pc.nMainTask);
		SuoritettavaTask task = AloitaSivuTask(pc, TaskTyyppi.OhikulkijoiltaRahaa);
		int ind = pc.nSideTask;
		pc.TaskPiste(TaskTyyppi.OhikulkijoiltaRahaa, 123L);
		Engine.Quit();

		Game.Start(prefs, true);
		Engine.Run(0.5f);
		pc = Game.Get<PeliController>("PeliController");
		Assert.Equal(1, pc.nMainTask);
		Assert.Equal(pc.maintaskit[1].nimi, pc.HaeSuoritettavaTask(0).nimi);
		SuoritettavaTask ladattu = pc.HaeSuoritettavaTask(1);
		Assert.Equal(ind, pc.nSideTask);
		Assert.Equal(task.nimi, ladattu.nimi);
		Assert.Equal(TaskTyyppi.OhikulkijoiltaRahaa, ladattu.tyyppi);
		Assert.Equal(task.targetpisteet, ladattu.targetpisteet);
		// Progress comes back from the save, not only the choice of task.
		Assert.Equal(123L, ladattu.nPisteet);
		Assert.Equal(task.palkinto.HaePalkintoStr(), ladattu.palkinto.HaePalkintoStr());
	}

	/// <summary>
	/// A clock that reports tomorrow and whose Start yields nothing, put in place of the game's
	/// clock.
	/// </summary>
	public class Huomenna : UNBAika
	{
		public override DateTime HaeAika() { return DateTime.Now.AddDays(1); }
		public override IEnumerator Start() { yield break; }
	}

	[Fact]
	public void DailyTaskIsRenewedOnNewDay()
	{
		PeliController pc = Game.Returning(); // the first start of the day gave the day's task
		SuoritettavaTask eilinen = pc.HaeSuoritettavaTask(2);
		Assert.False(pc.sivutaskit[PlayerPrefs.GetInt("TaskInd2")].eiDailyTask);
		pc.TaskPiste(eilinen.tyyppi, 1L);
		// DestroyImmediate removes the old clock now, not at the end of the frame, so only the
		// Huomenna clock is left on the object.
		UnityEngine.Object.DestroyImmediate(pc.GetComponent<UNBAika>());
		pc.gameObject.AddComponent<Huomenna>();
		pc.UusiPaivaDM();
		SuoritettavaTask uusi = pc.HaeSuoritettavaTask(2);
		Assert.NotEqual(eilinen.tyyppi, uusi.tyyppi);
		Assert.Equal(0L, uusi.nPisteet);
	}

	[Fact]
	public void PasserByBringsSideTaskThatIsTakenOnYes()
	{
		PeliController pc = Game.Returning();
		// Stops the timer so only the direct call below draws a passer-by with a task.
		pc.CancelInvoke("ArvoTask");
		pc.ArvoTask(); // its timer's call: the next passer-by brings the task
		// Waits up to 1800 frames for the bubble to show.
		for (int i = 0; i < 30 * 60 && GameObject.Find("TaskKupla") == null; i++) Engine.Frame();
		Engine.Click("TaskKuplaMouse", "OnMouse");
		Engine.Run(0.5f);
		Engine.Click("TaskKylla", "OnMouse");
		Engine.Run(0.5f);
		Assert.Equal(pc.sivutaskit[pc.nSideTask].tyyppi, pc.HaeSuoritettavaTask(1).tyyppi);
		Assert.Equal(pc.nSideTask, PlayerPrefs.GetInt("TaskInd1"));
		Assert.Null(GameObject.Find("TaskKupla"));
	}
}
