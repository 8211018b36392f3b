/*
 * Runs the numbered tutorial steps and the king's side-task quests for the game controller.
 * SeuraavaVaihde moves the `tutorial`/`subTutorial` counters forward and calls Tutorial, which
 * sets the instruction texts, points `tutNuoli` and usually starts AloitaTutorialNuolenSaato to
 * keep that arrow placed while the step lasts. Step 12 or the skip in step 15 stores 50 under the
 * PlayerPrefs key "Tutorial" and schedules ArvoTask. Each task follows the same chain:
 * AlustaTaskit builds targets and texts, and TaskObjPainettu opens a dialog coroutine that polls
 * `taskVastaus` until AsetaTaskVastaus sets it. TaskPiste then fills the meter, TaskSuoritettu
 * chooses a reward, OtaTaskPalkinto grants it, and ArvoTaskinAika times the next task.
 */
using System.Collections;
using UnityEngine;

#pragma warning disable 1591
#pragma warning disable 0219    //ei-käytetty-muuttuja varoitukset pois

public partial class PeliController : MonoBehaviour {
	/// <summary>
	/// Applies the UI for whatever step `tutorial` and `subTutorial` already hold; only cases 6, 13
	/// and 15 change those counters here, and SeuraavaVaihde does the advancing.
	/// </summary>
	public virtual void Tutorial() {
		switch(tutorial) {
		case 1: //1. eka peliin tuleminen
			tutTeksti2.text = "Look at this poor fellow\ntrapped inside your device!";
			tutTeksti3.text = "Tap the screen to throw some coins";
			tutNuoli.AloitaVilkutus(false);
			// Each call starts another tracking coroutine; it only runs the loop matching the
			// current step and ends or falls through once the step changes.
			StartCoroutine(AloitaTutorialNuolenSaato());
			sarasvuoMainObj.SetActive(false);
			break;
		case 2: //2. Rahan tiputus
			tutTeksti2.text = "Some generous passers-by\nare throwing him some money.";
			tutTeksti3.text = "Tap the coins to collect them";
			tutNuoli.AloitaVilkutus(false);
			StartCoroutine(AloitaTutorialNuolenSaato());
			// Invoked by method name, one second later.
			Invoke("LahetaAnalyticsPaikka", 1);
			break;
		case 3: //3. Kauppa
			tutTeksti2.text = "It's time to spend some of that\nhard-earned money.";
			tutTeksti3.text = "Open the shop";
			StartCoroutine( ((OnMouse) GameObject.Find("ShopNappi").GetComponent(typeof(OnMouse)) ).Vilkuta(5));
			// Refreshes `tutShopPos`, `tutWorkPos` and `tutNavigatePos`, which the next line and
			// steps 6 and 8 read, so this must run before them.
			LaskeTutorialNappienPaikat();
			tutNuoli.Siirra(tutShopPos, 180);
			tutNuoli.AloitaVilkutus(false);
			StartCoroutine(AloitaTutorialNuolenSaato());
			break;
		case 4: //4. Rahankeruu
			if(subTutorial == 0) {
				tutTeksti2.text = "Here you can buy all kinds\nof things and upgrades.";
				tutTeksti3.text = "Buy a recycling-upgrade";
				// Set here and cleared again in sub-step 2 of this step.
				cc.pysaytetty = true;
				tutNuoli.Siirra(new Vector2(-0.45f, -0.95f), 0);
				StartCoroutine(AloitaTutorialNuolenSaato());
			} else if(subTutorial == 1) {
				tutTeksti2.gameObject.transform.localScale = new Vector2(0.01f, 0.01f);
				tutTeksti2.text = "You're now making <color=#968C81FF>10</color> coins a minute\nwithout doing anything!";
				tutTeksti3.text = string.Empty;
				// (0, 100) is the position this file uses whenever the arrow should point at
				// nothing.
				tutNuoli.Siirra(new Vector2(0, 100));
				cc.pysaytetty = true;
				tutorialKauppaObjt.SetActive(true);
				// This sub-step advances on the next mouse release rather than on a game action.
				StartCoroutine(AloitaTutorialInputinTarkistaminen());
			} else if(subTutorial == 2) {
				tutTeksti2.gameObject.transform.localScale = new Vector2(0.01f, 0.01f);
				tutTeksti2.text = string.Empty;
				tutTeksti3.text = "Now close the shop";
				StartCoroutine( ((OnMouse) GameObject.Find("ShopNappi").GetComponent(typeof(OnMouse)) ).Vilkuta(5));
				tutNuoli.Siirra(tutShopPos, 180);
				tutorialKauppaObjt.SetActive(false);
				// The next SeuraavaVaihde sees step 4 / sub 2, resets the sub-step to 0 and moves
				// on to step 5.
				cc.pysaytetty = false;
			}
			break;
		case 5:	//5. Powerup
			if(subTutorial == 0) {
				tutTeksti2.text = "Sometimes if you're lucky,\na powerup-balloon may appear.";
				tutTeksti3.text = "Wait for the powerup-balloon";
				tutNuoli.Siirra(new Vector2(0, 41), 0);
			} else if(subTutorial == 1) {
				tutTeksti2.text = "Rush hour!\nFor the next 20 seconds streets\nwill be filled with money.";
				tutTeksti3.text = "Collect as much as you can!";
				tutNuoli.Siirra(new Vector2(0, 40));
			}
			break;
		case 6:	//6. scenen vaihto
			// Needed because step 5 / sub 1 matches no branch in SeuraavaVaihde, so it arrives
			// here with `subTutorial` still 1.
			subTutorial = 0;
			tutTeksti2.text = "Now it's time to change the scenery...";
			tutTeksti3.text = "Push the left navigation button";
			StartCoroutine( ((OnMouse) GameObject.Find("NuoliVasen").GetComponent(typeof(OnMouse)) ).Vilkuta(5));
			tutNuoli.Siirra(tutNavigatePos);
			StartCoroutine(AloitaTutorialNuolenSaato());
			break;
		case 7:	//7. Työskentelyhuoneeseen menon selitys
			tutTeksti2.gameObject.transform.localScale = new Vector2(0.009f, 0.009f);
			tutTeksti2.text = "Because it is time to start\nyour company! Thankfully\nproperties are cheap around here.";
			tutTeksti3.text = "Found Change Inc.";
			tutNuoli.Siirra(new Vector2(-40f, 0.12f));
			cc.pysaytetty = true;
			StartCoroutine(AloitaTutorialNuolenSaato());
			break;
		case 8: //8. workhuoneeseen menon jälkeen menuun
			tutTeksti2.gameObject.transform.localScale = new Vector2(0.01f, 0.01f);
			tutTeksti2.text = "To really make your business\nflourish you need lots of..";
			tutTeksti3.text = "Open work menu";
			tutNuoli.Siirra(tutWorkPos, 180);
			break;
		case 9: //9. Työntekijanhaku
			tutTeksti2.gameObject.transform.localScale = new Vector2(0.0092f, 0.0092f);
			tutTeksti2.text = "WORKERS!! They come in\nall sizes and professions\nand there are new ones available daily.";
			tutTeksti3.text = "Hire your first free worker";
			tutNuoli.Siirra(new Vector2(-37.79f, -0.369f), 0);
			
			// Writes the world position directly, with its own depth of -10.53, right after the
			// Siirra call.
			tutNuoli.gameObject.GetComponent<Transform>().position = new Vector3(-37.79f, -0.369f, -10.53f);
			tutNuoli.AsetaSortingLayer("Default");
			
			cc.pysaytetty = false;
			StartCoroutine(AloitaTutorialNuolenSaato());
			break;
		case 10: //10. Työntekijän tarkastelu
			// Pronoun for the texts below, chosen by tc.OnkoTutorialNainen.
			string mies;
			if(!tc.OnkoTutorialNainen()) mies = "Him";
			else mies = "Her";
			tutTeksti2.text = "You didn't buy " + mies + " to watch\n" + mies + " sit around. Right?";
			tutTeksti3.text = "Assign " + mies + " a work task";
			
			//3.7.2019
			tutNuoli.gameObject.GetComponent<Transform>().parent = null;
			// With the arrow detached from any parent, the next line's coordinates are world
			// coordinates.
			tutNuoli.AsetaSortingLayer("Default");
			tutNuoli.gameObject.GetComponent<Transform>().position = new Vector3(-40f, -0.53f, -10.53f);
			
			StartCoroutine(AloitaTutorialNuolenSaato());
			break;
		case 11: //11. Työntekijän aloittama työ
				// Sub 0 becomes sub 1 through SeuraavaVaihde's decrement-and-increment; from sub 1
				// the sub-step is reset and the tutorial moves to step 12.
				if(subTutorial == 0) {
					tutTeksti2.gameObject.transform.localScale = new Vector2(0.01f, 0.01f);
					tutTeksti2.text = "Workers get their work done\neven if you're away from this game.";
					tutTeksti3.text = "Wait for " + tutorialNimi + " to arrive";
					tutNuoli.Siirra(new Vector2(-40, 40));
					tutNuoli.AsetaSortingLayer("Layer1");
				} else if(subTutorial == 1) {
					tutTeksti2.gameObject.transform.localScale = new Vector2(0.009f, 0.009f);
					tutTeksti2.text = "There's no time to waste now! Virtual\ncards make all your dreams come true!";
					tutTeksti3.text = "Skip " + tutorialNimi + "'s work";
					StartCoroutine(AloitaTutorialNuolenSaato());
					tutorialExpLukko = true;
					// When `setelit` is zero one is added, so the player holds at least one for
					// this step.
					if(setelit == 0) LisaaSeteli(1);
				}
			break;
		case 12: //12. tutoriaalin loppu
			tutTeksti2.gameObject.transform.localScale = new Vector2(0.01f, 0.01f);
			if(subTutorial == 0) {
				tutTeksti2.text = "You've completed the tutorial!";
				tutTeksti3.text = "Collect the task";
				
				// Parenting the arrow to the main camera makes the SiirraLocal calls in the
				// step-12 tracking loop relative to the camera.
				tutNuoli.gameObject.GetComponent<Transform>().parent = 
					GameObject.Find("Main Camera").GetComponent<Transform>();
				StartCoroutine(AloitaTutorialNuolenSaato());
				tutNuoli.AsetaSortingLayer("Layer1");
				
				// OtaTaskPalkinto only saves when this flag is true.
				tiedotLadattu = true;
				// The first side task arrives 400–460 seconds after the tutorial ends.
				Invoke("ArvoTask", UnityEngine.Random.Range( (float) 400, (float) 460));
				Invoke("LahetaAnalyticsPaikka", 1);
				StartCoroutine(sIhmiset.AloitaNopeampiKiesinLahetys());
				
				sIhmiset.RahamiesHallinta();
				
				AlustaMainTask();	//Ensimmäisen taskin aktivoiminen
				
				// These delayed calls run 300 and 520 seconds later by method name.
				Invoke("SarasvuoObjPaalle", 300);
				
				Invoke("EnsimmainenDailyReward", 520);
				
				TaskPiste(TaskTyyppi.SuoritaTutorial, 1);
				AsetaAchievement(6);
				
				StartCoroutine(AloitaSpecialOffer(172800, false));
				
				Invoke("TutorialExpLukkoPois", 4);
				// Completion is persisted here although the `tutorial` field stays 12 until case
				// 13 sets it to 50.
				PlayerPrefs.SetInt("Tutorial", 50);	//7.3.2019
				PlayerPrefs.Save();
			}
			break;
		case 13:	//Tutorial lopetettu kutsutaan SeuraavaVaihteessa
			// At 50, SeuraavaVaihde's `tutorial < 50` block no longer touches the tutorial box.
			tutorial = 50;
			tutBoksiObj.SetActive(false);
			Destroy(GameObject.Find("TutorialSormi"));
			
			break;
		
		case 14: tutTeksti2.text = "Now tap the back-button."; break;
		
		// Skip path: grants 2500 through LisaaSiivu, marks the tutorial done, removes its
		// background and schedules the first task sooner, after 60–300 seconds.
		case 15:
			AvaaIkkuna("You have completed\nthe tutorial!");
			AvaaHuoneObjektit(false);
			LisaaSiivu(2500, Vector3.zero, 4);
			tutorial = 50;
			PlayerPrefs.SetInt("Tutorial", 50);	//Tutorial skipin lisäys 7.3.2019
			PlayerPrefs.Save();
			
			Destroy(GameObject.Find("TutorialTausta"));
			
			((Satunnaisuutta) GameObject.Find("Satunnaisuutta").GetComponent(typeof(Satunnaisuutta))).ArvoRuokalista();
			SoitaAani(6);
			StartCoroutine(AvaaDailyRewards(0));
			
			Invoke("ArvoTask", UnityEngine.Random.Range( (float) 60, (float) 300));
			break;
		}
	}
	/// <summary>
	/// Advances one tutorial step. For steps 4, 5 and 11 at sub 0, the pair `tutorial--` then
	/// `tutorial++` keeps the step and raises the sub-step, e.g. 11/0 becomes 11/1. Step 4 does
	/// this twice, 4/0 to 4/1 to 4/2, and 4/2 or 11/1 reset the sub-step before moving on.
	/// </summary>
	public virtual void SeuraavaVaihde() {
		if((tutorial == 5 || tutorial == 4 || tutorial == 11) && subTutorial == 0) {
			tutorial--; subTutorial++;
		} else if(tutorial == 4 && subTutorial == 1) {
			tutorial--;
			subTutorial++;
		} else if(tutorial == 11 && subTutorial == 1) subTutorial = 0;
		else if(tutorial == 4 && subTutorial == 2) subTutorial = 0;
		
		// The counter shown below is this value against a fixed total of 12.
		tutorial++;
		((TextMesh) GameObject.Find("tutTekstia").GetComponent(typeof(TextMesh) )).text = tutorial + "|" + 12;
		// Tutorial must run after the increment, since it reads the new step.
		Tutorial();
		SoitaAani(7);
		if(tutorial < 50) {
			tutBoksi.SiirraAlas();
			// Bar fraction is (step − 1) / 11: step 6 gives 5/11 ≈ 0.45 and step 12 gives 1. Step
			// 1 would give 0, so it is overridden with 0.01.
			tutBoksi.AsetaStatusBar((float) (tutorial-1) * 1f / 11);
			if(tutorial == 1)
				tutBoksi.AsetaStatusBar(0.01f);
		}
	}
	/// <summary>
	/// Defers SeuraavaVaihde by `viive` seconds through Invoke.
	/// </summary>
	public virtual void SeuraavaVaihdeViiveella(float viive) {
		Invoke("SeuraavaVaihde", viive);
	}
	//3.7.2019
	public virtual IEnumerator AsetaTutorialKolikkoObj(Transform _obj) {
		// Waits until the previous coin reference has been cleared before storing the new one; a
		// null `_obj` just ends the wait without storing.
		while(!(tutEdellinenKolikkoObj == null)) {
			yield return null;
		}
		if(!(_obj == null)) tutEdellinenKolikkoObj = _obj;
		yield break;
	}
	/// <summary>
	/// Dialog to buy the workplace for 99 coins. `YNVastaus` 0 means still waiting, 1 means no, and
	/// any other value goes on to the purchase.
	/// </summary>
	public virtual IEnumerator OstaTyopaikka() {
		AvaaIkkunaYN("Found Change Inc.\nfor 99 coins?");
		while(YNVastaus == 0) {	//Odotetaan käyttäjän vastaus YN-kysymykseen
			yield return new WaitForSeconds(0f);
		}
		if(YNVastaus == 1) {	//Ei, poistutaan
			yield break;
		}
		//Tarpeeksi rahaa?
		if(slices >= 99) {
			// The balance is checked first, so `slices` cannot go below zero here.
			slices -= 99;
			LisaaRahaaKaytetty(99);
			PaivitaTekstit();
			((OnMouse) GameObject.Find("perustayritys").GetComponent(typeof(OnMouse)) ).StopCoroutine("Vilkuta");
			GameObject.Find("TyopaikkaMyytavana").SetActive(false);
			// A successful purchase also advances the tutorial.
			SeuraavaVaihde();
			
			SoitaAani(17);
		} else {
			AvaaIkkuna("You don't have\nenough Coins\nto do that.");
		}
	}
	/// <summary>
	/// Places the arrow every frame for the current step. Loops run in a fixed order; once a loop's
	/// step ends, execution falls through to later loops, so a coroutine may go on to drive a later
	/// step whose loop comes after its own.
	/// </summary>
	public virtual IEnumerator AloitaTutorialNuolenSaato() {
		while(tutorial == 11 && subTutorial == 1) {	//Tutorial 11. subTut 1
			// In the work room and modal window the Y offset adds the camera's Y so the arrow
			// follows scrolling.
			if(ikkunatila == IkkunaTilat.eiMikaan)	//Ekaksi rendattava indikaattori
				tutNuoli.Siirra(new Vector3(-41.606f, 0.384f, -2f));
			else if(ikkunatila == IkkunaTilat.Tyohuone)
				tutNuoli.Siirra(new Vector2(-39.187f, -1.569f + cc.HaeKameranPaikkaY()));
			else if(ikkunatila == IkkunaTilat.ModalWindow)
				tutNuoli.Siirra(new Vector2(-41.194f, -1.9f + cc.HaeKameranPaikkaY()));
			else
				tutNuoli.Siirra(new Vector2(0, 100));
			// WaitForSeconds(0f) resumes on a later frame, making this a per-frame loop.
			yield return new WaitForSeconds(0f);
		}
		
		while(tutorial == 10) {	//Tutorial 10
			if(ikkunatila == IkkunaTilat.eiMikaan)	//Ekaksi rendattava indikaattori
				tutNuoli.Siirra(new Vector3(-41.606f, 0.384f, -2f));
			else if(ikkunatila == IkkunaTilat.Tyohuone) {
				float kamYPaikka = cc.HaeKameranPaikkaY();
				// Sets the world position directly, shifting Y by the camera position read this
				// frame.
				tutNuoli.gameObject.GetComponent<Transform>().position = 
					new Vector3(-40f, -0.53f + kamYPaikka, -10.53f);
			}
			yield return new WaitForSeconds(0f);
		}
		
		while(tutorial == 9)	//Tutorial 9
		{
			// The arrow moves only while the modal window is open; otherwise it is parked only if
			// it is still on "Layer1", leaving the Default-layer placement from case 9 alone.
			if(ikkunatila == IkkunaTilat.ModalWindow) {
				tutNuoli.Siirra(new Vector2(-41.194f, -1.9f));
				tutNuoli.AsetaSortingLayer("Layer1");
			} else if(tutNuoli.HaeSortingLayer() == "Layer1")
				tutNuoli.Siirra(new Vector2(0, 100));
			yield return new WaitForSeconds(0f);
		}
		
		while(tutorial == 4 && subTutorial == 0) {	//Tutorial 4
			if(ikkunatila == IkkunaTilat.eiMikaan)	//Ekaksi rendattava indikaattori
				tutNuoli.Siirra(new Vector2(0, 100));
			else if(ikkunatila == IkkunaTilat.Kauppa)
				tutNuoli.Siirra(new Vector2(-0.45f, -0.95f));
			else if(ikkunatila == IkkunaTilat.ModalWindow)
				tutNuoli.Siirra(new Vector2(-1.194f, -1.9f));
			yield return new WaitForSeconds(0f);
		}
		
		while(tutorial == 6) {	//Tutorial 6
			if(ikkunatila == IkkunaTilat.eiMikaan)	//Ekaksi rendattava indikaattori
				tutNuoli.Siirra(tutNavigatePos);
			else
				tutNuoli.Siirra(new Vector2(0, 100));
			yield return new WaitForSeconds(0f);
		}
		
		while(tutorial == 7) {	//Tutorial 7
			if(ikkunatila == IkkunaTilat.eiMikaan)	//Ekaksi rendattava indikaattori
				tutNuoli.Siirra(new Vector2(-40f, -0.221f));
			else if(ikkunatila == IkkunaTilat.ModalWindow)
				tutNuoli.Siirra(new Vector2(-41.194f, -1.9f));
			else
				tutNuoli.Siirra(new Vector2(0, 100));
			yield return new WaitForSeconds(0f);
		}
		
		while(tutorial == 3) {	//Tutorial 3
			if(ikkunatila == IkkunaTilat.eiMikaan)	//Ekaksi rendattava indikaattori
				tutNuoli.Siirra(tutShopPos, 180);
			else
				tutNuoli.Siirra(new Vector2(0, 100));
			yield return new WaitForSeconds(0f);
		}
		
		while(tutorial == 2) {	//Tutorial 2
			// Points at the last coin only after its Seteli reports it has fallen, offset 0.07
			// right and 0.4 down.
			if(ikkunatila == IkkunaTilat.eiMikaan && 
				tutEdellinenKolikkoObj != null && ((Seteli) tutEdellinenKolikkoObj.GetComponent(typeof(Seteli))).TilaPudonnut()) {
				
				tutNuoli.Siirra( new Vector2(tutEdellinenKolikkoObj.position.x + 0.07f, tutEdellinenKolikkoObj.position.y - 0.4f) );
			} else {
				tutNuoli.Siirra(new Vector2(0, 100));
			}
			yield return new WaitForSeconds(0f);
		}
		
		while(tutorial == 1) {	//Tutorial 1
			if(ikkunatila == IkkunaTilat.eiMikaan)	//Ekaksi rendattava indikaattori
				tutNuoli.Siirra(new Vector2(0.52f, -2.48f));
			else
				tutNuoli.Siirra(new Vector2(0, 100));
			// Step 1 polls every 0.2 seconds instead of every frame.
			yield return new WaitForSeconds(0.2f);
		}
		
		//Vaihde 12
		if(tutorial == 12) {
			// The task light's transform is fetched once; each frame the arrow takes its local X
			// and a fixed local Y of 0.82 + 0.239.
			Transform taskvaloTr = (Transform) tc.taskvalo.GetComponent(typeof(Transform));
			while(tutorial == 12) {
				if(ikkunatila == IkkunaTilat.eiMikaan)
					tutNuoli.SiirraLocal( new Vector3(taskvaloTr.localPosition.x, 0.82f +0.239f, 1f));
				else if(ikkunatila == IkkunaTilat.Menu || ikkunatila == IkkunaTilat.MenuNakyma) {
					// `alaMenut[9]` being active is the main-task case per the comment; other menu
					// states park the arrow.
					if(alaMenut[9].activeInHierarchy) {	//MAIN TASK
						tutNuoli.SiirraLocal(new Vector3(0, -0.069f + 0.239f, 1f));
					} else if(ikkunatila == IkkunaTilat.Menu) {	//7.8. esim Side-task -tutin show
						tutNuoli.SiirraLocal(new Vector3(0, -0.391f, 1));
					} else
						tutNuoli.SiirraLocal(new Vector3(0, 100, 1));
				} else tutNuoli.SiirraLocal(new Vector3(0, 100, 1));
				yield return new WaitForSeconds(0f);
			}
		}
	}
	/// <summary>
	/// The half-second wait means a release within that time does not count; GetMouseButtonUp is
	/// only true in the frame the button is released.
	/// </summary>
	public virtual IEnumerator AloitaTutorialInputinTarkistaminen() {
		yield return new WaitForSeconds(0.5f);
		while(!Input.GetMouseButtonUp(0)) {
			yield return null;
		}
		SeuraavaVaihde();
		yield break;
	}
	/// <summary>
	/// Shop arrow sits 0.4 above the shop button, the work arrow 40 units left of it at the same
	/// height, and the navigation arrow 0.4 below the left navigation button.
	/// </summary>
	public virtual void LaskeTutorialNappienPaikat() {
		tutShopPos = ((Transform) GameObject.Find("ShopNappi").GetComponent(typeof(Transform))).position + new Vector3(0, 0.4f);	//PAIKALLINEN ASETUS
		tutWorkPos = new Vector2(tutShopPos.x - 40, tutShopPos.y);
		tutNavigatePos = ((Transform) GameObject.Find("NuoliVasen").GetComponent(typeof(Transform))).position - new Vector3(0, 0.4f);
	}
	/// <summary>
	/// Builds task targets and question texts. Task 0 is 500 with chance 1/3, 700 with chance 2/9
	/// (second roll after a failed first), else 300.
	/// </summary>
	public virtual void AlustaTaskit() {
		task[0].paaty = 300;
		if(UnityEngine.Random.Range(0, 3) == 0) task[0].paaty = 500;
		else if(UnityEngine.Random.Range(0, 3) == 0) task[0].paaty = 700;
		
		// Scaled by the current environment level's multiplier, then possibly by 1.3 or 1.6 with
		// the same two-roll odds.
		task[1].paaty = 900 * vaihtoCoinsKertoimet[ymparistolevel];
		if(UnityEngine.Random.Range(0, 3) == 0) task[1].paaty = (int) (task[1].paaty * 1.3f);
		else if(UnityEngine.Random.Range(0, 3) == 0) task[1].paaty = (int) (task[1].paaty * 1.6f);
		// The int cast truncates, so the result is raised to the next multiple of 10, e.g. 1169
		// becomes 1170.
		while(task[1].paaty % 10f != 0)
			task[1].paaty += 1;

		string att_tehtava = null;
		// Task 4 names one of the player's own workers' tasks; with no workers `att_tehtava` stays
		// null and concatenates as empty text, and the stored profession and task keep their
		// earlier values.
		if(tc.iOmat.Count > 0) {
			AmmattiTehtava att = tc.ArvoOmienTyotehtavista();
			att_tehtava = tc.HaeAmmatinTietynTehtavanNimi(att.ammatti, att.tehtava);
			tyoTaskAmmatti = att.ammatti;
			tyoTaskTehtava = att.tehtava;
			task[4].nimi = att_tehtava;
		}
		//Misuse case task
		task[5].paaty = 3200 * vaihtoCoinsKertoimet[ymparistolevel];
		if(UnityEngine.Random.Range(0, 3) == 0) task[5].paaty = (int) (task[5].paaty * 1.3f);
		else if(UnityEngine.Random.Range(0, 3) == 0) task[5].paaty = (int) (task[5].paaty * 1.6f);
		while(task[5].paaty % 10f != 0) task[5].paaty += 1;
		
		// Targets are formatted through MuotoileRaha inside the colour tags.
		task[0].kysymys = "Hello, \nthis is the king speaking.\nI'm worried about our\ncity's disadvantaged.\n\nCould you help them by\nthrowing <color=#aba092>" + MuotoileRaha(task[0].paaty) + " coins</color>?";
		task[1].kysymys = "Hi, my friend thinks that\nthe people here are not\ngenerous anymore.\n\nCan you prove him wrong\nby collecting <color=#aba092>" + MuotoileRaha(task[1].paaty) + " coins</color>\nfrom the street?";
		task[2].kysymys = "People are saying that\nthey keep losing their money\non our scratch card, 'crdit'.\n\nProve them wrong and\nwe'll award you.";
		task[3].kysymys = "My son has spent all\nday long playing that\nstupid game in the library.\n\nMaybe if you beat him\nin that game, he'd quit\nplaying for a while.";
		task[4].kysymys = "We've done some research\nin the city council concerning\nthe services of high demand.\n\nEspecially we'd need now some\n'<color=#aba092>" +
			att_tehtava + "</color>'";
		task[5].kysymys = "Wow! There's a rumor\ngoing 'round that you\nreally can make some money.\n\nCan you make <color=#aba092>" + MuotoileRaha(task[5].paaty) + " coins?</color>";
	}
	/// <summary>
	/// Starts a random side task: during a film it retries every 20 seconds, and if one is already
	/// active (`nSideTask` not -1) it only logs and does not reschedule.
	/// </summary>
	public virtual void ArvoTask() {
		if(elokuvaKaynnissa) { Invoke("ArvoTask", 20); return; }
		if(nSideTask != -1) { Debug.LogWarning("Sidetask on jo kaynnissa!"); return; }
		ArvoSideTask(false);
		// Relies on ArvoSideTask having set `nSideTask` to a valid index.
		sIhmiset.LahetaTasktyyppi(sivutaskit[nSideTask].vKoodi);
		print("Sidetask tulossa!");
	}
	/// <summary>
	/// Ignored when the camera X is below -80 or in BegChat; with no active task (`nTask &lt; 0`)
	/// the offer dialog opens, otherwise the review dialog.
	/// </summary>
	public virtual void TaskObjPainettu() {
		if(cc.HaeKameranPaikkaX() < -80 || paikkatila == PaikkaTilat.BegChat) return;
		if(nTask < 0) StartCoroutine(AloitetaankoTask());
		else StartCoroutine(TarkasteleTaskia());
	}
	/// <summary>
	/// Review of the active task: answer 1 abandons it through TaskEpaonnistui, any other non-zero
	/// answer just closes the window.
	/// </summary>
	public virtual IEnumerator TarkasteleTaskia() {	//Uusi versio 6.3.2019x
		// The model and question appear 0.01 seconds later, after the window state change.
		Invoke("VaihdaTaskMalliAjastuksella", 0.01f);
		tempIkkunatila = ikkunatila;
		VaihdaIkkunaTila(IkkunaTilat.QuestIkkuna);
		taskGrafiikat.SetActive(true);
		taskVastaus = 0;
		while(taskVastaus == 0) {
			yield return new WaitForSeconds(0f);
		}
		// Restores the saved window state by direct assignment rather than through
		// VaihdaIkkunaTila.
		ikkunatila = tempIkkunatila;
		if(taskVastaus == 1) {
			taskGrafiikat.SetActive(false);
			taskMalli.SetActive(false);
			taskTeksti.text = string.Empty;
			
			TaskEpaonnistui();
			yield break;
		}
		taskGrafiikat.SetActive(false);
		taskMalli.SetActive(false);
		taskTeksti.text = string.Empty;
		yield break;
	}
	/// <summary>
	/// Offer dialog: answer 1 declines, hides the task object and schedules another draw; any other
	/// answer accepts `arvottuTask`.
	/// </summary>
	public virtual IEnumerator AloitetaankoTask() {	//Uusi versio 6.3.2019
		Invoke("VaihdaTaskMalliAjastuksella", 0.01f);
		
		tempIkkunatila = ikkunatila;
		VaihdaIkkunaTila(IkkunaTilat.QuestIkkuna);
		taskGrafiikat.SetActive(true);
		taskVastaus = 0;
		while(taskVastaus == 0) {
			yield return new WaitForSeconds(0f);
		}
		
		ikkunatila = tempIkkunatila;
		if(taskVastaus == 1) {
			taskMalli.SetActive(false);
			taskTeksti.text = string.Empty;
			taskMittariObj.SetActive(false);
			taskGrafiikat.SetActive(false);
			taskObj.SetActive(false);
			
			Invoke("ArvoTask", ArvoTaskinAika());
			yield break;
		}
		taskMalli.SetActive(false);
		taskGrafiikat.SetActive(false);
		taskTeksti.text = string.Empty;
		taskMittariObj.SetActive(true);
		taskSprite.sprite = rndSpritet[5];	//Oranssi laatikko
		nTask = arvottuTask;
		nTaskPisteet = 0;
		// Baseline of spent plus held coins at acceptance, with progress and meter reset to zero.
		edellisetTaskPisteet = rahaaKaytetty + slices;
		taskMittari.AsetaPituus(0);
		yield break;
	}
	public virtual void VaihdaTaskMalliAjastuksella() {
		taskMalli.SetActive(true);
		((Ihminen) taskMalli.GetComponent(typeof(Ihminen)) ).VaihdaVaatteetKoodilla(task[arvottuTask].vKoodi);
		taskTeksti.text = string.Empty + task[arvottuTask].kysymys;
	}
	public virtual void TaskPiste() {
		TaskPiste(1);
	}
	/// <summary>
	/// Adds progress to the active task; no-op without a task or for negative points. With 150 of
	/// 300 points the meter is set to 0.5.
	/// </summary>
	public virtual void TaskPiste(int pisteet) {
		if(nTask < 0) return;
		if(pisteet < 0) return;

		nTaskPisteet += pisteet;
		float mittaripituus = (float) nTaskPisteet*1f / task[nTask].paaty;
		taskMittari.AsetaPituus(mittaripituus);
		// TaskSuoritettu sets `nTask` to -1 at once, so later points are ignored.
		if(nTaskPisteet >= task[nTask].paaty) StartCoroutine(TaskSuoritettu());
	}
	//Task ei onnistunut 6.3.2019
	public virtual void TaskEpaonnistui() {
		// Clears the active task and schedules the next draw.
		taskMittariObj.SetActive(false);
		taskObj.SetActive(false);
		nTask = -1;
		Invoke("ArvoTask", ArvoTaskinAika());
		return;
	}
	/// <summary>
	/// Completes the task and picks the reward: `Range(0, 3) &lt; 2` makes it virtual currency two
	/// times in three.
	/// </summary>
	public virtual IEnumerator TaskSuoritettu() {
		taskMittariObj.SetActive(false);
		taskObj.SetActive(false);
		nTask = -1;
		
		int[] palkintoKTaulukko = { 15000, 50000, 200000, 500000, 1000000, 2500000 };
		
		//8.8. Inno tastski suorituspalkinto painotus (ympäristölevel)
		bool palkintoOnVC = false;
		if(UnityEngine.Random.Range(0, 3) < 2) palkintoOnVC = true;
		
		if(palkintoOnVC) {
			taskPalkinto = 2;
			// Integer Range excludes its maximum: level 2 gives 2–3, level 4 gives 2–5, level 5
			// and up 3–5.
			if(ymparistolevel == 2) taskPalkinto = UnityEngine.Random.Range(2, 4);
			else if(ymparistolevel == 3) taskPalkinto = UnityEngine.Random.Range(2, 5);
			else if(ymparistolevel == 4) taskPalkinto = UnityEngine.Random.Range(2, 6);
			else if(ymparistolevel >= 5) taskPalkinto = UnityEngine.Random.Range(3, 6);
		}
		else if(ymparistolevel < palkintoKTaulukko.Length) {
			taskPalkinto = palkintoKTaulukko[ymparistolevel];
		} else {
			// Beyond the table the reward grows linearly: 2500000 / 6 = 416666 by integer
			// division, so level 6 gives 416666 × 7 = 2916662.
			taskPalkinto = palkintoKTaulukko[palkintoKTaulukko.Length - 1] / palkintoKTaulukko.Length * (ymparistolevel + 1);
		}

		// `&&` binds tighter than `||`: waits while outside all three places or while any window
		// is open.
		while(paikkatila != PaikkaTilat.Kerjays && paikkatila != PaikkaTilat.Tyopaikka && paikkatila != PaikkaTilat.Kirjasto || ikkunatila != IkkunaTilat.eiMikaan) 
			yield return null;
		taskPalkintoUI.SetActive(true);
		TextMesh tPalkintoTeksti = (TextMesh) GameObject.Find("TaskPalkintoTeksti").GetComponent(typeof(TextMesh));
		SpriteRenderer tPalkintoSRend = (SpriteRenderer) GameObject.Find("TaskValuuttaKuva").GetComponent(typeof(SpriteRenderer));
		tPalkintoTeksti.text = "" + MuotoileRaha(taskPalkinto);
		if(palkintoOnVC) {
			tPalkintoTeksti.color = new Color32(135, 161, 178, 255);
			tPalkintoSRend.sprite = rndSpritet[2];
		}
		else {
			tPalkintoTeksti.color = new Color32(233, 199, 84, 255);
			tPalkintoSRend.sprite = rndSpritet[1];
		}
		
		SoitaAani(6);
		// Total and daily task counts; achievements fire at the 1st and 20th completion overall.
		PlayerPrefs.SetInt("Taskeja", PlayerPrefs.GetInt("Taskeja") + 1);
		PlayerPrefs.SetInt("PaivanTaskit", PlayerPrefs.GetInt("PaivanTaskit") + 1);
		int taskejaVedetty = PlayerPrefs.GetInt("Taskeja");	//Achivementeille muutaman päivän väliaikaisratkaisu
		if(taskejaVedetty == 1) AsetaAchievement(11);
		else if(taskejaVedetty == 20) AsetaAchievement(12);
		Invoke("ArvoTask", ArvoTaskinAika());
		yield break;
	}
	/// <summary>
	/// Grants the chosen reward plus 300 × (level + 1) experience. Values below 20 are the 2–5
	/// virtual-currency amounts, larger ones are coin amounts of at least 15000.
	/// </summary>
	public virtual void OtaTaskPalkinto() {	//OtaTaskPalkinto
		taskPalkintoUI.SetActive(false);
		LisaaExp(300*(ymparistolevel+1));	//Tehty näin ylimääräisen exp kohinan vähentämiseksi
		if(taskPalkinto < 20) LisaaSeteli(taskPalkinto);
		else LisaaSiivuAnimaatio(taskPalkinto, 4);
		
		if(tiedotLadattu) TallennaOleelliset();	//Palkinnon tallennus
	}
	/// <summary>
	/// Delay until the next task: 5–500 s before any task today, 25–900 s after one or when
	/// OnkoSamaaTaskia is true, 300–1500 s after four or more, otherwise 120–1260 s.
	/// </summary>
	public virtual float ArvoTaskinAika() {
		if(PlayerPrefs.GetInt("PaivanTaskit", 0) == 0) return UnityEngine.Random.Range( (float) 5, (float) 500);
		if(PlayerPrefs.GetInt("PaivanTaskit") < 2 || OnkoSamaaTaskia(TaskTyyppi.SuoritaSideTaskeja))
			return UnityEngine.Random.Range( (float) 25, (float) 900);
		if(PlayerPrefs.GetInt("PaivanTaskit") >= 4) return UnityEngine.Random.Range( (float) 300, (float) 1500);
		return UnityEngine.Random.Range( (float) 120, (float) 1260);
	}
	public virtual void AsetaTaskVastausTyhja() {
		AsetaTaskVastaus(0);
	}
	/// <summary>
	/// The dialog coroutines poll this value: 0 is pending and 1 declines or abandons.
	/// </summary>
	public virtual void AsetaTaskVastaus(int vastaus) {
		taskVastaus = vastaus;
	}
	public virtual int HaeTaskVastaus() {
		return taskVastaus;
	}
	/// <summary>
	/// True only when both the profession and the task match the pair stored by AlustaTaskit.
	/// </summary>
	public virtual bool OnkoTyoTaskSuoritettu(int suorittavaAmmatti, int suoritettuTehtava) {
		return tyoTaskAmmatti == suorittavaAmmatti && tyoTaskTehtava == suoritettuTehtava ? true : false;
	}
}
