/*
 * Tracks and shows the player's two currencies, coins in slices and the second currency in
 * setelit, and runs the daily-reward window. All coin gains go through LisaaSiivu and all setelit
 * gains through LisaaSeteli or LisaaSeteliEiAnim; each refreshes the on-screen text through
 * PaivitaTekstit and most also feed experience and task progress. The daily reward is a chain:
 * PaivaJatkuu or EnsimmainenDailyReward shows the box, OnLaatikkoPainettu opens AvaaDailyRewards,
 * and that starts DailyRewards, which waits for ClaimDailyReward before paying out. Each landed
 * throw in KolikkoPerilla raises two tiers, the multiplier kolikkoKerroin and the stack index
 * rahapinoInd, and each tier is lowered by its own timer coroutine, started and stopped by string
 * name. PaivitaTilastot keeps a ten-slot ring of recent earnings to compute the displayed rate.
 * Coroutines that need saved data first poll tiedotLadattu.
 */
using System.Collections;
using UnityEngine;

public partial class PeliController : MonoBehaviour
{
	public void PaivaJatkuu(bool peliaJatketaan) {
		print("Paiva jatkuu, jatketaan = " + peliaJatketaan);
		// Drops any pending Invoke of UusiPaivaDM before the time to the next day is checked
		// again.
		CancelInvoke("UusiPaivaDM");
		TarkastaAikaSeuraavaanPaivaan();
		jatketaankoPelia = peliaJatketaan;
		tc.TarkistaSpawnataankoArvotut();
		if(peliaJatketaan){tc.JatkaOmienPelia();}
		if(peliaJatketaan){Aika();}
		// A streak that was shown but never opened is restored from PlayerPrefs, so an unclaimed
		// box survives a restart; AvaaDailyRewards deletes the key.
		if(PlayerPrefs.HasKey("DailyRewardsOttamatta")){AsetaDailyRewardsLaatikko(PlayerPrefs.GetInt("DailyRewardsOttamatta"));}
		// The key is deleted right after PrestigeOtettu so that the call happens only once.
		if(PlayerPrefs.HasKey("PrestigeOtettuAsken")){PrestigeOtettu(); PlayerPrefs.DeleteKey("PrestigeOtettuAsken");}
		if(!peliaJatketaan){StartCoroutine(TarkastaSpecialOffer());}
	}
	/// <summary>
	/// Skips all offer work once special_offer_1_Ostettu reaches 100. With no stored time, it
	/// starts a new offer; otherwise a queued uusi_special_offer duration starts, or else
	/// LataaSpecialOffer resumes the stored one.
	/// </summary>
	public IEnumerator TarkastaSpecialOffer(){
		while(!tiedotLadattu){
			yield return null;
		}
		if(PlayerPrefs.GetInt("special_offer_1_Ostettu",0)<100){
			if(!PlayerPrefs.HasKey("special_offer_1_Aikaa")){
				// 60 * 60 * 48 = 172800, the number of seconds in 48 hours.
				StartCoroutine(AloitaSpecialOffer(60 * 60 * 48,false));
				PlayerPrefs.SetInt("OfferTyyppi",0);
			}else{
			if(PlayerPrefs.HasKey("uusi_special_offer")){
				// While jouluScript reports a sale, it returns before deleting uusi_special_offer,
				// so the queued offer is tried again on a later call.
				if(jouluScript.HaeNykyinenAle() != Alennukset.eiMitaan){
					print("Returnattiin");
					yield break;
				}
				offeralussa = true;
				StartCoroutine(AloitaSpecialOffer(PlayerPrefs.GetInt("uusi_special_offer"),true));
				PlayerPrefs.DeleteKey("uusi_special_offer");
			}else{
				StartCoroutine(LataaSpecialOffer());
			}
		}
		}
	}
	public IEnumerator TarkastaDailyTask(){
		while(!tiedotLadattu){
			yield return null;
		}
		ArvoSideTask(true);
		AlustaSideTask(true);
	}
	/// <summary>
	/// Resets the keys Koulutettu1 up to Koulutettu(montako), both ends included; for example
	/// kerrokset 2 gives montako 9 and clears Koulutettu1 to Koulutettu9.
	/// </summary>
	public void NollaaKirjastoTiedot(){
		int montako = (tc.kerrokset + 1) * 3;
		for(int i=1; i<montako+1; i++){
			PlayerPrefs.SetInt("Koulutettu" + i,0);
		}
	}
	public void EnsimmainenDailyReward(){
		AsetaDailyRewardsLaatikko(0);	
	}
	/// <summary>
	/// Both streak fields are set, and the streak is saved so PaivaJatkuu can show the box again if
	/// the game closes first. GameObject.Find needs an active object named DailyRewardController in
	/// the scene.
	/// </summary>
	public void AsetaDailyRewardsLaatikko(int paivatPutkeen){
		paiviaPelattuPutkeen = paivatPutkeen;
		todellisetPaivatPutkeen = paivatPutkeen;
		DailyReward dailyRewardController = (DailyReward) GameObject.Find("DailyRewardController").GetComponent(typeof(DailyReward));
		dailyRewardController.AsetaLaatikko(paivatPutkeen);
		PlayerPrefs.SetInt("DailyRewardsOttamatta",paivatPutkeen);
	}
	public void OnLaatikkoPainettu(){
		DailyReward dailyRewardController = (DailyReward) GameObject.Find("DailyRewardController").GetComponent(typeof(DailyReward));
		dailyRewardController.OnLaatikkoPainettu();
		StartCoroutine(AvaaDailyRewards(paiviaPelattuPutkeen));
	}
	/// <summary>
	/// saaPainaaReward stays false until the window is set up, so DailyRewards ignores calls made
	/// before then. The loop checks again each frame, because WaitForSeconds(0) resumes on the next
	/// frame. It waits until no other window, none of the listed places and no movie is active.
	/// </summary>
	public IEnumerator AvaaDailyRewards(int paivatPutkeen){
		paiviaPelattuPutkeen = paivatPutkeen;
		todellisetPaivatPutkeen = paivatPutkeen;
		saaPainaaReward = false;
		while(ikkunatila != IkkunaTilat.eiMikaan || ikkunaAuki || paikkatila == PaikkaTilat.BegChat || paikkatila == PaikkaTilat.Stacker || paikkatila == PaikkaTilat.Pong || paikkatila == PaikkaTilat.Arpa || elokuvaKaynnissa){yield return new WaitForSeconds(0);}
		ikkunaAuki = true;
		RewardsLaatikko.SetActive(true);
		DailyReward dailyRewardController = (DailyReward) GameObject.Find("DailyRewardController").GetComponent(typeof(DailyReward));
		StartCoroutine(dailyRewardController.IkkunanAnimaatio());
		dailyRewardController.NollaaPalkintoTekstit();
		LoopClamp dlt = (LoopClamp) GameObject.Find("dailyrewardsteksti").GetComponent(typeof(LoopClamp));
		dlt.AsetaVariA(0);
		// Folds the streak into the six boxes 0 to 5, while todellisetPaivatPutkeen keeps the raw
		// count for the Day label and the cycle count. For example 8 gives 2, 11 gives 5 and 12
		// gives 0.
		if(paiviaPelattuPutkeen > 5){
			if(paiviaPelattuPutkeen % 6 == 5){
				paiviaPelattuPutkeen = 5;
			}
			else{
				paiviaPelattuPutkeen = paiviaPelattuPutkeen % 6;
			}
		}
		// Boxes before the current one show sprite 1 and have their prize labels set to alpha 0.
		for(int i=0; i<paiviaPelattuPutkeen; i++){
			LoopClamp nLC = (LoopClamp) GameObject.Find("palkinto" + i).GetComponent(typeof(LoopClamp));
			nLC.AsetaVariA(0);
			SpriteAnimaatio sAnimaatio = (SpriteAnimaatio) GameObject.Find("rewardboksi" + i).GetComponent(typeof(SpriteAnimaatio));
			sAnimaatio.AsetaSprite(1);
		}
		// The arrow moves along x only, to sit above the current box.
		Transform nRewardTr = (Transform) GameObject.Find("rewardboksi" + paiviaPelattuPutkeen).GetComponent(typeof(Transform));
		Vector3 nuoliVec3 = ((Transform) GameObject.Find("rewardsnuoli").GetComponent(typeof(Transform))).position;
		nuoliVec3.x = nRewardTr.position.x;
		((Transform) GameObject.Find("rewardsnuoli").GetComponent(typeof(Transform))).position = nuoliVec3;
		((TextMesh) GameObject.Find("RewardsNPaiva").GetComponent(typeof(TextMesh))).text = "Day " + (todellisetPaivatPutkeen + 1); 
		// The saved streak is deleted only after a frame, once the window is built; then the prize
		// step starts at once.
		yield return new WaitForSeconds(0);
		PlayerPrefs.DeleteKey("DailyRewardsOttamatta");
		saaPainaaReward = true;
		DailyRewardsWrapper();
	}
	public void DailyRewardsWrapper(){
		StartCoroutine(DailyRewards());
	}
	public IEnumerator DailyRewards(){
		// The flag is cleared as soon as it passes, so a second DailyRewardsWrapper call made
		// during the sequence returns at once.
		if(!saaPainaaReward){yield break;}saaPainaaReward = false;
		SoitaAani(18);
		// kerratYmpari counts completed six-day cycles. Raw 5 gives 0, 6 gives 1, and 11 gives
		// floor(12/6) = 2 through the >= 11 branch, where floor(11/6) would give 1. Raw 17 gives
		// 3.
		int kerratYmpari = Mathf.FloorToInt(todellisetPaivatPutkeen/6f);
		if(todellisetPaivatPutkeen >= 11){
			kerratYmpari = Mathf.FloorToInt((todellisetPaivatPutkeen + 1)/6f);
		}
		// The coin factor is 1 in the first cycle, 2 in the second and 3 after that.
		int kertaBonusCoins = Mathf.Clamp(kerratYmpari + 1,1,3);
		bool vcBonus = kerratYmpari > 0;
		DailyReward dailyRewardController = (DailyReward) GameObject.Find("DailyRewardController").GetComponent(typeof(DailyReward));
		dailyRewardController.AsetaUudetRewardit(kerratYmpari);	
		GameObject nPalkintoObj = GameObject.Find("palkinto" + paiviaPelattuPutkeen);
		LoopClamp nLC = (LoopClamp) nPalkintoObj.GetComponent(typeof(LoopClamp));
		yield return new WaitForSeconds(0.8f);
		nLC.Kaynnista();
		int ymparistoKKerroin = HaeVaihtocoinsKerroin();
		int kolikkoPalkinto = 0;
		int seteliPalkinto = 0;
		bool arpaPalkinto = false;
		// Prize by box. Random.Range with int arguments excludes the upper bound, so (1,3) gives 1
		// or 2, (0,3) gives 0 to 2 and (5,8) gives 5 to 7. For example, box 2 with kerratYmpari 1
		// and ymparistoKKerroin 2 gives 50000 * 2 * 2 = 200000 coins.
		switch(paiviaPelattuPutkeen){
			case 0:
				kolikkoPalkinto = 8000 * ymparistoKKerroin * kertaBonusCoins;
				if(kerratYmpari > 0){kolikkoPalkinto = 15000 * ymparistoKKerroin * kertaBonusCoins;}
				break;
			case 1:
				// Box 1 in the first cycle gives a ticket instead of coins.
				if(kerratYmpari <= 0){arpaPalkinto = true; rewardArpa = true;}
				else{kolikkoPalkinto = 18000 * ymparistoKKerroin * kertaBonusCoins; seteliPalkinto = 1;} 
				break;
			case 2:
				kolikkoPalkinto = 50000 * ymparistoKKerroin * kertaBonusCoins;
				break;
			case 3:
				seteliPalkinto = Random.Range(1,3); if(vcBonus){seteliPalkinto = 2;}
				break;
			case 4:
				// After the first cycle there is a one-in-three chance of one extra setelit.
				kolikkoPalkinto = 60000 * ymparistoKKerroin * kertaBonusCoins; seteliPalkinto = 1; if(vcBonus && Random.Range(0,3) == 0){seteliPalkinto++;}
				break;
			case 5:
				// Three outcomes of equal chance: a large coin prize, setelit only, or a mix.
				int rndNro = Random.Range(0,3);
				if(rndNro == 0){
					kolikkoPalkinto = 140000 * ymparistoKKerroin * kertaBonusCoins;
				}
				else if(rndNro == 1){
					seteliPalkinto = 5; if(vcBonus){seteliPalkinto = Random.Range(5,8);}
				}
				else{
					kolikkoPalkinto = 75000 * ymparistoKKerroin * kertaBonusCoins; seteliPalkinto = 2; if(vcBonus){seteliPalkinto = 3;}
				}
				break;
		}
		// This Palkinto only feeds AsetaRewardTekstit for display; the prizes go out through
		// coinSplash after the claim.
		var _palkinto = new Palkinto();
		_palkinto.coins = kolikkoPalkinto;
		_palkinto.vc = seteliPalkinto;
		_palkinto.arpa = arpaPalkinto?1:0;
		yield return new WaitForSeconds(0.8f);
		SpriteAnimaatio sAnimaatio = (SpriteAnimaatio) GameObject.Find("rewardboksi" + paiviaPelattuPutkeen).GetComponent(typeof(SpriteAnimaatio));
		sAnimaatio.AsetaSprite(1);
		dailyRewardController.AsetaRewardTekstit(_palkinto);
		yield return new WaitForSeconds(1f);
		LoopClamp dlt = (LoopClamp) GameObject.Find("dailyrewardsteksti").GetComponent(typeof(LoopClamp));
		dlt.Kaynnista();
		// Nothing is paid until ClaimDailyReward clears this flag.
		odotetaanRewardClaimia = true;
		while(odotetaanRewardClaimia){yield return new WaitForSeconds(0);}
		RewardsLaatikko.SetActive(false); dlt.Pysayta(); dlt.AsetaVariA(0);
		ikkunaAuki = false;
		// The ticket loads only when cc reports a camera X below 120.
		if(arpaPalkinto && cc.HaeKameranPaikkaX() < 120f){
			LataaArpa(false);
		}
		// coinSplash gets type 0 for coins and type 1 for setelit.
		if(kolikkoPalkinto > 0){coinSplash.Aloita(0,kolikkoPalkinto,Vector2.zero);}
		if(seteliPalkinto > 0){coinSplash.Aloita(1,seteliPalkinto,Vector2.zero);}
	}
	public void ClaimDailyReward(){
		odotetaanRewardClaimia = false;
	}
	public void PaivitaTilastot() {
		// Adds one 120th of slicesMin + palkatMin * bonusPalkkaKerroin to a fractional total and
		// pays only whole units through LisaaSiivu type 2; at 300 it adds 2.5 per call, pays 2 and
		// keeps 0.5.
		tarkkaMaara += (slicesMin + palkatMin*bonusPalkkaKerroin)/120;
		if(tarkkaMaara >= 1) {
			LisaaSiivu(Mathf.FloorToInt(tarkkaMaara),Vector3.zero,2);
			tarkkaMaara-= Mathf.FloorToInt(tarkkaMaara);
		}
		// CPMLista is a ten-slot ring indexed by vertailuKerroin from 0 to 9. The running sum kCPM
		// gains the newest amount and loses the value in the next slot, or slot 0 when the index
		// is 9, and then the current slot is overwritten.
		float saadutKolikottxt = saadutKolikot;
		saadutKolikot = 0;
		if(vertailuKerroin != 9){kCPM += saadutKolikottxt - CPMLista[vertailuKerroin+1];}
		else{kCPM += saadutKolikottxt - CPMLista[0];}
		CPMLista[vertailuKerroin] = saadutKolikottxt;
		// The shown value is kCPM * 12 plus the passive part; for example kCPM 50 with passive 100
		// shows 700.
		long cpmt = (long) (kCPM*12 + (slicesMin + palkatMin*bonusPalkkaKerroin));
		slicesMinText.text = "" + Tietoja.MuotoileRahamaaraLong(cpmt);
		if(cpmt > ennatysCPM) ennatysCPM = cpmt;
		// A higher rate gives alaKolikko a shorter delayPaadyssa. A rate of 0 gives 50, 700 gives
		// 3 and 50000 or more gives 0.4.
		if(cpmt == 0){alaKolikko.delayPaadyssa = 50;}
		else if(cpmt < 100){alaKolikko.delayPaadyssa = 5;}
		else if(cpmt < 500){alaKolikko.delayPaadyssa = 4;}
		else if(cpmt < 1000){alaKolikko.delayPaadyssa = 3;}
		else if(cpmt < 1500){alaKolikko.delayPaadyssa = 2.5f;}
		else if(cpmt < 3000){alaKolikko.delayPaadyssa = 2;}
		else if(cpmt < 6000){alaKolikko.delayPaadyssa = 1.5f;}
		else if(cpmt < 10000){alaKolikko.delayPaadyssa = 1;}
		else if(cpmt < 15000){alaKolikko.delayPaadyssa = 0.85f;}
		else if(cpmt < 25000){alaKolikko.delayPaadyssa = 0.7f;}
		else if(cpmt < 50000){alaKolikko.delayPaadyssa = 0.5f;}
		else {alaKolikko.delayPaadyssa = 0.4f;}
		vertailuKerroin++;
		if(vertailuKerroin == 10){vertailuKerroin = 0;}
		// The wage part is kept apart so that task points get whole units only; at 60 per minute
		// of wage it adds 0.5 per call and scores one point every second call.
		palkkalisaysTarkkaMaara += (palkatMin*bonusPalkkaKerroin)/120f;
		TaskPiste(TaskTyyppi.TeeRahaaTyopaikasta,Mathf.FloorToInt(palkkalisaysTarkkaMaara));
		palkkalisaysTarkkaMaara-= Mathf.FloorToInt(palkkalisaysTarkkaMaara);
		TaskPiste(TaskTyyppi.CoinsEarned,rahaaKaytetty+slices,true);
		TaskPiste(TaskTyyppi.CoinsOmistettu,slices,true);
	}
	public void LisaaPalkanTarkkaanMaaraan(float lisays){
		palkkalisaysTarkkaMaara += lisays;
	}
	/// <summary>
	/// Below 10,000,000 the value uses grouped digits. Up to 100,000,000 it shows millions with
	/// three decimals, so 12,345,678 shows as 12.346M. Up to 10,000,000,000 it uses two decimals,
	/// so 123,456,789 shows as 123.46M. Above that it shows billions with three decimals.
	/// </summary>
	public void PaivitaTekstit() {
		if(slices < 10000000){
		slicesText.text = "" + string.Format("{0:#,###0}",slices);
		}
		else if(slices < 100000000){
			slicesText.text = "" + (((float) slices)/1000000f).ToString("F3") + "M";
		}
		else if(slices < 10000000000){
			slicesText.text = "" + (((float) slices)/1000000f).ToString("F2") + "M";
		}
		else{
			slicesText.text = "" + (((float) slices)/1000000000f).ToString("F3") + "B";
		}
		
		seteliTeksti.AsetaTeksti(setelit);
	}
	/// <summary>
	/// The first throw of a window starts the decay timer. The level-up threshold is 10 *
	/// kolikkoKerroin below x4 and 30 from x4 up, so x2 needs 20 throws. A level-up raises the
	/// index: index 0 and above reads cpmUpgrades[0], -1 means x2 and lower means x1.
	/// </summary>
	public void TarkistaKerroin() {
		if(edellinenMaara == 0) StartCoroutine("KaynnistaKerroinAjastin");
		int kerroinRaja;
		if(kolikkoKerroin < 4){kerroinRaja = 10 * kolikkoKerroin;}
		else{kerroinRaja = 30;}
		if(edellinenMaara >= kerroinRaja && kolikkoKerroin < maxKolikkoKerroin) { 
			kolikkoKerroinInd++;
			if(kolikkoKerroinInd >= 0){kolikkoKerroin = (int) cpmUpgrades[0].HaeLisaIndeksilta(kolikkoKerroinInd);}
			else if(kolikkoKerroinInd == -1){kolikkoKerroin = 2;}
			else{kolikkoKerroin = 1;}
			edellinenMaara = 0;
			StopCoroutine("KaynnistaKerroinAjastin");
			// Calling itself again with edellinenMaara at 0 starts a new timer for the next
			// window.
			TarkistaKerroin();
			SpawnTeksti("x" + kolikkoKerroin,new Vector2(Random.Range(-0.8f,0.8f),Random.Range(1.25f,2.5f)),1);
		}
	}
	/// <summary>
	/// Runs 5 s after a window starts. At x1 it only stops the timer. Otherwise it drops one index
	/// if the window had at most 5 * kolikkoKerroin throws, capped at 25; at x3, 12 throws drops
	/// it. Then it opens a new window.
	/// </summary>
	public void TarkistaPutoaakoKerroin() { 
		if(kolikkoKerroin == 1){
			StopCoroutine("KaynnistaKerroinAjastin");
			edellinenMaara = 0;
		}
		else{
			int kerroinRaja;
			if(kolikkoKerroin < 5){kerroinRaja = 5*kolikkoKerroin;}
			else{kerroinRaja = 25;}
			if(edellinenMaara <= kerroinRaja && kolikkoKerroin > 1) {
				kolikkoKerroinInd--;
				if(kolikkoKerroinInd >= 0){kolikkoKerroin = (int) cpmUpgrades[0].HaeLisaIndeksilta(kolikkoKerroinInd);}
				else if(kolikkoKerroinInd == -1){kolikkoKerroin = 2;}
				else{kolikkoKerroin = 1;}
				SpawnTeksti("x" + kolikkoKerroin,new Vector2(Random.Range(-0.8f,0.8f),Random.Range(1.25f,2.5f)),1);
			}
			edellinenMaara = 0;
			StopCoroutine("KaynnistaKerroinAjastin");
			TarkistaKerroin();
		}
	}
	public int HaeKolikkoKerroin() {
		return kolikkoKerroin;
	}
	public int HaeOikeaKolikkoKerroin() {
		return kolikkoKerroin*prestigeHeittoKerroin;
	}
	/// <summary>
	/// Started and stopped by string name, because StopCoroutine with a string only stops
	/// coroutines started that way.
	/// </summary>
	public IEnumerator KaynnistaKerroinAjastin() {
		yield return new WaitForSeconds(5);
		TarkistaPutoaakoKerroin();
	}
	public void TarkistaRahapino() {
		if(edellinenPinoMaara == 0) StartCoroutine("KaynnistaPinoAjastin");
		// pinoMaarat is read before the < 5 check, so it needs an entry for every index up to 5. A
		// level-up fades in the newly reached stack, and also stack 0 if it is not yet fully
		// opaque.
		if(edellinenPinoMaara >= pinoMaarat[rahapinoInd] && rahapinoInd < 5) {
			rahapinoInd++;
			edellinenPinoMaara = 0;
			StopCoroutine("KaynnistaPinoAjastin");
			TarkistaRahapino();
			rahapinot[rahapinoInd-1].FadeIn();
			if(rahapinoInd-1 > 0 && rahapinot[0].aVari() < 1){rahapinot[0].FadeIn();}
		}
	}
	public void TarkistaPutoaakoPino() {
		if(rahapinoInd == 0){ 
			StopCoroutine("KaynnistaPinoAjastin");
			edellinenPinoMaara = 0;
		}
		else{
			// Runs 14 s after a window starts; it drops one stack if the window had at most 2 *
			// rahapinoInd + 2 throws, so index 3 drops at 8 or fewer.
			if(edellinenPinoMaara <= 2*rahapinoInd + 2 && rahapinoInd > 0) {
				rahapinoInd--;
				StartCoroutine(rahapinot[rahapinoInd].Fade());
			}
			edellinenPinoMaara = 0;
			StopCoroutine("KaynnistaPinoAjastin");
			TarkistaRahapino();
		}
	}
	public IEnumerator KaynnistaPinoAjastin() {
		yield return new WaitForSeconds(14);
		TarkistaPutoaakoPino();
	}
	public IEnumerator PinoPoisPaalta(int pinoNro) {
		yield return new WaitForSeconds(2);
		rahapinot[pinoNro].aVari(0);
	}
	public void TutorialExpLukkoPois(){tutorialExpLukko = false;}
	/// <summary>
	/// tNro picks the source. Type 1 only spawns visible coins and counts for TarkastaOnkoHeitetty,
	/// without adding to slices. Types 2, 4 and 6 add quietly, while 3 and 5 also show text, play a
	/// sound and score a task point. Only types 3, 5 and 6 add to saadutKolikot, which feeds the
	/// rate ring. Experience uses integer division, so 10 coins at /4 give 2.
	/// </summary>
	public void LisaaSiivu(long maara, Vector3 koord, int tNro) {
		long lisattava = 0;
		if(tNro == 1) {
			spawner.Spawnaa((int)maara,koord);
			edellinenTarkastusMaara++;
			kolikkoAnimTr.position = koord;
			kolikkoAnim.Play();
			if(maara == 1){musicManager.SoitaAani(0);}
			else{musicManager.SoitaAani(0,2f);}
		}
		else if(tNro == 2) { //Tutorial ja muut
			// Negative amounts become 0 for this type only.
			if(maara < 0) maara = 0;
			lisattava += maara;
			slices += lisattava;
			PaivitaTekstit();
			// While tutorialExpLukko is set in tutorial steps 11 or 12, gains over 100 give only
			// one fiftieth as experience.
			if(tutorialExpLukko && (tutorial == 11 ||tutorial == 12)){if(lisattava > 100){LisaaExp(lisattava/50);}else{LisaaExp(lisattava/4);}}else{LisaaExp(lisattava/4);}
		}
		else if(tNro == 3) { //Ohikulkijat
			if(tutorial == 2 && tutorialKeratyt < 2) {
				tutorialKeratyt++;
				if(tutorialKeratyt == 2) SeuraavaVaihdeViiveella(0.5f);
			}
			lisattava += maara;
			saadutKolikot += lisattava;
			slices += lisattava;
			PaivitaTekstit();
			SpawnTeksti("+" + MuotoileRahaL(maara),koord);
			musicManager.SoitaAani(2);
			if(tutorial>49){LisaaExp(lisattava/2);}else{LisaaExp(lisattava/4);}
			TaskPiste(TaskTyyppi.OhikulkijoiltaRahaa,lisattava);
		}
		else if(tNro == 4) {
			lisattava += maara;
			slices += lisattava;
			PaivitaTekstit();
		}
		else if(tNro == 5) {
			if(tutorial == 2 && tutorialKeratyt < 2) {
				tutorialKeratyt++;
				if(tutorialKeratyt == 2) SeuraavaVaihdeViiveella(0.5f);
			}
			lisattava += maara;
			saadutKolikot += lisattava;
			slices += lisattava;
			
			PaivitaTekstit();
			SpawnTeksti("+" + MuotoileRahaL(maara),koord);
			musicManager.SoitaAani(12);
			if(tutorial>49){LisaaExp(lisattava/6);}else{LisaaExp(lisattava/10);}
			TaskPiste(TaskTyyppi.OhikulkijoiltaRahaa,lisattava);
			
			// rateRahasakki makes the rate window open once.
			if(rateRahasakki){
				rateRahasakki = false;
				StartCoroutine(RateIkkuna(1f));
			}
		}
		else if(tNro == 6) {
			lisattava += maara;
			slices += lisattava;
			saadutKolikot += lisattava;
			PaivitaTekstit();
			LisaaExp(lisattava/5);
		}
		// Shows the upgrade message once, when level 0 coins first exceed the first upgrade price
		// after the game has been set up.
		if(ymparistolevel == 0 && slices > ymparistoUpgrades[1].lvlTiedot[0].hinta && !ymparistoNotificationNaytetty && peliAlustettu){StartCoroutine(GeneerinenIkkuna.Viesti("Upgrade to the motel","You have now enough coins\nto buy the motel!",6f)); ymparistoNotificationNaytetty = true;}
		if(lisattava > 0) TaskPiste(TaskTyyppi.TeeRahaa,lisattava);
	}
	public void LisaaSiivu(long maara, Vector3 koord) {
		LisaaSiivu(maara,koord,1);	
	}
	public void LisaaSiivu(long maara) {
		LisaaSiivu(maara,Vector3.zero,1);	
	}
	public IEnumerator LisaaSiivuJaOdotaEttaLadattu(long maara,int tNro) {
		while(!tiedotLadattu) {
			yield return null;
		}
		LisaaSiivu(maara,Vector3.zero,tNro);
	}
	public void LisaaSiivuAnimaatio(long maara, int tNro) {
		StartCoroutine(LisaaSiivuAnimaatio(maara,tNro,1.5f,0));
	}
	/// <summary>
	/// Pays maara over kesto in steps of 1/30 s. For 1000 over 1.5 s that is 45 intervals of
	/// floor(22.2) = 22. The loop runs about 44 steps, and the rest is paid at the end so the total
	/// is exactly maara.
	/// </summary>
	public IEnumerator LisaaSiivuAnimaatio(long maara, int tNro, float kesto, float delay) {
		float intervalFPS = 30f, t = 0;
		long asetetut = 0;
		float interval = 1f/intervalFPS;
		float intervalienMaara = kesto/interval;
		long intervalLisays = Mathf.FloorToInt(1f*maara/intervalienMaara);
		yield return new WaitForSeconds(delay);
		musicManager.SoitaAani(20);
		while(t < kesto - interval){
			LisaaSiivu(intervalLisays,Vector3.zero,tNro);
			asetetut += intervalLisays;
			yield return new WaitForSeconds(interval);
			t += interval;
		}
		long virhe = maara - asetetut;
		if(virhe != 0) LisaaSiivu(virhe,Vector3.zero,tNro);
		musicManager.PysaytaSFX(20);
	}
	public IEnumerator LisaaExpAnimaatio(long maara, float kesto, float delay) {
		float intervalFPS = 30f, t = 0;
		long asetetut = 0;
		float interval = 1f/intervalFPS;
		float intervalienMaara = kesto/interval;
		long intervalLisays = Mathf.FloorToInt(1f*maara/intervalienMaara);
		yield return new WaitForSeconds(delay);
		while(t < kesto - interval){
			LisaaExp(intervalLisays);
			asetetut += intervalLisays;
			yield return new WaitForSeconds(interval);
			t += interval;
		}
		long virhe = maara - asetetut;
		if(virhe != 0) LisaaExp(virhe);
	}
	/// <summary>
	/// kesto is always set to 0.4, whatever is passed in. Up to 10 units it adds one unit per step
	/// at interval 0.4/maara, so 4 gives 0.1 s. Above 10 it uses twelve steps of 1/30 s, and the
	/// rest is added at the end.
	/// </summary>
	public IEnumerator LisaaSeteliAnimaatio(int maara, float kesto, float delay) {
		kesto = 0.4f;
		int asetetut = 0;
		float t = 0, interval;
		yield return new WaitForSeconds(delay);
		if(maara <= 10){
			interval = kesto/(maara*1f);
			((SpriteAnimaatio) GameObject.Find("ylaSeteli").GetComponent(typeof(SpriteAnimaatio))).Kaynnista();
			while(t < kesto - 0.02f){
				LisaaSeteliEiAnim(1);
				asetetut ++;
				SoitaAani(12);
				yield return new WaitForSeconds(interval);
				t += interval;
			}
		}
		else{
			interval = 1f/30f;
			float intervalienMaara = kesto/interval;
			int intervalLisays = Mathf.FloorToInt(1f*maara/intervalienMaara);
			((SpriteAnimaatio) GameObject.Find("ylaSeteli").GetComponent(typeof(SpriteAnimaatio))).Kaynnista();
			StartCoroutine(SoitaAanta());
			while(t < kesto - interval){
				LisaaSeteliEiAnim(intervalLisays);
				asetetut += intervalLisays;
				yield return new WaitForSeconds(interval);
				t += interval;
			}
		}
		int virhe = maara - asetetut;
		if(virhe != 0) LisaaSeteliEiAnim(virhe);
	}
	/// <summary>
	/// Plays sound 12 twelve times at 30 per second, matching the steps of the large setelit case.
	/// </summary>
	public IEnumerator SoitaAanta() {
		int t = 0;
		while(t < 12){
			SoitaAani(12);
			yield return new WaitForSeconds(1f/30f);
			t++;
		}
	}
	public void KolikkoPerilla() {
		// In tutorial step 1 the arrow fades at 3 throws in the window, and the step moves on
		// after more than 8.
		if(tutorial == 1) {
			if(edellinenMaara == 3) tutNuoli.AloitaFadeOut();
			if(edellinenMaara > 8) SeuraavaVaihde();
		}
		int lisatty;
		// The tiers are checked before the counts go up, so a window's first throw starts its
		// timer while the count is still 0.
		TarkistaKerroin();
		TarkistaRahapino();
		edellinenMaara++;
		edellinenPinoMaara++;
		kolikoitaHeitetty++;
		// Each achievement fires only when the count equals its exact value.
		if(kolikoitaHeitetty == 250000) AsetaAchievement(10);
		else if(kolikoitaHeitetty == 50000) AsetaAchievement(9);
		else if(kolikoitaHeitetty == 10000) AsetaAchievement(8);
		else if(kolikoitaHeitetty == 1000) AsetaAchievement(7);
		lisatty = kolikkoKerroin * prestigeHeittoKerroin;
		saadutKolikot += lisatty;
		slices += lisatty;
		TaskPiste(TaskTyyppi.TeeRahaa,lisatty);
		PaivitaTekstit();
		float juuriHeitettyAika = Time.time;
		// heitettyjenAjat keeps throw times from the last 0.5 s, up to 35 of them; a floating
		// number shows only while fewer than 35 are in the window, which limits text at high throw
		// rates.
		float juuriJarjestelmaObjektiEikaYmparistoHoitaaAika = 0.5f;
		int juuriJarjestelmaObjektiEikaYmparistoHoitaaMaara = 35;
		// Goes backward so RemoveAt does not skip the next entry.
		for(int i = heitettyjenAjat.Count-1; i >= 0; i--){
			if((juuriHeitettyAika - heitettyjenAjat[i]) > juuriJarjestelmaObjektiEikaYmparistoHoitaaAika){
				heitettyjenAjat.RemoveAt(i);
			}
		}
		if(heitettyjenAjat.Count < juuriJarjestelmaObjektiEikaYmparistoHoitaaMaara)heitettyjenAjat.Add(juuriHeitettyAika);
		Vector3 nKerjalaisenP = paikka[swindeksi].kerjalaisenPaikka;
		// The text's X follows the current place's kerjalaisenPaikka relative to place 0.
		float muutosX = nKerjalaisenP.x - paikka[0].kerjalaisenPaikka.x;
		float muutosY = nKerjalaisenP.y - paikka[0].kerjalaisenPaikka.y;
		if(heitettyjenAjat.Count < juuriJarjestelmaObjektiEikaYmparistoHoitaaMaara)SpawnTeksti("+" + (kolikkoKerroin * prestigeHeittoKerroin),new Vector3(Random.Range(-1.58f,-0.58f) + muutosX,Random.Range(-1.45f,-2f)+1.2f,-1));
		if(!juuriHeitetty)StartCoroutine(AloitaJuuriHeitetty()); else PidennaJuuriHeitetty();
		TaskPiste(TaskTyyppi.Kolikonheitto,1);
		TaskPiste(TaskTyyppi.KolikoitaHeitettyna,kolikoitaHeitetty,true);
		// Larger throws give a smaller share as experience: 20 gives 20 - 5 = 15, and 60 gives 60
		// - 24 = 36.
		if(lisatty <= 5){LisaaExp(lisatty);}
		else if(lisatty <= 18){LisaaExp((int) (lisatty - lisatty/5f));}
		else if(lisatty <= 30){LisaaExp((int) (lisatty - lisatty/4f));}
		else if(lisatty <= 50){LisaaExp((int) (lisatty - lisatty/3f));}
		else if(lisatty <= 100){LisaaExp((int) (lisatty - lisatty/2.5f));}
		else{LisaaExp((int) (lisatty - lisatty/2f));}
		SoitaAani(11);
	} 
	/// <summary>
	/// Keeps juuriHeitetty true for 2 s of frame time; PidennaJuuriHeitetty sets the countdown back
	/// to 2 s.
	/// </summary>
	public IEnumerator AloitaJuuriHeitetty(){
		juuriHeitettyAika1 = 2;
		juuriHeitetty = true;
		while(juuriHeitettyAika1 > 0) {
			juuriHeitettyAika1 -= Time.deltaTime;
			yield return null;
		}
		juuriHeitetty = false;
	}
	public void PidennaJuuriHeitetty(){
		juuriHeitettyAika1 = 2;
	}
	public void TarkastaOnkoHeitetty(){
		// ylaKolikko gets no delay if new type-1 coins arrived since the last check, and 0.5 s
		// otherwise.
		if(edellinenTarkastusMaara != tarkastusMaara){
			tarkastusMaara = edellinenTarkastusMaara;
			ylaKolikko.delayPaadyssa = 0;
		}else{
			ylaKolikko.delayPaadyssa = 0.5f;
		}
	}
	public void LisaaSeteliEiAnim(int maara) {
		setelit += maara;
		PaivitaTekstit();
	}
	public void LisaaSeteli(int maara) {
		LisaaSeteli(maara,Vector3.zero,1);	
	}
	public void LisaaSeteli(int maara, Vector3 koord,int tNro) {
		setelit += maara;
		PaivitaTekstit();
		// Only type 2 shows text, and it gives 50 experience once the tutorial passes 49.
		if(tNro == 2){SpawnTeksti("+" + maara,koord,0); if(tutorial>49){LisaaExp(50);}}
		SoitaAani(12);
		((SpriteAnimaatio) GameObject.Find("ylaSeteli").GetComponent(typeof(SpriteAnimaatio))).Kaynnista();
	}
	/// <summary>
	/// Each of the kpl instances is set up through Seteli.Alusta. Setelit have value 1 and an X
	/// range of ±15, while coins take their value from sIhmiset.ArvoHeitonArvo and an X range of
	/// ±50.
	/// </summary>
	public void SpawnaaRahaa(int kpl, Vector3 paikka,bool onkoVC){
		for(int i=0; i<kpl; i++){
			long arvo = 1;
			float pieninX = -15, suurinX = 15;
			if(!onkoVC){
				arvo = sIhmiset.ArvoHeitonArvo();
				pieninX = -50; suurinX = 50;
			}
			GameObject gameo = (GameObject) Instantiate(heittoKolikko, paikka, transform.rotation);
			((Seteli) gameo.GetComponent(typeof(Seteli))).Alusta(arvo,onkoVC,false,pieninX,suurinX);
		}
	}
}
