/*
 * Keeps a single persistent ads controller that asks GBNHZshow to show ads at set moments: pauses,
 * upgrades, map entry, win/lose, and a timer in free play. Instance returns the registered copy,
 * or finds or creates one, and Awake deactivates any extra copy. Update shows an interval ad when
 * mission mode is off, intervalAdTime seconds of real time have passed since the last free-mode
 * ad, at least 10 s have passed since playerHealth.lastDamage, and timeScale is above 0.1. The
 * win/lose counter cycles 0, 1, 2 and is saved in PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdsControl : MonoBehaviour
{
    public float intervalAdTime = 180f;

    private int countPauses;

    private int countUpgrades;

    private int countWinLose;

    private static AdsControl _instance;

    private float lastAds;

    public float lastFreeModeAds;

    private Health playerHealth;

    public static AdsControl Instance
    {
        get
        {
            if (AdsControl._instance == null)
            {
                AdsControl._instance = UnityEngine.Object.FindObjectOfType<AdsControl>();
                if (AdsControl._instance == null)
                {
                    // Creating the object runs its Awake, which registers the new component as the
                    // instance.
                    AdsControl._instance = new GameObject("AdsControl", typeof(AdsControl)).GetComponent<AdsControl>();
                }
            }
            return AdsControl._instance;
        }
    }

    private void Awake()
    {
        if (AdsControl._instance == null)
        {
            AdsControl._instance = this;
        }
        else if (AdsControl._instance != this)
        {
            // A second copy is only deactivated, not destroyed.
            base.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
        this.countWinLose = PlayerPrefs.GetInt("countWinLose", 0);
        // Start needs Player.Instance to have a Health ability, because Update reads playerHealth
        // every frame.
        this.playerHealth = Player.Instance.GetAbility<Health>();
    }

    public void CountPauses()
    {
        GBNHZshow.Instance.Show("pause");
    }

    public void CountUpgrades()
    {
        GBNHZshow.Instance.Show("upgrade");
    }

    public void CountMaps()
    {
        GBNHZshow.Instance.Show("entermap");
    }

    public void CountWinLose()
    {
        GBNHZshow.Instance.Show("win");
        // Counter wraps, so the saved value cycles 0, 1, 2, 0.
        if (this.countWinLose == 2)
        {
            this.countWinLose = 0;
            PlayerPrefs.SetInt("countWinLose", this.countWinLose);
        }
        else
        {
            this.countWinLose++;
            PlayerPrefs.SetInt("countWinLose", this.countWinLose);
        }
    }

    private void ShowAds()
    {
        this.lastAds = Time.realtimeSinceStartup;
        GBNHZshow.Instance.Show("interval");
    }

    public void Update()
    {
        // Example: with intervalAdTime 180 and lastFreeModeAds 0, the first interval ad can come
        // at 180 s of real time, if lastDamage is before 170 s.
        if (MissionManager.Instance != null && 
            !MissionManager.Instance.missionMode && 
            this.lastFreeModeAds + this.intervalAdTime < Time.realtimeSinceStartup &&
            this.playerHealth.lastDamage + 10f < Time.realtimeSinceStartup && 
            Time.timeScale > 0.1f)
        {
            // The timestamp is reset before showing, so the next ad waits a full interval.
            this.lastFreeModeAds = Time.realtimeSinceStartup;
            this.ShowAds();
        }
    }

    public void ShowDelayedAds(float delay)
    {
        base.StartCoroutine(this.ShowDelayedAdsCoroutine(delay));
    }

    private IEnumerator ShowDelayedAdsCoroutine(float delay)
    {
        // Uses real time, so the delay still runs out while Time.timeScale is 0; each yield waits
        // one frame.
        float t = Time.realtimeSinceStartup + delay;
        while (t > Time.realtimeSinceStartup)
        {
            yield return 0;
        }
        this.ShowAds();
    }
}
