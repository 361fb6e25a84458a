/*
 * Runs a cooldown for a rewarded ad button. After any ad result, the button is swapped for a
 * countdown label set to countDownNum seconds, and a finished ad adds 2000 gold. The remaining
 * seconds live in the "CountDownTime" PlayerPrefs key and tick down once a second in Update. UTC
 * wall-clock time is saved as "H:M:S" when the component is disabled or destroyed or the app
 * quits. Start records a launch time, and UpdateData subtracts the gap from the saved cooldown.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class UnityAdsFunc : MonoBehaviour {

    /// <summary>
    /// Game ID passed to Advertisement.Initialize; the second argument, false, turns test mode off.
    /// </summary>
    public string androidId = "YOUR_UNITY_ADS_GAME_ID";
    bool doOnce = false;
    private float currentTime = 0f;
    /// <summary>
    /// Cooldown length in seconds; the default 900 is 15 minutes and shows as "15分0秒".
    /// </summary>
    public int countDownNum = 900;
    private int countDownTimeInt = 0;
    public string timeLeftStr;
    public GameObject kanGuangGaoBtnObj;
    public GameObject countDownObj;
    /// <summary>
    /// True while the ad button may be used; ShowAds does nothing while it is false.
    /// </summary>
    private bool isCanShowAds = true;
    string systemLaunchTime;
    string systemBackTime;
    int intervalTime;

    void Awake() {
    }
	// Use this for initialization
	void Start () {

        if (Advertisement.isSupported) { // If runtime platform is supported...
            Advertisement.Initialize(androidId, false); // ...initialize.
            Advertisement.IsReady();
        }
        // Reference point for the per-second countdown in Update.
        currentTime = Time.time;
        // The launch time must be saved before UpdateData, which compares it with the stored back
        // time.
        TimeRecord(true);
        UpdateData();
	}

    void OnDisable() {
        //set back time
        TimeRecord(false);
    }

    void OnDestroy()
    {
        TimeRecord(false);
    }

    void OnApplicationQuit() {
        TimeRecord(false);
    }

    /// <summary>
    /// true stores the launch time and false the back time. Parts are not zero-padded, so 09:05:07
    /// UTC is stored as "9:5:7"; UpdateData splits on ':' and reads hour, minute and second by
    /// position.
    /// </summary>
    void TimeRecord(bool LaunchOrBackTime)
    {
        if (LaunchOrBackTime)
        {
            systemLaunchTime = DateTime.UtcNow.Hour.ToString() + ":" + DateTime.UtcNow.Minute.ToString() + ":" + DateTime.UtcNow.Second.ToString();
            PlayerPrefs.SetString("systemLaunchTimeStr", systemLaunchTime);
        }
        else
        {
            systemBackTime = DateTime.UtcNow.Hour.ToString() + ":" + DateTime.UtcNow.Minute.ToString() + ":" + DateTime.UtcNow.Second.ToString();

            PlayerPrefs.SetString("systemBackTimeStr", systemBackTime);
        }
    }

    void UpdateData() {
        // With no saved cooldown, no ad has been watched yet, so the button is offered.
        if (!PlayerPrefs.HasKey("CountDownTime"))
        {
            isCanShowAds = true;
            GameObjActiveControl(true);
        }
        else
        {
            countDownTimeInt = PlayerPrefs.GetInt("CountDownTime");
            if (countDownTimeInt > 0)
            {
                // The back time is written by TimeRecord(false). Without one, the full saved
                // cooldown keeps running from where it stopped.
                if (PlayerPrefs.HasKey("systemBackTimeStr"))
                {
                    string[] launchParts = PlayerPrefs.GetString("systemLaunchTimeStr").Split(':');
                    string[] backParts = PlayerPrefs.GetString("systemBackTimeStr").Split(':');

                    //同一小时
                    if (backParts[0] == launchParts[0])
                    {
                        // Within the same hour, elapsed time is the difference in
                        // minute*60+second. Example: back at 20:00, launch at 25:30 gives 330 s,
                        // so 900 leaves 570. An earlier launch time is the same hour a day later.
                        int backTime = Convert.ToInt32(backParts[1])*60 + Convert.ToInt32(backParts[2]);
                        int launchTime = Convert.ToInt32(launchParts[1])*60 + Convert.ToInt32(launchParts[2]);
                        if ((launchTime - backTime) >= countDownTimeInt || launchTime < backTime)
                        {
                            countDownTimeInt = 0;
                            PlayerPrefs.SetInt("CountDownTime", countDownTimeInt);
                            isCanShowAds = true;
                            GameObjActiveControl(true);
                        }
                        else
                        {
                            countDownTimeInt = countDownTimeInt - (launchTime - backTime);
                            PlayerPrefs.SetInt("CountDownTime", countDownTimeInt);
                            isCanShowAds = false;
                            GameObjActiveControl(false);
                        }
                    }
                    else if ((backParts[0] == "12" && launchParts[0] == "01") || (backParts[0] == "23" && launchParts[0] == "00"))
                    {
                        // Seconds left in the back hour: minute 59, second 0 gives 3600 - 3540 - 0
                        // = 60.
                        int backTime = 3600 - Convert.ToInt32(backParts[1]) * 60 - Convert.ToInt32(backParts[2]);
                        int launchTime = Convert.ToInt32(launchParts[1])*60 + Convert.ToInt32(launchParts[2]);
                        if ((backTime + launchTime ) >= countDownTimeInt)
                        {
                            countDownTimeInt = 0;
                            PlayerPrefs.SetInt("CountDownTime", countDownTimeInt);
                            isCanShowAds = true;
                            GameObjActiveControl(true);
                        }
                        else
                        {
                            countDownTimeInt = countDownTimeInt - (backTime + launchTime);
                            PlayerPrefs.SetInt("CountDownTime", countDownTimeInt);
                            isCanShowAds = false;
                            GameObjActiveControl(false);
                        }
                    }
                    else
                    {
                        // A gap of more than one hour clears the cooldown outright. Hours count round
                        // the clock, so an earlier launch hour is the next day.
                        if ((Convert.ToInt32(launchParts[0]) - Convert.ToInt32(backParts[0]) + 24) % 24 > 1)
                        {
                            countDownTimeInt = 0;
                            PlayerPrefs.SetInt("CountDownTime", countDownTimeInt);
                            isCanShowAds = true;
                            GameObjActiveControl(true);
                        }
                        else
                        {
                            // The hour rolled over by exactly one, so elapsed time is the rest of
                            // the back hour plus the time into the launch hour. Back at 10:59:00
                            // and launch at 11:01:30 give 60 + 90 = 150 s, so a 900 s cooldown
                            // leaves 750.
                            int backTime = 3600 - Convert.ToInt32(backParts[1]) * 60 - Convert.ToInt32(backParts[2]);
                            int launchTime = Convert.ToInt32(launchParts[1]) * 60 + Convert.ToInt32(launchParts[2]);
                            if ((backTime + launchTime ) >= countDownTimeInt)
                            {
                                countDownTimeInt = 0;
                                PlayerPrefs.SetInt("CountDownTime", countDownTimeInt);
                                isCanShowAds = true;
                                GameObjActiveControl(true);
                            }
                            else
                            {
                                countDownTimeInt = countDownTimeInt - (backTime + launchTime);
                                PlayerPrefs.SetInt("CountDownTime", countDownTimeInt);
                                isCanShowAds = false;
                                GameObjActiveControl(false);  
                            }
                        }
                    }
                }
                else
                {
                    // Keeps the saved seconds and shows them as minutes and seconds, so 570 gives
                    // "9分30秒".
                    isCanShowAds = false;
                    GameObjActiveControl(false);
                    timeLeftStr = countDownTimeInt / 60 + "分" + countDownTimeInt % 60 + "秒";
                    countDownObj.GetComponent<UILabel>().text = timeLeftStr;
                }
            }
            else
            {
                // A stored 0 means the last cooldown already ran out.
                isCanShowAds = true;
                GameObjActiveControl(true);
            }
        }
    }

    /// <summary>
    /// Does nothing when either object is unassigned; otherwise exactly one of the ad button and
    /// the countdown label is visible.
    /// </summary>
    void GameObjActiveControl(bool isCanSeeAds)
    {
        if (kanGuangGaoBtnObj == null || countDownObj == null)
        {
            return;
        }
        else
        {
            kanGuangGaoBtnObj.SetActive(isCanSeeAds);
            countDownObj.SetActive(!isCanSeeAds);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Ticks at most once per frame, and only after more than a second since the last tick;
        // each tick measures from the frame on which the previous one fired.
        if (!isCanShowAds && countDownTimeInt > 0 && Time.time - currentTime > 1)
        {
            countDownTimeInt--;
            // Saved on every tick, so leaving mid-cooldown keeps the seconds still left.
            PlayerPrefs.SetInt("CountDownTime", countDownTimeInt);
            currentTime = Time.time;
            timeLeftStr = countDownTimeInt / 60 + "分" + countDownTimeInt % 60 + "秒";
            countDownObj.GetComponent<UILabel>().text = timeLeftStr;
            if (countDownTimeInt == 0)
            {
                isCanShowAds = true;
                GameObjActiveControl(true);
                // At zero the button returns; the 0 stored above stays, so the next start offers the ad.
            }
        }
	}

    /// <summary>
    /// The result arrives later through HandleShowResult. When no ad is ready, nothing is shown and
    /// no state changes.
    /// </summary>
    public void ShowAds()
    {
        if (isCanShowAds)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;

            if (Advertisement.IsReady())
            {
                Advertisement.Show(null, options);  
            }
        }
    }

    /// <summary>
    /// Each of the three results, including a skip or a failure, hides the button and restarts the
    /// full cooldown through SetUIValue.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GameObjActiveControl(false);
                isCanShowAds = false;
                SetUIValue();
                if (PlayerPrefs.HasKey("GameGold"))
                {
                    // The reward adds 2000 to the saved gold, or stores 2000 as the first value
                    // when none is saved.
                    int gold = PlayerPrefs.GetInt("GameGold");
                    gold = gold + 2000;
                    PlayerPrefs.SetInt("GameGold", gold);
                }
                else
                {
                    PlayerPrefs.SetInt("GameGold", 2000);
                }
                // A step of 100 animates the 2000 reward in 20 ticks of 0.05 s; then UILogic on
                // the main camera counts its label up.
                StaticPropertyScript.dynamicNumAddInt = 100;
                Camera.main.GetComponent<UILogic>().UpdateGameGold();
                break;
            case ShowResult.Skipped:
                GameObjActiveControl(false);
                isCanShowAds = false;
                SetUIValue();
                break;
            case ShowResult.Failed:
                GameObjActiveControl(false);
                isCanShowAds = false;
                SetUIValue();
                break;
        }
    }
    /// <summary>
    /// Resets the cooldown to countDownNum in memory, in storage and on the label; with 900 the
    /// label reads "15分0秒".
    /// </summary>
    void SetUIValue()
    {
        countDownTimeInt = countDownNum;
        PlayerPrefs.SetInt("CountDownTime", countDownNum);
        timeLeftStr = countDownTimeInt / 60 + "分" + countDownTimeInt % 60 + "秒";
        countDownObj.GetComponent<UILabel>().text = timeLeftStr;
    }
}
