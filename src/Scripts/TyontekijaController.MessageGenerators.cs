/*
 * Shows short on-screen notices for a TyontekijaController, each written as a generator class
 * whose Enumerator moves through numbered states in MoveNext. Each time Yield is called it stores
 * the state to resume from and hands Unity a WaitForSeconds, and YieldDefault(1) moves to the
 * finished state. Four queue generators play a sound once, then re-check a busy flag every frame
 * and start the controller's matching Kaynnista coroutine once that flag is clear. Five display
 * generators set their flag, fill in the text, apply an x offset of -4.45 and start the message,
 * wait 2.5 seconds, apply +4.45 and start it again, wait 0.4 seconds, then clear the flag. The
 * money generator instead gathers amounts for one second and reports the total once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class TyontekijaController : MonoBehaviour {
	/// <summary>
	/// Rest notice for one worker: picks one of three texts built from the worker's name and runs
	/// the display sequence on lepoviesti while holding lepoviestiPaalla.
	/// </summary>
	[System.Serializable]
	internal sealed class LepoViestiGenerator : GenericGenerator<WaitForSeconds> {
		/// <summary>
		/// Index into controller.iOmat selecting the worker whose name is shown.
		/// </summary>
		internal int nro;
		internal TyontekijaController controller;
		public LepoViestiGenerator(int nro, TyontekijaController self_) {
			this.nro = nro;
			this.controller = self_;
		}
		/// <summary>
		/// Every enumeration builds a new Enumerator from the stored arguments, so starting the
		/// same generator twice gives two independent runs that both start from the initial state.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.LepoViestiGenerator.Enumerator(nro, controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			/// <summary>
			/// Kept on the enumerator rather than as a local so that the values survive between
			/// MoveNext calls.
			/// </summary>
			internal string nimi;
			internal int vaihtoehto;
			internal int nro;
			internal TyontekijaController controller;
			public Enumerator(int nro, TyontekijaController self_) {
				this.nro = nro;
				this.controller = self_;
			}
			/// <summary>
			/// The first call falls to the default branch because _state does not match 1, 2 or 3
			/// yet. The later calls resume at the state stored by the previous Yield.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					// State 1 is the finished state set by YieldDefault(1), so any further
					// MoveNext ends the coroutine.
					case 1: {
						return false;
					}
					// Reached after the 2.5 second display: the positive offset undoes the earlier
					// -4.45, and the 0.4 second wait leaves time for that second run before the
					// flag is released.
					case 2: {
						controller.lepoviesti.muutos1.x = 4.45f;
						controller.lepoviesti.LaskeKohdat();
						controller.lepoviesti.Kaynnista();
						return Yield(3, new WaitForSeconds(0.4f));
					}
					// Clearing the flag only here keeps lepoviestiPaalla true for the whole 2.9
					// seconds, so code that checks it waits until the message has fully gone back.
					case 3: {
						controller.lepoviestiPaalla = false;
						YieldDefault(1);
						return false;
					}
					default: {
						// The flag is set before the text changes, so anything polling it sees the
						// message as busy from this frame on.
						controller.lepoviestiPaalla = true;
						nimi = controller.iOmat[nro].tyo.nimi;
						// Random.Range with int bounds excludes the upper bound, giving 0, 1 or 2:
						// 0 gives "is resting", 2 gives "got tired", and 1 falls through to "fell
						// asleep".
						vaihtoehto = UnityEngine.Random.Range(0, 3);
						if (vaihtoehto == 0) {
							controller.lepoviestiTeksti.text = RuntimeServices.op_Addition(nimi, " is resting");
						}
						else {
							if (vaihtoehto == 2) {
								controller.lepoviestiTeksti.text = RuntimeServices.op_Addition(nimi, " got tired");
							}
							else {
								controller.lepoviestiTeksti.text = RuntimeServices.op_Addition(nimi, " fell asleep");
							}
						}
						// The offset must be written before LaskeKohdat so that the positions it
						// computes use the new value; Kaynnista then starts the message with them.
						controller.lepoviesti.muutos1.x = -4.45f;
						controller.lepoviesti.LaskeKohdat();
						controller.lepoviesti.Kaynnista();
						return Yield(2, new WaitForSeconds(2.5f));
					}
				}
			}
		}
	}
	/// <summary>
	/// Queue for the level notice of another worker: sounds effect 8 at once, then holds the notice
	/// back until the previous one ends and the messages are set up.
	/// </summary>
	[System.Serializable]
	internal sealed class LevelViestiJonoGenerator : GenericGenerator<WaitForSeconds> {
		internal int nro;
		internal int nLevel;
		internal TyontekijaController controller;
		public LevelViestiJonoGenerator(int nro, int nLevel, TyontekijaController self_) {
			this.nro = nro;
			this.nLevel = nLevel;
			this.controller = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.LevelViestiJonoGenerator.Enumerator(nro, nLevel, controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal int nro;
			internal int nLevel;
			internal TyontekijaController controller;
			public Enumerator(int nro, int nLevel, TyontekijaController self_) {
				this.nro = nro;
				this.nLevel = nLevel;
				this.controller = self_;
			}
			/// <summary>
			/// The first call plays the sound and falls through to the check; state 2 skips the
			/// sound, so it plays only once however long the wait lasts.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					case 1: {
						return false;
					}
					case 2: {
						break;
					}
					default: {
						controller.pc.SoitaAani(8);
						break;
					}
				}
				// Both conditions must pass: no level notice may be showing and viestitAlustettu
				// must be true. WaitForSeconds(0) retries on a later frame, so an uninitialised
				// controller keeps this coroutine polling indefinitely.
				if (controller.levelviestiPaalla || !controller.viestitAlustettu) {
					return Yield(2, new WaitForSeconds(0));
				}
				// The start coroutine runs on the controller itself, so it belongs to the
				// controller and not to this enumerator; this enumerator then finishes straight
				// away.
				controller.StartCoroutine_Auto(controller.KaynnistaLevelViesti(nro, nLevel));
				YieldDefault(1);
				return false;
			}
		}
	}
	/// <summary>
	/// Level notice for another worker: shows the worker's name and new level in one of two
	/// phrasings and runs the display sequence on levelviesti under levelviestiPaalla.
	/// </summary>
	[System.Serializable]
	internal sealed class LevelViestiGenerator : GenericGenerator<WaitForSeconds> {
		internal int nro;
		internal int nLevel;
		internal TyontekijaController controller;
		public LevelViestiGenerator(int nro, int nLevel, TyontekijaController self_) {
			this.nro = nro;
			this.nLevel = nLevel;
			this.controller = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.LevelViestiGenerator.Enumerator(nro, nLevel, controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string nimi;
			internal int nro;
			internal int nLevel;
			internal TyontekijaController controller;
			public Enumerator(int nro, int nLevel, TyontekijaController self_) {
				this.nro = nro;
				this.nLevel = nLevel;
				this.controller = self_;
			}
			/// <summary>
			/// Follows the same three-step order as the rest notice: show for 2.5 seconds, apply
			/// the return offset, wait 0.4 seconds, then release the flag.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					case 1: {
						return false;
					}
					case 2: {
						controller.levelviesti.muutos1.x = 4.45f;
						controller.levelviesti.LaskeKohdat();
						controller.levelviesti.Kaynnista();
						return Yield(3, new WaitForSeconds(0.4f));
					}
					case 3: {
						controller.levelviestiPaalla = false;
						YieldDefault(1);
						return false;
					}
					default: {
						controller.levelviestiPaalla = true;
						nimi = controller.iOmat[nro].tyo.nimi;
						// Range(0, 2) returns 0 or 1, so each phrasing is picked about half of the
						// time. With nLevel 5, the text reads "<name> reached level 5!" or "<name>
						// is now level 5!".
						if (UnityEngine.Random.Range(0, 2) == 0) {
							controller.levelviestiTeksti.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(nimi, " reached level "), nLevel), "!");
						}
						else {
							controller.levelviestiTeksti.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(nimi, " is now level "), nLevel), "!");
						}
						controller.levelviesti.muutos1.x = -4.45f;
						controller.levelviesti.LaskeKohdat();
						controller.levelviesti.Kaynnista();
						return Yield(2, new WaitForSeconds(2.5f));
					}
				}
			}
		}
	}
	/// <summary>
	/// Queue for the player's own level notice: plays effect 6 once and waits only on
	/// omaLevelviestiPaalla, not on viestitAlustettu.
	/// </summary>
	[System.Serializable]
	internal sealed class OmaLevelViestiJonoGenerator : GenericGenerator<WaitForSeconds> {
		internal int nLevel;
		/// <summary>
		/// Passed on unchanged to KaynnistaOmaLevelViesti, which selects the sprite shown with the
		/// notice.
		/// </summary>
		internal bool uusiLevel;
		internal TyontekijaController controller;
		public OmaLevelViestiJonoGenerator(int nLevel, bool uusilevel, TyontekijaController self_) {
			this.nLevel = nLevel;
			this.uusiLevel = uusilevel;
			this.controller = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.OmaLevelViestiJonoGenerator.Enumerator(nLevel, uusiLevel, controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal int nLevel;
			internal bool uusiLevel;
			internal TyontekijaController controller;
			public Enumerator(int nLevel, bool uusilevel, TyontekijaController self_) {
				this.nLevel = nLevel;
				this.uusiLevel = uusilevel;
				this.controller = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					case 1: {
						return false;
					}
					case 2: {
						break;
					}
					default: {
						controller.pc.SoitaAani(6);
						break;
					}
				}
				// Polling with a zero wait re-checks once per frame until the current own-level
				// notice clears its flag.
				if (controller.omaLevelviestiPaalla) {
					return Yield(2, new WaitForSeconds(0));
				}
				controller.StartCoroutine_Auto(controller.KaynnistaOmaLevelViesti(nLevel, uusiLevel));
				YieldDefault(1);
				return false;
			}
		}
	}
	/// <summary>
	/// Own level notice: chooses the icon and text for the player and runs the display sequence on
	/// omaLevelviesti.
	/// </summary>
	[System.Serializable]
	internal sealed class OmaLevelViestiGenerator : GenericGenerator<WaitForSeconds> {
		internal int nLevel;
		internal bool uusiLevel;
		internal TyontekijaController controller;
		public OmaLevelViestiGenerator(int nLevel, bool uusilevel, TyontekijaController self_) {
			this.nLevel = nLevel;
			this.uusiLevel = uusilevel;
			this.controller = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.OmaLevelViestiGenerator.Enumerator(nLevel, uusiLevel, controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal int nLevel;
			internal bool uusiLevel;
			internal TyontekijaController controller;
			public Enumerator(int nLevel, bool uusilevel, TyontekijaController self_) {
				this.nLevel = nLevel;
				this.uusiLevel = uusilevel;
				this.controller = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					case 1: {
						return false;
					}
					case 2: {
						controller.omaLevelviesti.muutos1.x = 4.45f;
						controller.omaLevelviesti.LaskeKohdat();
						controller.omaLevelviesti.Kaynnista();
						return Yield(3, new WaitForSeconds(0.4f));
					}
					case 3: {
						controller.omaLevelviestiPaalla = false;
						YieldDefault(1);
						return false;
					}
					default: {
						controller.omaLevelviestiPaalla = true;
						// Index 0 of levelviestiSpritet is used when uusiLevel is true and index 1
						// otherwise, so the array needs at least two entries.
						controller.levelviestiSr.sprite = !uusiLevel ? (controller.levelviestiSpritet[1]) : (controller.levelviestiSpritet[0]);
						if (UnityEngine.Random.Range(0, 2) == 0) {
							// Same fifty-fifty choice as the other level notice, but addressed to
							// the player: with nLevel 3 the text is "You reached level 3!" or "You
							// are now level 3!".
							controller.omaLevelviestiTeksti.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("You reached level ", nLevel), "!");
						}
						else {
							controller.omaLevelviestiTeksti.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("You are now level ", nLevel), "!");
						}
						controller.omaLevelviesti.muutos1.x = -4.45f;
						controller.omaLevelviesti.LaskeKohdat();
						controller.omaLevelviesti.Kaynnista();
						return Yield(2, new WaitForSeconds(2.5f));
					}
				}
			}
		}
	}
	/// <summary>
	/// Queue for the bus notice: plays effect 7 once and waits on imperiumviestiPaalla.
	/// </summary>
	[System.Serializable]
	internal sealed class ImperiumViestiJonoGenerator : GenericGenerator<WaitForSeconds> {
		internal TyontekijaController controller;
		public ImperiumViestiJonoGenerator(TyontekijaController self_) {
			this.controller = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.ImperiumViestiJonoGenerator.Enumerator(controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal TyontekijaController controller;
			public Enumerator(TyontekijaController self_) {
				this.controller = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					case 1: {
						return false;
					}
					case 2: {
						break;
					}
					default: {
						controller.pc.SoitaAani(7);
						break;
					}
				}
				if (controller.imperiumviestiPaalla) {
					return Yield(2, new WaitForSeconds(0));
				}
				// ImperiumValoPaalle(true) runs only after the wait, just before the notice
				// starts, and not while the queue is still polling.
				controller.ImperiumValoPaalle(true);
				controller.StartCoroutine_Auto(controller.KaynnistaImperiumViesti());
				YieldDefault(1);
				return false;
			}
		}
	}
	/// <summary>
	/// Bus notice with fixed text, shown with the same timing as the other display generators and
	/// under imperiumviestiPaalla.
	/// </summary>
	[System.Serializable]
	internal sealed class ImperiumViestiGenerator : GenericGenerator<WaitForSeconds> {
		internal TyontekijaController controller;
		public ImperiumViestiGenerator(TyontekijaController self_) {
			this.controller = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.ImperiumViestiGenerator.Enumerator(controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal TyontekijaController controller;
			public Enumerator(TyontekijaController self_) {
				this.controller = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					case 1: {
						return false;
					}
					case 2: {
						controller.imperiumviesti.muutos1.x = 4.45f;
						controller.imperiumviesti.LaskeKohdat();
						controller.imperiumviesti.Kaynnista();
						return Yield(3, new WaitForSeconds(0.4f));
					}
					case 3: {
						controller.imperiumviestiPaalla = false;
						YieldDefault(1);
						return false;
					}
					default: {
						controller.imperiumviestiPaalla = true;
						controller.imperiumviestiTeksti.text = "The bus has returned!";
						controller.imperiumviesti.muutos1.x = -4.45f;
						controller.imperiumviesti.LaskeKohdat();
						controller.imperiumviesti.Kaynnista();
						return Yield(2, new WaitForSeconds(2.5f));
					}
				}
			}
		}
	}
	/// <summary>
	/// Queue for a task notice carrying caller-supplied text: plays effect 6, the same sound as the
	/// own-level queue, then waits on taskviestiPaalla.
	/// </summary>
	[System.Serializable]
	internal sealed class TaskViestiJonoGenerator : GenericGenerator<WaitForSeconds> {
		internal string teksti;
		internal TyontekijaController controller;
		public TaskViestiJonoGenerator(string teksti, TyontekijaController self_) {
			this.teksti = teksti;
			this.controller = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.TaskViestiJonoGenerator.Enumerator(teksti, controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string teksti;
			internal TyontekijaController controller;
			public Enumerator(string teksti, TyontekijaController self_) {
				this.teksti = teksti;
				this.controller = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					case 1: {
						return false;
					}
					case 2: {
						break;
					}
					default: {
						controller.pc.SoitaAani(6);
						break;
					}
				}
				if (controller.taskviestiPaalla) {
					return Yield(2, new WaitForSeconds(0));
				}
				// The text is passed on as it was given; the matching display generator writes it
				// into taskviestiteksti.
				controller.StartCoroutine_Auto(controller.KaynnistaTask(teksti));
				YieldDefault(1);
				return false;
			}
		}
	}
	/// <summary>
	/// Task notice that shows the given text and runs the display sequence on taskviesti.
	/// </summary>
	[System.Serializable]
	internal sealed class TaskViestiGenerator : GenericGenerator<WaitForSeconds> {
		internal string teksti;
		internal TyontekijaController controller;
		public TaskViestiGenerator(string teksti, TyontekijaController self_) {
			this.teksti = teksti;
			this.controller = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.TaskViestiGenerator.Enumerator(teksti, controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal string teksti;
			internal TyontekijaController controller;
			public Enumerator(string teksti, TyontekijaController self_) {
				this.teksti = teksti;
				this.controller = self_;
			}
			public override bool MoveNext() {
				switch (_state) {
					case 1: {
						return false;
					}
					case 2: {
						controller.taskviesti.muutos1.x = 4.45f;
						controller.taskviesti.LaskeKohdat();
						controller.taskviesti.Kaynnista();
						return Yield(3, new WaitForSeconds(0.4f));
					}
					case 3: {
						controller.taskviestiPaalla = false;
						YieldDefault(1);
						return false;
					}
					default: {
						controller.taskviestiPaalla = true;
						// Goes through the same string addition as the other notices, with an
						// empty prefix, rather than assigning teksti directly.
						controller.taskviestiteksti.text = RuntimeServices.op_Addition(string.Empty, teksti);
						controller.taskviesti.muutos1.x = -4.45f;
						controller.taskviesti.LaskeKohdat();
						controller.taskviesti.Kaynnista();
						return Yield(2, new WaitForSeconds(2.5f));
					}
				}
			}
		}
	}
	/// <summary>
	/// Gathers money amounts arriving within one second into a single total, then reports that
	/// total once and resets.
	/// </summary>
	[System.Serializable]
	internal sealed class RahamaaraTilastoGenerator : GenericGenerator<WaitForSeconds> {
		/// <summary>
		/// Amount from this one call, added to the shared total on the controller.
		/// </summary>
		internal long rahamaara;
		internal TyontekijaController controller;
		public RahamaaraTilastoGenerator(long rahamaara, TyontekijaController self_) {
			this.rahamaara = rahamaara;
			this.controller = self_;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new TyontekijaController.RahamaaraTilastoGenerator.Enumerator(rahamaara, controller); }
		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator {
			internal long rahamaara;
			internal TyontekijaController controller;
			public Enumerator(long rahamaara, TyontekijaController self_) {
				this.rahamaara = rahamaara;
				this.controller = self_;
			}
			/// <summary>
			/// Only the first call in a window yields. Later calls add their amount and stop at
			/// once, and the waiting coroutine reports everything gathered.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					case 1: {
						return false;
					}
					case 2: {
						// A window opens only when the total is positive and HaeAikaEro() exceeds
						// 40. MuotoileRahaL formats the total into the "While you were away" text
						// shown with sprite 21.
						if (controller.kokTilastoRahamaara > 0L && controller.pc.HaeAikaEro() > 40) {
							controller.pc.AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition("While you were away,\nyour workers gained\n", controller.pc.MuotoileRahaL(controller.kokTilastoRahamaara)), " coins"), controller.pc.rndSpritet[21]);
						}
						// TaskPiste is always sent the total, even when it is zero or when no
						// window opened.
						controller.pc.TaskPiste(TaskTyyppi.TeeRahaaTyopaikasta, controller.kokTilastoRahamaara);
						// Resetting both the total and the flag here lets the next amount open a
						// new one-second window. For example, amounts of 100, 250 and 50 arriving
						// within one second report a total of 400.
						controller.kokTilastoRahamaara = 0L;
						controller.rahamaaraTilastoAvattu = false;
						YieldDefault(1);
						return false;
					}
					default: {
						// The amount is added before the flag check, so calls made while a window
						// is open still count toward its total.
						controller.kokTilastoRahamaara = controller.kokTilastoRahamaara + rahamaara;
						if (controller.rahamaaraTilastoAvattu) {
							return false;
						}
						controller.rahamaaraTilastoAvattu = true;
						// Setting the flag before yielding makes this call the one that reports.
						// It resumes in state 2 after one second.
						return Yield(2, new WaitForSeconds(1f));
					}
				}
			}
		}
	}
}
