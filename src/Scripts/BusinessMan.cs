using System;

// A golden worker kept over a prestige (TyontekijaController.HaeBusinessManit, ResetGamePrestige).
[Serializable]
public class BusinessMan {
	public string nimi;
	public int ammattiNro;
	public int etuliite;
	public int level;
	public int kerratLepoon;
	public long topWorker;
	public string vKoodi;
}
