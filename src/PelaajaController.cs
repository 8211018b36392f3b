/*
 * Runs a screen where items from several categories are previewed, worn and bought. Opening a
 * category sorts its Vaatteet array into nKategoria, and grid buttons or ±1 arrows move that
 * category's Nro field through the sorted order. The preview model, the player model, PlayerPrefs
 * keys and the public getters use unsorted array indices instead. HaeNormaalinTaulukonIndeksi and
 * HaeJarjestellynTaulukonIndeksi convert between the two by matching nimi. Selections are tried on
 * vMalli, worn on pScript by PueVaate, and unlocked and saved by OstaVaate.
 * AsetaJaJarjesteleKategoria must run before any conversion, since the conversions read
 * nKategoria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PelaajaController : MonoBehaviour
{
	public Vaatteet[] paidat;
	public Vaatteet[] housut;
	public Vaatteet[] ylaHousut;
	public Vaatteet[] hatut;
	public Vaatteet[] lasit;
	public Vaatteet[] parrat;
	public Vaatteet[] kengat;
	public Vartalot[] vartalot;
	public Color[] varit;
	public Color[] silmaVarit;
	public Color[] silmaVaritTummempi;
	public GameObject wearNappi;
	public GameObject buyNappi;
	public GameObject vaatevaihtoBackNappi;
	/// <summary>
	/// Current category key; the switches below recognise paita, housut, kengat, hattu, lasit,
	/// parta and vartalo.
	/// </summary>
	string nVaateKappale;
	/// <summary>
	/// One selection per category; -1 in hattuNro or lasiNro means nothing is worn. Right after
	/// MallinVaateetPelaajanVaatteiksi these hold unsorted array indices until the conversion that
	/// follows it; otherwise they hold positions in nKategoria.
	/// </summary>
	int paitaNro;
	int housuNro;
	int kenkaNro;
	int hattuNro;
	int silmaNro;
	int lasiNro;
	int partaNro;
	int vartaloNro;
	PeliController pc;
	Ihminen vMalli;
	Ihminen pScript;
	/// <summary>
	/// Count of unlocked lasit entries, filled by AlustaVaatevaihto.
	/// </summary>
	int lasiAvatut;
	TextMesh nimiTeksti;
	TextMesh hintaTeksti;
	GameObject kolikkoObj;
	public GameObject spawnObj;
	public Sprite[] gridMerkit;
	/// <summary>
	/// Pool of grid button objects; it only grows, and surplus objects are deactivated rather than
	/// destroyed.
	/// </summary>
	List<GameObject> gridObjt;
	/// <summary>
	/// Set when a category is opened, so that the next LuoVaateGrid resets the grid's scroll
	/// position once.
	/// </summary>
	bool kategoriaJuuriVaihdettu;
	/// <summary>
	/// Sorted copy of the current category, rebuilt by AsetaJaJarjesteleKategoria; it is null until
	/// that first runs.
	/// </summary>
	Vaatteet[] nKategoria;
	
	public PelaajaController() : base()
	{
		this.nVaateKappale = "paita";
		// Start with no hat and no glasses.
		this.hattuNro = -1;
		this.lasiNro = -1;
		this.gridObjt = new List<GameObject>();
		// True so that the very first grid build also resets the scroll position.
		this.kategoriaJuuriVaihdettu = true;
	}
	
	public virtual void Awake ()
	{
		// PeliController must sit on the same GameObject; the other references are looked up by
		// scene object name.
		this.pc = ((PeliController)this.GetComponent(typeof(PeliController)));
		this.vMalli = ((Ihminen)GameObject.Find("VaateMalli").GetComponent(typeof(Ihminen)));
		this.pScript = ((Ihminen)GameObject.Find("Kerjalainen").GetComponent(typeof(Ihminen)));
		this.nimiTeksti = ((TextMesh)GameObject.Find("Vaatevaihto_Nimiteksti").GetComponent(typeof(TextMesh)));
		this.hintaTeksti = ((TextMesh)GameObject.Find("Vaatevaihto_Hintateksti").GetComponent(typeof(TextMesh)));
		this.kolikkoObj = GameObject.Find("Vaatekauppa_Kolikko");
		// Saved unlock flags are applied here; arrays assigned in the Inspector are already
		// populated by the time Awake runs.
		this.LataaKaikkiVaatteet();
	}
	
	/// <summary>
	/// Builds or refreshes one button per nKategoria entry. New objects are instantiated only for
	/// indices past the current pool size, so on later calls the second loop just rebinds sprites
	/// and lock marks. Button i always shows nKategoria[i], which is a sorted position.
	/// </summary>
	public virtual void LuoVaateGrid ()
	{
		RectTransform vaateGrid = ((RectTransform)GameObject.Find("VaateGridParent").GetComponent(typeof(RectTransform)));
		for (int i = gridObjt.Count; i < this.nKategoria.Length; i ++)
		{
			GameObject obj = UnityEngine.Object.Instantiate(this.spawnObj);
			obj.name = ("Element" + i);
			((Transform)obj.GetComponent(typeof(Transform))).SetParent(vaateGrid, false);
			this.gridObjt.Add(obj);
			((VaateGridElement)gridObjt[i].GetComponent(typeof(VaateGridElement))).nappi.onClick.AddListener(this.Adapt(this.OnGridElementPainettu, i).Invoke);
		}
		for (int i = 0; i < gridObjt.Count; i ++)
		{
			if (i < this.nKategoria.Length)
			{
				gridObjt[i].SetActive(true);
				VaateGridElement gridElement = ((VaateGridElement)gridObjt[i].GetComponent(typeof(VaateGridElement)));
				gridElement.kuva.sprite = this.nKategoria[i].sprite;
				// Mark choice: an unlocked item gets no mark, a locked item with unlock text gets
				// gridMerkit[2], and any other locked item gets gridMerkit[1], so gridMerkit needs
				// at least three entries.
				if (this.nKategoria[i].avattu)
				{
					gridElement.AsetaGridMerkki(null);
				}
				else
				{
					if (this.nKategoria[i].unlockteksti != string.Empty && !this.nKategoria[i].avattu)
					{
						gridElement.AsetaGridMerkki(this.gridMerkit[2]);
					}
					else
					{
						gridElement.AsetaGridMerkki(this.gridMerkit[1]);
					}
				}
			}
			else
			{
				gridObjt[i].SetActive(false);
			}
		}
		if (this.kategoriaJuuriVaihdettu)
		{
			// Moves the grid content to a fixed y offset only on the first build after a category
			// change, so later refreshes keep the player's scroll position.
			vaateGrid.anchoredPosition = new Vector2(vaateGrid.anchoredPosition.x, -2000f);
			this.kategoriaJuuriVaihdettu = false;
		}
	}
	
	/// <summary>
	/// Grid click handler: indeksi is a position in nKategoria. It is stored as the category's Nro,
	/// then converted back to the unsorted index for the preview model. A grid index is never -1,
	/// so the later PaivitaNimetJaLukot call always has an item to show.
	/// </summary>
	public virtual void OnGridElementPainettu (int indeksi)
	{
		this.AsetaVaateTyypinNro(this.nVaateKappale, indeksi);
		this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
		this.WearNappiPaalle(this.nKategoria[indeksi].avattu);
		this.PaivitaNimetJaLukot();
		pc.SoitaAani(3);
	}
	
	/// <summary>
	/// Binds value to callback; the bound call is made by KutsuSovitin.Invoke.
	/// </summary>
	public virtual System.Action Adapt (System.Action<int> callback, int value)
	{
		KutsuTila tila = new KutsuTila();
		tila.kutsu = callback;
		tila.arvo = value;
		return new System.Action(new KutsuSovitin(tila).Invoke);
	}
	
	public virtual void AlustaVaatevaihto ()
	{
		// Recounts from zero on each call, so repeated calls don't accumulate.
		this.lasiAvatut = 0;
		for (int i = 0; i < lasit.Length; i ++)
		{
			if (this.lasit[i].avattu)
			{
				this.lasiAvatut ++;
			}
		}
	}
	
	/// <summary>
	/// Applies saved unlocks to paidat, housut, hatut, lasit, parrat, kengat and vartalot.
	/// </summary>
	public virtual void LataaKaikkiVaatteet ()
	{
		for (int i = 0; i < this.paidat.Length; i ++)
		{
			this.TarkastaTallennus(this.paidat[i], "paita", i);
		}
		for (int i = 0; i < this.housut.Length; i ++)
		{
			this.TarkastaTallennus(this.housut[i], "housut", i);
		}
		for (int i = 0; i < this.hatut.Length; i ++)
		{
			this.TarkastaTallennus(this.hatut[i], "hattu", i);
		}
		for (int i = 0; i < this.lasit.Length; i ++)
		{
			this.TarkastaTallennus(this.lasit[i], "lasit", i);
		}
		for (int i = 0; i < this.parrat.Length; i ++)
		{
			this.TarkastaTallennus(this.parrat[i], "parta", i);
		}
		for (int i = 0; i < this.kengat.Length; i ++)
		{
			this.TarkastaTallennus(this.kengat[i], "kengat", i);
		}
		for (int i = 0; i < this.vartalot.Length; i ++)
		{
			this.TarkastaTallennus(this.vartalot[i], "vartalo", i);
		}
	}
	
	public virtual void TarkastaTallennus (Vaatteet tVaatteet, string vKappale, int ind)
	{
		// The key is the category name plus the unsorted index, e.g. hattu with ind 3 gives
		// "hattu3". Only a stored 1 unlocks an item, and nothing here ever locks one again.
		string avain = (string.Empty + vKappale) + ind;
		int avattu = PlayerPrefs.GetInt(avain, 0);
		if (avattu == 1)
		{
			tVaatteet.avattu = true;
		}
	}
	
	/// <summary>
	/// Opening a category resets the preview to what the player wears, rebuilds nKategoria, and
	/// converts the stored array index to its sorted position. ind is read before that conversion,
	/// so nKap[ind] below indexes the unsorted array.
	/// </summary>
	public virtual void VaihdaVaatekappaleValinta (string uusiKappale)
	{
		this.MallinVaateetPelaajanVaatteiksi();
		this.nVaateKappale = uusiKappale;
		this.AsetaJaJarjesteleKategoria();
		Vaatteet[] nKap = this.HaeVaatteenTaulukko(this.nVaateKappale);
		int ind = this.HaeVaatteenIndeksi(this.nVaateKappale);
		this.AsetaVaateTyypinNro(this.nVaateKappale, this.HaeJarjestellynTaulukonIndeksi(this.nVaateKappale));
		// Hat and glasses can be empty (index -1). Then there is no item to show, so the labels
		// are set and the method returns before nKap[ind] would be indexed.
		if (this.nVaateKappale == "hattu" || this.nVaateKappale == "lasit")
		{
			if (ind < 0)
			{
				if (this.nVaateKappale == "hattu")
				{
					this.nimiTeksti.text = "None";
				}
				else
				{
					this.nimiTeksti.text = "None";
				}
				this.WearNappiPaalle(true);
				this.hintaTeksti.text = string.Empty;
				this.kolikkoObj.SetActive(false);
				return;
			}
		}
		this.WearNappiPaalle(nKap[ind].avattu);
		this.nimiTeksti.text = nKap[ind].nimi;
		if (!nKap[ind].avattu)
		{
			// Shows the raw hinta, unlike PaivitaNimetJaLukot, which formats it through
			// MuotoileRahaL.
			this.hintaTeksti.text = string.Empty + nKap[ind].hinta;
			this.kolikkoObj.SetActive(true);
		}
		else
		{
			this.hintaTeksti.text = string.Empty;
			this.kolikkoObj.SetActive(false);
		}
		this.kategoriaJuuriVaihdettu = true;
	}
	
	/// <summary>
	/// vInd is the unsorted array index, which matches the PlayerPrefs key format that
	/// TarkastaTallennus reads.
	/// </summary>
	public virtual void AvaaVaate (string vKappale, int vInd)
	{
		Vaatteet[] nKap = this.HaeVaatteenTaulukko(vKappale);
		nKap[vInd].avattu = true;
		string avain = (string.Empty + vKappale) + vInd;
		PlayerPrefs.SetInt(avain, 1);
	}
	
	/// <summary>
	/// Sets every flag in memory only; no PlayerPrefs keys are written.
	/// </summary>
	public virtual void AvaaKaikkiVaatteet ()
	{
		for (int i = 0; i < paidat.Length; i ++)
		{
			this.paidat[i].avattu = true;
		}
		for (int i = 0; i < housut.Length; i ++)
		{
			this.housut[i].avattu = true;
		}
		for (int i = 0; i < ylaHousut.Length; i ++)
		{
			this.ylaHousut[i].avattu = true;
		}
		for (int i = 0; i < hatut.Length; i ++)
		{
			this.hatut[i].avattu = true;
		}
		for (int i = 0; i < lasit.Length; i ++)
		{
			this.lasit[i].avattu = true;
		}
		for (int i = 0; i < parrat.Length; i ++)
		{
			this.parrat[i].avattu = true;
		}
		for (int i = 0; i < kengat.Length; i ++)
		{
			this.kengat[i].avattu = true;
		}
		for (int i = 0; i < vartalot.Length; i ++)
		{
			this.vartalot[i].avattu = true;
		}
	}
	
	/// <summary>
	/// Sorts the current category by hinta, then regroups it in three passes: unlocked items, then
	/// locked items with an empty unlockteksti, then locked items with any other unlockteksti (null
	/// included). OrderBy is stable, so price order survives within each group. Example: A(100,
	/// unlocked), B(50, locked, no text) and C(10, locked, text) sort to C,B,A and regroup to
	/// A,B,C. Each item meets exactly one pass condition, so the length is unchanged.
	/// </summary>
	public virtual void AsetaJaJarjesteleKategoria ()
	{
		this.nKategoria = this.HaeVaatteenTaulukko(this.nVaateKappale);
		this.nKategoria = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(this.nKategoria, vaate => vaate.hinta));
		List<Vaatteet> tempVaatteet = new List<Vaatteet>();
		for (int i = 0; i < 3; i ++)
		{
			for (int i2 = 0; i2 < this.nKategoria.Length; i2 ++)
			{
				if (i == 0 && this.nKategoria[i2].avattu)
				{
					tempVaatteet.Add(this.nKategoria[i2]);
				}
				else
				{
					if (i == 1 && !this.nKategoria[i2].avattu && this.nKategoria[i2].unlockteksti == string.Empty)
					{
						tempVaatteet.Add(this.nKategoria[i2]);
					}
					else
					{
						if (i == 2 && !this.nKategoria[i2].avattu && this.nKategoria[i2].unlockteksti != string.Empty)
						{
							tempVaatteet.Add(this.nKategoria[i2]);
						}
					}
				}
			}
		}
		this.nKategoria = tempVaatteet.ToArray();
	}
	
	/// <summary>
	/// Entry into the screen: both buttons start hidden. Unless the hat or glasses slot is empty,
	/// they stay hidden until a later selection calls WearNappiPaalle. The index conversion is the
	/// same as in VaihdaVaatekappaleValinta.
	/// </summary>
	public virtual void AloitaVaatevaihto ()
	{
		this.MallinVaateetPelaajanVaatteiksi();
		this.wearNappi.SetActive(false);
		this.buyNappi.SetActive(false);
		this.AsetaJaJarjesteleKategoria();
		Vaatteet[] nKap = this.HaeVaatteenTaulukko(this.nVaateKappale);
		int ind = this.HaeVaatteenIndeksi(this.nVaateKappale);
		this.AsetaVaateTyypinNro(this.nVaateKappale, this.HaeJarjestellynTaulukonIndeksi(this.nVaateKappale));
		if (this.nVaateKappale == "hattu" || this.nVaateKappale == "lasit")
		{
			if (ind < 0)
			{
				if (this.nVaateKappale == "hattu")
				{
					this.nimiTeksti.text = "None";
				}
				else
				{
					this.nimiTeksti.text = "None";
				}
				this.hintaTeksti.text = string.Empty;
				this.WearNappiPaalle(true);
				return;
			}
		}
		this.nimiTeksti.text = nKap[ind].nimi;
		if (!nKap[ind].avattu)
		{
			this.hintaTeksti.text = string.Empty + nKap[ind].hinta;
		}
		else
		{
			this.hintaTeksti.text = string.Empty;
			this.kolikkoObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Copies the player's outfit to the preview by code string, then reloads the Nro fields from
	/// the integer code as unsorted array indices. Element 3 is not read, and a code with seven or
	/// fewer elements leaves vartaloNro at 0.
	/// </summary>
	public virtual void MallinVaateetPelaajanVaatteiksi ()
	{
		string uusiInfo = this.pScript.HaeVaateKoodi();
		this.vMalli.VaihdaVaatteetKoodilla(uusiInfo);
		int[] pNro = this.pScript.HaeVaateKoodiInt();
		this.paitaNro = pNro[0];
		this.housuNro = pNro[1];
		this.hattuNro = pNro[2];
		this.lasiNro = pNro[4];
		this.kenkaNro = pNro[5];
		this.partaNro = pNro[6];
		this.vartaloNro = ((pNro.Length <= 7) ? (0) : (pNro[7]));
	}
	
	public virtual int HaeNormaalinTaulukonIndeksi ()
	{
		return HaeNormaalinTaulukonIndeksi(this.nVaateKappale);
	}
	
	/// <summary>
	/// Converts a sorted position to an unsorted index: it reads the category's Nro as a position
	/// in nKategoria and returns the array index with the same nimi. Example: hatut = [Cap 200,
	/// Beanie 50], both locked without text, sort to [Beanie, Cap]; hattuNro 1 picks Cap and
	/// returns 0. The result is meaningful only for the category nKategoria was built from. Returns
	/// -1 for an empty slot, and 0 with an error log if nKategoria is null or no name matches;
	/// duplicate names resolve to the first match.
	/// </summary>
	public virtual int HaeNormaalinTaulukonIndeksi (string kategoriaNimi)
	{
		if (this.nKategoria == null)
		{
			Debug.LogError("nKategoriaa ei olla asetettu!");
			return 0;
		}
		Vaatteet[] taulukko = this.HaeVaatteenTaulukko(kategoriaNimi);
		int ind = this.HaeVaatteenIndeksi(kategoriaNimi);
		if (ind < 0)
		{
			return -1;
		}
		for (int i = 0; i < taulukko.Length; i ++)
		{
			if (nKategoria[ind].nimi == taulukko[i].nimi)
			{
				return i;
			}
		}
		Debug.LogError("Vastaavaa vaatteen indeksia ei loytynyt!");
		return 0;
	}
	
	public virtual int HaeJarjestellynTaulukonIndeksi (string kategoriaNimi)
	{
		return this.HaeJarjestellynTaulukonIndeksi(kategoriaNimi, this.HaeVaatteenIndeksi(kategoriaNimi));
	}
	
	/// <summary>
	/// Inverse of HaeNormaalinTaulukonIndeksi: finds where taulukko[_ind] sits in nKategoria by
	/// nimi. -1 stays -1, and a miss returns 0.
	/// </summary>
	public virtual int HaeJarjestellynTaulukonIndeksi (string kategoriaNimi, int _ind)
	{
		Vaatteet[] taulukko = this.HaeVaatteenTaulukko(kategoriaNimi);
		if (_ind < 0)
		{
			return -1;
		}
		for (int i = 0; i < this.nKategoria.Length; i ++)
		{
			if (nKategoria[i].nimi == taulukko[_ind].nimi)
			{
				return i;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Arrow step: suunta 1 or -1 moves the Nro through nKategoria order and clamps at the ends, so
	/// pressing again at an end re-shows the same item. Other values move nothing before the final
	/// refresh. Hat and glasses may step down to -1, which clears the slot on the preview and
	/// returns early, because PaivitaNimetJaLukot would otherwise index nKap[-1].
	/// </summary>
	public virtual void VaihdaVaate (int suunta)
	{
		if (this.nVaateKappale == "paita")
		{
			if (suunta == 1)
			{
				if (this.paitaNro < this.paidat.Length - 1)
				{
					this.paitaNro ++;
				}
				this.WearNappiPaalle(this.paidat[this.HaeNormaalinTaulukonIndeksi()].avattu);
				this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
			}
			else
			{
				if (suunta == -1)
				{
					if (this.paitaNro > 0)
					{
						this.paitaNro --;
					}
					this.WearNappiPaalle(this.paidat[this.HaeNormaalinTaulukonIndeksi()].avattu);
					this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
				}
			}
		}
		else
		{
			if (this.nVaateKappale == "housut")
			{
				if (suunta == 1)
				{
					if (this.housuNro < this.housut.Length - 1)
					{
						this.housuNro ++;
					}
					this.WearNappiPaalle(this.housut[this.HaeNormaalinTaulukonIndeksi()].avattu);
					this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
				}
				else
				{
					if (suunta == -1)
					{
						if (this.housuNro > 0)
						{
							this.housuNro --;
						}
						this.WearNappiPaalle(this.housut[this.HaeNormaalinTaulukonIndeksi()].avattu);
						this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
					}
				}
			}
			else
			{
				if (this.nVaateKappale == "kengat")
				{
					if (suunta == 1)
					{
						if (this.kenkaNro < this.kengat.Length - 1)
						{
							this.kenkaNro ++;
						}
						this.WearNappiPaalle(this.kengat[this.HaeNormaalinTaulukonIndeksi()].avattu);
						this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
					}
					else
					{
						if (suunta == -1)
						{
							if (this.kenkaNro > 0)
							{
								this.kenkaNro --;
							}
							this.WearNappiPaalle(this.kengat[this.HaeNormaalinTaulukonIndeksi()].avattu);
							this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
						}
					}
				}
				else
				{
					if (this.nVaateKappale == "hattu")
					{
						if (suunta == 1)
						{
							if (this.hattuNro < this.hatut.Length - 1)
							{
								this.hattuNro ++;
							}
							this.WearNappiPaalle(this.hatut[this.HaeNormaalinTaulukonIndeksi()].avattu);
							this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
						}
						else
						{
							if (suunta == -1)
							{
								// Example: hattuNro 0 with suunta -1 gives -1, the empty slot;
								// stepping up from -1 returns to 0.
								if (this.hattuNro > -1)
								{
									this.hattuNro --;
								}
								if (this.hattuNro < 0)
								{
									this.vMalli.VaihdaVaate("hattu", -1);
									this.WearNappiPaalle(true);
									this.nimiTeksti.text = "None";
									this.hintaTeksti.text = string.Empty;
									this.kolikkoObj.SetActive(false);
									return;
								}
								this.WearNappiPaalle(this.hatut[this.HaeNormaalinTaulukonIndeksi()].avattu);
								this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
							}
						}
					}
					else
					{
						if (this.nVaateKappale == "lasit")
						{
							if (suunta == 1)
							{
								if (this.lasiNro < this.lasit.Length - 1)
								{
									this.lasiNro ++;
								}
								this.WearNappiPaalle(this.lasit[this.HaeNormaalinTaulukonIndeksi()].avattu);
								this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
							}
							else
							{
								if (suunta == -1)
								{
									if (this.lasiNro > -1)
									{
										this.lasiNro --;
									}
									if (this.lasiNro < 0)
									{
										this.vMalli.VaihdaVaate("lasit", -1);
										this.WearNappiPaalle(true);
										this.nimiTeksti.text = "None";
										this.hintaTeksti.text = string.Empty;
										this.kolikkoObj.SetActive(false);
										return;
									}
									this.WearNappiPaalle(this.lasit[this.HaeNormaalinTaulukonIndeksi()].avattu);
									this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
								}
							}
						}
						else
						{
							if (this.nVaateKappale == "parta")
							{
								if (suunta == 1)
								{
									if (this.partaNro < this.parrat.Length - 1)
									{
										this.partaNro ++;
									}
									this.WearNappiPaalle(this.parrat[this.HaeNormaalinTaulukonIndeksi()].avattu);
									this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
								}
								else
								{
									if (suunta == -1)
									{
										if (this.partaNro > 0)
										{
											this.partaNro --;
										}
										this.WearNappiPaalle(this.parrat[this.HaeNormaalinTaulukonIndeksi()].avattu);
										this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
									}
								}
							}
							else
							{
								if (this.nVaateKappale == "vartalo")
								{
									if (suunta == 1)
									{
										if (this.vartaloNro < this.vartalot.Length - 1)
										{
											this.vartaloNro ++;
										}
									}
									else
									{
										if (suunta == -1)
										{
											if (this.vartaloNro > 0)
											{
												this.vartaloNro --;
											}
										}
									}
									// Unlike the other categories, vartalo refreshes the button
									// and model for any suunta value.
									this.WearNappiPaalle(this.vartalot[this.HaeNormaalinTaulukonIndeksi()].avattu);
									this.vMalli.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale));
								}
							}
						}
					}
				}
			}
		}
		this.PaivitaNimetJaLukot();
	}
	
	/// <summary>
	/// Shows the name and price of the current selection; the caller must make sure the Nro is not
	/// -1. The unlock-text check runs last, so it overrides the price and hides a buy button that
	/// WearNappiPaalle(false) may have shown.
	/// </summary>
	public virtual void PaivitaNimetJaLukot ()
	{
		Vaatteet[] nKap = this.HaeVaatteenTaulukko(this.nVaateKappale);
		int ind = this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale);
		this.nimiTeksti.text = nKap[ind].nimi;
		if (!nKap[ind].avattu)
		{
			this.hintaTeksti.text = string.Empty + this.pc.MuotoileRahaL(nKap[ind].hinta);
			this.kolikkoObj.SetActive(true);
		}
		else
		{
			this.hintaTeksti.text = string.Empty;
			this.kolikkoObj.SetActive(false);
		}
		if (nKap[ind].unlockteksti != string.Empty && !nKap[ind].avattu)
		{
			this.hintaTeksti.text = "???";
			this.buyNappi.SetActive(false);
			this.kolikkoObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Applies the selection to pScript by unsorted index and records one VaihdaVaate task point.
	/// </summary>
	public virtual void PueVaate ()
	{
		this.pScript.VaihdaVaate(this.nVaateKappale, this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale))
		;
		this.pc.TaskPiste(TaskTyyppi.VaihdaVaate, 1);
		this.wearNappi.SetActive(false);
		this.buyNappi.SetActive(false);
	}
	
	public virtual void OstaVaate ()
	{
		// Saves under the same key format that TarkastaTallennus reads, then marks the item
		// unlocked and wears it.
		PlayerPrefs.SetInt(this.nVaateKappale + this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale), 1)
		;
		Vaatteet[] nKap = this.HaeVaatteenTaulukko(this.nVaateKappale);
		nKap[this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale)].avattu = true;
		this.PueVaate();
		// The tutorial advances only when PeliController.tutorial is exactly 13.
		if (this.pc.tutorial == 13)
		{
			this.pc.SeuraavaVaihde();
		}
	}
	
	/// <summary>
	/// Maps a category key to its array; any other name returns null, and callers that index the
	/// result would then throw.
	/// </summary>
	public virtual Vaatteet[] HaeVaatteenTaulukko (string nimi)
	{
		Vaatteet[] returnValue = default(Vaatteet[]);
		if (nimi == "paita")
		{
			returnValue = this.paidat;
		}
		else
		{
			if (nimi == "housut")
			{
				returnValue = this.housut;
			}
			else
			{
				if (nimi == "kengat")
				{
					returnValue = this.kengat;
				}
				else
				{
					if (nimi == "hattu")
					{
						returnValue = this.hatut;
					}
					else
					{
						if (nimi == "lasit")
						{
							returnValue = this.lasit;
						}
						else
						{
							if (nimi == "parta")
							{
								returnValue = this.parrat;
							}
							else
							{
								if (nimi == "vartalo")
								{
									returnValue = this.vartalot;
								}
								else
								{
									returnValue = null;
								}
							}
						}
					}
				}
			}
		}
		return returnValue;
	}
	
	/// <summary>
	/// Unknown names read as 0.
	/// </summary>
	public virtual int HaeVaatteenIndeksi (string nimi)
	{
		return ((nimi == "paita") ? (this.paitaNro) : ((nimi == "housut") ? (this.housuNro) : ((nimi == "kengat") ? (this.kenkaNro) : ((nimi == "hattu") ? (this.hattuNro) : ((nimi == "lasit") ? (this.lasiNro) : ((nimi == "parta") ? (this.partaNro) : ((nimi == "vartalo") ? (this.vartaloNro) : (0))))))));
	}
	
	/// <summary>
	/// Unknown names are ignored.
	/// </summary>
	public virtual void AsetaVaateTyypinNro (string nimi, int uusiNro)
	{
		if (nimi == "paita")
		{
			this.paitaNro = uusiNro;
		}
		else
		{
			if (nimi == "housut")
			{
				this.housuNro = uusiNro;
			}
			else
			{
				if (nimi == "kengat")
				{
					this.kenkaNro = uusiNro;
				}
				else
				{
					if (nimi == "hattu")
					{
						this.hattuNro = uusiNro;
					}
					else
					{
						if (nimi == "lasit")
						{
							this.lasiNro = uusiNro;
						}
						else
						{
							if (nimi == "parta")
							{
								this.partaNro = uusiNro;
							}
							else
							{
								if (nimi == "vartalo")
								{
									this.vartaloNro = uusiNro;
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// This getter and HaeNVaateHinta read the current selection and need a non-negative Nro.
	/// </summary>
	public virtual string HaeNVaateNimi ()
	{
		Vaatteet[] nKap = this.HaeVaatteenTaulukko(this.nVaateKappale);
		return nKap[this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale)].nimi;
	}
	
	public virtual long HaeNVaateHinta ()
	{
		Vaatteet[] nKap = this.HaeVaatteenTaulukko(this.nVaateKappale);
		return nKap[this.HaeNormaalinTaulukonIndeksi(this.nVaateKappale)].hinta;
	}
	
	/// <summary>
	/// In this getter and the two that follow, vInd is an unsorted array index, not a position in
	/// nKategoria.
	/// </summary>
	public virtual Sprite HaeVaatteenSprite (string vKappale, int vInd)
	{
		Vaatteet[] kategoria = this.HaeVaatteenTaulukko(vKappale);
		return kategoria[vInd].sprite;
	}
	
	public virtual string HaeVaatteenNimi (string vKappale, int vInd)
	{
		Vaatteet[] kategoria = this.HaeVaatteenTaulukko(vKappale);
		return kategoria[vInd].nimi;
	}
	
	public virtual bool OnkoVaatettaAvattu (string vKappale, int vInd)
	{
		Vaatteet[] kategoria = this.HaeVaatteenTaulukko(vKappale);
		return kategoria[vInd].avattu;
	}
	
	/// <summary>
	/// Returns 0 when the player's code string equals the fixed string below, otherwise 1.
	/// </summary>
	public virtual int OnkoAlkuvaatteet ()
	{
		int returnValue = 0;
		string verrattava = "57,17,29,0,-1,1,5," + 0;
		if (this.pScript.HaeVaateKoodi() != verrattava)
		{
			returnValue = 1;
		}
		return returnValue;
	}
	
	/// <summary>
	/// The row order is paita, housut, kengat, hatut, lasit, parrat, vartalot, which differs from
	/// the order of HaeVaateKoodiInt. Columns are unsorted indices: 1 means unlocked, and 0 means
	/// locked or past that category's end.
	/// </summary>
	public virtual int[,] HaeAvatutVaatteet ()
	{
		int[,] avatut = new int[7, this.paidat.Length];
		for (int i = 0; i < this.paidat.Length; i ++)
		{
			if (this.paidat[i].avattu)
			{
				avatut[0, i] = 1;
			}
		}
		for (int i = 0; i < this.housut.Length; i ++)
		{
			if (this.housut[i].avattu)
			{
				avatut[1, i] = 1;
			}
		}
		for (int i = 0; i < this.kengat.Length; i ++)
		{
			if (this.kengat[i].avattu)
			{
				avatut[2, i] = 1;
			}
		}
		for (int i = 0; i < this.hatut.Length; i ++)
		{
			if (this.hatut[i].avattu)
			{
				avatut[3, i] = 1;
			}
		}
		for (int i = 0; i < this.lasit.Length; i ++)
		{
			if (this.lasit[i].avattu)
			{
				avatut[4, i] = 1;
			}
		}
		for (int i = 0; i < this.parrat.Length; i ++)
		{
			if (this.parrat[i].avattu)
			{
				avatut[5, i] = 1;
			}
		}
		for (int i = 0; i < this.vartalot.Length; i ++)
		{
			if (this.vartalot[i].avattu)
			{
				avatut[6, i] = 1;
			}
		}
		return avatut;
	}
	
	/// <summary>
	/// Keeps exactly one of the wear and buy buttons active.
	/// </summary>
	public virtual void WearNappiPaalle (bool paalle)
	{
		if (paalle)
		{
			this.buyNappi.SetActive(false);
			this.wearNappi.SetActive(true);
		}
		else
		{
			this.wearNappi.SetActive(false);
			this.buyNappi.SetActive(true);
		}
	}
	
	/// <summary>
	/// Holds a callback and the int it is bound to.
	/// </summary>
	[Serializable]
	internal class KutsuTila
	{
		internal System.Action<int> kutsu;
		internal int arvo;
	}
	
	/// <summary>
	/// Invoke passes the stored arvo, fixed when Adapt ran, to the callback.
	/// </summary>
	[Serializable]
	internal class KutsuSovitin
	{
		internal KutsuTila tila;
		public KutsuSovitin (KutsuTila tila)
		{
			this.tila = tila;
		}
		
		public void Invoke ()
		{
			this.tila.kutsu(this.tila.arvo);
		}
	}
}
