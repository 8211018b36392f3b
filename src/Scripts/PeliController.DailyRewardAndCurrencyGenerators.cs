/*
 * Coroutine bodies for PeliController, each written as a generator class whose GetEnumerator
 * builds a resumable enumerator. MoveNext switches on _state: Yield(n, wait) stores the next state
 * and hands Unity a wait, and YieldDefault(1) followed by return false marks the run finished. The
 * coroutines cover several jobs: waiting for tiedotLadattu before starting special offers, side
 * tasks or a currency add; opening and paying out the daily-reward window; timed checks on the
 * multiplier and coin stacks; and spreading currency, experience and note gains over many small
 * steps. They share state only through PeliController fields. AvaaDailyRewards sets the streak
 * fields and saaPainaaReward, which DailyRewards then reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class PeliController : MonoBehaviour
{
	internal sealed partial class TarkastaSpecialOfferGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal sealed partial class TarkastaSpecialOfferEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// Runs once per start. It yields null until tiedotLadattu is true, then picks one of
			/// three ways to begin an offer. If special_offer_1_Ostettu is 100 or more, no offer is
			/// started at all.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
					return false;
				// YieldDefault(2) parks the enumerator outside state 1, so Unity calls MoveNext
				// again on the next frame and this check repeats until the data is loaded.
				if (!ake.tiedotLadattu)
					return YieldDefault(2);
				if (PlayerPrefs.GetInt("special_offer_1_Ostettu", 0) < 100)
				{
					// With no stored special_offer_1_Aikaa, a fresh offer is started and
					// OfferTyyppi is reset to 0. With uusi_special_offer pending, that stored
					// value is passed on instead. Otherwise the saved offer is reloaded.
					if (!PlayerPrefs.HasKey("special_offer_1_Aikaa"))
					{
						ake.StartCoroutine_Auto(ake.AloitaSpecialOffer(172800, false));
						PlayerPrefs.SetInt("OfferTyyppi", 0);
					}
					else if (PlayerPrefs.HasKey("uusi_special_offer"))
					{
						// While any sale is active, the run stops here. uusi_special_offer is not
						// deleted, so the pending offer stays stored for a later run.
						if (ake.jouluScript.HaeNykyinenAle() != Alennukset.eiMitaan)
						{
							print("Returnattiin");
							return false;
						}
						ake.offeralussa = true;
						ake.StartCoroutine_Auto(ake.AloitaSpecialOffer(PlayerPrefs.GetInt("uusi_special_offer"), true));
						// The key is removed only after its value has been passed to
						// AloitaSpecialOffer, so each pending offer value is used once.
						PlayerPrefs.DeleteKey("uusi_special_offer");
					}
					else
						ake.StartCoroutine_Auto(ake.LataaSpecialOffer());
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class TarkastaDailyTaskGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal PeliController self_;

		public TarkastaDailyTaskGenerator(PeliController self_) { this.self_ = self_; }

		public override IEnumerator<object> GetEnumerator()
		{
			return new TarkastaDailyTaskEnumerator(self_);
		}

		[Serializable]
		internal sealed class TarkastaDailyTaskEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal PeliController self_;

			public TarkastaDailyTaskEnumerator(PeliController self_) { this.self_ = self_; }

			/// <summary>
			/// Waits one frame at a time until tiedotLadattu is true, then calls ArvoSideTask and
			/// AlustaSideTask once each, in that order, and finishes.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
					return false;
				if (!self_.tiedotLadattu)
					return YieldDefault(2);
				self_.ArvoSideTask(true);
				self_.AlustaSideTask(true);
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class AvaaDailyRewardsGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal int paivatPutkeen;
		internal PeliController self_;

		public AvaaDailyRewardsGenerator(int paivatPutkeen, PeliController self_)
		{
			this.paivatPutkeen = paivatPutkeen;
			this.self_ = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new AvaaDailyRewardsEnumerator(paivatPutkeen, self_);
		}

		[Serializable]
		internal sealed class AvaaDailyRewardsEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal DailyReward dailyReward;
			internal LoopClamp tekstiClamp;
			internal int i;
			internal LoopClamp palkintoClamp;
			internal SpriteAnimaatio boksiAnimaatio;
			internal Transform boksi;
			internal float boksiX;
			internal Vector3 nuoliPaikka;
			internal int paivatPutkeen;
			internal PeliController self_;

			public AvaaDailyRewardsEnumerator(int paivatPutkeen, PeliController self_)
			{
				this.paivatPutkeen = paivatPutkeen;
				this.self_ = self_;
			}

			/// <summary>
			/// First call (state 0) copies the streak into both streak fields and blocks reward
			/// pressing. State 2 is the retry loop while the screen is busy. State 3 comes one wait
			/// after the window is built, and it deletes DailyRewardsOttamatta, re-enables pressing
			/// and calls DailyRewardsWrapper.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
					return false;
				if (_state == 3)
				{
					PlayerPrefs.DeleteKey("DailyRewardsOttamatta");
					self_.saaPainaaReward = true;
					self_.DailyRewardsWrapper();
					YieldDefault(1);
					return false;
				}
				// Skipped when resuming from state 2, so the streak is copied and saaPainaaReward
				// is cleared only once, however many frames are spent waiting.
				if (_state != 2)
				{
					self_.paiviaPelattuPutkeen = paivatPutkeen;
					self_.todellisetPaivatPutkeen = paivatPutkeen;
					self_.saaPainaaReward = false;
				}
				// The window is not opened over another window, the listed minigame places or a
				// running film. A zero-second wait retries on a later frame.
				if (self_.ikkunatila != IkkunaTilat.eiMikaan || self_.ikkunaAuki || self_.paikkatila == PaikkaTilat.BegChat || self_.paikkatila == PaikkaTilat.Stacker || self_.paikkatila == PaikkaTilat.Pong || self_.paikkatila == PaikkaTilat.Arpa || self_.elokuvaKaynnissa)
					return Yield(2, new WaitForSeconds(0f));

				self_.ikkunaAuki = true;
				self_.RewardsLaatikko.SetActive(true);
				dailyReward = (DailyReward)GameObject.Find("DailyRewardController").GetComponent(typeof(DailyReward));
				self_.StartCoroutine_Auto(dailyReward.IkkunanAnimaatio());
				dailyReward.NollaaPalkintoTekstit();
				tekstiClamp = (LoopClamp)GameObject.Find("dailyrewardsteksti").GetComponent(typeof(LoopClamp));
				tekstiClamp.AsetaVariA(0f);
				// Folds the displayed day into the 0–5 cycle of six boxes, while
				// todellisetPaivatPutkeen keeps the full count. Examples: streak 8 becomes 8 % 6 =
				// 2, streak 11 takes the first branch and becomes 5, and streak 12 becomes 0.
				if (self_.paiviaPelattuPutkeen > 5)
				{
					if (self_.paiviaPelattuPutkeen % 6 == 5)
						self_.paiviaPelattuPutkeen = 5;
					else
						self_.paiviaPelattuPutkeen = self_.paiviaPelattuPutkeen % 6;
				}
				// Every box before today's is shown opened (sprite 1) with its reward text hidden.
				// For a folded day 2, palkinto0/1 and rewardboksi0/1 are changed. op_Addition
				// joins the name and index.
				for (i = 0; i < self_.paiviaPelattuPutkeen; i++)
				{
					palkintoClamp = (LoopClamp)GameObject.Find(RuntimeServices.op_Addition("palkinto", i)).GetComponent(typeof(LoopClamp));
					palkintoClamp.AsetaVariA(0f);
					boksiAnimaatio = (SpriteAnimaatio)GameObject.Find(RuntimeServices.op_Addition("rewardboksi", i)).GetComponent(typeof(SpriteAnimaatio));
					boksiAnimaatio.AsetaSprite(1);
				}
				// The arrow is moved onto today's box along x only. The label shows the unfolded
				// streak plus one, so streak 8 reads "Day 9".
				boksi = (Transform)GameObject.Find(RuntimeServices.op_Addition("rewardboksi", self_.paiviaPelattuPutkeen)).GetComponent(typeof(Transform));
				boksiX = boksi.position.x;
				nuoliPaikka = ((Transform)GameObject.Find("rewardsnuoli").GetComponent(typeof(Transform))).position;
				nuoliPaikka.x = boksiX;
				((Transform)GameObject.Find("rewardsnuoli").GetComponent(typeof(Transform))).position = nuoliPaikka;
				((TextMesh)GameObject.Find("RewardsNPaiva").GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("Day ", self_.todellisetPaivatPutkeen + 1);
				// The next MoveNext lands in state 3, which enables claiming only after the window
				// has been set up.
				return Yield(3, new WaitForSeconds(0f));
			}
		}
	}

	[Serializable]
	internal sealed class DailyRewardsGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController self_;

		public DailyRewardsGenerator(PeliController self_) { this.self_ = self_; }

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DailyRewardsEnumerator(self_);
		}

		[Serializable]
		internal sealed class DailyRewardsEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int bonusTaso;
			internal int kerroin;
			internal bool onBonus;
			internal DailyReward dailyReward;
			internal GameObject palkintoObjekti;
			internal LoopClamp palkintoClamp;
			internal int vaihtoKerroin;
			internal int coins;
			internal int vc;
			internal bool arpa;
			internal int paiva;
			internal int arvonta;
			internal Palkinto palkinto;
			internal SpriteAnimaatio boksiAnimaatio;
			internal LoopClamp tekstiClamp;
			internal PeliController self_;

			public DailyRewardsEnumerator(PeliController self_) { this.self_ = self_; }

			/// <summary>
			/// The default case runs only when saaPainaaReward is set, and it consumes that flag so
			/// a second press cannot start a second payout. It then waits 0.8 s (state 2) to
			/// compute the reward, 0.8 s more (state 3) to reveal it, and 1 s (state 4) before
			/// waiting, frame by frame in state 5, until odotetaanRewardClaimia becomes false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						palkintoClamp.Kaynnista();
						vaihtoKerroin = self_.HaeVaihtocoinsKerroin();
						coins = 0;
						vc = 0;
						arpa = false;
						paiva = self_.paiviaPelattuPutkeen;
						// Reward table keyed by the folded day 0–5, with coin amounts scaled by
						// vaihtoKerroin and kerroin. Example: day 0, streak 7 (bonusTaso 1,
						// kerroin 2) and vaihtoKerroin 1 gives 15000 × 1 × 2 = 30000 coins. The
						// products are computed in int and only widened to long when passed to
						// coinSplash.
						if (paiva == 0)
						{
							coins = 8000 * vaihtoKerroin * kerroin;
							if (bonusTaso > 0)
								coins = 15000 * vaihtoKerroin * kerroin;
						}
						else if (paiva == 1)
						{
							// Without a bonus, day 1 grants a draw instead of currency, and
							// rewardArpa records it on the controller.
							if (bonusTaso <= 0)
							{
								arpa = true;
								self_.rewardArpa = true;
							}
							else
							{
								coins = 18000 * vaihtoKerroin * kerroin;
								vc = 1;
							}
						}
						else if (paiva == 2)
							coins = 50000 * vaihtoKerroin * kerroin;
						else if (paiva == 3)
						{
							// Random.Range with ints excludes the upper bound, so this gives 1 or
							// 2, and a bonus streak always gives 2.
							vc = UnityEngine.Random.Range(1, 3);
							if (onBonus)
								vc = 2;
						}
						else if (paiva == 4)
						{
							coins = 60000 * vaihtoKerroin * kerroin;
							vc = 1;
							// Range(0, 3) yields 0, 1 or 2, so a bonus streak has a one-in-three
							// chance of a second vc.
							if (onBonus && UnityEngine.Random.Range(0, 3) == 0)
								vc++;
						}
						else if (paiva == 5)
						{
							// Three equally likely outcomes. Outcome 0 is coins only, outcome 1 is
							// 5 vc (5–7 with a bonus, since Range(5, 8) tops out at 7), and
							// outcome 2 is coins plus 2 vc (3 with a bonus).
							arvonta = UnityEngine.Random.Range(0, 3);
							if (arvonta == 0)
								coins = 140000 * vaihtoKerroin * kerroin;
							else if (arvonta == 1)
							{
								vc = 5;
								if (onBonus)
									vc = UnityEngine.Random.Range(5, 8);
							}
							else
							{
								coins = 75000 * vaihtoKerroin * kerroin;
								vc = 2;
								if (onBonus)
									vc = 3;
							}
						}
						palkinto = new Palkinto();
						palkinto.coins = coins;
						palkinto.vc = vc;
						palkinto.arpa = arpa ? 1 : 0;
						return Yield(3, new WaitForSeconds(0.8f));
					case 3:
						boksiAnimaatio = (SpriteAnimaatio)GameObject.Find(RuntimeServices.op_Addition("rewardboksi", self_.paiviaPelattuPutkeen)).GetComponent(typeof(SpriteAnimaatio));
						boksiAnimaatio.AsetaSprite(1);
						dailyReward.AsetaRewardTekstit(palkinto);
						return Yield(4, new WaitForSeconds(1f));
					case 4:
						tekstiClamp = (LoopClamp)GameObject.Find("dailyrewardsteksti").GetComponent(typeof(LoopClamp));
						tekstiClamp.Kaynnista();
						// This flag keeps the coroutine in the state-5 loop below until it turns
						// false.
						self_.odotetaanRewardClaimia = true;
						break;
					case 5:
						break;
					default:
						if (!self_.saaPainaaReward)
							return false;
						self_.saaPainaaReward = false;
						self_.SoitaAani(18);
						// From streak 11 upward, one extra day is counted. Examples: streak 10 →
						// bonusTaso 1; streak 11 → (11 + 1) / 6 = 2; streak 17 → 3.
						bonusTaso = Mathf.FloorToInt(self_.todellisetPaivatPutkeen / 6f);
						if (self_.todellisetPaivatPutkeen >= 11)
							bonusTaso = Mathf.FloorToInt((self_.todellisetPaivatPutkeen + 1) / 6f);
						// The multiplier is bonusTaso + 1, capped at 3. Streak 17 gives bonusTaso
						// 3, which would make 4, but it is clamped to 3.
						kerroin = Mathf.Clamp(bonusTaso + 1, 1, 3);
						onBonus = bonusTaso > 0;
						dailyReward = (DailyReward)GameObject.Find("DailyRewardController").GetComponent(typeof(DailyReward));
						dailyReward.AsetaUudetRewardit(bonusTaso);
						palkintoObjekti = GameObject.Find(RuntimeServices.op_Addition("palkinto", self_.paiviaPelattuPutkeen));
						palkintoClamp = (LoopClamp)palkintoObjekti.GetComponent(typeof(LoopClamp));
						return Yield(2, new WaitForSeconds(0.8f));
				}
				// Reached only from states 4 and 5, because every path in the default case and in
				// states 2 and 3 returns earlier.
				if (self_.odotetaanRewardClaimia)
					return Yield(5, new WaitForSeconds(0f));
				self_.RewardsLaatikko.SetActive(false);
				tekstiClamp.Pysayta();
				tekstiClamp.AsetaVariA(0f);
				self_.ikkunaAuki = false;
				// Once the claim is finished, the draw is loaded only while the camera x is below
				// 120. The currency splashes use channel 0 for coins and 1 for vc.
				if (arpa && !(self_.cc.HaeKameranPaikkaX() >= 120f))
					self_.LataaArpa(false);
				if (coins > 0)
					self_.coinSplash.Aloita(0, (long)coins, Vector2.zero);
				if (vc > 0)
					self_.coinSplash.Aloita(1, (long)vc, Vector2.zero);
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class KaynnistaKerroinAjastinGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController self_;

		public KaynnistaKerroinAjastinGenerator(PeliController self_) { this.self_ = self_; }

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new KaynnistaKerroinAjastinEnumerator(self_);
		}

		[Serializable]
		internal sealed class KaynnistaKerroinAjastinEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal PeliController self_;

			public KaynnistaKerroinAjastinEnumerator(PeliController self_) { this.self_ = self_; }

			/// <summary>
			/// Waits 5 s once, calls TarkistaPutoaakoKerroin once and finishes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						self_.TarkistaPutoaakoKerroin();
						YieldDefault(1);
						return false;
					default:
						return Yield(2, new WaitForSeconds(5f));
				}
			}
		}
	}

	[Serializable]
	internal sealed class KaynnistaPinoAjastinGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController self_;

		public KaynnistaPinoAjastinGenerator(PeliController self_) { this.self_ = self_; }

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new KaynnistaPinoAjastinEnumerator(self_);
		}

		[Serializable]
		internal sealed class KaynnistaPinoAjastinEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal PeliController self_;

			public KaynnistaPinoAjastinEnumerator(PeliController self_) { this.self_ = self_; }

			/// <summary>
			/// Waits 14 s once, calls TarkistaPutoaakoPino once and finishes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						self_.TarkistaPutoaakoPino();
						YieldDefault(1);
						return false;
					default:
						return Yield(2, new WaitForSeconds(14f));
				}
			}
		}
	}

	[Serializable]
	internal sealed class PinoPoisPaaltaGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal int pinoNro;
		internal PeliController self_;

		public PinoPoisPaaltaGenerator(int pinoNro, PeliController self_)
		{
			this.pinoNro = pinoNro;
			this.self_ = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PinoPoisPaaltaEnumerator(pinoNro, self_);
		}

		[Serializable]
		internal sealed class PinoPoisPaaltaEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int pinoNro;
			internal PeliController self_;

			public PinoPoisPaaltaEnumerator(int pinoNro, PeliController self_)
			{
				this.pinoNro = pinoNro;
				this.self_ = self_;
			}

			/// <summary>
			/// After 2 s, sets the alpha of stack pinoNro to 0. pinoNro must be a valid index into
			/// rahapinot.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						self_.rahapinot[pinoNro].aVari(0f);
						YieldDefault(1);
						return false;
					default:
						return Yield(2, new WaitForSeconds(2f));
				}
			}
		}
	}

	[Serializable]
	internal sealed class LisaaSiivuJaOdotaEttaLadattuGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal long maara;
		internal int tNro;
		internal PeliController self_;

		public LisaaSiivuJaOdotaEttaLadattuGenerator(long maara, int tNro, PeliController self_)
		{
			this.maara = maara;
			this.tNro = tNro;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LisaaSiivuJaOdotaEttaLadattuEnumerator(maara, tNro, self_);
		}

		[Serializable]
		internal sealed class LisaaSiivuJaOdotaEttaLadattuEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal long maara;
			internal int tNro;
			internal PeliController self_;

			public LisaaSiivuJaOdotaEttaLadattuEnumerator(long maara, int tNro, PeliController self_)
			{
				this.maara = maara;
				this.tNro = tNro;
				this.self_ = self_;
			}

			/// <summary>
			/// Yields null each frame until tiedotLadattu is true, then adds the whole amount in
			/// one LisaaSiivu call and finishes.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
					return false;
				if (!self_.tiedotLadattu)
					return YieldDefault(2);
				self_.LisaaSiivu(maara, Vector3.zero, tNro);
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class LisaaSiivuAnimaatioGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal long maara;
		internal int tNro;
		internal float kesto;
		internal float delay;
		internal PeliController self_;

		public LisaaSiivuAnimaatioGenerator(long maara, int tNro, float kesto, float delay, PeliController self_)
		{
			this.maara = maara;
			this.tNro = tNro;
			this.kesto = kesto;
			this.delay = delay;
			this.self_ = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LisaaSiivuAnimaatioEnumerator(maara, tNro, kesto, delay, self_);
		}

		[Serializable]
		internal sealed class LisaaSiivuAnimaatioEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float fps;
			internal float kulunut;
			internal long lisatty;
			internal float askel;
			internal float askelia;
			internal long siivu;
			internal long jaljella;
			internal long maara;
			internal int tNro;
			internal float kesto;
			internal float delay;
			internal PeliController self_;

			public LisaaSiivuAnimaatioEnumerator(long maara, int tNro, float kesto, float delay, PeliController self_)
			{
				this.maara = maara;
				this.tNro = tNro;
				this.kesto = kesto;
				this.delay = delay;
				this.self_ = self_;
			}

			/// <summary>
			/// Spreads maara over kesto seconds in steps of 1/30 s, after an initial delay, and
			/// plays sound 20 from the first step until the last. The steps add siivu each, and the
			/// final step adds whatever the floor division left over.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						self_.musicManager.SoitaAani(20);
						break;
					case 3:
						kulunut += askel;
						break;
					default:
						fps = 30f;
						kulunut = 0;
						lisatty = 0L;
						askel = 1f / fps;
						askelia = kesto / askel;
						// Example: maara 1000 and kesto 1 give askelia 30 and siivu 33. About 29
						// steps add 957 before the time check fails, and the remaining 43 are
						// added at the end. The exact step count depends on float accumulation in
						// kulunut.
						siivu = Mathf.FloorToInt(1f * maara / askelia);
						return Yield(2, new WaitForSeconds(delay));
				}
				if (kulunut < kesto - askel)
				{
					self_.LisaaSiivu(siivu, Vector3.zero, tNro);
					lisatty += siivu;
					return Yield(3, new WaitForSeconds(askel));
				}
				// The remainder keeps the total equal to maara even though siivu was rounded down.
				jaljella = maara - lisatty;
				if ((int)jaljella != 0)
					self_.LisaaSiivu(jaljella, Vector3.zero, tNro);
				self_.musicManager.PysaytaSFX(20);
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class LisaaExpAnimaatioGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal long maara;
		internal float kesto;
		internal float delay;
		internal PeliController self_;

		public LisaaExpAnimaatioGenerator(long maara, float kesto, float delay, PeliController self_)
		{
			this.maara = maara;
			this.kesto = kesto;
			this.delay = delay;
			this.self_ = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LisaaExpAnimaatioEnumerator(maara, kesto, delay, self_);
		}

		[Serializable]
		internal sealed class LisaaExpAnimaatioEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float fps;
			internal float kulunut;
			internal long lisatty;
			internal float askel;
			internal float askelia;
			internal long siivu;
			internal long jaljella;
			internal long maara;
			internal float kesto;
			internal float delay;
			internal PeliController self_;

			public LisaaExpAnimaatioEnumerator(long maara, float kesto, float delay, PeliController self_)
			{
				this.maara = maara;
				this.kesto = kesto;
				this.delay = delay;
				this.self_ = self_;
			}

			/// <summary>
			/// Same stepping as the currency animation, feeding LisaaExp instead, with no sound.
			/// The leftover from rounding siivu down is added in the last call.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						break;
					case 3:
						kulunut += askel;
						break;
					default:
						fps = 30f;
						kulunut = 0;
						lisatty = 0L;
						askel = 1f / fps;
						askelia = kesto / askel;
						siivu = Mathf.FloorToInt(1f * maara / askelia);
						return Yield(2, new WaitForSeconds(delay));
				}
				if (kulunut < kesto - askel)
				{
					self_.LisaaExp(siivu);
					lisatty += siivu;
					return Yield(3, new WaitForSeconds(askel));
				}
				jaljella = maara - lisatty;
				if ((int)jaljella != 0)
					self_.LisaaExp(jaljella);
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class LisaaSeteliAnimaatioGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal int maara;
		internal float kesto;
		internal float delay;
		internal PeliController self_;

		public LisaaSeteliAnimaatioGenerator(int maara, float kesto, float delay, PeliController self_)
		{
			this.maara = maara;
			this.kesto = kesto;
			this.delay = delay;
			this.self_ = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LisaaSeteliAnimaatioEnumerator(maara, kesto, delay, self_);
		}

		[Serializable]
		internal sealed class LisaaSeteliAnimaatioEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int lisatty;
			internal float kulunut;
			internal float askel;
			internal float askelia;
			internal int era;
			internal int jaljella;
			internal int maara;
			internal float kesto;
			internal float delay;
			internal PeliController self_;

			public LisaaSeteliAnimaatioEnumerator(int maara, float kesto, float delay, PeliController self_)
			{
				this.maara = maara;
				this.kesto = kesto;
				this.delay = delay;
				this.self_ = self_;
			}

			/// <summary>
			/// Adds notes in two modes. Above 10 it adds batches every 1/30 s and starts the
			/// SoitaAanta sound loop. At 10 or fewer it adds notes one at a time, spread evenly,
			/// with sound 12 on each. In both modes the final remainder is added so the total is
			/// maara.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						if (maara > 10)
						{
							// Batch mode example: maara 100 gives askelia 0.4 / (1/30) = 12 and
							// era 8. About 11 batches add 88, and the last 12 are added as the
							// remainder.
							askel = 0.033333335f;
							askelia = kesto / askel;
							era = Mathf.FloorToInt(1f * maara / askelia);
							((SpriteAnimaatio)GameObject.Find("ylaSeteli").GetComponent(typeof(SpriteAnimaatio))).Kaynnista();
							self_.StartCoroutine_Auto(self_.SoitaAanta());
						}
						else
						{
							// Single mode example: maara 4 gives askel 0.1. Notes are added at
							// kulunut 0, 0.1, 0.2 and 0.3, since each is below 0.38, so the
							// remainder is 0.
							askel = kesto / (maara * 1f);
							((SpriteAnimaatio)GameObject.Find("ylaSeteli").GetComponent(typeof(SpriteAnimaatio))).Kaynnista();
						}
						break;
					case 3:
					// States 3 and 4 mark which branch yielded, but both simply advance the
					// elapsed time before the same checks run again.
					case 4:
						kulunut += askel;
						break;
					default:
						// The kesto passed in is replaced here, so every run lasts about 0.4 s
						// after the delay.
						kesto = 0.4f;
						lisatty = 0;
						kulunut = 0;
						askel = 0f;
						return Yield(2, new WaitForSeconds(delay));
				}
				if (maara > 10)
				{
					if (kulunut < kesto - askel)
					{
						self_.LisaaSeteliEiAnim(era);
						lisatty += era;
						return Yield(4, new WaitForSeconds(askel));
					}
				}
				else if (kulunut < kesto - 0.02f)
				{
					self_.LisaaSeteliEiAnim(1);
					lisatty++;
					self_.SoitaAani(12);
					return Yield(3, new WaitForSeconds(askel));
				}
				jaljella = maara - lisatty;
				if (jaljella != 0)
					self_.LisaaSeteliEiAnim(jaljella);
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class SoitaAantaGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController self_;

		public SoitaAantaGenerator(PeliController self_) { this.self_ = self_; }

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new SoitaAantaEnumerator(self_);
		}

		[Serializable]
		internal sealed class SoitaAantaEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int i;
			internal PeliController self_;

			public SoitaAantaEnumerator(PeliController self_) { this.self_ = self_; }

			/// <summary>
			/// Plays sound 12 twelve times (i from 0 to 11), 1/30 s apart, which matches the 0.4 s
			/// span of the note batches.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						i++;
						break;
					default:
						i = 0;
						break;
				}
				if (i < 12)
				{
					self_.SoitaAani(12);
					return Yield(2, new WaitForSeconds(0.033333335f));
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class LevelTarkasteluGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal PeliController self_;

		public LevelTarkasteluGenerator(PeliController self_) { this.self_ = self_; }

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LevelTarkasteluEnumerator(self_);
		}

		[Serializable]
		internal sealed class LevelTarkasteluEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal long seuraavaLevelExp;
			internal long levelExp;
			internal string boostTeksti;
			internal PeliController self_;

			public LevelTarkasteluEnumerator(PeliController self_) { this.self_ = self_; }

			/// <summary>
			/// Does nothing when the camera x is exactly -120, a window is open, or the offer,
			/// clothes-grid or storage-minigame window is showing. At max level it shows the total
			/// experience once. Otherwise it opens a window tagged LevelTarkastelu and rewrites its
			/// text every 0.2 s until the tag changes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						break;
					default:
						if (self_.cc.HaeKameranPaikkaX() == -120f || self_.ikkunaAuki || self_.ikkunatila == IkkunaTilat.SpecialOffer || self_.ikkunatila == IkkunaTilat.VaateGrid || self_.ikkunatila == IkkunaTilat.VarastoMinipeli)
							return false;
						seuraavaLevelExp = self_.level >= self_.maxLevel ? 1L : self_.expTaulukko[self_.level];
						levelExp = self_.exp - self_.aiempienExpSumma;
						if (self_.level == self_.maxLevel)
						{
							self_.AvaaIkkuna(RuntimeServices.op_Addition("You're at\nMax level!\n\nTotal exp gained:\n", self_.MuotoileRaha3Long(self_.exp)));
							return false;
						}
						// The boost line appears only when prestigeXpKerroin is above 1. Its
						// number, the "x" and the word Boost are each coloured separately through
						// MuutaTekstiVarikoodi.
						boostTeksti = self_.prestigeXpKerroin <= 1 ? string.Empty : RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("\n\n", Tietoja.MuutaTekstiVarikoodi(RuntimeServices.op_Addition(string.Empty, self_.prestigeXpKerroin), "6C96B5FF")), Tietoja.MuutaTekstiVarikoodi("x", "537799")), Tietoja.MuutaTekstiVarikoodi(" Boost", "6C96B5FF"));
						self_.AvaaIkkuna(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level Progress:\n", self_.MuotoileRaha3Long(self_.HaeOmaLevelExpMaara())), "/"), self_.MuotoileRaha3Long(self_.HaeLevelExpMaara())), boostTeksti), "LevelTarkastelu");
						break;
				}
				// The tag check ends the refresh loop once another window replaces this one. Until
				// then, the progress text follows experience gained while the window is open.
				if (self_.tagiTeksti == "LevelTarkastelu")
				{
					self_.ikTeksti.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level Progress:\n", self_.MuotoileRaha3Long(self_.HaeOmaLevelExpMaara())), "/"), self_.MuotoileRaha3Long(self_.HaeLevelExpMaara())), boostTeksti);
					return Yield(2, new WaitForSeconds(0.2f));
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed partial class OstaTavaraGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal int aod;
		internal int aoe;
		internal PeliController aof;

		/// <summary>
		/// Stores nro, tyyppiNro and the controller in aod, aoe and aof.
		/// </summary>
		public OstaTavaraGenerator(int nro, int tyyppiNro, PeliController self_)
		{
			aod = nro;
			aoe = tyyppiNro;
			aof = self_;
		}
	}
}
