/*
 * Carries the save data that should survive a prestige reset. The rest of the save is wiped and
 * rewritten around it. AloitaProsessi snapshots values from PlayerPrefs, PeliController,
 * TyontekijaController and other components into private fields, then loads level 2. The component
 * survives that load, and OnLevelWasLoaded(2) deletes every PlayerPrefs key and writes the
 * snapshot back, along with fixed flags and the added prestige points. It then saves, loads level
 * 0 and destroys itself. HaeTiedot must run before the DeleteAll, because every value written
 * afterwards comes from these fields.
 */
using UnityEngine;
using Boo.Lang;
[System.Serializable]
public class ResetGamePrestige : MonoBehaviour {
	
	public PeliController pc;
	public TyontekijaController tc;
	
	private int otettavaPrestige=0;
	private int[] otettavatPrestiget = new int[4];
	private int edellinenpaiva;
	private int edellinenvuosi;
	private int paivatputkeen;
	private bool adfree=false;
	private int tutorial;
	private int setelit;
	private int prestigetYht;
	private int maxPrestigePoints;
	private int specialOffer1Kerrat;
	private int specialOffer1AikaJaljella = -1;
	private string edellisenOstonAika; 
	private int uudetOfferitYht;
	private int offerTyyppi;
	
	private int ostojaYhteensa;
	
	private int offerBoxInd;
	private int paivatSeuraavaanOfferiin;
	private int ostettiinEdellisessa;
	private int aloitettuV301;
	public BusinessMan[] businessmanit;
	
	private int goldenFreeKaytetty=0;
	
	private int kerjalaisenlevel;
	
	private int elainlevel;
	
	private int mainTask;
	private string mainTaskID;
	private int sidetaskejaSuoritettu;
	private long nTaskPisteet=0;
	
	public Statsit stats;
	private int[] unlockedWorkers;
	
	private int sarasvuolevel;
	public ImperiumPrestigeTiedot imperiumTiedot;
	
	public int[,] sisustukset;
	public int[] nykyisetSisustukset;
	public int[,] vaatteet;
	public string nykyinenVaatekoodi;
	public string omaID;
	
	
	private int musiikkiTila;
	private int aaniTila;
	
	private object notificationTila1;
	private object notificationTila2;
	
	/// <summary>
	/// Keeps this object and its snapshot alive through the level loads that drive the reset
	/// sequence.
	/// </summary>
	public virtual void  Awake (){
		DontDestroyOnLoad(gameObject);
	}
	
	
	
	/// <summary>
	/// The snapshot is taken before the level change, so the rewrite in level 2 reads only fields
	/// and not the previous scene's objects.
	/// </summary>
	public virtual void  AloitaProsessi ( int[] _otettavatPrestiget  ){
		otettavatPrestiget = _otettavatPrestiget;
		HaeTiedot();
		Application.LoadLevel(2);
	}
	
