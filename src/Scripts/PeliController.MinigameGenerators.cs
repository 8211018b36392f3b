/*
 * Runs the shop purchase flow and the minigame flows (prize reveal, wheel setup and payout, pong,
 * stacker) as resumable coroutines on PeliController. Each generator captures its arguments and
 * the controller, and each GetEnumerator returns a fresh Enumerator whose MoveNext is a numbered
 * state machine: Yield stores the state to resume in, and YieldDefault(1) followed by return false
 * ends the run. Confirmation dialogs work by opening a yes/no window and then polling YNVastaus
 * once per resume until it leaves 0. Payout flows wait in the same way for ikkunatila to leave
 * ModalWindow before the coin splash. Objects spawned in one flow, such as "OnnenPyora" and
 * "PongPeli", are found and destroyed by name in another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript;
using UnityScript.Lang;

#pragma warning disable 436

	public partial class PeliController : MonoBehaviour
	{
		internal sealed partial class OstaTavaraGenerator : GenericGenerator<WaitForSeconds>
		{
			/// <summary>
			/// Passes aod, aoe and aof in the order the Enumerator constructor expects: item index,
			/// category number, controller.
			/// </summary>
			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(aod, aoe, aof);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
			{
				/// <summary>
				/// Shop item picked in state 0 from one of four arrays by _tyyppiNro; kept in a
				/// field because the purchase itself happens on a later resume.
				/// </summary>
				internal KauppaTavara _tavara;

				/// <summary>
				/// Price read once in state 0; the same value is later charged in coins, or in
				/// cards (cast to int) when _vcKortteja is set.
				/// </summary>
				internal long _hinta;

				internal string _teksti;

				/// <summary>
				/// True when the price is paid from setelit instead of slices.
				/// </summary>
				internal bool _vcKortteja;

				internal string _okTeksti;

				internal int _nro;

				/// <summary>
				/// Category: 0 cpmUpgrades, 1 powerupUpgrades, 2 ymparistoUpgrades, 3 specials.
				/// </summary>
				internal int _tyyppiNro;

				internal PeliController _self;

				public Enumerator(int nro, int tyyppiNro, PeliController self_)
				{
					_nro = nro;
					_tyyppiNro = tyyppiNro;
					_self = self_;
				}

				/// <summary>
				/// State 0 runs the guards and opens the dialog, then falls through to the answer
				/// check in the same call. State 2 re-enters only at that check. A YNVastaus of 0
				/// means still unanswered, 1 means declined, and any other value lets the purchase
				/// proceed.
				/// </summary>
				public override bool MoveNext()
				{
					if (_state == 0)
					{
						// While kameraLiikkunut is set, the purchase is dropped without any
						// message.
						if (_self.kameraLiikkunut)
						{
							return false;
						}
						// During tutorial step 4 only item 1 may be bought, in whatever category.
						if (_self.tutorial == 4 && _nro != 1)
						{
							_self.AvaaIkkuna("Please buy\nthe recycling-upgrade!");
							return false;
						}
						// Item 3 of the powerup category is blocked while palkkaBoost is on.
						if (_self.palkkaBoost && _nro == 3 && _tyyppiNro == 1)
						{
							_self.AvaaIkkuna("You can't\nupgrade that\nduring the payday");
							return false;
						}
						// Special item 4 never reaches the purchase path; it only opens the
						// prestige screen, and only when VoidaankoOttaaPrestige allows it.
						if (_nro == 4 && _tyyppiNro == 3)
						{
							if (_self.VoidaankoOttaaPrestige())
							{
								_self.AvaaPrestigeUI(true);
							}
							return false;
						}
						_tavara = null;
						if (_tyyppiNro == 0)
						{
							_tavara = _self.cpmUpgrades[_nro];
						}
						else if (_tyyppiNro == 1)
						{
							_tavara = _self.powerupUpgrades[_nro];
						}
						else if (_tyyppiNro == 2)
						{
							_tavara = _self.ymparistoUpgrades[_nro];
						}
						else if (_tyyppiNro == 3)
						{
							_tavara = _self.specials[_nro];
						}
						// Items at max level end the flow silently, before any price is read.
						if (_tavara.OnkoMaxLevel())
						{
							return false;
						}
						_hinta = _tavara.HaeHinta();
						_teksti = _tavara.nimi;
						_vcKortteja = _tavara.luottokortteina;
						// Environment item 1 takes its display name from HaeNimi instead of the
						// nimi field.
						if (_nro == 1 && _tyyppiNro == 2)
						{
							_teksti = _tavara.HaeNimi();
						}
						// Environment item 0 switches to card payment once elainlevel reaches 6,
						// overriding luottokortteina.
						if (_nro == 0 && _tyyppiNro == 2 && _self.elainlevel >= 6)
						{
							_vcKortteja = true;
						}
						// "Buy a" is the verb left in place for categories 2 and 3.
						_okTeksti = "Buy a";
						if (_tyyppiNro == 0)
						{
							_okTeksti = "Buy";
						}
						else if (_tyyppiNro == 1)
						{
							_okTeksti = "Upgrade";
						}
						if (!_vcKortteja)
						{
							// Coin purchases ask first before the first prestige, for any price
							// above 999000, and always for environment items. Otherwise YNVastaus
							// is set to 2 so the check below proceeds at once. After a prestige, a
							// 500000-coin cpm upgrade is bought with no dialog, while a
							// 1500000-coin one still asks.
							if (_self.HaePrestigeKerrat() == 0 || _hinta > 999000 || _tyyppiNro == 2)
							{
								_self.AvaaIkkunaYN(_okTeksti + " " + _teksti + "\nfor " + _self.MuotoileRaha2L(_hinta) + " coins?");
							}
							else
							{
								_self.YNVastaus = 2;
							}
						}
						else if (_tyyppiNro == 3 && _nro == 3)
						{
							// The Spin 2 win special needs at least 2 cards before it asks; with
							// fewer it starts HankiLisaaVC(2) and ends.
							if (_self.setelit >= 2)
							{
								_self.AvaaIkkunaYN("Play Spin 2 win?");
							}
							else
							{
								_self.StartCoroutine_Auto(_self.HankiLisaaVC(2));
								return false;
							}
						}
						else if (_hinta == 1)
						{
							_self.AvaaIkkunaYN(_okTeksti + " " + _teksti + " for\n" + _self.MuotoileRaha2L(_hinta) + " Virtual Card?");
						}
						else
						{
							_self.AvaaIkkunaYN(_okTeksti + " " + _teksti + " for\n" + _self.MuotoileRaha2L(_hinta) + " Virtual Cards?");
						}
					}
					else if (_state != 2)
					{
						return false;
					}
					// While the dialog is unanswered, the run resumes in state 2 after a
					// zero-length wait and checks again.
					if (_self.YNVastaus == 0)
					{
						return Yield(2, new WaitForSeconds(0f));
					}
					if (_self.YNVastaus == 1)
					{
						return false;
					}
					// Coins are deducted and recorded through LisaaRahaaKaytetty. A shortfall
					// shows a message and ends before any effect is applied.
					if (!_vcKortteja && _self.slices >= _hinta)
					{
						_self.slices = _self.slices - _hinta;
						_self.LisaaRahaaKaytetty(_hinta);
					}
					else if (!_vcKortteja && _self.slices < _hinta)
					{
						_self.AvaaIkkuna("You don't have\nenough coins\nto buy that");
						return false;
					}
					// Card spending is saved at once with TallennaOleelliset. A shortfall starts
					// HankiLisaaVC for the full price instead of showing a message.
					if (_vcKortteja && _self.setelit >= _hinta)
					{
						_self.setelit = (int)(_self.setelit - _hinta);
						_self.LisaaVCKaytetty((int)_hinta);
						_self.TallennaOleelliset();
					}
					else if (_vcKortteja && _self.setelit < _hinta)
					{
						_self.StartCoroutine_Auto(_self.HankiLisaaVC((int)_hinta));
						return false;
					}
					// Cpm effects are applied before LevelUp, so HaeLisa and the item's level
					// still reflect the level being left. Item 9 passes level + 1 to
					// AsetaCoinTossLevel.
					if (_tyyppiNro == 0)
					{
						if (_nro == 0)
						{
							_self.maxKolikkoKerroin = (int)_tavara.HaeLisa();
						}
						else if (_nro == 9)
						{
							_self.AsetaCoinTossLevel(_tavara.level + 1);
						}
						else
						{
							// Other cpm items add HaeLisa scaled by HaePrestigeCPMKerroin to both
							// slicesMin and cpmUpgradeSpm, keeping the two totals in step. A bonus
							// of 10 with a multiplier of 2 raises each by 20.
							_self.slicesMin = _self.slicesMin + _tavara.HaeLisa() * _self.HaePrestigeCPMKerroin();
							_self.cpmUpgradeSpm = _self.cpmUpgradeSpm + _tavara.HaeLisa() * _self.HaePrestigeCPMKerroin();
						}
						// Buying cpm item 1 at tutorial step 4, sub-step 0 advances the tutorial.
						if (_self.tutorial == 4 && _self.subTutorial == 0 && _nro == 1)
						{
							_self.SeuraavaVaihde();
						}
						_tavara.LevelUp();
						// Written after LevelUp, so a key such as "KauppaCPM3" holds the raised
						// level.
						PlayerPrefs.SetInt("KauppaCPM" + _nro, _tavara.level);
						if (_tavara.OnkoMaxLevel())
						{
							_self.AsetaAchievement(26);
						}
					}
					else if (_tyyppiNro == 1)
					{
						// Powerups level up first, so the new level is the one pushed out below.
						_tavara.LevelUp();
						if (_nro == 0)
						{
							// Item 0 sets the general powerup level. Item n sets powerup n - 1 on
							// both puc and the controller, so item 1 maps to powerup 0.
							_self.puc.AsetaPowerupYleisLevel(_tavara.level);
						}
						else
						{
							_self.puc.AsetaPowerupLevel(_nro - 1, _tavara.level);
							_self.AsetaPowerUpLevel(_nro - 1, _tavara.level);
						}
						PlayerPrefs.SetInt("KauppaPowerup" + _nro, _tavara.level);
						if (_tavara.OnkoMaxLevel())
						{
							_self.AsetaAchievement(27);
						}
						// Reports KaikkiPowerupitLevel to the all-powerups task after every
						// powerup purchase.
						_self.TaskPiste(TaskTyyppi.KaikkiPowerupitLevelilla, _self.KaikkiPowerupitLevel(), true);
					}
					else if (_tyyppiNro == 2)
					{
						// Only environment items 0 and 1 level up and are saved. Items 2 to 6 each
						// start AloitaElokuva with their own argument and keep no level.
						if (_nro == 0 || _nro == 1)
						{
							_tavara.LevelUp();
						}
						if (_nro == 0)
						{
							_self.ElainUpgrade();
						}
						else if (_nro == 1)
						{
							_self.StartCoroutine_Auto(_self.YmparistoUpgrade());
							// After item 1, entries 0, 1 and 3 of kauppaPaivitetty are reset to 0;
							// entry 2 is left as is.
							_self.kauppaPaivitetty[0] = 0;
							_self.kauppaPaivitetty[1] = 0;
							_self.kauppaPaivitetty[3] = 0;
						}
						else if (_nro == 2)
						{
							_self.StartCoroutine_Auto(_self.AloitaElokuva(1));
						}
						else if (_nro == 3)
						{
							_self.StartCoroutine_Auto(_self.AloitaElokuva(0));
						}
						else if (_nro == 4)
						{
							_self.StartCoroutine_Auto(_self.AloitaElokuva(2));
						}
						else if (_nro == 5)
						{
							_self.StartCoroutine_Auto(_self.AloitaElokuva(3));
						}
						else if (_nro == 6)
						{
							_self.StartCoroutine_Auto(_self.AloitaElokuva(4));
						}
						if (_nro == 0 || _nro == 1)
						{
							// For these two items, TallennaTiedot runs and PlayerPrefs.Save
							// flushes the level at once. The other categories only set the key.
							_self.TallennaTiedot();
							PlayerPrefs.SetInt("KauppaYmparisto" + _nro, _tavara.level);
							PlayerPrefs.Save();
						}
					}
					else if (_tyyppiNro == 3)
					{
						// Special items 0 and 2 both call LataaArpa and differ only in its flag.
						// Item 3 starts the wheel through LataaOnnenPyora. Item 1 has no effect
						// branch here.
						if (_nro == 0)
						{
							_self.LataaArpa(false);
						}
						else if (_nro == 2)
						{
							_self.LataaArpa(true);
						}
						else if (_nro == 3)
						{
							_self.StartCoroutine_Auto(_self.LataaOnnenPyora());
						}
					}
					// The purchase sound is skipped only for the Spin 2 win special.
					if (_tyyppiNro != 3 || _nro != 3)
					{
						_self.musicManager.SoitaAani(1);
					}
					// Refreshes the shop page of the bought category and the on-screen totals,
					// then marks the run finished.
					_self.PaivitaKauppa(_tyyppiNro);
					_self.PaivitaTekstit();
					YieldDefault(1);
					return false;
				}
			}
		}

		/// <summary>
		/// Captures the prize amount and whether it is in cards, so every enumeration reveals the
		/// same prize.
		/// </summary>
		[Serializable]
		internal sealed class VoitotUIGenerator : GenericGenerator<WaitForSeconds>
		{
			internal long _voitto;

			internal bool _voittoOnSeteli;

			internal PeliController _self;

			public VoitotUIGenerator(long voitto, bool voittoOnSeteli, PeliController self_)
			{
				_voitto = voitto;
				_voittoOnSeteli = voittoOnSeteli;
				_self = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(_voitto, _voittoOnSeteli, _self);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
			{
				internal string _teksti;

				internal string _kirjain;

				internal long _voitto;

				internal bool _voittoOnSeteli;

				internal PeliController _self;

				public Enumerator(long voitto, bool voittoOnSeteli, PeliController self_)
				{
					_voitto = voitto;
					_voittoOnSeteli = voittoOnSeteli;
					_self = self_;
				}

				/// <summary>
				/// Reveal sequence: 1.5 seconds, floating text, 3 seconds, then the dialog. State 3
				/// falls straight into the modal wait, and state 4 re-enters only that wait until
				/// the dialog closes. After that, the coin splash and task points are granted.
				/// </summary>
				public override bool MoveNext()
				{
					if (_state == 0)
					{
						_teksti = null;
						// The plural suffix is empty only for exactly 1, so 1 gives "virtual card"
						// while 0 or 5 give "virtual cards".
						_kirjain = ((_voitto != 1) ? "s" : string.Empty);
						if (_voitto == 0)
						{
							_teksti = "Better luck next time!";
						}
						else if (_voitto > 0)
						{
							if (_voittoOnSeteli)
							{
								// Card amounts are formatted with MuotoileRaha after a cast to
								// int; coin amounts use MuotoileRahaL on the long value.
								_teksti = "You won " + _self.MuotoileRaha((int)_voitto) + " virtual card" + _kirjain + "!";
							}
							else
							{
								_teksti = "You won\n" + _self.MuotoileRahaL(_voitto) + " coins!";
							}
						}
						return Yield(2, new WaitForSeconds(1.5f));
					}
					if (_state == 2)
					{
						_self.SpawnTeksti(_teksti, new Vector3(120f, -3.5f, -2f), 2);
						return Yield(3, new WaitForSeconds(3f));
					}
					if (_state == 3)
					{
						// The congratulation window, sound and VoitaArvasta task point happen only
						// for a positive prize.
						if (_voitto > 0)
						{
							if (_voittoOnSeteli)
							{
								if (_voitto == 1)
								{
									_self.AvaaIkkuna("Congratulations,\n\nyou won " + _self.MuotoileRaha((int)_voitto) + "\nvirtual card!");
								}
								else
								{
									_self.AvaaIkkuna("Congratulations,\n\nyou won " + _self.MuotoileRaha((int)_voitto) + "\nvirtual cards!");
								}
							}
							else
							{
								_self.AvaaIkkuna("Congratulations,\n\nyou won\n" + _self.MuotoileRahaL(_voitto) + " Coins!");
							}
							_self.SoitaAani(6);
							_self.TaskPiste(TaskTyyppi.VoitaArvasta, 1);
						}
						// rewardArpa decides where the player returns: the shop when false,
						// subGUI1 when true. It is cleared afterwards, so the next draw defaults
						// to the shop.
						if (!_self.rewardArpa)
						{
							_self.kauppaObject.SetActive(true);
						}
						else
						{
							_self.AvaaSubGUI1(true);
						}
						_self.SiirraKamera("Home");
						_self.tc.NotificationValotPaalle(true);
						_self.rewardArpa = false;
					}
					else if (_state != 4)
					{
						return false;
					}
					// Rewards wait until the congratulation window is closed; each resume in state
					// 4 rechecks ikkunatila.
					if (_self.ikkunatila == IkkunaTilat.ModalWindow)
					{
						return YieldDefault(4);
					}
					if (_voitto > 0)
					{
						if (_voittoOnSeteli)
						{
							// The first argument to coinSplash.Aloita is 1 for cards and 0 for
							// coins, matching the two task types.
							_self.coinSplash.Aloita(1, _voitto, Vector2.zero);
							_self.TaskPiste(TaskTyyppi.VcMinipeleista, _voitto);
						}
						else
						{
							_self.coinSplash.Aloita(0, _voitto, Vector2.zero);
							_self.TaskPiste(TaskTyyppi.KolikoitaMinipeleista, _voitto);
						}
					}
					_self.PaivitaTekstit();
					YieldDefault(1);
					return false;
				}
			}
		}

		[Serializable]
		internal sealed class TeeOnnenPyoranGenerator : GenericGenerator<object>
		{
			internal PeliController _self;

			public TeeOnnenPyoranGenerator(PeliController self_)
			{
				_self = self_;
			}

			public override IEnumerator<object> GetEnumerator()
			{
				return new Enumerator(_self);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<object>, IEnumerator
			{
				internal GameObject _pyora;

				internal int[] _kertoimet;

				internal PeliController _self;

				public Enumerator(PeliController self_)
				{
					_self = self_;
				}

				/// <summary>
				/// Hides the shop and spawns the wheel at x = 120, then yields null so the rest
				/// runs on a later frame. Only then is "OnnenPyoraManager" looked up by name.
				/// </summary>
				public override bool MoveNext()
				{
					if (_state == 0)
					{
						_self.kauppaObject.SetActive(false);
						_pyora = (GameObject)UnityEngine.Object.Instantiate(_self.onnenPyora, new Vector3(120, 0, -1f), _self.transform.rotation);
						// VoitotRysaGenerator finds and destroys this instance by the name
						// "OnnenPyora".
						_pyora.name = "OnnenPyora";
						return YieldDefault(2);
					}
					if (_state != 2)
					{
						return false;
					}
					// Sends the exchange-coin multiplier and the current card count together as a
					// two-element array, because SendMessage carries a single argument.
					_kertoimet = new int[2]
					{
						_self.HaeVaihtocoinsKerroin(),
						_self.setelit
					};
					GameObject.Find("OnnenPyoraManager").SendMessage("AsetaYmparistoKerroin", _kertoimet);
					_self.SiirraKamera("Arpa");
					_self.subGUI1.SetActive(false);
					_self.tc.NotificationValotPaalle(false);
					YieldDefault(1);
					return false;
				}
			}
		}

		/// <summary>
		/// The sign of the amount selects the currency: negative means virtual cards, zero or
		/// positive means coins.
		/// </summary>
		[Serializable]
		internal sealed class VoitotRysaGenerator : GenericGenerator<WaitForSeconds>
		{
			internal long _voitto;

			internal PeliController _self;

			public VoitotRysaGenerator(long voitto, PeliController self_)
			{
				_voitto = voitto;
				_self = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(_voitto, _self);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
			{
				internal bool _onCoins;

				internal long _voitto;

				internal PeliController _self;

				public Enumerator(long voitto, PeliController self_)
				{
					_voitto = voitto;
					_self = self_;
				}

				public override bool MoveNext()
				{
					if (_state == 0)
					{
						_onCoins = false;
						// The sign is stripped after being recorded, so -3 becomes 3 cards and 500
						// stays 500 coins.
						if (_voitto < 0)
						{
							_onCoins = true;
						}
						if (_onCoins)
						{
							_voitto = _voitto * -1;
						}
						return Yield(2, new WaitForSeconds(1.5f));
					}
					// After 1.5 seconds: camera home, dialog, shop shown again and wheel object
					// destroyed. The run then falls into the modal wait of state 3.
					if (_state == 2)
					{
						_self.SiirraKamera("Home");
						_self.tc.NotificationValotPaalle(true);
						if (_onCoins)
						{
							_self.AvaaIkkuna("Congratulations,\n\nyou won " + Tietoja.MuotoileRahamaaraLong(_voitto) + "\nvirtual cards!");
						}
						else
						{
							_self.AvaaIkkuna("Congratulations,\n\nyou won\n" + Tietoja.MuotoileRahamaaraLong(_voitto) + " Coins!");
						}
						_self.kauppaObject.SetActive(true);
						UnityEngine.Object.Destroy(GameObject.Find("OnnenPyora"));
						_self.SoitaAani(6);
					}
					else if (_state != 3)
					{
						return false;
					}
					// The payout waits until the window is dismissed, rechecking on every resume
					// in state 3.
					if (_self.ikkunatila == IkkunaTilat.ModalWindow)
					{
						return YieldDefault(3);
					}
					if (_onCoins)
					{
						_self.coinSplash.Aloita(1, _voitto, Vector2.zero);
						_self.TaskPiste(TaskTyyppi.VcMinipeleista, _voitto);
					}
					else
					{
						_self.coinSplash.Aloita(0, _voitto, Vector2.zero);
						_self.TaskPiste(TaskTyyppi.KolikoitaMinipeleista, _voitto);
					}
					_self.PaivitaTekstit();
					YieldDefault(1);
					return false;
				}
			}
		}

		[Serializable]
		internal sealed class PongGameGenerator : GenericGenerator<WaitForSeconds>
		{
			internal PeliController _self;

			public PongGameGenerator(PeliController self_)
			{
				_self = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(_self);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
			{
				internal int _panos;

				internal int _kerrat;

				internal GameObject _peli;

				internal PeliController _self;

				public Enumerator(PeliController self_)
				{
					_self = self_;
				}

				/// <summary>
				/// State 0 computes the stake and asks, and state 2 only re-polls the answer.
				/// States 3 to 6 run a one-second countdown of 3, 2, 1, GO after the game is
				/// spawned.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
					case 0:
						// The stake is 150 × level^1.58, truncated, then the loop rounds it up to
						// the next multiple of 100. At level 4: 150 × 8.94 ≈ 1340.7, truncated to
						// 1340, rounded up to 1400. At level 1: 150 becomes 200.
						_panos = (int)(150 * Mathf.Pow(_self.level, 1.58f));
						while (_panos % 100 != 0)
						{
							_panos++;
						}
						// pongPanos is stored before the unlock check; PongVoitotUIGenerator reads
						// it later to pay double.
						_self.pongPanos = _panos;
						// Pong is locked below level 4 only for players who have never prestiged.
						if (_self.level < 4 && _self.HaePrestigeKerrat() == 0)
						{
							_self.AvaaIkkuna("P0ng unlocks\nat level 4!");
							return false;
						}
						_self.AvaaIkkunaYN("Challenge stranger\nin pong for\n" + _self.MuotoileRaha(_panos) + " coins?", _self.rndSpritet[6]);
						break;
					case 2:
						break;
					case 3:
						_self.SpawnTeksti("3", new Vector3(-120, 1f, -1f), 3);
						return Yield(4, new WaitForSeconds(1f));
					case 4:
						_self.SpawnTeksti("2", new Vector3(-120, 1f, -1f), 3);
						return Yield(5, new WaitForSeconds(1f));
					case 5:
						_self.SpawnTeksti("1", new Vector3(-120, 1f, -1f), 3);
						return Yield(6, new WaitForSeconds(1f));
					case 6:
						_self.SpawnTeksti("GO", new Vector3(-120, 1f, -1f), 3);
						YieldDefault(1);
						return false;
					default:
						return false;
					}
					if (_self.YNVastaus == 0)
					{
						return Yield(2, new WaitForSeconds(0f));
					}
					if (_self.YNVastaus == 1)
					{
						return false;
					}
					// The stake is taken in coins on acceptance; a shortfall ends the run with a
					// message.
					if (_self.slices >= _panos)
					{
						_self.slices = _self.slices - _panos;
						_self.LisaaRahaaKaytetty(_panos);
					}
					else
					{
						_self.AvaaIkkuna("You don't have\nenough coins\nto play pong.");
						return false;
					}
					_self.PaivitaTekstit();
					// PongKerrat counts paid games; PongVoitotUIGenerator reads it when a game is
					// lost.
					_kerrat = PlayerPrefs.GetInt("PongKerrat");
					PlayerPrefs.SetInt("PongKerrat", _kerrat + 1);
					// The first play ever sets MinipeliPelattu0 and destroys the "pongmerkki0"
					// marker; later plays skip this.
					if (!PlayerPrefs.HasKey("MinipeliPelattu" + 0))
					{
						PlayerPrefs.SetInt("MinipeliPelattu" + 0, 1);
						UnityEngine.Object.Destroy(GameObject.Find("pongmerkki" + 0));
					}
					// Named "PongPeli" so PongVoitotUIGenerator can destroy it. The countdown
					// starts one second after the camera moves.
					_peli = (GameObject)UnityEngine.Object.Instantiate(_self.pong, new Vector3(-120, 0, 0), _self.transform.rotation);
					_peli.gameObject.name = "PongPeli";
					_self.subGUI1.SetActive(false);
					_self.tc.NotificationValotPaalle(false);
					_self.SiirraKamera("Pong");
					return Yield(3, new WaitForSeconds(1f));
				}
			}
		}

		[Serializable]
		internal sealed class PongVoitotUIGenerator : GenericGenerator<WaitForSeconds>
		{
			internal bool _voitto;

			internal PeliController _self;

			public PongVoitotUIGenerator(bool voitto, PeliController self_)
			{
				_voitto = voitto;
				_self = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(_voitto, _self);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
			{
				internal int _panos;

				internal bool _voitto;

				internal PeliController _self;

				public Enumerator(bool voitto, PeliController self_)
				{
					_voitto = voitto;
					_self = self_;
				}

				/// <summary>
				/// Shows the result for 4 seconds, then restores subGUI1 and removes the game. A
				/// loss ends there; a win opens a dialog and pays after it closes.
				/// </summary>
				public override bool MoveNext()
				{
					if (_state == 0)
					{
						if (_voitto)
						{
							_self.SpawnTeksti("You won!", new Vector3(-120, 0, -1f), 1);
						}
						else
						{
							_self.SpawnTeksti("Stranger\nwon!", new Vector3(-120, 0, -1f), 1);
						}
						return Yield(2, new WaitForSeconds(4f));
					}
					if (_state == 2)
					{
						_self.subGUI1.SetActive(true);
						_self.tc.NotificationValotPaalle(true);
						_self.SiirraKamera("Kirjasto");
						UnityEngine.Object.Destroy(GameObject.Find("PongPeli"));
						if (!_voitto)
						{
							// With nTask 3, a loss after at least 3 recorded pong games fails the
							// current task.
							if (_self.nTask == 3 && PlayerPrefs.GetInt("PongKerrat") >= 3)
							{
								_self.TaskEpaonnistui();
							}
							// PongHaviotPutkeen counts consecutive losses and is reset to 0 only
							// after a win is paid out.
							PlayerPrefs.SetInt("PongHaviotPutkeen", PlayerPrefs.GetInt("PongHaviotPutkeen", 0) + 1);
							YieldDefault(1);
							return false;
						}
						// Winnings are twice the stake set by PongGameGenerator, so a 1400 stake
						// pays 2800 coins.
						_panos = _self.pongPanos * 2;
						_self.AvaaIkkuna("Congratulations,\nyou won\n" + _self.MuotoileRaha(_panos) + " coins!");
						_self.SoitaAani(6);
						_self.TaskPiste(TaskTyyppi.VoitaPongissa, 1);
						PlayerPrefs.SetInt("PongVoitot", PlayerPrefs.GetInt("PongVoitot", 0) + 1);
					}
					else if (_state != 3)
					{
						return false;
					}
					if (_self.ikkunatila == IkkunaTilat.ModalWindow)
					{
						return YieldDefault(3);
					}
					_self.coinSplash.Aloita(0, _panos, Vector2.zero);
					_self.TaskPiste(TaskTyyppi.KolikoitaMinipeleista, _panos);
					PlayerPrefs.SetInt("PongHaviotPutkeen", 0);
					YieldDefault(1);
					return false;
				}
			}
		}

		[Serializable]
		internal sealed class StackerPeliGenerator : GenericGenerator<WaitForSeconds>
		{
			internal PeliController _self;

			public StackerPeliGenerator(PeliController self_)
			{
				_self = self_;
			}

			public override IEnumerator<WaitForSeconds> GetEnumerator()
			{
				return new Enumerator(_self);
			}

			[Serializable]
			internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
			{
				internal int _panos;

				internal int _unlockLevel;

				internal int _kerrat;

				internal GameObject _peli;

				internal PeliController _self;

				public Enumerator(PeliController self_)
				{
					_self = self_;
				}

				/// <summary>
				/// ilmainen is a local and does not survive between resumes. The polling state
				/// carries it instead: 3 means free and 2 means paid.
				/// </summary>
				public override bool MoveNext()
				{
					bool ilmainen;
					switch (_state)
					{
					case 0:
						_panos = 5;
						// Players who have prestiged face no level requirement; otherwise
						// Tietoja.stackerUnlockLevel applies.
						_unlockLevel = ((_self.HaePrestigeKerrat() != 0) ? 0 : Tietoja.stackerUnlockLevel);
						// Until StackerEkaKerta exists, the level lock is bypassed and the game is
						// offered for free.
						if (_self.level < _unlockLevel && !PlayerPrefs.HasKey("StackerEkaKerta"))
						{
							_self.AvaaIkkuna("Stacker is unlocked\nat level " + _unlockLevel);
							return false;
						}
						// Plays are refused once OnkoKaikkiStackeritPelattu reports true.
						if (_self.OnkoKaikkiStackeritPelattu())
						{
							_self.AvaaIkkuna("Come back tomorrow\nfor more challenges!");
							return false;
						}
						ilmainen = !PlayerPrefs.HasKey("StackerEkaKerta");
						if (!ilmainen)
						{
							_self.AvaaIkkunaYN("Play Virtual-Stack for\n" + _self.MuotoileRaha(_panos) + " Virtual Cards?", _self.rndSpritet[9]);
						}
						else
						{
							_self.AvaaIkkunaYN("Play Virtual-Stack\nfor FREE?", _self.rndSpritet[9]);
						}
						break;
					case 2:
						ilmainen = false;
						break;
					case 3:
						ilmainen = true;
						break;
					default:
						return false;
					}
					if (_self.YNVastaus == 0)
					{
						return Yield(ilmainen ? 3 : 2, new WaitForSeconds(0f));
					}
					if (_self.YNVastaus == 1)
					{
						return false;
					}
					// A free game sets StackerEkaKerta, so every later game is charged 5 cards and
					// is subject to the level lock.
					if (ilmainen)
					{
						PlayerPrefs.SetInt("StackerEkaKerta", 1);
					}
					else if (_self.setelit >= _panos)
					{
						_self.setelit = _self.setelit - _panos;
						_self.LisaaVCKaytetty(_panos);
					}
					else
					{
						// A card shortfall starts HankiLisaaVC for the stake and ends the run.
						_self.StartCoroutine_Auto(_self.HankiLisaaVC(_panos));
						return false;
					}
					_self.PaivitaTekstit();
					_kerrat = PlayerPrefs.GetInt("StackerKerrat");
					PlayerPrefs.SetInt("StackerKerrat", _kerrat + 1);
					// The same first-play marker as pong, but with index 2.
					if (!PlayerPrefs.HasKey("MinipeliPelattu" + 2))
					{
						PlayerPrefs.SetInt("MinipeliPelattu" + 2, 1);
						UnityEngine.Object.Destroy(GameObject.Find("pongmerkki" + 2));
					}
					_peli = (GameObject)UnityEngine.Object.Instantiate(_self.stacker, new Vector3(0, 0, -20f), _self.transform.rotation);
					_peli.gameObject.name = "StackerPeli";
					_self.subGUI1.SetActive(false);
					_self.SiirraKamera("Stacker");
					// LahetaStackeriinViesti runs as its own coroutine once the stacker is spawned
					// and the camera is moved.
					_self.StartCoroutine_Auto(_self.LahetaStackeriinViesti());
					YieldDefault(1);
					return false;
				}
			}
		}

		[Serializable]
		internal sealed partial class LopetaStackerGenerator : GenericGenerator<object>
		{
			internal long _voitto;

			internal PeliController _self;

			/// <summary>
			/// Only stores the amount and the controller; each GetEnumerator hands them to a fresh
			/// Enumerator.
			/// </summary>
			public LopetaStackerGenerator(long voitto, PeliController self_)
			{
				_voitto = voitto;
				_self = self_;
			}

			public override IEnumerator<object> GetEnumerator()
			{
				return new Enumerator(_voitto, _self);
			}

			[Serializable]
			internal sealed partial class Enumerator : GenericGeneratorEnumerator<object>, IEnumerator
			{
				internal bool _onCoins;

				internal bool _voiston0;

				internal long _voitto;

				internal PeliController _self;

				public Enumerator(long voitto, PeliController self_)
				{
					_voitto = voitto;
					_self = self_;
				}
			}
		}
	}
#pragma warning restore 436
