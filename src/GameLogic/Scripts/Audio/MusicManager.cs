/*
 * Plays the game's background music and sound effects from a fixed set of AudioSource components
 * on the same object. Awake binds each source by its component index, builds a play order for the
 * four music clips and starts the first one. Each song schedules the next with Invoke, so only one
 * pending ArvoJaSoita call should exist at a time; NextSong and OdotaJaAloitaMusiikkiAlusta cancel
 * it before starting a new one. Effects are requested by number through SoitaAani and are gated by
 * kaytaSfx, while music on/off is stored as the mute flag of the music source and both are loaded
 * from PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class MusicManager : MonoBehaviour
{   
    /// <summary>
    /// Read only in Awake: when false no song is started, and nothing else in this class starts one
    /// unless NextSong or OdotaJaAloitaMusiikkiAlusta is called.
    /// </summary>
    public bool kaytaMusiikkia;
    /// <summary>
    /// Checked at the start of each SoitaAani call; AsetaSfx sets it from the stored or chosen
    /// setting.
    /// </summary>
    public bool kaytaSfx;
    /// <summary>
    /// Asked whether it is night before the night song (clip index 3) may play.
    /// </summary>
    public PeliController pc;
    private AudioSource mainMusic;
    /// <summary>
    /// Must hold at least four clips, because play-order entries run from 0 to 3.
    /// </summary>
    public AudioClip[] mainMusics;
    private AudioSource kolikonHeitto;
    private AudioSource cashRegister;
    private AudioSource kolikkoMaasta;
    private AudioSource buttonSound1;
    private AudioSource buttonSound2;
    private AudioSource powerupSound;
    private AudioSource levelupSound1;
    private AudioSource notification1;
    private AudioSource levelupSound2;
    private AudioSource switchSound;
    private AudioSource notification2;
    private AudioSource kolikkohaltuun;
    private AudioSource rahasakkiSound;
    private AudioSource notification3;
    private AudioSource message1;
    private AudioSource carStart;
    private AudioSource sakinheitto;
    private AudioSource cashRegisterLong;
    private AudioSource palkinto1;
    private AudioSource rewardSound1;
    private AudioSource coinIncrementLoop;
    private AudioSource coinsSplashSound;
    private AudioSource menuSound1;
    private AudioSource bussiLevelUp;
    private AudioSource begChatSearching;
    private AudioSource loppuMusiikki;
    /// <summary>
    /// Play order of the four music clips; each value 0–3 appears exactly once, both in the default
    /// order and after the shuffle in Awake.
    /// </summary>
    private int[] rndJarjestys;
    /// <summary>
    /// Pool of clip indices still to be drawn while Awake builds a shuffled order.
    /// </summary>
    private List<int> rndJarjestysVertailu;
    /// <summary>
    /// Position in rndJarjestys of the next song; wraps from 3 back to 0.
    /// </summary>
    private int jarjestysIndeksi;

    public MusicManager()
    {
        kaytaMusiikkia = true;
        kaytaSfx = true;
        rndJarjestys = new int[]{0, 1, 2, 3};
        rndJarjestysVertailu = new List<int>();
    }

    public virtual void Awake() 
    {
        // GetComponents returns the sources in their order on the GameObject, so at least 27
        // AudioSources are needed or the indexing below throws.
        Component[] a = GetComponents(typeof(AudioSource));
        
        // These are in the exact order you have to have them in the scene
        mainMusic = (AudioSource)a[0];
        kolikonHeitto = (AudioSource)a[1];
        cashRegister = (AudioSource)a[2];
        kolikkoMaasta = (AudioSource)a[3];
        buttonSound1 = (AudioSource)a[4];
        buttonSound2 = (AudioSource)a[5];
        powerupSound = (AudioSource)a[6];
        levelupSound1 = (AudioSource)a[7];
        notification1 = (AudioSource)a[8];
        levelupSound2 = (AudioSource)a[9];
        switchSound = (AudioSource)a[10];
        notification2 = (AudioSource)a[11];
        kolikkohaltuun = (AudioSource)a[12];
        rahasakkiSound = (AudioSource)a[13];
        notification3 = (AudioSource)a[14];
        // Index 15 is skipped here and bound to loppuMusiikki below, so from here on effect number
        // n in SoitaAani uses component n + 2 (for example nro 14 plays component 16).
        message1 = (AudioSource)a[16];
        carStart = (AudioSource)a[17];
        sakinheitto = (AudioSource)a[18];
        cashRegisterLong = (AudioSource)a[19];
        palkinto1 = (AudioSource)a[20];
        rewardSound1 = (AudioSource)a[21];
        coinIncrementLoop = (AudioSource)a[22];
        coinsSplashSound = (AudioSource)a[23];
        menuSound1 = (AudioSource)a[24];
        bussiLevelUp = (AudioSource)a[25];
        begChatSearching = (AudioSource)a[26];
        loppuMusiikki = (AudioSource)a[15];
        
        // Without the "edellinenPaiva" key the songs keep the fixed order 0, 1, 2, 3; with it the
        // order is shuffled.
        if (!PlayerPrefs.HasKey("edellinenPaiva"))
        {
            rndJarjestys = new int[]{0, 1, 2, 3};
        }
        else
        {
            // Shuffle by drawing without replacement: each draw picks a random remaining index and
            // removes it, so after three draws the one left fills the last slot. Example: draws of
            // 2, then 0, then 1 from pools [0,1,2,3], [0,1,3], [1,3] give the order 2, 0, 3, 1.
            rndJarjestysVertailu.Add(0);
            rndJarjestysVertailu.Add(1);
            rndJarjestysVertailu.Add(2);
            rndJarjestysVertailu.Add(3);
            // The int overload of Random.Range excludes the upper bound, so the draw is always a
            // valid position in the pool.
            int random = UnityEngine.Random.Range(0, rndJarjestysVertailu.Count);
            rndJarjestys[0] = rndJarjestysVertailu[random];
            rndJarjestysVertailu.RemoveAt(random);
            random = UnityEngine.Random.Range(0, rndJarjestysVertailu.Count);
            rndJarjestys[1] = rndJarjestysVertailu[random];
            rndJarjestysVertailu.RemoveAt(random);
            random = UnityEngine.Random.Range(0, rndJarjestysVertailu.Count);
            rndJarjestys[2] = rndJarjestysVertailu[random];
            rndJarjestysVertailu.RemoveAt(random);
            rndJarjestys[3] = rndJarjestysVertailu[0];
        }
        // The song is started before the saved music setting is applied, so a player with music
        // off gets the song muted right after it starts.
        if (kaytaMusiikkia)
        {
            ArvoJaSoita();
        }
        LataaTiedot();
    }
    
    /// <summary>
    /// Applies the saved music and effect settings; a missing key defaults to 1, meaning on.
    /// </summary>
    public virtual void LataaTiedot()
    {
        AsetaMusiikki(PlayerPrefs.GetInt("Musiikki", 1));
        AsetaSfx(PlayerPrefs.GetInt("Sfx", 1));
    } 
    
    /// <summary>
    /// Takes the next clip from the play order, plays it and schedules itself to run again two
    /// seconds after the clip ends, which keeps music going in a loop.
    /// </summary>
    public virtual void ArvoJaSoita()
    {
        int a = rndJarjestys[jarjestysIndeksi];
        // The index is advanced before the night check, so a skipped night song uses up its turn
        // in the order.
        jarjestysIndeksi++;
        if (jarjestysIndeksi > 3)
        {
            jarjestysIndeksi = 0;
        }
		// The recursive call reads the next entry, which cannot be 3 again because 3 appears once
		// among the four entries, so it recurses at most one level.
		if(a == 3 && !pc.OnkoYo()) //If the night music was picked but it isn't night yet
		{
			ArvoJaSoita(); //Pick a new song
		}
		else
		{
	        mainMusic.clip = mainMusics[a];
	        mainMusic.Play();
	        // Clip length is in seconds; a 120 s clip schedules the next pick 122 s from now.
	        Invoke("ArvoJaSoita", mainMusics[a].length + 2f);
		}
    }
    
    /// <summary>
    /// Cancels the pending scheduled pick first, so the skipped song's timer does not start a
    /// second song later.
    /// </summary>
    public virtual void NextSong()
    {
        CancelInvoke("ArvoJaSoita");
        ArvoJaSoita();
    }
    
    /// <summary>
    /// With no arguments plays effect 0, the coin-toss sound, with a random pitch.
    /// </summary>
    public virtual void SoitaAani()
    {
        SoitaAani(0);
    }
    
    public virtual void SoitaAani(int nro)
    {
        SoitaAani(nro, 0);
    }
    
    /// <summary>
    /// nro chooses the effect: 0 to 13 map to components 1 to 14, and 14 to 24 map to components 16
    /// to 26. Any other number plays nothing. omaPitch is used only for effect 0; 0 means pick a
    /// random pitch.
    /// </summary>
    public virtual void SoitaAani(int nro, float omaPitch)
    {
        if (!kaytaSfx)
        {
            return;
        }
        // A random pitch between 1.35 and 1.5 varies repeated coin tosses. A non-zero omaPitch
        // replaces it, and the pitch set here stays on the source for later calls.
        if (nro == 0 && omaPitch == 0)
        {
            kolikonHeitto.pitch = UnityEngine.Random.Range(1.35f, 1.5f);
        }
        else
        {
            if (nro == 0 && omaPitch != 0)
            {
                kolikonHeitto.pitch = omaPitch;
            }
        }
        
        //Play the SFX
        if (nro == 0)
        {
            kolikonHeitto.Play();
        }
        else
        {
            if (nro == 1)
            {
                cashRegister.Play();
            }
            else
            {
                if (nro == 2)
                {
                    kolikkoMaasta.Play();
                }
                else
                {
                    if (nro == 3)
                    {
                        buttonSound1.Play();
                    }
                    else
                    {
                        if (nro == 4)
                        {
                            buttonSound2.Play();
                        }
                        else
                        {
                            if (nro == 5)
                            {
                                powerupSound.Play();
                            }
                            else
                            {
                                if (nro == 6)
                                {
                                    levelupSound1.Play();
                                }
                                else
                                {
                                    if (nro == 7)
                                    {
                                        notification1.Play();
                                    }
                                    else
                                    {
                                        if (nro == 8)
                                        {
                                            levelupSound2.Play();
                                        }
                                        else
                                        {
                                            if (nro == 9)
                                            {
                                                switchSound.Play();
                                            }
                                            else
                                            {
                                                if (nro == 10)
                                                {
                                                    notification2.Play();
                                                }
                                                else
                                                {
                                                    if (nro == 11)
                                                    {
                                                        kolikkohaltuun.Play();
                                                    }
                                                    else
                                                    {
                                                        if (nro == 12)
                                                        {
                                                            rahasakkiSound.Play();
                                                        }
                                                        else
                                                        {
                                                            if (nro == 13)
                                                            {
                                                                notification3.Play();
                                                            }
                                                            else
                                                            {
                                                                if (nro == 14)
                                                                {
                                                                    message1.Play();
                                                                }
                                                                else
                                                                {
                                                                    if (nro == 15)
                                                                    {
                                                                        carStart.Play();
                                                                    }
                                                                    else
                                                                    {
                                                                        if (nro == 16)
                                                                        {
                                                                            sakinheitto.Play();
                                                                        }
                                                                        else
                                                                        {
                                                                            if (nro == 17)
                                                                            {
                                                                                cashRegisterLong.Play();
                                                                            }
                                                                            else
                                                                            {
                                                                                if (nro == 18)
                                                                                {
                                                                                    palkinto1.Play();
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (nro == 19)
                                                                                    {
                                                                                        rewardSound1.Play();
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (nro == 20)
                                                                                        {
                                                                                            coinIncrementLoop.Play();
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (nro == 21)
                                                                                            {
                                                                                                coinsSplashSound.Play();
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (nro == 22)
                                                                                                {
                                                                                                    menuSound1.Play();
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (nro == 23)
                                                                                                    {
                                                                                                        bussiLevelUp.Play();
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (nro == 24)
                                                                                                        {
                                                                                                            begChatSearching.Play();
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Only effect 20, the coin-increment sound, can be stopped here; any other number does
    /// nothing.
    /// </summary>
    public virtual void PysaytaSFX(int nro)
    {
        // 20 = Ajastimen sfx
        if (nro == 20)
        {
            coinIncrementLoop.Stop();
        }
    }
    
    /// <summary>
    /// Stops the current song and starts the next one in the play order after eight seconds. The
    /// order index is not reset, so it goes on from the next entry rather than from the first song.
    /// </summary>
    public virtual void OdotaJaAloitaMusiikkiAlusta()
    {
        CancelInvoke("ArvoJaSoita");
        mainMusic.Stop();
        Invoke("ArvoJaSoita", 8f);
    }
    
    /// <summary>
    /// Plays component 15; it is not gated by kaytaSfx and not affected by the music mute.
    /// </summary>
    public virtual void SoitaLoppuMusiikki()
    {
        loppuMusiikki.Play();
    }
    
    /// <summary>
    /// Any non-zero value unmutes the music and 0 mutes it; the song keeps playing while muted, so
    /// the scheduled song changes go on.
    /// </summary>
    public virtual void AsetaMusiikki(int paalla)
    {
        if (paalla != 0)
        {
            mainMusic.mute = false;
        }
        else
        {
            mainMusic.mute = true;
        }
    }
    
    /// <summary>
    /// Any non-zero value enables effects and 0 disables them; effects already playing are not
    /// stopped.
    /// </summary>
    public virtual void AsetaSfx(int paalla)
    {
        if (paalla != 0)
        {
            kaytaSfx = true;
        }
        else
        {
            kaytaSfx = false;
        }
    }
    
    /// <summary>
    /// Coroutine that lowers the music volume each frame by start volume × deltaTime / fadeKesto,
    /// so it reaches zero after about fadeKesto seconds. Example: start 0.8, fadeKesto 2 gives 0.4
    /// per second. When it ends the music is muted and the start volume is put back, so unmuting
    /// later plays at the old level.
    /// </summary>
    public virtual IEnumerator FadeMainMusic(float fadeKesto)
    {
        float alkuArvo = mainMusic.volume;
        float kertaVahennys = 1f / fadeKesto;
        while(mainMusic.volume > 0) 
        {
            AsetaMusiikinVolume(mainMusic.volume - (alkuArvo * kertaVahennys * Time.deltaTime));
            yield return null;
        }
        AsetaMusiikki(0);
        AsetaMusiikinVolume(alkuArvo);
    }
    
    public virtual void AsetaMusiikinVolume(float uusiVolume)
    {
        mainMusic.volume = uusiVolume;
    }
    
    /// <summary>
    /// Only the coin-toss source's volume changes; the other effect sources keep their own volumes.
    /// </summary>
    public virtual void AsetaSfxVolume(float uusiVolume)
    {
        kolikonHeitto.volume = uusiVolume;
    }
    
    /// <summary>
    /// Reports only the music mute flag, not whether effects are enabled.
    /// </summary>
    public virtual bool OnkoMutella()
    {
        return mainMusic.mute;
    }
    
    public virtual void Main()
    {
    }
}
