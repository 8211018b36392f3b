/*
 * Drives the worker screens: it fills the inspection card of the selected hired worker, builds and
 * refreshes the grid of hired-worker slots, lays out the for-sale cards and generates a new set of
 * seven for-sale candidates. The card and the grid each run a coroutine that refreshes once per
 * second only while its view object stays active. Candidate generation first rolls how many of the
 * seven slots fall into each profession tier and a shuffled pool of levels. It then spawns the
 * card objects, assigns profession, level, gender and name per slot, and persists the count and
 * each card's data. The remaining methods restore saved workers, roll random indices and forward
 * wage and experience boosts to rooms and hired workers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class TyontekijaController : MonoBehaviour
{
	/// <summary>
	/// Coroutine that fills the inspection card once and then keeps only the experience bar moving.
	/// It reuses HaeHuoneenEtuliiteVari for the level text, bar and border so they share one
	/// colour. The loop at the end ends by itself when the Tarkastelu_Bar object leaves the active
	/// hierarchy.
	/// </summary>
	virtual public IEnumerator PaivitaTarkastelu()
	{
		// The worker index is read once, so all text set below keeps describing the worker
		// selected when the coroutine started, even if nTyoNro changes later.
		int nNro = nTyoNro;
		int ammattiNro = iOmat[nNro].tyo.ammattiNro;
		int huoneNro = HaeTyontekijanHuone(nNro);
		TextMesh[] tekstit = null;
		tekstit = tarkasteluObject.GetComponentsInChildren<TextMesh>();
		{
			for ( int i = 0; i < tekstit.Length; ++i )
			{
				{
					// Children are matched by GameObject name, and a TextMesh whose name matches
					// none of the four cases below keeps its old text.
					string nNimi = (tekstit[i] as TextMesh).gameObject.name;
					if ( nNimi == "Nimi" )
					{
						(tekstit[i] as TextMesh).text = string.Empty + iOmat[nNro].tyo.nimi;
					}
					else
					{
						if ( nNimi == "Etuliite" )
						{
							(tekstit[i] as TextMesh).text = string.Empty + etuliitteet[iOmat[nNro].tyo.etuliite].etuLiite;
							(tekstit[i] as TextMesh).color = ( ( false == iOmat[nNro].tyo.OnkoGoldenWorker() ) ? new Color32(187, 167, 158, 255) : new Color32(216, 164, 52, 255) );
						}
						else
						{
							if ( nNimi == "Ammatti" )
							{
								(tekstit[i] as TextMesh).text = string.Empty + HaeAmmattiNimi(ammattiNro);
							}
							else
							{
								if ( nNimi == "Levelteksti" )
								{
									(tekstit[i] as TextMesh).text = string.Empty + iOmat[nNro].tyo.level;
									(tekstit[i] as TextMesh).color = HaeHuoneenEtuliiteVari(huoneNro);
								}
							}
						}
					}
				}
			}
		}
		AsetaMallinVaatteet("Malli_Tarkastelu", nNro);
		// True only when the stored value is exactly 1; a missing key reads as 0 and gives false.
		bool goldenFreeKaytetty = ( ( PlayerPrefs.GetInt("GoldenFreeUsed", 0) == 1 ) ? 1 : 0 ) != 0;
		GameObject obj = GameObject.Find("Tarkastelu_Bar");
		StatsBar levelBar = obj.GetComponent(typeof(StatsBar)) as StatsBar;
		levelBar.MuutaVari(HaeHuoneenEtuliiteVari(huoneNro));
		(GameObject.Find("Tarkastelu_Reunat").GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = HaeHuoneenEtuliiteVari(huoneNro);
		tarkasteluKortti.sprite = ( ( false == iOmat[nNro].tyo.OnkoGoldenWorker() ) ? tarkasteluSpritet[0] : tarkasteluSpritet[1] );
		// The gold upgrade button stays hidden and its price empty until the player has prestiged
		// at least once or reached level 39. For example, level 38 with no prestige hides it,
		// while level 39 shows it for a non-golden worker.
		if ( pc.HaePrestigeKerrat() == 0 && pc.level < 39 )
		{
			kultaUpgradeNappi.SetActive(false);
			(GameObject.Find("Tarkastelu_KultaHinta").GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty;
		}
		else
		{
			// Once unlocked, the button and price appear only for a worker who is not golden yet;
			// a golden worker gets an empty price text.
			kultaUpgradeNappi.SetActive(false == iOmat[nNro].tyo.OnkoGoldenWorker());
			(GameObject.Find("Tarkastelu_KultaHinta").GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty + ( ( false == iOmat[nNro].tyo.OnkoGoldenWorker() ) ? HaeGoldenWorkerHintateksti(nNro, goldenFreeKaytetty) : string.Empty );
		}
		// Polls once per second, and only the bar length changes inside the loop.
		while ( obj.activeInHierarchy )
		{
			levelBar.AsetaPituus(HaeTyontekijanExpProsentti());
			yield return new WaitForSeconds(1);
		}
	}
	/// <summary>
	/// Makes sure there are kerrokset + 1 slot rows, moves the end piece below them, and fills
	/// every slot from its room. It then starts the per-second refresh. Rows are only ever added
	/// here, never removed.
	/// </summary>
	virtual public void PaivitaOmatTyoObjektit()
	{
		{
			int kerros = workersRivi.Count;
			// Creates rows from the current row count up to kerrokset inclusive. For example, with
			// no rows yet and kerrokset = 2, rows 0, 1 and 2 are created at local y 0.47487,
			// -2.57171 and -5.61829.
			for ( ; kerrokset + 1 > kerros; ++kerros )
			{
				GameObject obj = (GameObject)Instantiate(kerrosTausta, transform.position, transform.rotation);
				obj.name = string.Empty + "Kerrostausta" + kerros;
				obj.transform.parent = (GameObject.Find("Omat").GetComponent(typeof(Transform)) as Transform);
				obj.transform.localPosition = new Vector3(1.82304f, 0.47487f - kerros * 3.04658f, -3.0f);
				HiredWorkersRivi rivi = obj.GetComponent(typeof(HiredWorkersRivi)) as HiredWorkersRivi;
				workersRivi.Add(rivi);
				// Init receives the row number, which matches the row's position in workersRivi
				// because rows are appended in order.
				rivi.Init(kerros);
			}
		}
		// For kerrokset = 2 this gives -2.438 - 3.04 = -5.478.
		float y = -2.438f + ( kerrokset - 1 ) * -3.04f;
		Vector3 pos = ((GameObject.Find("LoppuPalaHired").GetComponent(typeof(Transform)) as Transform).localPosition);
		pos.y = y;
		(GameObject.Find("LoppuPalaHired").GetComponent(typeof(Transform)) as Transform).localPosition = pos;
		for ( int i = 0; i < workersRivi.Count; ++i )
		{
			{
				for ( int v = 0; v < 3; ++v )
				{
					// Each row holds three slots, and room 0 is skipped. Row 0 shows rooms 1 to 3
					// and row 1 shows rooms 4 to 6, so huoneet needs at least 3 × rows + 1
					// entries.
					int index = i * 3 + v + 1;
					HiredWorkersObjekti worker = workersRivi[i].objt[v];
					// A room state of 0 or 1 hides the slot. Any higher state shows it and also
					// indexes tyotilaSpritet below, so that array needs an entry for every such
					// state.
					if ( huoneet[index].huonetila <= 1 )
					{
						worker.gameObject.SetActive(false);
					}
					else
					{
						if ( false == worker.gameObject.activeInHierarchy )
						{
							worker.gameObject.SetActive(true);
						}
						// The slot shows the hired worker stored in the room, not a worker picked
						// by slot position.
						int kasiteltavanInd = huoneet[index].tyontekijaNro;
						worker.nimiteksti.text = string.Empty + iOmat[kasiteltavanInd].tyo.nimi;
						worker.levelteksti.text = string.Empty + iOmat[kasiteltavanInd].tyo.level;
						worker.levelteksti.color = HaeHuoneenEtuliiteVari(HaeTyontekijanHuone(kasiteltavanInd));
						worker.tilaSr.sprite = tyotilaSpritet[huoneet[index].huonetila];
						worker.valokuva.sprite = HaeHuoneenAmmattiValokuva(index);
						worker.reunaSr.color = HaeHuoneenEtuliiteVari(index);
						worker.levelBar.MuutaVari(HaeHuoneenEtuliiteVari(index));
						worker.levelBar.AsetaPituus(HaeTyontekijanExpProsentti(kasiteltavanInd));
						worker.onMouseMyytava.omaTyontekija = true;
						worker.onMouseMyytava.myyntiNro = kasiteltavanInd;
						// The model is renamed with the worker index so other code can find it by
						// name.
						worker.malliObj.name = string.Empty + "MalliMyytava" + kasiteltavanInd;
						AsetaMallinVaatteet(worker.malliObj, kasiteltavanInd);
						worker.kultareuna.SetActive(iOmat[kasiteltavanInd].tyo.OnkoGoldenWorker());
					}
				}
			}
		}
		// Each call starts another refresh loop, and any loop already running keeps going until
		// the hired view closes.
		StartCoroutine_Auto(PaivitaTyoObjenTietoja());
	}
	/// <summary>
	/// Refreshes only level text, experience bar and state sprite of shown slots once per second
	/// while the hired view is active. Names, colours and slot visibility stay as
	/// PaivitaOmatTyoObjektit left them. A room that moves between hidden and shown states is only
	/// handled on the next rebuild.
	/// </summary>
	virtual public IEnumerator PaivitaTyoObjenTietoja()
	{
		while ( pc.tyoNakymat[1].activeInHierarchy )
		{
			{
				for ( int i = 0; i < workersRivi.Count; ++i )
				{
					{
						for ( int v = 0; v < 3; ++v )
						{
							int huoneInd = i * 3 + v + 1;
							HiredWorkersObjekti worker = workersRivi[i].objt[v];
							if ( huoneet[huoneInd].huonetila > 1 )
							{
								int kasiteltavanInd = huoneet[huoneInd].tyontekijaNro;
								worker.levelteksti.text = string.Empty + iOmat[kasiteltavanInd].tyo.level;
								worker.levelBar.AsetaPituus(HaeTyontekijanExpProsentti(kasiteltavanInd));
								worker.tilaSr.sprite = tyotilaSpritet[huoneet[huoneInd].huonetila];
							}
						}
					}
				}
				yield return new WaitForSeconds(1f);
			}
		}
	}
	/// <summary>
	/// Writes each for-sale worker's data onto its card, saves that data, and stacks the cards
	/// vertically. The loop bound comes from myytavatTyonTekijat while iMyytavat and
	/// myytavatObjektit are indexed too, so the three lists must be the same length.
	/// </summary>
	virtual public void PaivitaTyoObjektit()
	{
		for ( int i = 0; i < myytavatTyonTekijat.Count; ++i )
		{
			int ammattiNro = iMyytavat[i].tyo.ammattiNro;
			string etuLiite = etuliitteet[iMyytavat[i].tyo.etuliite].etuLiite;
			MyytavaWorkerObjekti worker = (myytavatObjektit[i].GetComponent(typeof(MyytavaWorkerObjekti)) as MyytavaWorkerObjekti);
			worker.kultareuna.SetActive(iMyytavat[i].tyo.OnkoGoldenWorker());
			worker.nimi.text = string.Empty + iMyytavat[i].tyo.nimi;
			worker.etuliite.text = string.Empty + etuLiite;
			worker.ammatti.text = string.Empty + HaeAmmattiNimiMuotoiltu(ammattiNro);
			worker.hinta.text = string.Empty + pc.MuotoileRahaL(LaskeTyontekijanHinta(i));
			TextMesh[] texts = null;
			texts = myytavatObjektit[i].GetComponentsInChildren<TextMesh>();
			{
				for ( int j = 0; j < texts.Length; ++j )
				{
					string nNimi = (texts[j] as TextMesh).gameObject.name;
					{
						if ( nNimi == "NappiTeksti" ) texts[j].text = "Hire";
						// Before the tutorial hire, the first card's child named Cost is
						// overwritten with FREE after the price was filled above.
						if ( i == 0 && false == tutorialPalkattu && nNimi == "Cost" ) texts[j].text = "FREE";
					}
				}
			}
			SpriteRenderer[] sprites = null;
			sprites = myytavatObjektit[i].GetComponentsInChildren<SpriteRenderer>();
			{
				for ( int j = 0; j < sprites.Length; ++j )
				{
					{
						if ( (sprites[j] as SpriteRenderer).gameObject.name == "Tyo_Valokuva" ) sprites[j].sprite = ammatit[ammattiNro].valokuva;
						if ( (sprites[j] as SpriteRenderer).gameObject.name == "kolikkoMyytavassa" )
						{
							// Profession 8 uses a different coin sprite from all other
							// professions.
							sprites[j].sprite = ( ( ammattiNro == 8 ) ? pc.rndSpritet[2] : pc.rndSpritet[1] );
						}
					}
				}
			}
			OnMouseMyytava omo = (myytavatObjektit[i].GetComponentInChildren(typeof(OnMouseMyytava)) as OnMouseMyytava);
			omo.myyntiNro = i;
			// The card index becomes the worker's number before saving, so TallennaMyytavanTiedot
			// stores it under that slot.
			iMyytavat[i].tyo.nro = i;
			iMyytavat[i].tyo.TallennaMyytavanTiedot();
			// Cards are spaced 2.53 apart, so card 3 sits at y = -0.5 - 7.59 = -8.09.
			myytavatObjektit[i].transform.localPosition = new Vector3(27.366f, -0.5f - i * 2.53f, -1.5f);
		}
		// The end piece goes one slot below the last card. With seven cards it sits at y = -0.5 -
		// 17.71 = -18.21.
		GameObject.Find("LoppuPala").transform.localPosition = new Vector3(27.366f, -0.5f - ( myytavatTyonTekijat.Count * 2.53f ), -1.5f);
	}
	virtual public void AsetaTutorialPalkattu()
	{
		tutorialPalkattu = true;
	}
	/// <summary>
	/// Rolls a new set of seven for-sale candidates, spawns their cards and saves them. With seven
	/// or more already listed, it refreshes instead. TyontekijaRefresh empties the lists and calls
	/// back here, and that second call takes the generating branch.
	/// </summary>
	virtual public void ArvoTyoObjektit()
	{
		if ( myytavatTyonTekijat.Count >= 7 )
		{
			Debug.Log("Yritettiin asettaa uusia tyontekijoita poistamatta vanhoja!");
			TyontekijaRefresh();
			pc.AvaaTyo(false);
		}
		else
		{
			pc.AvaaTyoNakyma(0);
			int teamSize = 7;
			int env = pc.ymparistolevel;
			// Prestige raises the effective environment by one, capped by the check so it never
			// goes above 4 this way. For example, environment 2 after prestige rolls as 3.
			if ( pc.HaePrestigeKerrat() > 0 && env < 4 )
			{
				env += 1;
			}
			// tyoTier counts how many of the seven slots use each tier index. In every branch for
			// environment 0 up to 8 and beyond, the fixed counts plus the one to four draws add up
			// to seven. Environment 0 has 2+2+1 fixed plus two draws.
			int[] tyoTier = new int[ 7 ];
			tyoTier[4] = 1;
			int x;
			int y;
			int z;
			int w;
			if ( env == 0 )
			{
				tyoTier[0] = 2;
				tyoTier[1] = 2;
				tyoTier[2] = 0;
				tyoTier[3] = 0;
				x = UnityEngine.Random.Range(0, 4);
				y = UnityEngine.Random.Range(0, 4);
				// Rerolls y until it differs from x, so the two extra picks land on different
				// tiers.
				for ( ; y == x; y = UnityEngine.Random.Range(0, 4) )
				{
				}
				tyoTier[x] += 1;
				tyoTier[y] += 1;
			}
			else
			{
				if ( env == 1 )
				{
					tyoTier[0] = 1;
					tyoTier[1] = 3;
					tyoTier[2] = 0;
					tyoTier[3] = 0;
					x = UnityEngine.Random.Range(0, 4);
					y = UnityEngine.Random.Range(0, 4);
					for ( ; y == x; y = UnityEngine.Random.Range(0, 4) )
					{
					}
					// When neither pick is tier 2, y is forced to 2 three times out of four,
					// because Range(0, 4) > 0 for three of its four values.
					if ( y != 2 && x != 2 && UnityEngine.Random.Range(0, 4) > 0 )
					{
						y = 2;
					}
					tyoTier[x] += 1;
					tyoTier[y] += 1;
				}
				else
				{
					if ( env == 2 )
					{
						tyoTier[0] = 0;
						tyoTier[1] = 2;
						tyoTier[2] = 0;
						tyoTier[3] = 1;
						x = UnityEngine.Random.Range(0, 4);
						y = UnityEngine.Random.Range(0, 4);
						// z is not kept apart from x or y, so one tier can gain two or three
						// draws.
						z = UnityEngine.Random.Range(0, 4);
						for ( ; y == x; y = UnityEngine.Random.Range(0, 4) )
						{
						}
						if ( y != 2 && x != 2 && UnityEngine.Random.Range(0, 4) > 0 )
						{
							y = 2;
						}
						tyoTier[x] += 1;
						tyoTier[y] += 1;
						tyoTier[z] += 1;
					}
					else
					{
						if ( env == 3 )
						{
							tyoTier[0] = 0;
							tyoTier[1] = 1;
							tyoTier[2] = 0;
							tyoTier[3] = 1;
							x = UnityEngine.Random.Range(0, 3);
							y = UnityEngine.Random.Range(0, 4);
							z = UnityEngine.Random.Range(2, 4);
							w = UnityEngine.Random.Range(3, 5);
							for ( ; y == x; y = UnityEngine.Random.Range(0, 4) )
							{
							}
							if ( y != 2 && x != 2 && UnityEngine.Random.Range(0, 4) > 0 )
							{
								y = 2;
							}
							// After the tier 2 rule, a 25% roll can still move y to tier 5.
							if ( UnityEngine.Random.Range(0.0f, 1.0f) < 0.25f )
							{
								y = 5;
							}
							tyoTier[x] += 1;
							tyoTier[y] += 1;
							tyoTier[z] += 1;
							tyoTier[w] += 1;
						}
						else
						{
							if ( env == 4 )
							{
								tyoTier[0] = 0;
								tyoTier[1] = 0;
								tyoTier[2] = 0;
								tyoTier[3] = 2;
								tyoTier[5] = 0;
								x = UnityEngine.Random.Range(0, 3);
								y = UnityEngine.Random.Range(1, 3);
								z = UnityEngine.Random.Range(2, 4);
								// Range(0, 7) > 3 holds for 4, 5 and 6, so w draws from tiers 1 to
								// 3 with chance 3/7 and is tier 4 otherwise.
								w = ( UnityEngine.Random.Range(0, 7) > 3 ? UnityEngine.Random.Range(1, 4) : 4 );
								// The reroll range 0 to 3 is wider than y's first range of 1 to 2.
								for ( ; y == x; y = UnityEngine.Random.Range(0, 4) )
								{
								}
								if ( y != 2 && x != 2 && UnityEngine.Random.Range(0, 4) > 0 )
								{
									// The forced pick goes to tier 2 for rolls 1 to 7 and to tier
									// 1 for rolls 8 to 10, that is 70% and 30%.
									if ( UnityEngine.Random.Range(1, 11) <= 7 ) y = 2; else y = 1;
								}
								if ( UnityEngine.Random.Range(0, 10) < 6 )
								{
									y = 5;
								}
								if ( z == 2 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.4f )
								{
									z = 5;
								}
								tyoTier[x] += 1;
								tyoTier[y] += 1;
								tyoTier[z] += 1;
								tyoTier[w] += 1;
							}
							else
							{
								if ( env == 5 )
								{
									tyoTier[0] = 0;
									tyoTier[1] = 0;
									tyoTier[2] = 0;
									tyoTier[3] = 2;
									tyoTier[5] = 0;
									x = Tietoja.ArvoEiParam(6, 4);
									y = Tietoja.ArvoEiParam(6, 4, 2);
									z = Tietoja.ArvoEiParam(6, 4, 3);
									// Range(0, 100) > 69 is true for 30 of 100 values, so w leaves
									// tier 4 with 30% chance.
									w = ( UnityEngine.Random.Range(0, 100) > 69 ? Tietoja.ArvoEiParam(6, 4, 1) : 4 );
									if ( x == 3 )
									{
										x = 1;
									}
									for ( ; y == x; y = Tietoja.ArvoEiParam(6, 4) )
									{
									}
									if ( x == 0 || x == 1 )
									{
										// A pick of tier 0 or 1 moves to tier 5 with chance one in
										// four.
										if ( UnityEngine.Random.Range(0, 4) == 0 ) x = 5;
									}
									if ( y == 3 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.38f )
									{
										y = 2;
									}
									tyoTier[x] += 1;
									tyoTier[y] += 1;
									tyoTier[z] += 1;
									tyoTier[w] += 1;
								}
								else
								{
									if ( env == 6 )
									{
										tyoTier[0] = 0;
										tyoTier[1] = 0;
										tyoTier[2] = 0;
										tyoTier[3] = 1;
										tyoTier[5] = 1;
										x = Tietoja.ArvoEiParam(6, 4);
										y = Tietoja.ArvoEiParam(6, 4, 2);
										z = Tietoja.ArvoEiParam(6, 4, 3);
										// Here the threshold 74 leaves tier 4 with 25% chance; the
										// later branches use the same.
										w = ( UnityEngine.Random.Range(0, 100) > 74 ? Tietoja.ArvoEiParam(6, 4, 1) : 4 );
										for ( ; y == x; y = Tietoja.ArvoEiParam(5, 4) )
										{
										}
										if ( y == 3 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.1f )
										{
											y = 2;
										}
										if ( x == 0 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.7f )
										{
											x = 3;
										}
										// These late rules reshuffle single picks after the fact.
										// Each moves one draw only, so the total stays at seven.
										if ( z == 5 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.16f )
										{
											z = 3;
										}
										tyoTier[x] += 1;
										tyoTier[y] += 1;
										tyoTier[z] += 1;
										tyoTier[w] += 1;
									}
									else
									{
										if ( env == 7 )
										{
											tyoTier[0] = 0;
											tyoTier[1] = 0;
											tyoTier[2] = 0;
											tyoTier[3] = 1;
											tyoTier[5] = 1;
											x = Tietoja.ArvoEiParam(tyoTier.Length, 4);
											y = Tietoja.ArvoEiParam(tyoTier.Length, 4, 2);
											z = Tietoja.ArvoEiParam(tyoTier.Length, 4, 3);
											w = ( UnityEngine.Random.Range(0, 100) > 74 ? Tietoja.ArvoEiParam(tyoTier.Length, 4, 1) : 4 );
											for ( ; y == x; y = Tietoja.ArvoEiParam(tyoTier.Length - 1, 4) )
											{
											}
											if ( y == 3 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.1f )
											{
												y = 2;
											}
											if ( x == 0 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.7f )
											{
												x = 3;
											}
											if ( z == 5 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.25f )
											{
												z = 3;
											}
											// A z of 6 drops to 5 with 77% chance. The 25% rule
											// above has already run, so this 5 is not moved on to
											// 3.
											if ( z == 6 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.77f )
											{
												z = 5;
											}
											tyoTier[x] += 1;
											tyoTier[y] += 1;
											tyoTier[z] += 1;
											tyoTier[w] += 1;
										}
										else
										{
											if ( env >= 8 )
											{
												tyoTier[0] = 0;
												tyoTier[1] = 0;
												tyoTier[2] = 0;
												tyoTier[3] = 1;
												tyoTier[5] = 1;
												x = Tietoja.ArvoEiParam(tyoTier.Length, 4);
												y = Tietoja.ArvoEiParam(tyoTier.Length, 4, 2);
												z = Tietoja.ArvoEiParam(tyoTier.Length, 4, 3);
												w = ( UnityEngine.Random.Range(0, 100) > 74 ? Tietoja.ArvoEiParam(tyoTier.Length, 4, 1) : 4 );
												for ( ; y == x; y = Tietoja.ArvoEiParam(tyoTier.Length - 1, 4) )
												{
												}
												if ( y == 3 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.1f )
												{
													y = 2;
												}
												if ( x == 0 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.7f )
												{
													x = 3;
												}
												if ( z == 5 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.25f )
												{
													z = 3;
												}
												if ( z == 6 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.77f )
												{
													z = 5;
												}
												// Further rules can lift picks to tier 6. Since z
												// may drop from 6 to 5 above and then rise back to 6
												// here, z can end on 6 after both rolls.
												if ( x <= 2 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.7f )
												{
													x = 6;
												}
												if ( y <= 3 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.3f )
												{
													y = 6;
												}
												if ( z == 5 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.2f )
												{
													z = 6;
												}
												tyoTier[x] += 1;
												tyoTier[y] += 1;
												tyoTier[z] += 1;
												tyoTier[w] += 1;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// spawnerTaulukko holds one level per slot. Each branch fills taulukko with seven
			// candidate levels, and the loop below draws them in random order without putting them
			// back.
			int[] spawnerTaulukko = new int[ 7 ];
			List<int> taulukko = new List<int>();
			int t;
			if ( env == 0 )
			{
				taulukko.Add(0);
				taulukko.Add(0);
				// Range(0, 5) != 0 holds for four of five values, so this level is 0 with 80%
				// chance and 1 otherwise.
				t = ( UnityEngine.Random.Range(0, 5) != 0 ? 0 : 1 );
				taulukko.Add(t);
				taulukko.Add(1);
				taulukko.Add(UnityEngine.Random.Range(0, 2));
				taulukko.Add(UnityEngine.Random.Range(0, 3));
				taulukko.Add(UnityEngine.Random.Range(1, 5));
			}
			else
			{
				if ( env == 1 )
				{
					taulukko.Add(UnityEngine.Random.Range(0, 3));
					taulukko.Add(UnityEngine.Random.Range(0, 2));
					taulukko.Add(1);
					// Here t is 0 only for one of six values and 1 otherwise.
					t = ( UnityEngine.Random.Range(0, 6) == 0 ? 0 : 1 );
					taulukko.Add(t);
					taulukko.Add(UnityEngine.Random.Range(0, 3));
					taulukko.Add(UnityEngine.Random.Range(1, 4));
					taulukko.Add(UnityEngine.Random.Range(1, 5));
				}
				else
				{
					if ( env == 2 )
					{
						taulukko.Add(UnityEngine.Random.Range(0, 2));
						t = UnityEngine.Random.Range(0, 3);
						// A rolled 0 becomes 1 half the time, so t is 0 with 1/6, 1 with 1/2 and 2
						// with 1/3 chance.
						if ( t == 0 && UnityEngine.Random.Range(0, 2) == 0 ) t = 1;
						taulukko.Add(t);
						taulukko.Add(UnityEngine.Random.Range(1, 3));
						taulukko.Add(UnityEngine.Random.Range(1, 4));
						taulukko.Add(UnityEngine.Random.Range(2, 4));
						taulukko.Add(UnityEngine.Random.Range(2, 5));
						taulukko.Add(UnityEngine.Random.Range(2, 6));
					}
					else
					{
						if ( env == 3 )
						{
							taulukko.Add(UnityEngine.Random.Range(0, 4));
							taulukko.Add(UnityEngine.Random.Range(0, 5));
							taulukko.Add(UnityEngine.Random.Range(1, 5));
							taulukko.Add(UnityEngine.Random.Range(1, 4));
							taulukko.Add(UnityEngine.Random.Range(2, 5));
							taulukko.Add(UnityEngine.Random.Range(3, 6));
							taulukko.Add(UnityEngine.Random.Range(4, 6));
						}
						else
						{
							// Every environment from 4 upward uses the same level pool.
							if ( env >= 4 )
							{
								taulukko.Add(UnityEngine.Random.Range(0, 5));
								taulukko.Add(UnityEngine.Random.Range(1, 5));
								taulukko.Add(UnityEngine.Random.Range(2, 6));
								taulukko.Add(UnityEngine.Random.Range(1, 4));
								taulukko.Add(UnityEngine.Random.Range(2, 5));
								taulukko.Add(UnityEngine.Random.Range(4, 6));
								taulukko.Add(UnityEngine.Random.Range(4, 6));
							}
						}
					}
				}
			}
			for ( int i = 0; i < 7; i++ )
			{
				// Removing the drawn entry makes the result a random shuffle of the seven pool
				// values.
				x = UnityEngine.Random.Range(0, taulukko.Count);
				spawnerTaulukko[i] = taulukko[x];
				taulukko.RemoveAt(x);
			}
			if ( env <= 2 )
			{
				{
					for ( int i = 0; i < spawnerTaulukko.Length; ++i )
					{
						// Slots that will get tier 0 or tier 1 professions usually lose level 0.
						// Such a slot moves from level 0 to 1 with 90% chance, only in
						// environments 0 to 2.
						if ( spawnerTaulukko[i] == 0 && i < ( tyoTier[0] + tyoTier[1] ) && UnityEngine.Random.Range(0.0f, 1.0f) < 0.9f )
						{
							spawnerTaulukko[i] = 1;
						}
					}
				}
			}
			// During the early tutorial the first slot always gets level 2 and the second gets
			// level 0 or 1.
			if ( env == 0 && pc.tutorial < 40 )
			{
				spawnerTaulukko[0] = 2;
				spawnerTaulukko[1] = UnityEngine.Random.Range(0, 2);
			}
			// This creates the seven cards first, so iMyytavat exists before the loop below writes
			// profession, gender and name into it.
			SpawnaaMyytavat(teamSize);
			if ( PlayerPrefs.HasKey("TutorialPalkattu") ) tutorialPalkattu = true;
			for ( int i = 0; i < myytavatTyonTekijat.Count; ++i )
			{
				int nro;
				// Before the tutorial hire, slot 0 is always profession 0 and slot 1 comes from
				// Tietoja.ArvoTaulukosta with the two listed indices. All later slots follow the
				// tier counts.
				if ( i == 0 && false == tutorialPalkattu )
				{
					nro = 0;
				}
				else
				{
					if ( i == 1 && false == tutorialPalkattu )
					{
						nro = Tietoja.ArvoTaulukosta(new int[]{ 1, 9 });
					}
					else
					{
						// Slots are grouped by tier in the order 0, 1, 2, 3, 5, 6 and then 4, so
						// tier 4 takes whatever slots remain. With counts [3,2,1,0,1,0,0], slots 0
						// to 2 are tier 0, 3 to 4 tier 1, slot 5 tier 2 and slot 6 tier 4.
						if ( i < tyoTier[0] )
						{
							nro = ArvoTierista(0);
						}
						else
						{
							if ( i < tyoTier[0] + tyoTier[1] )
							{
								nro = ArvoTierista(1);
							}
							else
							{
								if ( i < tyoTier[0] + tyoTier[1] + tyoTier[2] )
								{
									nro = ArvoTierista(2);
								}
								else
								{
									if ( i < tyoTier[0] + tyoTier[1] + tyoTier[2] + tyoTier[3] )
									{
										nro = ArvoTierista(3);
									}
									else
									{
										if ( i < tyoTier[0] + tyoTier[1] + tyoTier[2] + tyoTier[3] + tyoTier[5] )
										{
											nro = ArvoTierista(5);
										}
										else
										{
											if ( i < tyoTier[0] + tyoTier[1] + tyoTier[2] + tyoTier[3] + tyoTier[5] + tyoTier[6] )
											{
												nro = ArvoTierista(6);
											}
											else
											{
												nro = ArvoTierista(4);
											}
										}
									}
								}
							}
						}
					}
				}
				string ammattiNimi = HaeAmmattiNimi(nro);
				int ammattiLevel = spawnerTaulukko[i];
				// When specialOfferBusinessman is set, the last card always gets level 2 whatever
				// the shuffle gave.
				if ( specialOfferBusinessman && i == 6 )
				{
					ammattiLevel = 2;
				}
				bool nainen = false;
				if ( UnityEngine.Random.Range(0, 2) == 1 )
				{
					nainen = true;
				}
				// Gender starts as a coin flip and is then adjusted per profession. Profession 8
				// turns a female roll male one time in three, profession 11 is always male, and
				// profession 9 turns a male roll female one time in three.
				if ( nro == 8 && nainen != false )
				{
					if ( UnityEngine.Random.Range(0, 3) == 0 )
					{
						nainen = false;
					}
				}
				else
				{
					if ( nro == 11 && nainen != false )
					{
						nainen = false;
					}
					else
					{
						if ( nro == 9 && nainen == false && UnityEngine.Random.Range(0, 3) == 0 )
						{
							nainen = true;
						}
					}
				}
				iMyytavat[i].tyo.nro = i;
				iMyytavat[i].nainen = nainen;
				// The outfit set is applied before the profession, and the name is picked
				// afterwards from the list that matches the final gender.
				iMyytavat[i].VaihdaVaateKokonaisuus(ammattiNimi);
				iMyytavat[i].tyo.AsetaAmmatti(ammattiNimi, ammattiLevel);
				if ( nainen == false )
				{
					iMyytavat[i].tyo.nimi = Tietoja.ArvoNimi();
				}
				else
				{
					iMyytavat[i].tyo.nimi = Tietoja.ArvoNimiN();
				}
				// The gender of the first tutorial candidate is kept for OnkoTutorialNainen, and
				// its vartalo outfit piece is reset to 0.
				if ( false == tutorialPalkattu && i == 0 )
				{
					tutorialOnNainen = nainen;
					iMyytavat[i].VaihdaVaate("vartalo", 0);
				}
			}
			// The saved count lets SpawnaaArvotutTyontekijat rebuild the same number of cards
			// later.
			PlayerPrefs.SetInt("MyynnissaOlevat", teamSize);
			// Runs again after the data was filled, so the cards show the rolled workers and
			// TallennaMyytavanTiedot saves them.
			PaivitaTyoObjektit();
			pc.AvaaTyo(false);
			arvotutSpawnattu = true;
		}
	}
	virtual public bool OnkoTutorialNainen()
	{
		return tutorialOnNainen;
	}
	/// <summary>
	/// Restores saved for-sale and hired workers at most once. The flag is also set by a fresh
	/// roll, so a new roll prevents a later restore.
	/// </summary>
	virtual public void TarkistaSpawnataankoArvotut()
	{
		if ( arvotutSpawnattu ) return;
		SpawnaaArvotutTyontekijat();
		SpawnaaOmat();
	}
	virtual public void SpawnaaMyytavat(int maara)
	{
		SpawnaaMyytavat(maara, false);
	}
	/// <summary>
	/// Creates maara card objects and registers each card's model, then refreshes all cards. When
	/// eiUusiPaiva is true, each worker's saved data is loaded before the refresh.
	/// </summary>
	virtual public void SpawnaaMyytavat(int maara, bool eiUusiPaiva)
	{
		for ( int i = 0; i < maara; i++ )
		{
			// The spawn position is temporary; PaivitaTyoObjektit moves each card to its slot
			// afterwards.
			GameObject obj = (GameObject)Instantiate(tyontekijaObjectFull, new Vector3(-42.0f, 2.85f - i * 2, -6.0f), transform.rotation);
			obj.name = string.Empty + "TyontekijaObject" + i;
			obj.transform.parent = (GameObject.Find("Hire").GetComponent(typeof(Transform)) as Transform);
			// The new card's model is found by its plain name and renamed at once, so the next
			// Find does not return the same model again.
			GameObject malli = GameObject.Find("MalliMyytava");
			malli.name = string.Empty + "MalliMyytava" + i;
			myytavatObjektit.Add(obj);
			myytavatTyonTekijat.Add(malli);
		}
		{
			// iMyytavat gets one entry per model in myytavatTyonTekijat, counted from index 0, so
			// it matches the other lists only when it starts empty.
			for ( int i = 0; i < myytavatTyonTekijat.Count; ++i )
			{
				iMyytavat.Add((myytavatTyonTekijat[i].GetComponent(typeof(Ihminen)) as Ihminen));
				if ( eiUusiPaiva )
				{
					iMyytavat[i].tyo.nro = i;
					iMyytavat[i].tyo.LataaMyytavanTiedot();
				}
			}
		}
		PaivitaTyoObjektit();
	}
	virtual public void SpawnaaArvotutTyontekijat()
	{
		// GetInt without a default returns 0 when the key is missing, and then no cards are
		// created.
		int maara = PlayerPrefs.GetInt("MyynnissaOlevat");
		pc.AvaaTyoNakyma(0);
		SpawnaaMyytavat(maara, true);
		arvotutSpawnattu = true;
		pc.AvaaTyo(false);
	}
	/// <summary>
	/// Destroys the current cards and empties all three for-sale lists before rolling, so
	/// ArvoTyoObjektit sees a count of 0 and generates a new set.
	/// </summary>
	virtual public void TyontekijaRefresh()
	{
		{
			for ( int i = 0; i < myytavatObjektit.Count; ++i )
			{
				Destroy(myytavatObjektit[i]);
			}
		}
		iMyytavat.Clear();
		myytavatTyonTekijat.Clear();
		myytavatObjektit.Clear();
		ArvoTyoObjektit();
		pc.AvaaTyoNakyma(0);
	}
	virtual public void SpawnaaOmat()
	{
		// Indexing by i assumes omatTyonTekijat and iOmat start empty, so the new object at
		// position i is the one just added.
		int maara = PlayerPrefs.GetInt("OmatTyontekijat");
		{
			for ( int i = 0; i < maara; ++i )
			{
				{
					GameObject obj = (GameObject)Instantiate(tyontekijaObject, new Vector3(-80f, 50.0f, -6.0f), transform.rotation);
					obj.name = string.Empty + "Tyontekija" + i;
					omatTyonTekijat.Add(obj);
					iOmat.Add((omatTyonTekijat[i].GetComponent(typeof(Ihminen)) as Ihminen));
					omatTyonTekijat[i].transform.localScale = new Vector3(0.4f, 0.4f, 1.5f);
					omatTyonTekijat[i].transform.parent = (GameObject.Find("PalkatutTyontekijat").GetComponent(typeof(Transform)) as Transform);
					// Flags and numbers each worker before starting its load coroutine, which runs
					// on this controller.
					iOmat[i].tyo.tyonTekija = true;
					iOmat[i].tyo.nro = i;
					StartCoroutine_Auto(iOmat[i].tyo.LataaOmanTiedot());
				}
			}
		}
	}
	virtual public void JatkaOmienPelia()
	{
		{
			for ( int i = 0; i < iOmat.Count; ++i )
			{
				iOmat[i].tyo.JatkaPelia(false);
			}
		}
	}
	/// <summary>
	/// Returns a random profession index whose tier equals haluttuTier. At least one profession
	/// must have that tier, because an empty list makes the index lookup throw.
	/// </summary>
	virtual public int ArvoTierista(int haluttuTier)
	{
		List<int> taul = new List<int>();
		int i;
		{
			for ( i = 0; i < ammatit.Length; ++i )
			{
				if ( ammatit[i].tier == haluttuTier ) taul.Add(i);
			}
		}
		// The integer Random.Range excludes its upper bound, so every matching profession is
		// equally likely.
		int nro = UnityEngine.Random.Range(0, taul.Count);
		return taul[nro];
	}
	virtual public int ArvoKaikista()
	{
		return UnityEngine.Random.Range(0, ammatit.Length);
	}
	virtual public int ArvoEtuliite()
	{
		return UnityEngine.Random.Range(0, etuliitteet.Length);
	}
	virtual public void RandLiike(float alkupiste, int nro)
	{
		StartCoroutine_Auto(iOmat[nro].tyo.AloitaRandLiike(alkupiste, 4f));
	}
	/// <summary>
	/// Starts the wage boost in every room except room 0, passing the level stored at call time.
	/// AsetaPalkkaBoostLevel therefore has to run first for a new level to apply.
	/// </summary>
	virtual public void AloitaPalkkaBoost()
	{
		for ( int i = 1; i < huoneet.Count; i++ )
		{
			huoneet[i].AloitaPalkkaBoost(palkkaBoostLevel);
		}
	}
	virtual public void LopetaPalkkaBoost()
	{
		for ( int i = 1; i < huoneet.Count; i++ )
		{
			huoneet[i].LopetaPalkkaBoost();
		}
	}
	virtual public void AsetaPalkkaBoostLevel(int puLevel)
	{
		palkkaBoostLevel = puLevel;
	}
	/// <summary>
	/// Passes the stored level to every worker currently in iOmat; workers added later are not
	/// boosted by this call.
	/// </summary>
	virtual public void AloitaExpBoost()
	{
		{
			for ( int i = 0; i < iOmat.Count; ++i )
			{
				iOmat[i].tyo.AloitaExpBoost(expBoostLevel);
			}
		}
	}
	virtual public void LopetaExpBoost()
	{
		{
			for ( int i = 0; i < iOmat.Count; ++i )
			{
				iOmat[i].tyo.LopetaExpBoost();
			}
		}
	}
	virtual public void AsetaExpBoostLevel(int puLevel)
	{
		expBoostLevel = puLevel;
	}
	virtual public void SytytaHuonevalo()
	{
		huonevalo.SetActive(true);
		pc.SoitaAani(7);
	}
	/// <summary>
	/// Turns the room light off only when no room from index 1 is in state 2. Otherwise it returns
	/// and leaves the light on.
	/// </summary>
	virtual public void SammutaHuonevalo()
	{
		for ( int i = 1; i < huoneet.Count; ++i )
		{
			if ( huoneet[i].huonetila == 2 ) return;
		}
		huonevalo.SetActive(false);
	}
	/// <summary>
	/// Waits frame by frame until no message is showing and messages have been initialized, then
	/// starts the message. WaitForSeconds(0) still yields for a frame, so the wait does not block.
	/// </summary>
	virtual public IEnumerator ValmisViesti(int nro)
	{
		while ( valmisviestiPaalla || false == viestitAlustettu )
		{
			{
				yield return new WaitForSeconds(0f);
			}
		}
		StartCoroutine_Auto(KaynnistaValmisViesti(nro));
	}
}