	/// <summary>
	/// Reads many keys with the default that matches how they are written back. For example,
	/// PaivatSeuraavaanOfferiin falls back to 5, and the clothing code falls back to its built-in
	/// string.
	/// </summary>
	public virtual void  HaeTiedot (){
		edellinenpaiva = PlayerPrefs.GetInt("edellinenPaiva");
		edellinenvuosi = PlayerPrefs.GetInt("edellinenVuosi");
		paivatputkeen = PlayerPrefs.GetInt("paivatPutkeen");
		
		aloitettuV301 = PlayerPrefs.GetInt("AloitettuV301",0);
		
		// If the AloitettuV301 key is absent or 0, ad-free is granted. Otherwise it is granted
		// only when an AdFree key exists. TallennaUudetTiedot writes AdFree only when this is
		// true, so a player without it stays without it after the wipe.
		if(aloitettuV301==0){
			adfree=true;
		}else{
			if(PlayerPrefs.HasKey("AdFree")){
				adfree=true;
			}
		}
		
		tutorial = pc.tutorial;
		setelit = pc.setelit;
		businessmanit = tc.HaeBusinessManit();
		
		elainlevel = pc.elainlevel;
		kerjalaisenlevel = pc.level;
		
		// Keeps the higher of the stored earlier level and the current level. For example, a
		// stored 12 and a current 3 keep 12, so repeated prestiges never lower it. The animal
		// level below follows the same rule.
		if(PlayerPrefs.GetInt("AiempiLevel",0)>pc.level){
			kerjalaisenlevel = PlayerPrefs.GetInt("AiempiLevel");
		}
		
			
		if(PlayerPrefs.GetInt("ElainLevelEnnenPrestigea",0)>elainlevel){
			elainlevel = PlayerPrefs.GetInt("ElainLevelEnnenPrestigea");
		}
		
		
		specialOffer1Kerrat = PlayerPrefs.GetInt("special_offer_1_Ostettu",0);
		
		specialOffer1AikaJaljella = PlayerPrefs.GetInt("special_offer_1_Aikaa",-1);		
		edellisenOstonAika = PlayerPrefs.GetString("EdellisenOstonAika",string.Empty);		
		uudetOfferitYht = PlayerPrefs.GetInt("UudetOfferitYht",0);
	
		offerTyyppi = PlayerPrefs.GetInt("OfferTyyppi",0);
		
		ostojaYhteensa = PlayerPrefs.GetInt("OstojaYhteensa",0);
		
		offerBoxInd = PlayerPrefs.GetInt("OfferBoxInd",0);
		
		paivatSeuraavaanOfferiin = PlayerPrefs.GetInt("PaivatSeuraavaanOfferiin",5);
		ostettiinEdellisessa = PlayerPrefs.GetInt("OstettiinEdellisessa",0);
		
		
		mainTask = PlayerPrefs.GetInt("MainTask",0);
		mainTaskID = PlayerPrefs.GetString("MainTaskID");
		
		sidetaskejaSuoritettu = PlayerPrefs.GetInt("SideTaskit",0);
		prestigetYht = pc.HaePrestigeKerrat();
		maxPrestigePoints = PlayerPrefs.GetInt("PrestigeMaxPoints",3);
		
		goldenFreeKaytetty = PlayerPrefs.GetInt("GoldenFreeUsed",0);
		
		// The first three prestiges get a fixed next main task ID. From the fourth prestige on,
		// the stored MainTaskID is kept, and the point value of task 0 is saved so it can be
		// restored.
		if(prestigetYht==0){
			mainTaskID = "43_88542";	
		}else if(prestigetYht==1){
			mainTaskID = "69_89102";	
		}else if(prestigetYht==2){
			mainTaskID = "95_86871";
		}else{
			nTaskPisteet = pc.HaeSuoritettavaTask(0).nPisteet;
		}
		
		stats = pc.HaeStatsit();
		
		
		// Adds the newly earned points into the statistics per category. The passed array must not
		// be longer than stats.prestiget, which has four slots.
		for(int i=0;i<otettavatPrestiget.Length;i++){
			stats.prestiget[i] += otettavatPrestiget[i];	
		}
		
		unlockedWorkers = tc.HaeNykyisetAvatutWorkerit();
		
		// Merges the two sources of unlocked professions. A worker counts as unlocked if either
		// the controller's array or the stored AmmattiUnlocked key marks it.
		for(int i=0;i<unlockedWorkers.Length;i++){
			if(PlayerPrefs.GetInt("AmmattiUnlocked"+i)==1){
				unlockedWorkers[i]=1;
			}
		}
		
		sarasvuolevel = PlayerPrefs.GetInt("SarasvuoLevel",0);
		imperiumTiedot = pc.HaeImperiumTiedot();
		
		
		sisustukset = pc.varasto.HaeAvatutSisustukset();
		nykyisetSisustukset = pc.varasto.HaeNykyisetSisustukset();
		
		vaatteet = (pc.GetComponent(typeof(PelaajaController)) as PelaajaController).HaeAvatutVaatteet();
		nykyinenVaatekoodi = PlayerPrefs.GetString("KerjalaisenVaatekoodi", "57,17,29,0,-1,1,5,0");
		
		omaID = PlayerPrefs.GetString("OmaID", string.Empty);
		
		musiikkiTila = PlayerPrefs.GetInt("Musiikki", 1);
		aaniTila = PlayerPrefs.GetInt("Sfx", 1);
			
		notificationTila1 = PlayerPrefs.GetInt("Notification1", 1);
		notificationTila2 = PlayerPrefs.GetInt("Notification2", 1);
	}
	
