/*
 * Coroutine state machines, each run on a PeliController, that walk the player through short
 * flows: a stacker prize payout, chat entry and exit, username and friend prompts, and buying
 * locations, clothes or job refreshes. Most open a prompt and then poll the controller's YNVastaus
 * every frame: 0 keeps waiting, 1 ends without action, and any other value carries the action out
 * by spending currency, unlocking content, saving to PlayerPrefs or messaging another object. Each
 * generator stores only its controller (and an index where needed) and builds a fresh enumerator
 * on every GetEnumerator call, so every run starts at state 0 with its own fields. In MoveNext the
 * default case does first-entry work, and states 2 or 3 resume after a yield. YieldDefault(1)
 * marks a run finished, so any later call returns false at case 1. A few flows wait a frame or a
 * fixed time before tearing down or reloading a scene object.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class PeliController  : MonoBehaviour 
{
	internal sealed partial class StackerPrizeGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal sealed partial class StackerPrizeEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// On first entry this reactivates subGUI1, moves the camera, destroys the object named
			/// StackerPeli, settles the amount and opens a message. State 2 then brings each later
			/// frame back to the code after the switch, where the payout runs once.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						break;
					}
					default:
					{
						aqa.subGUI1.SetActive(true);
						aqa.SiirraKamera("Kirjasto");
						UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("StackerPeli"));
						// An apz of -10 is replaced by 10000 times HaeVaihtocoinsKerroin(), so a
						// multiplier of 3 gives 30000. apx records that this replacement happened,
						// so the bonus-coin text is picked later.
						apx = apz == -10L;
						if (apx)
						{
							apz = 10000 * aqa.HaeVaihtocoinsKerroin();
						}
						// A zero or negative amount ends the run here, after the scene cleanup,
						// with no message and no payout.
						if (apz <= 0)
						{
							YieldDefault(1);
							return false;
						}
						// Amounts above 500 set apy false and take the Coins text, while 1 to 500
						// set apy true and take the Virtual Cards text. For example, 300 gives apy
						// true. The 10000-based bonus amount is above 500 whenever the multiplier
						// is 1 or more.
						if (apz > 500)
						{
							apy = false;
						}
						else
						{
							apy = true;
						}
						// The bonus text takes priority over the amount-based texts, but the
						// payout branch below still follows apy.
						if (apx)
						{
							aqa.AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\nyou won\n", aqa.MuotoileRahaL(apz)), " Coins\nfrom the bonus coin!"));
						}
						else if (!apy)
						{
							aqa.AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\nyou won\n", aqa.MuotoileRahaL(apz)), " Coins!"));
						}
						else
						{
							aqa.AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Congratulations,\nyou won\n", aqa.MuotoileRahaL(apz)), " Virtual Cards!"));
						}
						aqa.SoitaAani(6);
						break;
					}
				}
				// Yielding a default value with state 2 re-enters MoveNext on the next frame past
				// the switch, so the payout waits until ikkunatila leaves ModalWindow.
				if (aqa.ikkunatila == IkkunaTilat.ModalWindow)
				{
					return YieldDefault(2);
				}
				// apy chooses both the first argument to coinSplash.Aloita and the task type that
				// receives the amount.
				if (apy)
				{
					aqa.coinSplash.Aloita(1, apz, Vector2.zero);
					aqa.TaskPiste(TaskTyyppi.VcMinipeleista, apz);
				}
				else
				{
					aqa.coinSplash.Aloita(0, apz, Vector2.zero);
					aqa.TaskPiste(TaskTyyppi.KolikoitaMinipeleista, apz);
				}
				// StackerAnyPrize gains one for every paid prize, whichever branch ran above.
				aqa.TaskPiste(TaskTyyppi.StackerAnyPrize, 1L);
				YieldDefault(1);
				return false;
			}
		}
	}
	
	/// <summary>
	/// Stores the controller and hands it to a new enumerator on each GetEnumerator call, so every
	/// started coroutine keeps separate state.
	/// </summary>
	[Serializable]
	internal sealed class BegChatGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public BegChatGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new BegChatEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class BegChatEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal PeliController controller;
		
			public BegChatEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			/// <summary>
			/// Runs up to two prompts in sequence. The one-time warning's answer is handled after
			/// the switch (state 2), and the chat question's answer is handled by
			/// KasitteleChatVastaus (state 3). A failed precondition returns false without setting
			/// state 1, which ends the run early.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						break;
					}
					case 3:
					{
						return KasitteleChatVastaus();
					}
					default:
					{
						// A level below 4 blocks entry only when HaePrestigeKerrat() is 0. Any
						// prestige count skips the level check.
						if (controller.level < 4 && controller.HaePrestigeKerrat() == 0)
						{
							controller.AvaaIkkuna("BegChat is unlocked\nat level 4!");
							return false;
						}
						// An empty or null omaID is refilled from the OmaID PlayerPrefs key. With
						// no saved key, the menu coroutine and view 10 are opened instead and the
						// flow stops.
						if (controller.omaID == null || controller.omaID == string.Empty)
						{
							if (!PlayerPrefs.HasKey("OmaID"))
							{
								controller.StartCoroutine_Auto(controller.AvaaMenu());
								controller.AvaaMenuNakyma(10);
								controller.AvaaIkkuna("Choose your username\nfirst!");
								return false;
							}
							else
							{
								controller.omaID = PlayerPrefs.GetString("OmaID");
							}
						}
						// Once BegChatVaroitus is stored, the warning is skipped and the chat
						// question is asked on the first call.
						if (PlayerPrefs.HasKey("BegChatVaroitus"))
						{
							return KysyChat();
						}
						controller.AvaaIkkunaYN("In BegChat, you're talking\nwith real people.\n\nDo not share any private\ninformation and please\nbe polite!");
						break;
					}
				}
				// YNVastaus 0 keeps polling the warning answer every frame through state 2. A
				// value of 1 ends the run, and any other value counts as acceptance.
				if (controller.YNVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				if (controller.YNVastaus == 1)
				{
					return false;
				}
				// The key is saved before the chat question, so the warning appears at most once
				// for these stored preferences.
				PlayerPrefs.SetInt("BegChatVaroitus", 1);
				return KysyChat();
			}
			
			/// <summary>
			/// Refuses while begChatCooldown is set. Otherwise it opens the chat prompt and checks
			/// its answer in the same call, and a pending answer moves the run to state 3.
			/// </summary>
			private bool KysyChat()
			{
				if (controller.begChatCooldown)
				{
					controller.AvaaIkkuna("Please wait a few seconds\nbefore entering the begchat\nagain!");
					return false;
				}
				controller.AvaaIkkunaYN("Chat with\nstrangers?", controller.rndSpritet[7]);
				return KasitteleChatVastaus();
			}
			
			/// <summary>
			/// Shared by the first check and by state 3 resumes. A value of 0 waits another frame,
			/// 1 ends with nothing done, and any other value calls LataaPongline and finishes.
			/// </summary>
			private bool KasitteleChatVastaus()
			{
				if (controller.YNVastaus == 0)
				{
					return Yield(3, new WaitForSeconds(0f));
				}
				if (controller.YNVastaus == 1)
				{
				}
				else
				{
					controller.LataaPongline();
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed class PonglineRestartGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public PonglineRestartGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PonglineRestartEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class PonglineRestartEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal PeliController controller;
		
			public PonglineRestartEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			/// <summary>
			/// Object.Destroy takes effect at the end of the frame, so the one-second wait lets the
			/// old Pongline object go before LataaPongline runs in state 2.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						controller.LataaPongline();
						YieldDefault(1);
						return false;
					}
					default:
					{
						UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("Pongline"));
						return Yield(2, new WaitForSeconds(1f));
					}
				}
			}
		}
	}
	
	[Serializable]
	internal sealed class QuitBegChatGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public QuitBegChatGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new QuitBegChatEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class QuitBegChatEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal PeliController controller;
		
			public QuitBegChatEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			/// <summary>
			/// Asks once, then polls YNVastaus each frame at state 2. On acceptance it sends
			/// AloitaLopetaPeli to the object named Network, and an answer of 1 sends nothing.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						break;
					}
					default:
					{
						controller.AvaaIkkunaYN("Quit BegChat?");
						break;
					}
				}
				if (controller.YNVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				if (controller.YNVastaus == 1)
				{
				}
				else
				{
					UnityEngine.GameObject.Find("Network").SendMessage("AloitaLopetaPeli");
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed class CloseJackGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal PeliController controller;
	
		public CloseJackGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new CloseJackEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class CloseJackEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal PeliController controller;
		
			public CloseJackEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			/// <summary>
			/// The first call only yields a default value. That puts the window reset, the object
			/// reactivation and the destruction of JackMinipeli one frame after the coroutine
			/// starts.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						controller.VaihdaIkkunaTila(IkkunaTilat.eiMikaan);
						controller.isoCollider.SetActive(false);
						controller.jackCam.SetActive(false);
						controller.varastoPoistuObj.SetActive(true);
						controller.varastoAloitaTarkasteluObj.SetActive(true);
						controller.varastoPoistuKaveriObj.SetActive(true);
						controller.varasto.begChatPoistuObj.SetActive(true);
						UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("JackMinipeli"));
						YieldDefault(1);
						return false;
					}
					default:
					{
						return YieldDefault(2);
					}
				}
			}
		}
	}
	
	[Serializable]
	internal sealed class ConfirmUsernameGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public ConfirmUsernameGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ConfirmUsernameEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class ConfirmUsernameEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal string[] parametrit;
		
			internal PeliController controller;
		
			public ConfirmUsernameEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						break;
					}
					default:
					{
						// An empty chosen name or the literal INVALID_USERNAME is rejected with a
						// message, and the run ends without a prompt.
						if (controller.valittuNimiKirjautuminen == string.Empty || controller.valittuNimiKirjautuminen == "INVALID_USERNAME")
						{
							controller.AvaaIkkuna("Invalid username!");
							return false;
						}
						else
						{
							// The prompt shows the name after Tietoja.MuutaTekstiVarikoodi, but
							// the unmodified valittuNimiKirjautuminen is what gets sent below.
							controller.AvaaIkkunaYN(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do you want to use\n'", Tietoja.MuutaTekstiVarikoodi(controller.valittuNimiKirjautuminen, "8D8378FF")), "'\nas username?"));
						}
						break;
					}
				}
				if (controller.YNVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				if (controller.YNVastaus == 1)
				{
				}
				else
				{
					controller.AvaaIkkuna("Please wait..", "TYHJA");
					// SendMessage passes a single argument, so the name and HaeKerjalaiskoodi()
					// travel together as a two-element string array. LuoKayttajaJosVapaaWrapper is
					// looked up by name on this controller's GameObject.
					parametrit = new string[]{controller.valittuNimiKirjautuminen, controller.HaeKerjalaiskoodi()};
					controller.SendMessage("LuoKayttajaJosVapaaWrapper", parametrit);
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed class RemoveFriendGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Index into friendsControl.kaverit, copied into each enumerator so every run targets the
		/// same entry.
		/// </summary>
		internal int nro;
	
		internal PeliController controller;
	
		public RemoveFriendGenerator(int nro, PeliController owner)
		{
			this.nro = nro;
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RemoveFriendEnumerator(nro, controller);
		}
		
		[Serializable]
		internal sealed class RemoveFriendEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal string nimi;
		
			internal int nro;
		
			internal PeliController controller;
		
			public RemoveFriendEnumerator(int nro, PeliController owner)
			{
				this.nro = nro;
				controller = owner;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						break;
					}
					default:
					{
						// The name is captured for the prompt on first entry. The ID sent on
						// confirmation is read again from kaverit[nro] at that time.
						nimi = controller.friendsControl.kaverit[nro].nimi;
						UnityEngine.MonoBehaviour.print(RuntimeServices.op_Addition(string.Empty, controller.friendsControl.kaverit[nro].HaeID()));
						controller.AvaaIkkunaYN(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Remove ", nimi), "\nfrom friends?"));
						break;
					}
				}
				if (controller.YNVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				if (controller.YNVastaus == 1)
				{
				}
				else
				{
					// On acceptance this closes the friend selection window, shows a wait message,
					// and sends the friend's ID to UnfollowaaKayttajaaWrapper through SendMessage.
					controller.AvaaKaverivalintaIkkuna(false);
					controller.AvaaIkkuna("Please wait..", "TYHJA");
					controller.SendMessage("UnfollowaaKayttajaaWrapper", controller.friendsControl.kaverit[nro].HaeID());
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed class FacebookLikeGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public FacebookLikeGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new FacebookLikeEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class FacebookLikeEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal PeliController controller;
		
			public FacebookLikeEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						break;
					}
					default:
					{
						// If FBTykkays is already stored, the run ends at once without a prompt.
						if (PlayerPrefs.HasKey("FBTykkays"))
						{
							return false;
						}
						else
						{
							controller.AvaaIkkunaYN("Like Virtual Beggar\non facebook and receive\n2 virtual cards?");
						}
						break;
					}
				}
				if (controller.YNVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				if (controller.YNVastaus == 1)
				{
				}
				else
				{
					// The key is saved before the page opens, so the prompt is not offered again
					// for these stored preferences.
					PlayerPrefs.SetInt("FBTykkays", 1);
					Application.OpenURL("http://facebook.com/virtualbeggar/");
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed class BuyLocationGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public BuyLocationGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new BuyLocationEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class BuyLocationEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal PeliController controller;
		
			public BuyLocationEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			/// <summary>
			/// On first entry this raises ymparistolevel by one, saves it, switches the scene,
			/// plays sounds 6 and 17 and waits 0.05 seconds. State 2 then opens the shop and
			/// applies the messages, achievements and unlocks that depend on the new level.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						break;
					}
					default:
					{
						// ymparistolevel and swindeksi both take the new level and are saved under
						// Ymparistolevel and SWIndeksi, so the two are equal after every purchase.
						controller.ymparistolevel = controller.ymparistolevel + 1;
						PlayerPrefs.SetInt("Ymparistolevel", controller.ymparistolevel);
						controller.swindeksi = controller.ymparistolevel;
						PlayerPrefs.SetInt("SWIndeksi", controller.ymparistolevel);
						controller.VaihdaYmparisto(controller.ymparistolevel, true);
						controller.sIhmiset.YmparistoUpgrade(controller.ymparistolevel);
						controller.SoitaAani(6);
						controller.SoitaAani(17);
						return Yield(2, new WaitForSeconds(0.05f));
					}
				}
				controller.AvaaKauppa();
				// The purchase texts exist only for levels 1 to 5 and show only when
				// HaePrestigeKerrat() is 0.
				if (controller.HaePrestigeKerrat() == 0)
				{
					if (controller.ymparistolevel == 1)
					{
						controller.AvaaIkkuna("You bought the motel!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
					}
					else if (controller.ymparistolevel == 2)
					{
						controller.AvaaIkkuna("You bought the bungalow!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
					}
					else if (controller.ymparistolevel == 3)
					{
						controller.AvaaIkkuna("You bought the mansion!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
					}
					else if (controller.ymparistolevel == 4)
					{
						controller.AvaaIkkuna("You bought the yacht!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
					}
					else if (controller.ymparistolevel == 5)
					{
						controller.AvaaIkkuna("You bought the Private Jet!\n\nPeople are wealthier here,\nso they'll\nthrow money more often.");
					}
				}
				// With zero prestige, level 2 or higher shows the first notice. Any prestige count
				// always shows the second notice. Zero prestige at level 1 runs VarastoTutorial
				// instead.
				if (controller.ymparistolevel >= 2 && controller.HaePrestigeKerrat() == 0)
				{
					controller.AvaaIkkuna("There are also new\nitems unlocked at the shop.");
				}
				else if (controller.HaePrestigeKerrat() > 0)
				{
					controller.AvaaIkkuna("There are new items\nunlocked at the shop!");
				}
				else if (controller.ymparistolevel == 1)
				{
					controller.VarastoTutorial();
				}
				// Levels 0 to 3 map to achievement level minus one, so level 2 gives 1. Level 4
				// maps to 38, level 5 to 39, and higher levels set none here.
				if (controller.ymparistolevel >= 0 && controller.ymparistolevel <= 3)
				{
					controller.AsetaAchievement(controller.ymparistolevel - 1);
				}
				else if (controller.ymparistolevel == 4)
				{
					controller.AsetaAchievement(38);
				}
				else if (controller.ymparistolevel == 5)
				{
					controller.AsetaAchievement(39);
				}
				// From level 2 upward, a peliRatettu of 0 or 1 sets both rahasakkiSeuraavasta and
				// rateRahasakki.
				if (controller.ymparistolevel >= 2)
				{
					if (controller.peliRatettu == 0 || controller.peliRatettu == 1)
					{
						controller.sIhmiset.rahasakkiSeuraavasta = true;
						controller.rateRahasakki = true;
					}
				}
				// With zero prestige, levels 1 to 3 unlock and select item level minus one with
				// group argument 4, so level 3 gives item 2.
				if (controller.ymparistolevel >= 1 && controller.ymparistolevel <= 3 && controller.HaePrestigeKerrat() == 0)
				{
					controller.varasto.AvaaSisustus(4, controller.ymparistolevel - 1);
					controller.varasto.VaihdaSisustus(4, controller.ymparistolevel - 1);
				}
				// Level 9 also unlocks and selects item 11 of group 2, but only if HaeSisustus
				// reports it not yet opened.
				if (controller.ymparistolevel == 9 && !controller.varasto.HaeSisustus(2, 11).avattu)
				{
					controller.varasto.AvaaSisustus(2, 11);
					controller.varasto.VaihdaSisustus(2, 11);
				}
				// This else-if chain unlocks at most one piece per purchase: paita 110 at level 7,
				// vartalo 4 at level 9, vartalo 6 at level 10. Each is skipped if pec says it is
				// already unlocked.
				if (controller.ymparistolevel == 7 && !controller.pec.OnkoVaatettaAvattu("paita", 110))
				{
					controller.AvaaVaate("paita", 110, false);
				}
				else if (controller.ymparistolevel == 9 && !controller.pec.OnkoVaatettaAvattu("vartalo", 4))
				{
					controller.AvaaVaate("vartalo", 4, false);
				}
				else if (controller.ymparistolevel == 10 && !controller.pec.OnkoVaatettaAvattu("vartalo", 6))
				{
					controller.AvaaVaate("vartalo", 6, false);
				}
				// TaskPiste, AsetaFBTietojaPaivitetty and the LahetaAnalyticsPaikka call delayed
				// by one second run for every level.
				controller.TaskPiste(TaskTyyppi.OstaPaikka, controller.ymparistolevel, true);
				controller.AsetaFBTietojaPaivitetty();
				controller.Invoke("LahetaAnalyticsPaikka", 1f);
				YieldDefault(1);
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed class OpenWardrobeGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public OpenWardrobeGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new OpenWardrobeEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class OpenWardrobeEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal PeliController controller;
		
			public OpenWardrobeEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			/// <summary>
			/// Starts pec's clothing change and the menu coroutine. After 0.12 seconds it hides
			/// subGUI1 a second time, calls tc.NotificationValotPaalle(false) and sets cc.tila to
			/// 0, then finishes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						controller.subGUI1.SetActive(false);
						controller.tc.NotificationValotPaalle(false);
						controller.cc.tila = 0;
						YieldDefault(1);
						return false;
					}
					default:
					{
						controller.pec.AloitaVaatevaihto();
						controller.subGUI1.SetActive(false);
						controller.StartCoroutine_Auto(controller.AvaaMenu());
						return Yield(2, new WaitForSeconds(0.12f));
					}
				}
			}
		}
	}
	
	[Serializable]
	internal sealed class BuyClothingGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public BuyClothingGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new BuyClothingEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class BuyClothingEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal string vaateNimi;
		
			internal long hinta;
		
			internal PeliController controller;
		
			public BuyClothingEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			/// <summary>
			/// The name and price are read from pec once, at prompt time, and reused on
			/// confirmation, so the charge is the amount shown in the question.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						break;
					}
					default:
					{
						vaateNimi = controller.pec.HaeNVaateNimi();
						hinta = controller.pec.HaeNVaateHinta();
						controller.AvaaIkkunaYN(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Buy ", vaateNimi), "\nfor "), controller.MuotoileRahaL(hinta)), " coins?"));
						break;
					}
				}
				if (controller.YNVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				if (controller.YNVastaus == 1)
				{
				}
				else
				{
					// The item is bought only when slices covers the whole price. For example,
					// 1000 slices and a price of 250 leave 750, with 250 recorded by
					// LisaaRahaaKaytetty and achievement 29 set. Otherwise a message names the
					// item and nothing is charged.
					if (controller.slices >= hinta)
					{
						controller.slices = controller.slices - hinta;
						controller.LisaaRahaaKaytetty(hinta);
						controller.PaivitaTekstit();
						controller.pec.OstaVaate();
						controller.SoitaAani(1);
						controller.AsetaAchievement(29);
						controller.AsetaFBTietojaPaivitetty();
					}
					else
					{
						controller.AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("You don't have\nenough coins to buy\n", vaateNimi), "."));
					}
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed class RefreshTimerGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public RefreshTimerGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RefreshTimerEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class RefreshTimerEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal UnityEngine.TextMesh aikaTeksti;
		
			internal string hintaTeksti;
		
			internal int aikaJaljella;
		
			internal PeliController controller;
		
			public RefreshTimerEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			/// <summary>
			/// Finds RefreshAikaTeksti once and writes the price to RefreshHintaTeksti. It then
			/// rewrites the countdown once a second while the time text is active in the hierarchy,
			/// and finishes when it is not.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						// Each one-second resume lowers the count by one, and it is held at 0
						// rather than going negative.
						aikaJaljella--;
						if (aikaJaljella < 0)
						{
							aikaJaljella = 0;
						}
						break;
					}
					default:
					{
						aikaTeksti = (TextMesh) UnityEngine.GameObject.Find("RefreshAikaTeksti").GetComponent(typeof(TextMesh));
						// A level at or past the end of refreshHinnat shows the fixed text 8. With
						// 5 prices, for example, levels 0 to 4 show refreshHinnat[level] and level
						// 5 shows 8.
						hintaTeksti = (controller.ymparistolevel >= controller.refreshHinnat.Length) ? "8" : RuntimeServices.op_Addition(string.Empty, (object) controller.refreshHinnat[controller.ymparistolevel]);
						((TextMesh) UnityEngine.GameObject.Find("RefreshHintaTeksti").GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(string.Empty, hintaTeksti);
						// The start value comes from LaskeAikaSeuraavaanPaivaan only once. After
						// that, only the per-second decrement changes it.
						aikaJaljella = controller.LaskeAikaSeuraavaanPaivaan();
						break;
					}
				}
				// The check runs before every update, including the first in the setup frame, so a
				// hidden text stops the loop without writing.
				if (aikaTeksti.gameObject.activeInHierarchy)
				{
					aikaTeksti.text = RuntimeServices.op_Addition(string.Empty, controller.tc.LaskeMuotoiltuAika3(aikaJaljella));
					return Yield(2, new WaitForSeconds(1f));
				}
				YieldDefault(1);
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed class RefreshJobsGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController controller;
	
		public RefreshJobsGenerator(PeliController owner)
		{
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RefreshJobsEnumerator(controller);
		}
		
		[Serializable]
		internal sealed class RefreshJobsEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int hinta;
		
			internal PeliController controller;
		
			public RefreshJobsEnumerator(PeliController owner)
			{
				controller = owner;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
					{
						return false;
					}
					case 2:
					{
						break;
					}
					default:
					{
						// The price is refreshHinnat[ymparistolevel], or 7 past the array's end.
						// It is stored in hinta so confirmation charges the amount shown.
						hinta = controller.ymparistolevel >= controller.refreshHinnat.Length ? 7 : controller.refreshHinnat[controller.ymparistolevel];
						controller.AvaaIkkunaYN(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Refresh Jobs for\n", (object) hinta), " virtual cards?"), controller.rndSpritet[22]);
						break;
					}
				}
				if (controller.YNVastaus == 0)
				{
					return Yield(2, new WaitForSeconds(0f));
				}
				if (controller.YNVastaus == 1)
				{
				}
				else
				{
					// With enough setelit, the price is deducted, recorded, the texts refreshed,
					// saved by TallennaOleelliset and tc.TyontekijaRefresh called. For example, 10
					// setelit and a price of 3 leave 7. Otherwise the HankiLisaaVC coroutine
					// starts with the price and no refresh happens here.
					if (controller.setelit >= hinta)
					{
						controller.setelit = controller.setelit - hinta;
						controller.LisaaVCKaytetty(hinta);
						controller.PaivitaTekstit();
						controller.TallennaOleelliset();
						controller.tc.TyontekijaRefresh();
					}
					else
					{
						controller.StartCoroutine_Auto(controller.HankiLisaaVC(hinta));
					}
					YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed partial class NumberedGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal int nro;
	
		internal PeliController controller;
	
		/// <summary>
		/// Keeps nro and the controller and passes both to a new NumberedEnumerator on every
		/// GetEnumerator call.
		/// </summary>
		public NumberedGenerator(int nro, PeliController owner)
		{
			this.nro = nro;
			controller = owner;
		}
	
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new NumberedEnumerator(nro, controller);
		}
		
		[Serializable]
		internal sealed partial class NumberedEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal long summa;
		
			internal string teksti;
		
			internal int indeksi;
		
			internal bool valinta;
		
			internal int nro;
		
			internal PeliController controller;
		
			public NumberedEnumerator(int nro, PeliController owner)
			{
				this.nro = nro;
				controller = owner;
			}
		}
	}
}
