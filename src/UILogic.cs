/*
 * Drives the main menu: it keeps the gold labels in step with the "GameGold" PlayerPrefs value,
 * opens one popup panel at a time, and fills a bar from power meter values supplied by
 * WorldMapScript. Each Enter method first calls CloseAllWindow, then activates its panel, replays
 * its scale tween and raises PreventCollisionsObj; ClosePreventCollisionsObj and CloseUITip lower
 * it again. A coroutine shows gold changes by counting the label toward the saved value, using the
 * step in StaticPropertyScript.dynamicNumAddInt. UnityAdsFunc calls UpdateGameGold after a reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UILogic : MonoBehaviour
{

    public GameObject mainMenuObj;
    public GameObject shopGroupObj;
    public GameObject settingGroupObj;
    public GameObject achievementGroupObj;
    public GameObject shopTipObj;
    public UILabel goldText;
    /// <summary>
    /// Starts false, so the first BtnShrink call flips it to true and plays the position tween in
    /// reverse.
    /// </summary>
    bool btnShrinkState = false;
    public GameObject tweenPosBtn;
    public GameObject PreventCollisionsObj;
    public UILabel PMValue;
    float maxPMValue = 0;
    float minPMValue = 0;
    public UISprite barValue;
    public UILabel goldTextMainScene;
    public TweenScale mainSceneGoldIcon;
    public TweenScale shopGoldIcon;
    public TweenScale roleSelectGoldIcon;
    public GameObject UITipComingSoon;
    public GameObject UITipUnlockScene;
    public GameObject unityAdsGroup;
    public GameObject grayBgObj;
    public GameObject aboutUsObj;
    /// <summary>
    /// Starting gold, written on first run and again whenever UpdateGameGold finds no "GameGold"
    /// key.
    /// </summary>
    public int primaryGold = 2000;

    void OnEnable()
    {
        // "PrimaryGold" acts as a first-run flag, so gold is seeded once per PlayerPrefs store
        // rather than on every enable; clearing all prefs with F1 seeds it again.
        if (!PlayerPrefs.HasKey("PrimaryGold"))
        {
            PlayerPrefs.SetInt("GameGold", primaryGold);
            PlayerPrefs.SetString("PrimaryGold","YES");
        }

        // The label must hold a plain integer, because UpdateGameGold parses it to decide which
        // way to count.
        goldText.text = PlayerPrefs.GetInt("GameGold").ToString();
        goldTextMainScene.text = goldText.text;
    }
    void Init()
    {
        // Count step of 10 per tick here; the ad reward sets 100.
        StaticPropertyScript.dynamicNumAddInt = 10;
        UpdateGameGold();
    }

    void Start()
    {
        Init();
        barValue.fillAmount = GetPMPercent();
        GameAchievement.my.CalculateGameAchievement(WorldMapScript.my.GetPMValue());
    }

    /// <summary>
    /// Also refreshes the PMValue label. Returns (value - min) / (max - min): with value 0.015, max
    /// 0.02 and min 0.005 that is 0.010 / 0.015, about 0.67. Max and min are read first because
    /// both fields hold 0 until set. Equal max and min divide by zero, which for floats gives NaN
    /// or infinity instead of throwing.
    /// </summary>
    public float GetPMPercent()
    {
        CalculatePMValue();
        CalculateMaxPMValue();
        CalculateMinPMValue();
        return (WorldMapScript.my.GetPMValue() - minPMValue) / (maxPMValue - minPMValue);
    }
    public void CloseUITipComingSoon()
    {
        CloseUITip(UITipComingSoon);
    }
    public void CloseUITipUnlockScene()
    {
        CloseUITip(UITipUnlockScene);
    }
    /// <summary>
    /// Closing mirror of Level.TipShow: scale shrinks from about 1.23 to 0.37 and alpha fades from
    /// 1 to 0. The tip object stays active here; CloseAllWindow deactivates it later.
    /// </summary>
    private void CloseUITip(GameObject obj)
    {
        obj.GetComponent<TweenScale>().from = new Vector3(1.225077f, 1.225077f, 1.225077f);
        obj.GetComponent<TweenScale>().to = new Vector3(0.368541f, 0.368541f, 0.368541f);
        obj.GetComponent<TweenScale>().ResetToBeginning();
        obj.GetComponent<TweenScale>().Play();

        obj.GetComponent<TweenAlpha>().from = 1;
        obj.GetComponent<TweenAlpha>().to = 0;
        obj.GetComponent<TweenAlpha>().ResetToBeginning();
        obj.GetComponent<TweenAlpha>().Play();

        if (PreventCollisionsObj.activeSelf)
        {
            PreventCollisionsObj.SetActive(false);
        }
    }

    void CalculatePMValue() {
        // Formats to one decimal place, so 12.34 reads "12.3".
        PMValue.text = WorldMapScript.my.GetPMValue().ToString("0.0");
    }

    void CalculateMaxPMValue() {
        maxPMValue = WorldMapScript.my.GetMaxPMValue();
    }

    void CalculateMinPMValue()
    {
        minPMValue = WorldMapScript.my.GetMinPMValue();
    }

    void Update()
    {
        // F1 wipes every PlayerPrefs value, including gold, unlock flags and the ad cooldown, then
        // reloads the current scene, so OnEnable seeds starting gold again.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            PlayerPrefs.DeleteAll();
            Application.LoadLevel(Application.loadedLevelName);
        }
    }
    //Click button
    public void EnterAdsPage()
    {
        // Like every Enter method, closes other panels first so only one is open; the tween and
        // blocker start only when the panel was inactive.
        CloseAllWindow();
        if (!unityAdsGroup.activeSelf)
        {
            unityAdsGroup.SetActive(true);
            unityAdsGroup.GetComponent<TweenScale>().ResetToBeginning();
            unityAdsGroup.GetComponent<TweenScale>().Play();
            if (!PreventCollisionsObj.activeSelf)
            {
                PreventCollisionsObj.SetActive(true);
            }
        }
    }
    public void EnterShopPage()
    {
        // The first shop click only stores the "AlreadyEnterShop" flag and shows the shop tip over
        // a gray background. The shop itself opens from the second click onward.
        if (PlayerPrefs.HasKey("AlreadyEnterShop"))
        {
            CloseAllWindow();
            TipShow(false);
            if (!shopGroupObj.activeSelf)
            {
                shopGroupObj.SetActive(true);
                // Hides the shop's first child on each opening and resets the count step to 10
                // before refreshing gold.
                shopGroupObj.transform.GetChild(0).gameObject.SetActive(false);
                StaticPropertyScript.dynamicNumAddInt = 10;
                UpdateGameGold();
                shopGroupObj.GetComponent<TweenScale>().ResetToBeginning();
                shopGroupObj.GetComponent<TweenScale>().Play();
                if (!PreventCollisionsObj.activeSelf)
                {
                    PreventCollisionsObj.SetActive(true);
                }
            }
        }
        else
        {
            PlayerPrefs.SetString("AlreadyEnterShop","Yes");
            TipShow(true);
        }
       
    }
    /// <summary>
    /// Shows or hides the shop tip, gray background and blocker together, toggling each only when
    /// its state differs.
    /// </summary>
    private void TipShow(bool isShow)
    {
        if (isShow) {
            if (!shopTipObj.activeSelf)
            {
                shopTipObj.SetActive(true);
            }
            if (!grayBgObj.activeSelf)
            {
                grayBgObj.SetActive(true);
            }
            if (!PreventCollisionsObj.activeSelf)
            {
                PreventCollisionsObj.SetActive(true);
            }
        }
        else
        {
            if (shopTipObj.activeSelf)
            {
                shopTipObj.SetActive(false);
            }
            if (grayBgObj.activeSelf)
            {
                grayBgObj.SetActive(false);
            }
            if (PreventCollisionsObj.activeSelf)
            {
                PreventCollisionsObj.SetActive(false);
            }

        }
    }

    public void EnterSettingPage()
    {
        CloseAllWindow();
        if (!settingGroupObj.activeSelf)
        {
            settingGroupObj.SetActive(true);
            settingGroupObj.GetComponent<TweenScale>().ResetToBeginning();
            settingGroupObj.GetComponent<TweenScale>().Play();
            if (!PreventCollisionsObj.activeSelf)
            {
                PreventCollisionsObj.SetActive(true);
            }
        }
    }
    public void EnterAchievementPage()
    {
        CloseAllWindow();
        if (!achievementGroupObj.activeSelf)
        {
            achievementGroupObj.SetActive(true);
            achievementGroupObj.GetComponent<TweenScale>().ResetToBeginning();
            achievementGroupObj.GetComponent<TweenScale>().Play();
            // Refreshes the achievement page with the current PM value when the page opens.
            GameAchievement.my.UpdateGameAchievementPage(WorldMapScript.my.GetPMValue());
            if (!PreventCollisionsObj.activeSelf)
            {
                PreventCollisionsObj.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Only closes other panels and raises the blocker; this method shows no panel.
    /// </summary>
    public void EnterRoleSelectPage()
    {
        CloseAllWindow();
        if (!PreventCollisionsObj.activeSelf)
        {
            PreventCollisionsObj.SetActive(true);
        }
    }
    public void EnterAboutUsPage()
    {
        CloseAllWindow();
        if (!aboutUsObj.activeSelf)
        {
            aboutUsObj.SetActive(true);
        }
        if (!PreventCollisionsObj.activeSelf)
        {
            PreventCollisionsObj.SetActive(true);
        }
    }

    /// <summary>
    /// Button hooks that choose the step the count coroutine reads on every tick.
    /// </summary>
    public void SetDynamicNumTen()
    {
        StaticPropertyScript.dynamicNumAddInt = 10;
    }
    public void SetDynamicNumOneHundred()
    {
        StaticPropertyScript.dynamicNumAddInt = 100;
    }

    /// <summary>
    /// Animates goldText from its current number toward the saved "GameGold", stopping a count
    /// still running. When they are already equal, it just copies the value.
    /// </summary>
    public void UpdateGameGold()
    {
        // The label text is the starting point, so after an interrupted count the new count
        // resumes from the value it had reached.
        StopAllCoroutines();
        if (PlayerPrefs.HasKey("GameGold"))
        {
            // Throws if the label holds non-numeric text.
            int textValue = System.Convert.ToInt32(goldText.text);
            int playerPrefsValue = PlayerPrefs.GetInt("GameGold");
            if (textValue < playerPrefsValue)
            {
                StartCoroutine(NumTextDynamicIncreaseOrDecrease(textValue, playerPrefsValue, true));
            }
            else
            {
                if (textValue > playerPrefsValue)
                {
                    StartCoroutine(NumTextDynamicIncreaseOrDecrease(textValue, playerPrefsValue, false));
                }
                else
                {
                    goldText.text = PlayerPrefs.GetInt("GameGold").ToString();
                    goldTextMainScene.text = goldText.text;
                }
            }
        }
        else
        {
            // With no saved gold, both labels are set to primaryGold at once, without animating.
            PlayerPrefs.SetInt("GameGold", primaryGold);
            goldText.text = primaryGold.ToString();
            goldTextMainScene.text = goldText.text;
        }
    }

    /// <summary>
    /// Each tick moves by the step and waits 0.05 s. Example: 2000 up to 4000 at step 100 takes 20
    /// ticks, about 1 s. Counting down always uses 100 per tick. The last tick stops at the target.
    /// </summary>
    IEnumerator NumTextDynamicIncreaseOrDecrease(int primaryNum, int targetNum, bool increaseOrDecrease)
    {
        if (increaseOrDecrease)
        {
            while (primaryNum < targetNum)
            {
                // Reads the step on every tick, so a change to dynamicNumAddInt takes effect
                // mid-count. Min clamps the last tick: 95 toward 100 at step 10 lands on 100.
                primaryNum = Mathf.Min(primaryNum + StaticPropertyScript.dynamicNumAddInt, targetNum);
                goldText.text = primaryNum.ToString();
                goldTextMainScene.text = goldText.text;
                // Both icon scale tweens restart on every tick, giving one pulse per step.
                PlayOrColseTweenAnimation(shopGoldIcon.GetComponent<TweenScale>(), true);
                PlayOrColseTweenAnimation(mainSceneGoldIcon.GetComponent<TweenScale>(), true);
                yield return new WaitForSeconds(0.05f);
            }
        }
        else
        {
            while (primaryNum > targetNum)
            {
                primaryNum = Mathf.Max(primaryNum - 100, targetNum);
                goldText.text = primaryNum.ToString();
                goldTextMainScene.text = goldText.text;
                PlayOrColseTweenAnimation(shopGoldIcon.GetComponent<TweenScale>(), true);
                PlayOrColseTweenAnimation(mainSceneGoldIcon.GetComponent<TweenScale>(), true);
                yield return new WaitForSeconds(0.05f);
            }
 
        }
        PlayOrColseTweenAnimation(shopGoldIcon.GetComponent<TweenScale>(), false);
        PlayOrColseTweenAnimation(mainSceneGoldIcon.GetComponent<TweenScale>(), false);
    }

    //tweenAnimation
    void PlayOrColseTweenAnimation(TweenScale ts, bool playOrClose)
    {
        if (playOrClose)
        {
            ts.enabled = true;
            ts.ResetToBeginning();
            ts.Play();
        }
        else
        {
            ts.enabled = false;
            shopGoldIcon.transform.localScale = Vector3.one*1.45f;
            mainSceneGoldIcon.transform.localScale = Vector3.one;
        }
    }


    /// <summary>
    /// Each call flips btnShrinkState and replays the position tween from its start: in reverse
    /// when the state turns true, forward when it turns false.
    /// </summary>
    public void BtnShrink()
    {
        btnShrinkState = !btnShrinkState;
        if (btnShrinkState)
        {
            tweenPosBtn.GetComponent<TweenPosition>().enabled = true;
            tweenPosBtn.GetComponent<TweenPosition>().Toggle();
            tweenPosBtn.GetComponent<TweenPosition>().ResetToBeginning();
            tweenPosBtn.GetComponent<TweenPosition>().PlayReverse();
        }
        else
        {
            tweenPosBtn.GetComponent<TweenPosition>().enabled = true;
            tweenPosBtn.GetComponent<TweenPosition>().Toggle();
            tweenPosBtn.GetComponent<TweenPosition>().ResetToBeginning();
            tweenPosBtn.GetComponent<TweenPosition>().PlayForward();
        }
    }

    /// <summary>
    /// Hides seven panels and tips. PreventCollisionsObj, the shop tip and the gray background are
    /// left as they are, so callers manage the blocker themselves.
    /// </summary>
    void CloseAllWindow() {
        if (unityAdsGroup.activeSelf)
        {
            unityAdsGroup.SetActive(false);
        }
        if (achievementGroupObj.activeSelf)
        {
            achievementGroupObj.SetActive(false);
        }
        if (settingGroupObj.activeSelf)
        {
            settingGroupObj.SetActive(false);
        }
        if (shopGroupObj.activeSelf)
        {
            shopGroupObj.SetActive(false);
        }
        if (UITipComingSoon.activeSelf)
        {
            UITipComingSoon.SetActive(false);
        }
        if (UITipUnlockScene.activeSelf)
        {
            UITipUnlockScene.SetActive(false);
        }
        if (aboutUsObj.activeSelf)
        {
            aboutUsObj.SetActive(false);
        }
    }

    public void ClosePreventCollisionsObj()
    {
        if (PreventCollisionsObj.activeSelf)
        {
            PreventCollisionsObj.SetActive(false);
        }
    }

    public void EnterAdventureScene() {
        // Loads the scene named under "EnterWhichOneScene", then sends an analytics event for two
        // known scene names; other names send none.
        Application.LoadLevel(PlayerPrefs.GetString("EnterWhichOneScene"));
        string senceName = PlayerPrefs.GetString("EnterWhichOneScene");
        if (senceName.Equals("MeiTanFaDianZhan"))
        {
            Umeng.Analytics.Event("opencoal");
        }
        else if (senceName.Equals("SenLin"))
        {
            Umeng.Analytics.Event("openforest");
        } 
    }
}
