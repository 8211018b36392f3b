/*
 * Counts down a saved number of seconds for one PlayerPrefs key, saves the time left when the app
 * pauses or quits, and when it reaches zero tells FriendsControl, deletes the key and removes
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class KaveriTimer : MonoBehaviour 
{
    public int aikaaJaljella;
    private string key;
    private FriendsControl friendsControl;
    private bool inited;

    public virtual void Awake() 
    {
        friendsControl = (FriendsControl)GameObject.Find("FriendControl").GetComponent(typeof(FriendsControl));
    }

    public virtual void Init(string _key, int _aikaaJaljella) 
    {
        key = _key;
        aikaaJaljella = _aikaaJaljella;
        // A zero or negative time starts no countdown, but the timer is still marked ready so it
        // can be saved.
        if (aikaaJaljella > 0)
        {
            StartCoroutine_Auto(PaivitaAikaa());
        }
        inited = true;
    }

    public virtual IEnumerator PaivitaAikaa() 
    {
        while (aikaaJaljella > 0)
        {
            yield return new WaitForSeconds((float)1);
            aikaaJaljella--;
        }
        friendsControl.OnTimerValmis(key);
        inited = false;
        // The key is deleted after the callback, so the stored time is gone once the timer has
        // finished.
        PlayerPrefs.DeleteKey(key);
        Destroy(this);
    }

    public virtual void TallennaTiedot() 
    {
        if (!inited)
        {
            Debug.LogWarning("Timer not inited!");
            return;
        }
        PlayerPrefs.SetInt(key, aikaaJaljella);
    }

    public virtual void OnApplicationQuit() 
    {
        TallennaTiedot();
    }

    public virtual void OnApplicationPause(bool pause) 
    {
        if (pause)
        {
            TallennaTiedot();
        }
    }

    public virtual void Main() 
    {
    }
}
