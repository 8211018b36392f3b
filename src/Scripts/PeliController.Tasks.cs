/*
 * Tracks three task slots (main, passer-by side task, daily task) and moves them from progress to
 * reward. Progress comes in through TaskPiste, which adds to or overwrites the points of every
 * open slot of the matching type and lights the task indicator when one completes. AlustaMainTask
 * and AlustaSideTask fill a slot and save its state to PlayerPrefs, while ArvoSideTask only picks
 * the side-task index they read. OtaSuoritettuTask pays out a completed task and hands it to
 * PoistaSuoritettavaTask, which advances the main task or clears the slot and schedules a new
 * passer-by task.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Tehtavat: main task (suoritettavat[0], maintaskit jarjestyksessa), side task (suoritettavat[1], ohikulkija tuo)
// ja paivan task (suoritettavat[2], uusi joka paiva). Molemmat jalkimmaiset arvotaan sivutaskeista.
public partial class PeliController : MonoBehaviour
{
	public virtual void TaskPiste(TaskTyyppi tyyppi, long pisteet)
	{
		TaskPiste(tyyppi, pisteet, false);
	}
	
	// kokonaismaara: pisteet on koko maara tahan asti (level, tyontekijat, omistetut kolikot), ei lisays
	public virtual void TaskPiste(TaskTyyppi tyyppi, long pisteet, bool kokonaismaara)
	{
		// Negative amounts are dropped, so an absolute total can never move a task backwards below
		// zero.
		if (pisteet < 0)
		{
			return;
		}
		for (int i = 0; i < suoritettavat.Length; i++)
		{
			SuoritettavaTask tehtava = suoritettavat[i];
			// Completed tasks are skipped, so the completion message fires only once per task even
			// if points keep arriving.
			if (tehtava == null || tehtava.tyyppi != tyyppi || tehtava.OnkoSuoritettu())
			{
				continue;
			}
			if (kokonaismaara)
			{
				tehtava.nPisteet = pisteet;
			}
			else
			{
				tehtava.nPisteet += pisteet;
			}
			if (tehtava.OnkoSuoritettu())
			{
				tc.TaskValoPaalle(true);
				StartCoroutine(tc.TaskViesti("Task completed!"));
			}
			// The UI refresh is guarded because a slot index may exceed the task objects array or
			// its object may be hidden.
			if (i < taskManager.taskObjt.Length && taskManager.taskObjt[i].activeInHierarchy)
			{
				taskManager.PaivitaUI(i);
			}
		}
	}
	
	public virtual void AlustaMainTask()
	{
		AlustaMainTask(0L, false);
	}
	
	// ladattu: tallennuksesta ladattu task, ei uusi
	public virtual void AlustaMainTask(long pisteet, bool ladattu)
	{
		// Past the last main task, slot 0 stays empty but the index and zero points are still
		// saved, so a reload finds no main task.
		if (nMainTask >= maintaskit.Count)
		{
			suoritettavat[0] = null;
			PlayerPrefs.SetInt("MainTask", nMainTask);
			Tietoja.TallennaLong("TaskPisteet" + 0, 0L);
			return;
		}
		Task mTask = maintaskit[nMainTask];
		suoritettavat[0] = new SuoritettavaTask(mTask.nimi, mTask.desc, mTask.tyyppi, mTask.targetpisteet, mTask.palkinto, mTask.kuva);
		suoritettavat[0].nPisteet = pisteet;
		PlayerPrefs.SetInt("MainTask", nMainTask);
		PlayerPrefs.SetString("MainTaskID", string.Empty + mTask.ID);
		Tietoja.TallennaLong("TaskPisteet" + 0, pisteet);
		// A task restored from a save is not reported to analytics again, only a freshly started
		// one.
		if (!ladattu)
		{
			StartCoroutine(LahetaAnalyticsMainTask(nMainTask));
		}
		StartCoroutine(AloitaMainTask());
		PaivitaTaskIkkuna();
	}
	
	public virtual IEnumerator AloitaMainTask()
	{
		return new AloitaMainTaskGenerator(this).GetEnumerator();
	}
	
	public virtual int HaeTaskIndVastaavallaID(int tallennettuInd, string id)
	{
		for (int i = 0; i < maintaskit.Count; i++)
		{
			if (maintaskit[i].ID == id)
			{
				return i;
			}
		}
		// Matching by ID keeps a saved main task when the list is reordered: if IDs "a","b","c"
		// now sit at 0..2 and "c" was saved at 1, index 2 is returned; an unknown ID falls back to
		// the saved index.
		return tallennettuInd;
	}
	
	// paivittainen: paivan task (suoritettavat[2]), muuten ohikulkijan tuoma side task
	public virtual void ArvoSideTask(bool paivittainen)
	{
		List<int> vaihtoehdot = new List<int>();
		for (int i = 0; i < sivutaskit.Count; i++)
		{
			// Candidates skip types already present in any slot and, for the daily pick, tasks
			// marked eiDailyTask.
			if ((!paivittainen || !sivutaskit[i].eiDailyTask) && !OnkoSamaaTaskia(sivutaskit[i].tyyppi))
			{
				vaihtoehdot.Add(i);
			}
		}
		// This fallback ignores duplicate types and stops as soon as one index is added, so it
		// yields the lowest eligible index.
		for (int i = 0; vaihtoehdot.Count == 0 && i < sivutaskit.Count; i++)
		{
			if (!paivittainen || !sivutaskit[i].eiDailyTask)
			{
				vaihtoehdot.Add(i);
			}
		}
		int arvottu = vaihtoehdot[UnityEngine.Random.Range(0, vaihtoehdot.Count)];
		if (paivittainen)
		{
			nDailyTask = arvottu;
		}
		else
		{
			nSideTask = arvottu;
		}
	}
	
	public virtual void AlustaSideTask(bool paivittainen)
	{
		int nro = paivittainen ? 2 : 1;
		int ind = paivittainen ? nDailyTask : nSideTask;
		// An index of -1 means no task is pending for that slot.
		if (ind < 0)
		{
			return;
		}
		SideTaskTyypit sTask = sivutaskit[ind];
		long tavoite = sTask.targetpisteet;
		// "$" in the text becomes the formatted target, e.g. 1500000 gives "1.5m".
		string strNimi = sTask.nimi.Replace("$", Tietoja.MuotoileRahamaara2Long(tavoite));
		string strDesc = sTask.desc.Replace("$", Tietoja.MuotoileRahamaara2Long(tavoite));
		TaskPalkinto palkinto = new TaskPalkinto(sTask.palkinto.kolikko, sTask.palkinto.vc, sTask.palkinto.xp);
		suoritettavat[nro] = new SuoritettavaTask(strNimi, strDesc, sTask.tyyppi, tavoite, palkinto, sTask.kuva);
		// The chosen index is saved under "TaskInd1" or "TaskInd2" so the slot can be rebuilt on
		// load.
		PlayerPrefs.SetInt("TaskInd" + nro, ind);
		if (paivittainen)
		{
			TallennaDailyTaskTiedot();
		}
		else
		{
			TallennaTiedot();
		}
		PaivitaTaskIkkuna();
	}
	
	public virtual IEnumerator AvaaUusiSidetaskIkkuna()
	{
		return new AvaaUusiSidetaskIkkunaGenerator(this).GetEnumerator();
	}
	
	// Taskin tuonut ohikulkija kyllastyi odottamaan
	public virtual void SideTaskLahtiKavelemaan()
	{
		nSideTask = -1;
		// ArvoTask is invoked by name after a delay, so a new passer-by task arrives later rather
		// than at once.
		Invoke("ArvoTask", ArvoTaskinAika());
	}
	
	public virtual int SuoritettujaTaskeja()
	{
		int maara = 0;
		for (int i = 0; i < suoritettavat.Length; i++)
		{
			if (suoritettavat[i] != null && suoritettavat[i].OnkoSuoritettu())
			{
				maara++;
			}
		}
		return maara;
	}
	
	public virtual bool OnkoSamaaTaskia(TaskTyyppi tyyppi)
	{
		return OnkoSamaaTaskia(tyyppi, false);
	}
	
	// vainMainTask: katsotaan vain main task
	public virtual bool OnkoSamaaTaskia(TaskTyyppi tyyppi, bool vainMainTask)
	{
		// With vainMainTask only slot 0 is checked.
		int maara = vainMainTask ? 1 : suoritettavat.Length;
		for (int i = 0; i < maara; i++)
		{
			if (suoritettavat[i] != null && suoritettavat[i].tyyppi == tyyppi)
			{
				return true;
			}
		}
		return false;
	}
	
	public virtual bool OnkoTaskSuoritettu(int nro)
	{
		return suoritettavat[nro] != null && suoritettavat[nro].OnkoSuoritettu();
	}
	
	public virtual SuoritettavaTask HaeSuoritettavaTask(int nro)
	{
		return suoritettavat[nro];
	}
	
	public virtual void PaivitaTaskIkkuna()
	{
		for (int i = 0; i < taskManager.titletekstit.Length; i++)
		{
			taskManager.PaivitaUI(i, true);
		}
	}
	
	public virtual IEnumerator PeruSuoritettavaTask(int nro)
	{
		return new PeruSuoritettavaTaskGenerator(nro, this).GetEnumerator();
	}
	
	// Taskin kohtaa painettu tehtavaikkunassa: suoritettu otetaan, muuten naytetaan tiedot
	public virtual IEnumerator TarkasteleSuoritettavaaTaskia(int nro)
	{
		return new TarkasteleSuoritettavaaTaskiaGenerator(nro, this).GetEnumerator();
	}
	
	// Main task vaihtuu seuraavaan, side ja paivan task poistuvat
	public virtual void PoistaSuoritettavaTask(int nro)
	{
		if (nro == 0)
		{
			// Advancing the counter before AlustaMainTask makes it build the next main task, or
			// clear the slot past the list end.
			nMainTask++;
			AlustaMainTask();
		}
		else
		{
			suoritettavat[nro] = null;
			PlayerPrefs.DeleteKey("TaskInd" + nro);
			if (nro == 1)
			{
				nSideTask = -1;
				Invoke("ArvoTask", ArvoTaskinAika());
			}
			else
			{
				nDailyTask = -1;
			}
		}
		// The indicator light is switched off only when no other slot still holds a completed
		// task.
		if (SuoritettujaTaskeja() == 0)
		{
			tc.TaskValoPaalle(false);
		}
		PaivitaTaskIkkuna();
	}
	
	public virtual void OtaSuoritettuTask(int nro)
	{
		SuoritettavaTask tehtava = suoritettavat[nro];
		if (tehtava == null || !tehtava.OnkoSuoritettu())
		{
			return;
		}
		long[] palkinnot = tehtava.palkinto.HaePalkintoTaulukko();
		Vector2 kohta = taskManager.HaeTaskKohta(nro);
		// Each entry of the reward table is passed with its index to the coin effect at the task's
		// screen position.
		for (int j = 0; j < palkinnot.Length; j++)
		{
			coinSplash.Aloita(j, palkinnot[j], kohta);
		}
		taskManager.OnTaskCollected(nro);
		if (nro > 0)
		{
			PlayerPrefs.SetInt("SideTaskit", PlayerPrefs.GetInt("SideTaskit", 0) + 1);
			PlayerPrefs.SetInt("Taskeja", PlayerPrefs.GetInt("Taskeja", 0) + 1);
			if (nro == 1)
			{
				PlayerPrefs.SetInt("PaivanTaskit", PlayerPrefs.GetInt("PaivanTaskit", 0) + 1);
			}
		}
		// The slot is removed before the SuoritaSideTaskeja point is added, so the collected task
		// itself cannot receive it.
		PoistaSuoritettavaTask(nro);
		if (nro > 0)
		{
			TaskPiste(TaskTyyppi.SuoritaSideTaskeja, 1L);
		}
		TallennaOleelliset();
		if (tutorial == 12)
		{
			SeuraavaVaihde();	//"Collect the task": tutoriaalin loppu (vaihde 13)
		}
	}
}