	/// <summary>
	/// The order is required here. Wiping first leaves only the snapshot and the fixed flags, and
	/// the final Save commits them before the scene change.
	/// </summary>
	public virtual void  AloitaTietojenKorvaus (){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		TallennaUudetTiedot();
		
		TietojenKorvausValmis();
	}
	
	
	
	public virtual void  TallennaUudetTiedot (){
		
		PlayerPrefs.SetInt("edellinenPaiva",edellinenpaiva);
		PlayerPrefs.SetInt("edellinenVuosi",edellinenvuosi);
		PlayerPrefs.SetInt("paivatPutkeen",paivatputkeen);
		
		if(adfree){
			PlayerPrefs.SetInt("AdFree",1);
		} 
		
		PlayerPrefs.SetString("KerjalaisenVaatekoodi", nykyinenVaatekoodi);
		
		PlayerPrefs.SetInt("AiempiLevel", kerjalaisenlevel);
		
		PlayerPrefs.SetInt("Tutorial", tutorial);
		PlayerPrefs.SetInt("Setelit", setelit);	
		
		PlayerPrefs.SetInt("special_offer_1_Ostettu", specialOffer1Kerrat);
		PlayerPrefs.SetInt("special_offer_1_Aikaa", specialOffer1AikaJaljella);
		PlayerPrefs.SetString("EdellisenOstonAika", edellisenOstonAika);
		PlayerPrefs.SetInt("UudetOfferitYht", uudetOfferitYht);
		
		PlayerPrefs.SetInt("OfferTyyppi", offerTyyppi);
		PlayerPrefs.SetInt("OstojaYhteensa", ostojaYhteensa);
		
		PlayerPrefs.SetInt("OfferBoxInd", offerBoxInd);
		PlayerPrefs.SetInt("PaivatSeuraavaanOfferiin", paivatSeuraavaanOfferiin);
		PlayerPrefs.SetInt("OstettiinEdellisessa", ostettiinEdellisessa);
		
		PlayerPrefs.SetInt("AloitettuV301", aloitettuV301);
		
		// Both first rooms start in state 1. The worker loop below overwrites a room with state 2
		// when it has a worker, so this must come before that loop.
		PlayerPrefs.SetInt("Huonetila1",1);
		PlayerPrefs.SetInt("Huonetila2",1);
		
		if(businessmanit.Length>0){
			
			int kMaara = businessmanit.Length;
			
			// Computes one floor per three workers, counted from zero. For example, 3 workers give
			// ceil(0.9)-1 = 0, 4 give ceil(1.23)-1 = 1, and 7 give ceil(2.23)-1 = 2.
			PlayerPrefs.SetInt("Kerrokset",Mathf.CeilToInt((kMaara/3.0f)-0.1f)-1);
			PlayerPrefs.SetInt("OmatTyontekijat",kMaara);
			
			PlayerPrefs.SetInt("OstetutHuoneet",kMaara);
			
			// Worker i keeps index i for its own keys, sits in room i+1 and is stored as hired
			// slot i+1. Every restored worker is marked golden.
			for(int i=0;i<businessmanit.Length;i++){
				PlayerPrefs.SetInt("HuoneenTyontekija"+(i+1),i);
				PlayerPrefs.SetInt("Huonetila"+(i+1),2);
			
				PlayerPrefs.SetInt("Palkattu"+i,(i+1));
				PlayerPrefs.SetString("Nimi"+i, businessmanit[i].nimi);
				
				PlayerPrefs.SetInt("Etuliite"+i, businessmanit[i].etuliite);
				PlayerPrefs.SetInt("AmmattiNro"+i, businessmanit[i].ammattiNro);
				
				PlayerPrefs.SetInt("TyontekijaLevel"+i, businessmanit[i].level);
				PlayerPrefs.SetInt("KerratLepoon"+i, businessmanit[i].kerratLepoon);
				
				Tietoja.TallennaLong("TopWorker"+i,businessmanit[i].topWorker);
				
				PlayerPrefs.SetString("Vaatekoodi"+i, businessmanit[i].vKoodi);
				
				PlayerPrefs.SetInt("GoldenWorker"+i, 1);
			}
			
			
			
			
		}
		
		PlayerPrefs.SetInt("GoldenFreeUsed",goldenFreeKaytetty);
		
		
		
		// The animal level is written only above 6. Otherwise these keys stay absent after the
		// wipe.
		if(elainlevel>6){
			PlayerPrefs.SetInt("ElainLevel", elainlevel);
			PlayerPrefs.SetInt( "SWIndeksi2",elainlevel);
			PlayerPrefs.SetInt("KauppaYmparisto"+0,elainlevel);
		}
		
		
		PlayerPrefs.SetInt("MainTask",mainTask);
		PlayerPrefs.SetString("MainTaskID",mainTaskID);
		
		PlayerPrefs.SetInt("SideTaskit",sidetaskejaSuoritettu);
		
		
		// Zero means no points were read, because fewer than three prestiges had been taken, so
		// the key is left absent.
		if(nTaskPisteet>0){
			Tietoja.TallennaLong("TaskPisteet"+0,nTaskPisteet);
		}
		
		Tietoja.TallennaLong("EnnatysCPM", stats.ennatysCPM);
		
		PlayerPrefs.SetInt("KolikoitaHeitetty", stats.kolikoitaHeitetty);
		
		
		// Money spent and money remaining are added into one spent total.
		long yhtRahaa = (stats.rahaaKaytetty+stats.rahaaJaljella);
		Tietoja.TallennaLong("RahaaKaytetty", yhtRahaa);
		
		PlayerPrefs.SetInt("VCKaytetty", stats.vcKaytetty);
		PlayerPrefs.SetInt("Taskeja", stats.suoritetutTaskit);
		PlayerPrefs.SetInt("PongVoitot", stats.pongVoitot);
		PlayerPrefs.SetInt("BussimatkaYhteensa", stats.bussimatka);
		
		PlayerPrefs.SetInt("JackOmaScore", stats.jackScore);
		
		PlayerPrefs.SetInt("Prestige"+0, stats.prestiget[0]);
		PlayerPrefs.SetInt("Prestige"+1, stats.prestiget[1]);
		PlayerPrefs.SetInt("Prestige"+2, stats.prestiget[2]);
		PlayerPrefs.SetInt("Prestige"+3, stats.prestiget[3]);
		
		
		// Records this reset by storing the previous count plus one.
		PlayerPrefs.SetInt("PrestigetYht", (prestigetYht+1) );
		PlayerPrefs.SetInt("PrestigeMaxPoints", maxPrestigePoints);
		
		for(int i=0;i<unlockedWorkers.Length;i++){
			PlayerPrefs.SetInt("AmmattiUnlocked"+i, unlockedWorkers[i]);
		}
		
		
		PlayerPrefs.SetInt("SarasvuoLevel", sarasvuolevel);
		
		
		if((imperiumTiedot.kerjalaiset!=null)&&(imperiumTiedot.kerjalaiset.Length>0)){
			PlayerPrefs.SetInt("ImperiumOstettuEnnenPrestigea",1);
			
			PlayerPrefs.SetInt("KerjalaistenMaaraEnnenPrestigea", imperiumTiedot.kerjalaistenMaara);
			
			for(int i=0;i<imperiumTiedot.kerjalaiset.Length;i++){
				PlayerPrefs.SetInt("ImperiumSukupuoli"+i, imperiumTiedot.kerjalaiset[i].imperiumSukupuoli);
				PlayerPrefs.SetString("ImperiumVKoodi"+i, imperiumTiedot.kerjalaiset[i].imperiumVKoodi);
				PlayerPrefs.SetInt("ImperiumPaita"+i, imperiumTiedot.kerjalaiset[i].imperiumPaita);
				PlayerPrefs.SetInt("ImperiumJalka"+i, imperiumTiedot.kerjalaiset[i].imperiumJalka);
			}
			
		}
		
		// Writes only cells marked 1. Locked furnishings simply have no key after the wipe.
		for(int hyllyInd=0;hyllyInd<sisustukset.GetLength(0);hyllyInd++){
			for(int tasoInd=0;tasoInd<sisustukset.GetLength(1);tasoInd++){
				if(sisustukset[hyllyInd,tasoInd]==1){
					PlayerPrefs.SetInt("Sisustus_"+hyllyInd+"_"+tasoInd,1);	
				}
			}
		}
		
		for(int i=0;i<nykyisetSisustukset.Length;i++){
			PlayerPrefs.SetInt("NykyinenSisustus_"+i, nykyisetSisustukset[i]);
		}
		
		
		PlayerPrefs.SetInt("AutoaikaJaljella",1800);
		
		
		// Each unlocked clothing piece gets a key of category name plus piece index. For example,
		// row 1, column 3 gives "housut3".
		for(int vaateInd=0;vaateInd<vaatteet.GetLength(0);vaateInd++){
			for(int kappaleInd=0;kappaleInd<vaatteet.GetLength(1);kappaleInd++){
				if(vaatteet[vaateInd,kappaleInd]==1){
					PlayerPrefs.SetInt(""+HaeVaateNimi(vaateInd)+kappaleInd, 1);	
				}
			}
		}
		
		
		// An empty ID is not written, so the key stays absent rather than holding an empty string.
		if((omaID!= string.Empty)&&(omaID!=null) ) {
			PlayerPrefs.SetString("OmaID", omaID);
		}
			
                  
		PlayerPrefs.SetInt("PrestigeOtettuAsken",1);
		
		
		PlayerPrefs.SetInt("TutorialPalkattu",1);
		PlayerPrefs.SetInt("FBTykkays",2);
		PlayerPrefs.SetInt("PeliRatettu",2);
		
		PlayerPrefs.SetInt("Musiikki", musiikkiTila);
		PlayerPrefs.SetInt("Sfx", aaniTila);
		
		// The notification states were boxed from GetInt, so the unboxing casts to int match.
		PlayerPrefs.SetInt("Notification1", (int)notificationTila1);
		PlayerPrefs.SetInt("Notification2", (int)notificationTila2);
		
		
		PlayerPrefs.SetInt("MinipeliPelattu"+0,1);
		PlayerPrefs.SetInt("MinipeliPelattu"+1,1);
		PlayerPrefs.SetInt("MinipeliPelattu"+2,1);
		PlayerPrefs.SetInt("MinipeliPelattu"+3,1);
		
		PlayerPrefs.SetInt("MinipeliPelattu"+71,1);
		PlayerPrefs.SetInt("MinipeliPelattu"+72,1);
		
		
		PlayerPrefs.SetInt("KirjastossaVierailtu",1);
		
		PlayerPrefs.SetInt("JuuriOtettuPrestigeC",1);
		PlayerPrefs.SetInt("UudetPrestiget",1);
		
	}
	
	public virtual void  TietojenKorvausValmis (){
		PlayerPrefs.Save();
		Application.LoadLevel(0);
		Destroy(gameObject);
		
	}
	
	/// <summary>
	/// Level 2 triggers the rewrite. Reaching CloudScene destroys this object without rewriting
	/// anything.
	/// </summary>
	public virtual void  OnLevelWasLoaded ( int lvl  ){
		if(lvl==2){
			AloitaTietojenKorvaus();	
		}
		
		if(Application.loadedLevelName == "CloudScene"){
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Maps a clothing category index to the name used in PlayerPrefs keys. The index must not be
	/// negative.
	/// </summary>
	public virtual string HaeVaateNimi ( int ind  ){
		string[] nimet = new string[]{"paita","housut","kengat","hattu","lasit","parta","vartalo"};
		
		// Indexes of 7 and above fall back to the last name, "vartalo".
		if(ind<nimet.Length){
			return nimet[ind];	
		}
		
		return nimet[6];
	}
}
