/*
 * Keeps each task slot's UI in step with the tasks that PeliController returns by index. Each slot
 * shows either its locked panel or its main panel, with a title, a progress bar, an image, up to
 * two reward amounts and a completed marker. A coroutine counts down the locked text of slot 2,
 * and a flag stops a second countdown from starting. TaskPakkaaja copies sprites and descriptions
 * from an inspector list into PeliController.maintaskit by matching task type. The remaining
 * classes are plain serializable data holders.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Collections;
[System.Serializable]
public class TaskManager : MonoBehaviour
{
	public  PeliController pc;
	public  Transform camTr;
	public  GameObject[] taskObjt;
	public  GameObject[] mainPanel;
	public  GameObject[] lukittuPanel;
	public  UnityEngine.UI.Text[] titletekstit;
	public  UnityEngine.UI.Image[] kuvat;
	public  GameObject[] completedObjt;
	public  GameObject[] ruksit;
	public  UnityEngine.UI.Text[] valuuttaTekstitA;
	public  UnityEngine.UI.Text[] valuuttaTekstitB;
	public  UnityEngine.UI.Image[] valuuttakuvatA;
	public  UnityEngine.UI.Image[] valuuttakuvatB;
	public  RectTransform[] valuuttaRTrA;
	public  RectTransform[] valuuttaRTrB;
	public  RectTransform[] valuuttakuvaRTrA;
	public  RectTransform[] valuuttakuvaRTrB;
	public  GameObject[] collectTaskNappi;
	public  StatsBarUI[] statsbarit;
	public  Color[] tekstivarit;
	public  Sprite[] valuuttaspritet;
	/// <summary>
	/// These layout tables are indexed by reward position, so a reward table longer than three
	/// entries would run past them.
	/// </summary>
	float[] valuuttaPaikkaX;
	float[] valuuttakuvaKoko;
	float[] valuuttakuvapaikkaY;
	public  UnityEngine.UI.Text dailyLukittuTeksti;
	bool paivitetaanLukittutekstia;
	public TaskManager()
	{
		valuuttaPaikkaX = new float[]
		{
			-11.69f,
			0f,
			0f
		};
		valuuttakuvaKoko = new float[]
		{
			1f,
			0.9f,
			0.8f
		};
		valuuttakuvapaikkaY = new float[]
		{
			-49.9f,
			-49.9f,
			-52.7f
		};
	}
	/// <summary>
	/// Refreshes slots 0 to titletekstit.Length - 1, so every other per-slot array must be at least
	/// that long.
	/// </summary>
	public virtual void PaivitaUI()
	{
		for (int i = 0; i < titletekstit.Length; i++)
		{
			PaivitaUI(i);
		}
	}
	public virtual void PaivitaUI(int i)
	{
		PaivitaUI(i, false);
	}
	public virtual void PaivitaUI(int i, bool avaus)
	{
		SuoritettavaTask tehtava = pc.HaeSuoritettavaTask(i);
		if (tehtava == null)
		{
			mainPanel[i].SetActive(false);
			lukittuPanel[i].SetActive(true);
		}
		else
		{
			// Panels are swapped back only when the slot is currently locked, so an unlocked
			// slot's panels are not toggled on every refresh.
			if (lukittuPanel[i].activeSelf)
			{
				mainPanel[i].SetActive(true);
				lukittuPanel[i].SetActive(false);
			}
			TaskPalkinto palkinto = tehtava.palkinto;
			titletekstit[i].text = "" + tehtava.nimi;
			// The second argument is true except when avaus is set.
			statsbarit[i].Aseta(tehtava.HaeProsentti(), avaus == false);
			// Slot 2 always keeps its own image.
			if (tehtava.kuva != null && i != 2)
			{
				kuvat[i].sprite = tehtava.kuva;
			}
			long[] palkintotaulu = palkinto.HaePalkintoTaulukko();
			// B is blanked and its icon made fully transparent first, so it stays hidden when
			// fewer than two rewards are positive.
			valuuttaTekstitB[i].text = string.Empty;
			valuuttakuvatB[i].color = new Color(1f, 1f, 1f, 0);
			int j;
			// The first positive entry fills A and leaves j at its index, or at Length if none is
			// positive. For example, {0, 50, 10} gives A the value 50 with index 1's colour and
			// sprite, scale 0.9 and y -49.9; B then gets 10 × HaePrestigeXpKerroin().
			for (j = 0;j < palkintotaulu.Length;j++)
			{
				if (palkintotaulu[j] > 0)
				{
					valuuttaTekstitA[i].color = tekstivarit[j];
					valuuttaTekstitA[i].text = string.Empty + Tietoja.MuotoileRahamaara2Long(palkintotaulu[j]);
					valuuttakuvatA[i].sprite = valuuttaspritet[j];
					{
						Vector2 tekstiPaikkaA = valuuttaRTrA[i].anchoredPosition;
						// Only index 0 moves the text, to -11.69; the other indices put it at x 0.
						tekstiPaikkaA.x = valuuttaPaikkaX[j];
						valuuttaRTrA[i].anchoredPosition = tekstiPaikkaA;
					}
					valuuttakuvaRTrA[i].localScale = new Vector2(valuuttakuvaKoko[j], valuuttakuvaKoko[j]);
					{
						Vector2 kuvaPaikkaA = valuuttakuvaRTrA[i].anchoredPosition;
						kuvaPaikkaA.y = valuuttakuvapaikkaY[j];
						valuuttakuvaRTrA[i].anchoredPosition = kuvaPaikkaA;
					}
					break;
				}
			}
			// The search starts after A's entry, so B shows the second positive reward. It never
			// runs when no entry is positive.
			for (int k = j + 1;k < palkintotaulu.Length;k++)
			{
				if (palkintotaulu[k] > 0)
				{
					valuuttaTekstitB[i].color = tekstivarit[k];
					if (k == 2)
					{
						valuuttaTekstitB[i].text = string.Empty + Tietoja.MuotoileRahamaara2Long(palkintotaulu[k] * pc.HaePrestigeXpKerroin());
					}
					else
					{
						valuuttaTekstitB[i].text = string.Empty + Tietoja.MuotoileRahamaara2Long(palkintotaulu[k]);
					}
					valuuttakuvatB[i].sprite = valuuttaspritet[k];
					valuuttakuvatB[i].color = new Color(1f, 1f, 1f, 1f);
					valuuttakuvaRTrB[i].localScale = new Vector2(valuuttakuvaKoko[k], valuuttakuvaKoko[k]);
					{
						Vector2 kuvaPaikkaB = valuuttakuvaRTrB[i].anchoredPosition;
						kuvaPaikkaB.y = valuuttakuvapaikkaY[k];
						valuuttakuvaRTrB[i].anchoredPosition = kuvaPaikkaB;
					}
					break;
				}
			}
			// Slot 0 never touches ruksit, and the completed marker is cleared only by
			// OnTaskCollected.
			if (tehtava.OnkoSuoritettu())
			{
				completedObjt[i].SetActive(true);
				if (i > 0 && ruksit[i] != null)
				{
					ruksit[i].SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// The text is written only while pc.alaMenut[9] is active, but the count still drops by one
	/// each second. The loop ends when slot 2's locked panel leaves the hierarchy or the count
	/// reaches 0, and then the flag is cleared.
	/// </summary>
	public virtual IEnumerator PaivitaDailyLukittuTeksti(int alkuaika)
	{
		if (paivitetaanLukittutekstia)
		{
			yield break;
		}
		paivitetaanLukittutekstia = true;
		int aikaaJaljella = alkuaika;
		while (lukittuPanel[2].activeInHierarchy && aikaaJaljella > 0)
		{
			if (pc.alaMenut[9].activeInHierarchy)
			{
				dailyLukittuTeksti.text = "New task in: " + Tietoja.HaeMuotoiltuAikaCustom(aikaaJaljella, "456853FF");
			}
			aikaaJaljella--;
			yield return new WaitForSeconds(1f);
		}
		paivitetaanLukittutekstia = false;
	}
	public virtual bool PaivitetaankoLukittuTekstia()
	{
		return paivitetaanLukittutekstia;
	}
	/// <summary>
	/// Reverses the completed display from PaivitaUI: it hides the marker and, for slots above 0,
	/// shows the ruksit object again.
	/// </summary>
	public virtual void OnTaskCollected(int _nro)
	{
		completedObjt[_nro].SetActive(false);
		if (_nro > 0 && ruksit[_nro] != null)
		{
			ruksit[_nro].SetActive(true);
		}
	}
	/// <summary>
	/// Gives the task object's world offset from the camera; the Vector2 conversion drops z.
	/// </summary>
	public virtual Vector2 HaeTaskKohta(int _nro)
	{
		Transform tr = (Transform)((GameObject)taskObjt[_nro]).GetComponent(typeof(Transform));
		return tr.position - camTr.position;
	}
}
[System.Serializable]
public class PTask
{
	public TaskTyyppi tyyppi;
	public Sprite kuva;
	[Space(10)]
	public string title;
	[Multiline]
	public string desc;
}
[System.Serializable]
public class TaskPakkaaja : MonoBehaviour
{
	public PTask[] tasks;
	/// <summary>
	/// Runs from the inspector context menu and looks up the controller by its object name
	/// "PeliController".
	/// </summary>
	[ContextMenu("Paivita")]
	public virtual void PaivitaTaskKuvat()
	{
		PeliController pc        = (PeliController) ((GameObject)GameObject.Find("PeliController")).GetComponent(typeof(PeliController));
		for (int i               = 0; i < pc.maintaskit.Count; i++)
		{
			TaskTyyppi tyyppi    = pc.maintaskit[i].tyyppi;
			// Uses the first PTask with a matching type; if there is none, a warning is logged and
			// the task is skipped. A null sprite or an empty description never overwrites the
			// existing value.
			PTask taskFromPakkaaja        = HaeVastaavanTask(tyyppi);
			if (taskFromPakkaaja != null)
			{
				if (taskFromPakkaaja.kuva != null)
				{
					pc.maintaskit[i].kuva = taskFromPakkaaja.kuva;
				}
				if (taskFromPakkaaja.desc != null && taskFromPakkaaja.desc != string.Empty)
				{
					pc.maintaskit[i].desc = taskFromPakkaaja.desc;
				}
			}
		}
	}
	public virtual PTask HaeVastaavanTask(TaskTyyppi _tyyppi)
	{
		for (int i = 0; i < tasks.Length; i++)
		{
			if (tasks[i].tyyppi == _tyyppi)
			{
				return tasks[i];
			}
		}
		Debug.LogWarning("Vastaavaa pakattua taskia ei loytynyt taskille " + _tyyppi.ToString());
		return null;
	}
}
[System.Serializable]
public class Koulutustehtavat
{
	public Sprite sprite;
	public string nimi;
	public int hinta;
	public int aika;
	public int exp;
}
[System.Serializable]
public class TyotehtavaLaaja
{
	public Tyotehtavat tehtava;
	public long palkkaYht;
	public string nimi;
	public int tyoNro;
	public virtual void Tulosta()
	{
		Debug.Log("Tyontekija: " + nimi + ", tehtava: " + tehtava.tyotehtava + ", pohjapalkka " + tehtava.palkka + ", todellinen palkka: " + palkkaYht);
	}
}
