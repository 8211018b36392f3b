/*
 * Runs the tutorial arrow placement and the task flow of PeliController as coroutines, each
 * written as a generator whose enumerator is bound to the controller. Each MoveNext reads _state,
 * does the work for that step, and then either yields with a new state so the next call resumes
 * there, or returns false to end, usually after setting state 1. The task prompts share controller
 * fields: they save ikkunatila into tempIkkunatila, switch to the QuestIkkuna window and reset
 * taskVastaus to 0. They then poll each frame until a nonzero answer appears, and copy ikkunatila
 * back afterwards. Several outcome paths schedule the next ArvoTask through Invoke with
 * ArvoTaskinAika() as the delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public partial class PeliController : MonoBehaviour
{
	internal sealed partial class AloitaTutorialNuolenSaatoGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class AloitaTutorialNuolenSaatoEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Moves tutNuoli to the target for the current aja.tutorial step and window state, and
			/// keeps being resumed while the step stays the same. The blocks are tested in a fixed
			/// order, and each yields its own state number, so a resumed call skips every block
			/// with a lower threshold. For example, if tutorial changes from 4 to 11 and the call
			/// resumes at state 5, blocks 2 to 4 are skipped, no later block matches 11, and the
			/// routine ends.
			/// </summary>
			public override bool MoveNext()
			{
				int vaihe = _state;
				// State 1 is the finished state set by YieldDefault(1) at the end.
				if (vaihe == 1)
				{
					return false;
				}
				// Any state below 2, including the initial 0, starts from the first block.
				if (vaihe < 2)
				{
					vaihe = 2;
				}
				// Tutorial 11 also requires subTutorial 1. The Tyohuone and ModalWindow targets
				// add HaeKameranPaikkaY(), so the camera Y is read again on every call.
				if (vaihe <= 2 && aja.tutorial == 11 && aja.subTutorial == 1)
				{
					if (aja.ikkunatila == IkkunaTilat.eiMikaan)
					{
						aja.tutNuoli.Siirra(new Vector3(-41.606f, 0.384f, -2f));
					}
					else if (aja.ikkunatila == IkkunaTilat.Tyohuone)
					{
						aja.tutNuoli.Siirra(new Vector2(-39.187f, -1.569f + aja.cc.HaeKameranPaikkaY()));
					}
					else if (aja.ikkunatila == IkkunaTilat.ModalWindow)
					{
						aja.tutNuoli.Siirra(new Vector2(-41.194f, -1.9f + aja.cc.HaeKameranPaikkaY()));
					}
					else
					{
						// Any other window gets (0, 100), the position this routine uses whenever
						// a step has no target in the current window.
						aja.tutNuoli.Siirra(new Vector2(0f, 100f));
					}
					// WaitForSeconds(0f) resumes on a later frame at state 2, so the position is
					// refreshed repeatedly while this step lasts.
					return Yield(2, new WaitForSeconds(0f));
				}
				// For tutorial 10, window states other than eiMikaan and Tyohuone leave the arrow
				// where it was.
				if (vaihe <= 3 && aja.tutorial == 10)
				{
					if (aja.ikkunatila == IkkunaTilat.eiMikaan)
					{
						aja.tutNuoli.Siirra(new Vector3(-41.606f, 0.384f, -2f));
					}
					else if (aja.ikkunatila == IkkunaTilat.Tyohuone)
					{
						// Here the position is written straight to the Transform, with z -10.53,
						// rather than through Siirra. aiy holds the camera Y read on this call.
						aiy = aja.cc.HaeKameranPaikkaY();
						((Transform)((Component)aja.tutNuoli).gameObject.GetComponent(typeof(Transform))).position = new Vector3(-40f, -0.53f + aiy, -10.53f);
					}
					return Yield(3, new WaitForSeconds(0f));
				}
				if (vaihe <= 4 && aja.tutorial == 9)
				{
					// The modal window target also moves the arrow to sorting layer Layer1.
					// Outside it, the arrow is moved to (0, 100) only while it is still on Layer1;
					// on any other layer it is not touched.
					if (aja.ikkunatila == IkkunaTilat.ModalWindow)
					{
						aja.tutNuoli.Siirra(new Vector2(-41.194f, -1.9f));
						aja.tutNuoli.AsetaSortingLayer("Layer1");
					}
					else if (aja.tutNuoli.HaeSortingLayer() == "Layer1")
					{
						aja.tutNuoli.Siirra(new Vector2(0f, 100f));
					}
					return Yield(4, new WaitForSeconds(0f));
				}
				// Tutorial 4 counts only with subTutorial 0. In windows other than the three
				// listed, the arrow stays put.
				if (vaihe <= 5 && aja.tutorial == 4 && aja.subTutorial == 0)
				{
					if (aja.ikkunatila == IkkunaTilat.eiMikaan)
					{
						aja.tutNuoli.Siirra(new Vector2(0f, 100f));
					}
					else if (aja.ikkunatila == IkkunaTilat.Kauppa)
					{
						aja.tutNuoli.Siirra(new Vector2(-0.45f, -0.95f));
					}
					else if (aja.ikkunatila == IkkunaTilat.ModalWindow)
					{
						aja.tutNuoli.Siirra(new Vector2(-1.194f, -1.9f));
					}
					return Yield(5, new WaitForSeconds(0f));
				}
				if (vaihe <= 6 && aja.tutorial == 6)
				{
					if (aja.ikkunatila == IkkunaTilat.eiMikaan)
					{
						// tutNavigatePos is read on every call, so a change to it moves the arrow
						// on the next frame.
						aja.tutNuoli.Siirra(aja.tutNavigatePos);
					}
					else
					{
						aja.tutNuoli.Siirra(new Vector2(0f, 100f));
					}
					return Yield(6, new WaitForSeconds(0f));
				}
				if (vaihe <= 7 && aja.tutorial == 7)
				{
					if (aja.ikkunatila == IkkunaTilat.eiMikaan)
					{
						aja.tutNuoli.Siirra(new Vector2(-40f, -0.221f));
					}
					else if (aja.ikkunatila == IkkunaTilat.ModalWindow)
					{
						aja.tutNuoli.Siirra(new Vector2(-41.194f, -1.9f));
					}
					else
					{
						aja.tutNuoli.Siirra(new Vector2(0f, 100f));
					}
					return Yield(7, new WaitForSeconds(0f));
				}
				if (vaihe <= 8 && aja.tutorial == 3)
				{
					if (aja.ikkunatila == IkkunaTilat.eiMikaan)
					{
						// The shop target passes 180 as Siirra's second argument, together with
						// tutShopPos.
						aja.tutNuoli.Siirra(aja.tutShopPos, 180f);
					}
					else
					{
						aja.tutNuoli.Siirra(new Vector2(0f, 100f));
					}
					return Yield(8, new WaitForSeconds(0f));
				}
				if (vaihe <= 9 && aja.tutorial == 2)
				{
					// The arrow points at the last coin only while no window is open, the object
					// exists and its Seteli reports TilaPudonnut(). The offset is x + 0.07, y -
					// 0.4, so a coin at (1.0, 2.0) gives (1.07, 1.6).
					if (aja.ikkunatila == IkkunaTilat.eiMikaan && aja.tutEdellinenKolikkoObj != null && ((Seteli)((Component)aja.tutEdellinenKolikkoObj).GetComponent(typeof(Seteli))).TilaPudonnut())
					{
						aja.tutNuoli.Siirra(new Vector2(aja.tutEdellinenKolikkoObj.position.x + 0.07f, aja.tutEdellinenKolikkoObj.position.y - 0.4f));
					}
					else
					{
						aja.tutNuoli.Siirra(new Vector2(0f, 100f));
					}
					return Yield(9, new WaitForSeconds(0f));
				}
				if (vaihe <= 10)
				{
					if (aja.tutorial == 1)
					{
						if (aja.ikkunatila == IkkunaTilat.eiMikaan)
						{
							aja.tutNuoli.Siirra(new Vector2(0.52f, -2.48f));
						}
						else
						{
							aja.tutNuoli.Siirra(new Vector2(0f, 100f));
						}
						// Tutorial 1 is the only step polled every 0.2 s instead of every frame.
						return Yield(10, new WaitForSeconds(0.2f));
					}
					// aiz is looked up only on the way into tutorial 12. Calls resumed at state 11
					// skip this block and reuse the stored Transform.
					if (aja.tutorial == 12)
					{
						aiz = (Transform)aja.tc.taskvalo.GetComponent(typeof(Transform));
					}
				}
				if (aja.tutorial == 12)
				{
					if (aja.ikkunatila == IkkunaTilat.eiMikaan)
					{
						// SiirraLocal takes local coordinates. In the main view, the arrow copies
						// aiz's local x and uses a fixed y of 1.059.
						aja.tutNuoli.SiirraLocal(new Vector3(aiz.localPosition.x, 1.059f, 1f));
					}
					else if ((aja.ikkunatila == IkkunaTilat.Menu || aja.ikkunatila == IkkunaTilat.MenuNakyma) && aja.alaMenut[9].activeInHierarchy)
					{
						aja.tutNuoli.SiirraLocal(new Vector3(0f, 0.17f, 1f));
					}
					else if (aja.ikkunatila == IkkunaTilat.Menu)
					{
						aja.tutNuoli.SiirraLocal(new Vector3(0f, -0.391f, 1f));
					}
					else
					{
						aja.tutNuoli.SiirraLocal(new Vector3(0f, 100f, 1f));
					}
					return Yield(11, new WaitForSeconds(0f));
				}
				// No block matched the current tutorial, so the routine is marked finished.
				YieldDefault(1);
				return false;
			}
		}
	}
	
	/// <summary>
	/// Holds the controller so that GetEnumerator can hand each enumeration its own enumerator
	/// starting at state 0. The generator classes below follow the same pattern.
	/// </summary>
	[System.Serializable]
	internal sealed class AloitaTutorialInputinTarkistaminenGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
		
		public AloitaTutorialInputinTarkistaminenGenerator(PeliController self_)
		{
			controller = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PeliController.AloitaTutorialInputinTarkistaminenGenerator.AloitaTutorialInputinTarkistaminenEnumerator(controller);
		}

		[System.Serializable]
		internal sealed class AloitaTutorialInputinTarkistaminenEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal PeliController controller;
			public AloitaTutorialInputinTarkistaminenEnumerator(PeliController self_)
			{
				controller = self_;
			}
			
			/// <summary>
			/// Waits half a second, then checks every frame for a release of the left mouse button
			/// and calls SeuraavaVaihde on the first one. A release during the first 0.5 s is not
			/// seen, because the check only starts once the state is 2.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				// Only the first call lands here; states 2 and 3 both mean the delay is over.
				if (_state != 2 && _state != 3)
				{
					return Yield(2, new WaitForSeconds(0.5f));
				}
				if (!Input.GetMouseButtonUp(0))
				{
					// Yielding null waits one frame, and state 3 keeps skipping the delay.
					return YieldDefault(3);
				}
				// Each run advances at most one step, because the routine ends right after this
				// call.
				controller.SeuraavaVaihde();
				YieldDefault(1);
				return false;
			}
		}
	}
	
	[System.Serializable]
	internal sealed class TarkasteleTaskiaGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
		
		public TarkasteleTaskiaGenerator(PeliController self_)
		{
			controller = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PeliController.TarkasteleTaskiaGenerator.TarkasteleTaskiaEnumerator(controller);
		}

		[System.Serializable]
		internal sealed class TarkasteleTaskiaEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal PeliController controller;
			public TarkasteleTaskiaEnumerator(PeliController self_)
			{
				controller = self_;
			}
			
			/// <summary>
			/// Shows the task prompt and waits for the player's choice. The first call sets up the
			/// window, and later calls at state 2 poll taskVastaus each frame. Answer 1 hides the
			/// task graphics and calls TaskEpaonnistui; any other nonzero answer only hides them.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				if (_state != 2)
				{
					// The model swap is delayed by 0.01 s through Invoke, so it runs after this
					// setup rather than inside this call.
					controller.Invoke("VaihdaTaskMalliAjastuksella", 0.01f);
					// tempIkkunatila must be saved before VaihdaIkkunaTila changes ikkunatila,
					// because it is copied back once an answer arrives.
					controller.tempIkkunatila = controller.ikkunatila;
					controller.VaihdaIkkunaTila(IkkunaTilat.QuestIkkuna);
					controller.taskGrafiikat.SetActive(true);
					// Clearing taskVastaus here keeps an earlier answer from ending the prompt at
					// once.
					controller.taskVastaus = 0;
				}
				if (controller.taskVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				// The window state is restored by plain assignment, so VaihdaIkkunaTila is not
				// called on the way back.
				controller.ikkunatila = controller.tempIkkunatila;
				if (controller.taskVastaus == 1)
				{
					controller.taskGrafiikat.SetActive(false);
					controller.taskMalli.SetActive(false);
					controller.taskTeksti.text = string.Empty;
					controller.TaskEpaonnistui();
				}
				else
				{
					controller.taskGrafiikat.SetActive(false);
					controller.taskMalli.SetActive(false);
					controller.taskTeksti.text = string.Empty;
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[System.Serializable]
	internal sealed class AloitetaankoTaskGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
		
		public AloitetaankoTaskGenerator(PeliController self_)
		{
			controller = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PeliController.AloitetaankoTaskGenerator.AloitetaankoTaskEnumerator(controller);
		}

		[System.Serializable]
		internal sealed class AloitetaankoTaskEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal PeliController controller;
			public AloitetaankoTaskEnumerator(PeliController self_)
			{
				controller = self_;
			}
			
			/// <summary>
			/// Uses the same prompt setup as TarkasteleTaskia but has different outcomes. Answer 1
			/// hides the task object and meter and schedules a new ArvoTask after ArvoTaskinAika()
			/// seconds. Any other nonzero answer accepts the drawn task.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				if (_state != 2)
				{
					controller.Invoke("VaihdaTaskMalliAjastuksella", 0.01f);
					controller.tempIkkunatila = controller.ikkunatila;
					controller.VaihdaIkkunaTila(IkkunaTilat.QuestIkkuna);
					controller.taskGrafiikat.SetActive(true);
					controller.taskVastaus = 0;
				}
				if (controller.taskVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				controller.ikkunatila = controller.tempIkkunatila;
				if (controller.taskVastaus == 1)
				{
					controller.taskMalli.SetActive(false);
					controller.taskTeksti.text = string.Empty;
					controller.taskMittariObj.SetActive(false);
					controller.taskGrafiikat.SetActive(false);
					controller.taskObj.SetActive(false);
					controller.Invoke("ArvoTask", controller.ArvoTaskinAika());
				}
				else
				{
					controller.taskMalli.SetActive(false);
					controller.taskGrafiikat.SetActive(false);
					controller.taskTeksti.text = string.Empty;
					controller.taskMittariObj.SetActive(true);
					controller.taskSprite.sprite = controller.rndSpritet[5];
					// Accepting copies arvottuTask into nTask, zeroes its points, and records
					// rahaaKaytetty + slices as the baseline. For example, 1200 spent plus 300
					// slices stores 1500.
					controller.nTask = controller.arvottuTask;
					controller.nTaskPisteet = 0;
					controller.edellisetTaskPisteet = controller.rahaaKaytetty + controller.slices;
					// The meter starts empty at length 0.
					controller.taskMittari.AsetaPituus(0f);
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[System.Serializable]
	internal sealed class TaskSuoritettuGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal PeliController controller;
		
		public TaskSuoritettuGenerator(PeliController self_)
		{
			controller = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new PeliController.TaskSuoritettuGenerator.TaskSuoritettuEnumerator(controller);
		}

		[System.Serializable]
		internal sealed class TaskSuoritettuEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal int[] rahaPalkinnot;
			/// <summary>
			/// These are fields so that the reward chosen on the first call is still there when
			/// later calls resume at state 2.
			/// </summary>
			internal bool toinenValuutta;
			internal TextMesh palkintoTeksti;
			internal SpriteRenderer valuuttaKuva;
			internal int taskeja;
			internal PeliController controller;
			
			public TaskSuoritettuEnumerator(PeliController self_)
			{
				controller = self_;
			}
			
			/// <summary>
			/// Picks a reward, then waits until paikkatila is Kerjays, Tyopaikka or Kirjasto and
			/// ikkunatila is eiMikaan. It then shows the reward, counts the completion and
			/// schedules the next task.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				// The reward is drawn only on the first call, so the frames spent waiting at state
				// 2 do not draw it again.
				if (_state != 2)
				{
					controller.taskMittariObj.SetActive(false);
					controller.taskObj.SetActive(false);
					controller.nTask = -1;
					// Coin rewards indexed by ymparistolevel 0 to 5.
					rahaPalkinnot = new int[6]
					{
						15000,
						50000,
						200000,
						500000,
						1000000,
						2500000
					};
					toinenValuutta = false;
					// Random.Range with ints excludes the upper bound, so this draws 0, 1 or 2,
					// and the second currency comes up two times in three.
					if (Random.Range(0, 3) < 2)
					{
						toinenValuutta = true;
					}
					if (toinenValuutta)
					{
						controller.taskPalkinto = 2;
						// Second-currency amounts grow with ymparistolevel. Level 2 gives 2 or 3,
						// level 3 gives 2 to 4, level 4 gives 2 to 5, level 5 and up gives 3 to 5,
						// and levels below 2 keep 2.
						if (controller.ymparistolevel == 2)
						{
							controller.taskPalkinto = Random.Range(2, 4);
						}
						else if (controller.ymparistolevel == 3)
						{
							controller.taskPalkinto = Random.Range(2, 5);
						}
						else if (controller.ymparistolevel == 4)
						{
							controller.taskPalkinto = Random.Range(2, 6);
						}
						else if (controller.ymparistolevel >= 5)
						{
							controller.taskPalkinto = Random.Range(3, 6);
						}
					}
					else if (controller.ymparistolevel < rahaPalkinnot.Length)
					{
						controller.taskPalkinto = rahaPalkinnot[controller.ymparistolevel];
					}
					else
					{
						// Past the table, the top reward is divided by six with integer division
						// and scaled by level + 1. 2500000 / 6 = 416666, so level 6 gives 416666 *
						// 7 = 2916662.
						controller.taskPalkinto = rahaPalkinnot[rahaPalkinnot.Length - 1] / rahaPalkinnot.Length * (controller.ymparistolevel + 1);
					}
				}
				// Yields null each frame until both the place and the window allow the reward
				// panel.
				if ((controller.paikkatila != PaikkaTilat.Kerjays && controller.paikkatila != PaikkaTilat.Tyopaikka && controller.paikkatila != PaikkaTilat.Kirjasto) || controller.ikkunatila != IkkunaTilat.eiMikaan)
				{
					return YieldDefault(2);
				}
				controller.taskPalkintoUI.SetActive(true);
				// GameObject.Find only finds active objects, so these lookups run after
				// taskPalkintoUI is switched on.
				palkintoTeksti = (TextMesh)GameObject.Find("TaskPalkintoTeksti").GetComponent(typeof(TextMesh));
				valuuttaKuva = (SpriteRenderer)GameObject.Find("TaskValuuttaKuva").GetComponent(typeof(SpriteRenderer));
				palkintoTeksti.text = string.Empty + controller.MuotoileRaha(controller.taskPalkinto);
				// The text colour and icon show which currency was paid: rndSpritet[2] for the
				// second currency, rndSpritet[1] for coins.
				if (toinenValuutta)
				{
					palkintoTeksti.color = (Color)new Color32((byte)135, (byte)161, (byte)178, (byte)255);
					valuuttaKuva.sprite = controller.rndSpritet[2];
				}
				else
				{
					palkintoTeksti.color = (Color)new Color32((byte)233, (byte)199, (byte)84, (byte)255);
					valuuttaKuva.sprite = controller.rndSpritet[1];
				}
				controller.SoitaAani(6);
				// PlayerPrefs.GetInt returns 0 for a missing key, so the first completion stores 1
				// for both the total and the daily count.
				PlayerPrefs.SetInt("Taskeja", PlayerPrefs.GetInt("Taskeja") + 1);
				PlayerPrefs.SetInt("PaivanTaskit", PlayerPrefs.GetInt("PaivanTaskit") + 1);
				taskeja = PlayerPrefs.GetInt("Taskeja");
				// Achievements fire only at the exact totals 1 and 20.
				if (taskeja == 1)
				{
					controller.AsetaAchievement(11);
				}
				else if (taskeja == 20)
				{
					controller.AsetaAchievement(12);
				}
				controller.Invoke("ArvoTask", controller.ArvoTaskinAika());
				YieldDefault(1);
				return false;
			}
		}
	}
	
	[System.Serializable]
	internal sealed class AloitaMainTaskGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
		
		public AloitaMainTaskGenerator(PeliController self_)
		{
			controller = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PeliController.AloitaMainTaskGenerator.AloitaMainTaskEnumerator(controller);
		}

		[System.Serializable]
		internal sealed class AloitaMainTaskEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// task and tavoite are fields so that they persist across resumed calls.
			/// </summary>
			internal SuoritettavaTask task;
			internal long tavoite;
			internal PeliController controller;
			
			public AloitaMainTaskEnumerator(PeliController self_)
			{
				controller = self_;
			}
			
			/// <summary>
			/// Reports the current value of the first waiting task's measure to TaskPiste, passing
			/// true. If peliAlustettu is false it waits 0.1 s once, and the next call goes on to
			/// the checks without testing the flag again.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				if (_state == 3)
				{
					YieldDefault(1);
					return false;
				}
				if (_state != 2)
				{
					// task is captured on the first call and reused afterwards, even if
					// suoritettavat[0] is replaced.
					task = controller.suoritettavat[0];
					if (!controller.peliAlustettu)
					{
						return Yield(2, new WaitForSeconds(0.1f));
					}
				}
				// Each type maps to one counter read now; a type not listed reports nothing here.
				if (task.tyyppi == TaskTyyppi.SaavutaLevel)
				{
					controller.TaskPiste(TaskTyyppi.SaavutaLevel, (long)controller.level, true);
				}
				else if (task.tyyppi == TaskTyyppi.LemmikitYhteensa)
				{
					controller.TaskPiste(TaskTyyppi.LemmikitYhteensa, (long)controller.elainlevel, true);
				}
				else if (task.tyyppi == TaskTyyppi.OstaPaikka)
				{
					controller.TaskPiste(TaskTyyppi.OstaPaikka, (long)controller.ymparistolevel, true);
				}
				else if (task.tyyppi == TaskTyyppi.TyontekijatYhteensa)
				{
					controller.TaskPiste(TaskTyyppi.TyontekijatYhteensa, (long)controller.tc.HaeTyontekijoidenMaara(), true);
				}
				else if (task.tyyppi == TaskTyyppi.KerroksiaYhteensa)
				{
					controller.TaskPiste(TaskTyyppi.KerroksiaYhteensa, (long)controller.tc.HaeKerroksienMaara(), true);
				}
				else if (task.tyyppi == TaskTyyppi.VaihdaVaate)
				{
					controller.TaskPiste(TaskTyyppi.VaihdaVaate, (long)controller.pec.OnkoAlkuvaatteet(), true);
				}
				else if (task.tyyppi == TaskTyyppi.KolikoitaHeitettyna)
				{
					controller.TaskPiste(TaskTyyppi.KolikoitaHeitettyna, (long)controller.kolikoitaHeitetty, true);
				}
				else if (task.tyyppi == TaskTyyppi.CoinsEarned)
				{
					controller.TaskPiste(TaskTyyppi.CoinsEarned, controller.rahaaKaytetty + controller.slices, true);
				}
				else if (task.tyyppi == TaskTyyppi.GarageaSisustettu)
				{
					controller.TaskPiste(TaskTyyppi.GarageaSisustettu, (long)controller.varasto.OnkoOstettuJotain(), true);
				}
				else if (task.tyyppi == TaskTyyppi.TyopaikkaHuoneet)
				{
					controller.TaskPiste(TaskTyyppi.TyopaikkaHuoneet, (long)controller.HaeHuonemaara(), true);
				}
				else if (task.tyyppi == TaskTyyppi.VirtualCardsKaytetty)
				{
					controller.TaskPiste(TaskTyyppi.VirtualCardsKaytetty, (long)controller.vcKaytetty, true);
				}
				else if (task.tyyppi == TaskTyyppi.PassengersYhteensa)
				{
					controller.TaskPiste(TaskTyyppi.PassengersYhteensa, (long)controller.imperium.HaeKerjalaistenMaara(), true);
				}
				else if (task.tyyppi == TaskTyyppi.SuoritaTutorial)
				{
					// Tutorial completion is reported as 0 while tutorial is 49 or lower, and as 1
					// from 50 on.
					controller.TaskPiste(TaskTyyppi.SuoritaTutorial, (long)((controller.tutorial <= 49) ? 0 : 1), true);
				}
				else if (task.tyyppi == TaskTyyppi.UltimateDonation)
				{
					controller.TaskPiste(TaskTyyppi.UltimateDonation, (long)controller.HaePrestigeKerrat(), true);
				}
				else if (task.tyyppi == TaskTyyppi.KavereitaYhteensa)
				{
					controller.TaskPiste(TaskTyyppi.KavereitaYhteensa, (long)controller.friendsControl.kaverit.Count, true);
				}
				else if (task.tyyppi == TaskTyyppi.KaikkiPowerupitLevelilla)
				{
					controller.TaskPiste(TaskTyyppi.KaikkiPowerupitLevelilla, (long)controller.KaikkiPowerupitLevel(), true);
				}
				// The spending baseline is reset to rahaaKaytetty + slices after reporting,
				// whatever the task type.
				controller.edellisetTaskPisteet = controller.rahaaKaytetty + controller.slices;
				tavoite = task.targetpisteet;
				// A target of 0 or less is logged with nMainTask, and the task in slot 0 is
				// removed at once.
				if (tavoite <= 0)
				{
					Debug.LogWarning("Sivuutetaan MainTask" + controller.nMainTask);
					controller.PoistaSuoritettavaTask(0);
				}
				// This call yields null for one frame, and state 3 makes the next call finish.
				return YieldDefault(3);
			}
		}
	}
	
	[System.Serializable]
	internal sealed class AvaaUusiSidetaskIkkunaGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
		
		public AvaaUusiSidetaskIkkunaGenerator(PeliController self_)
		{
			controller = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PeliController.AvaaUusiSidetaskIkkunaGenerator.AvaaUusiSidetaskIkkunaEnumerator(controller);
		}

		[System.Serializable]
		internal sealed class AvaaUusiSidetaskIkkunaEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal long tavoite;
			internal PeliController controller;
			public AvaaUusiSidetaskIkkunaEnumerator(PeliController self_)
			{
				controller = self_;
			}
			
			/// <summary>
			/// Opens the prompt for side task nSideTask, dressing taskMalli with its vKoodi and
			/// showing its story. Later calls poll taskVastaus each frame.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				if (_state != 2)
				{
					controller.tempIkkunatila = controller.ikkunatila;
					controller.VaihdaIkkunaTila(IkkunaTilat.QuestIkkuna);
					controller.taskGrafiikat.SetActive(true);
					controller.taskVastaus = 0;
					controller.taskMalli.SetActive(true);
					((Ihminen)controller.taskMalli.GetComponent(typeof(Ihminen))).VaihdaVaatteetKoodilla(controller.sivutaskit[controller.nSideTask].vKoodi);
					tavoite = controller.sivutaskit[controller.nSideTask].targetpisteet;
					// Every "$" in the story becomes the formatted target. For example, a story
					// "Earn $" becomes "Earn " followed by MuotoileRahamaara2Long(tavoite).
					controller.taskTeksti.text = controller.sivutaskit[controller.nSideTask].tarina.Replace("$", Tietoja.MuotoileRahamaara2Long(tavoite));
				}
				if (controller.taskVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				controller.ikkunatila = controller.tempIkkunatila;
				// Answer 1 sets nSideTask to -1 and schedules a new draw. Answer 2 calls
				// AlustaSideTask(false). Other nonzero answers only close the prompt.
				if (controller.taskVastaus == 1)
				{
					controller.Invoke("ArvoTask", controller.ArvoTaskinAika());
					controller.nSideTask = -1;
				}
				else if (controller.taskVastaus == 2)
				{
					controller.AlustaSideTask(false);
				}
				controller.taskMalli.SetActive(false);
				controller.taskGrafiikat.SetActive(false);
				// AsetaTaskVastausTyhja runs one second later, not during this call.
				controller.Invoke("AsetaTaskVastausTyhja", 1f);
				YieldDefault(1);
				return false;
			}
		}
	}
	
	[System.Serializable]
	internal sealed class PeruSuoritettavaTaskGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal int nro;
		internal PeliController controller;
		
		public PeruSuoritettavaTaskGenerator(int _nro, PeliController self_)
		{
			nro = _nro;
			controller = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PeliController.PeruSuoritettavaTaskGenerator.PeruSuoritettavaTaskEnumerator(nro, controller);
		}

		[System.Serializable]
		internal sealed class PeruSuoritettavaTaskEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int nro;
			internal PeliController controller;
			public PeruSuoritettavaTaskEnumerator(int _nro, PeliController self_)
			{
				nro = _nro;
				controller = self_;
			}
			
			/// <summary>
			/// Asks for confirmation before removing the waiting task at index nro. Index 0 ends at
			/// once, with no dialog.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				if (_state != 2)
				{
					if (nro == 0)
					{
						return false;
					}
					controller.AvaaIkkunaYN("Cancel this task?");
				}
				// Polls YNVastaus each frame while it is 0.
				if (controller.YNVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				// Any nonzero answer other than 1 leads to removal. An empty slot ends the routine
				// without removing anything.
				if (controller.YNVastaus != 1)
				{
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(controller.suoritettavat[nro], null))
					{
						return false;
					}
					controller.PoistaSuoritettavaTask(nro);
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[System.Serializable]
	internal sealed class TarkasteleSuoritettavaaTaskiaGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal object nro;
		internal PeliController controller;
		
		public TarkasteleSuoritettavaaTaskiaGenerator(object _nro, PeliController self_)
		{
			nro = _nro;
			controller = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PeliController.TarkasteleSuoritettavaaTaskiaGenerator.TarkasteleSuoritettavaaTaskiaEnumerator(nro, controller);
		}

		[System.Serializable]
		internal sealed class TarkasteleSuoritettavaaTaskiaEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal object nro;
			internal PeliController controller;
			public TarkasteleSuoritettavaaTaskiaEnumerator(object _nro, PeliController self_)
			{
				nro = _nro;
				controller = self_;
			}
			
			/// <summary>
			/// Shows a waiting task. A finished one is claimed with OtaSuoritettuTask, and a target
			/// under 10 shows only its description. Larger targets show the description plus
			/// HaeOsuusTeksti and refresh that text every 0.1 s while the window keeps the
			/// TaskTarkastelu tag.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				if (_state == 3)
				{
					YieldDefault(1);
					return false;
				}
				// nro arrives boxed as an object and is unboxed to the slot index on every call,
				// including resumed ones.
				int indeksi = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(nro);
				if (_state != 2)
				{
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(controller.suoritettavat[indeksi], null))
					{
						return false;
					}
					if (controller.suoritettavat[indeksi].OnkoSuoritettu())
					{
						controller.OtaSuoritettuTask(indeksi);
						return YieldDefault(3);
					}
					// Targets below 10 open a window without the tag, so the refresh loop never
					// starts for them.
					if (controller.suoritettavat[indeksi].targetpisteet < 10)
					{
						controller.AvaaIkkuna(string.Empty + controller.suoritettavat[indeksi].desc);
						return YieldDefault(3);
					}
					controller.AvaaIkkuna(string.Empty + controller.suoritettavat[indeksi].desc + "\n\n" + controller.suoritettavat[indeksi].HaeOsuusTeksti(), "TaskTarkastelu");
				}
				// While the tag stays TaskTarkastelu, the text is rebuilt every 0.1 s. Once the
				// tag changes, this call yields with state 3 and the next call finishes.
				if (controller.tagiTeksti == "TaskTarkastelu")
				{
					controller.ikTeksti.text = string.Empty + controller.suoritettavat[indeksi].desc + "\n\n" + controller.suoritettavat[indeksi].HaeOsuusTeksti();
					return Yield(2, new WaitForSeconds(0.1f));
				}
				return YieldDefault(3);
			}
		}
	}
	
	[System.Serializable]
	internal sealed partial class TarkastaSpecialOfferGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal PeliController akd;
		
		public TarkastaSpecialOfferGenerator(PeliController self_)
		{
			akd = self_;
		}
		
		/// <summary>
		/// Each enumeration gets a new enumerator that holds the same controller in ake.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new PeliController.TarkastaSpecialOfferGenerator.TarkastaSpecialOfferEnumerator(akd);
		}

		[System.Serializable]
		internal sealed partial class TarkastaSpecialOfferEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal PeliController ake;
			public TarkastaSpecialOfferEnumerator(PeliController self_)
			{
				ake = self_;
			}
		}
	}
}
