/*
 * Runs one adventure run in a Unity scene: it clones the chosen role, plays a start countdown,
 * turns taps or clicks into move targets, streams terrain strips ahead of the camera, keeps score,
 * and shows the success, failure or time-over pages. Awake and Start set up the role, the stored
 * bests and the first ten strips, and subscribe to static failure and success events, which
 * OnDestroy removes again. Nothing in Update beyond the F1 reset runs until CountDown calls
 * TimeController to set gameStart. Every end page pauses the game through Time.timeScale = 0, and
 * tiers, gold, bests and prop counts are kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;
using UnityEngine.Internal;


public class GameController : MonoBehaviour
{
    /// <summary>
    /// Holds the prop data object last looked up by UseProp; it is used again when a later id
    /// matches none of the cases.
    /// </summary>
    private Prop currentProp;

    /// <summary>
    /// Role prefabs to choose from; SetRolePlayer clones the one whose roleId matches the stored
    /// RoleId.
    /// </summary>
    public Role[] roles;
    /// <summary>
    /// The role clone placed in the scene; Init, Update and the animation coroutines all read its
    /// transform, so it must be set before Start runs Init.
    /// </summary>
    public Role currrentRole;

    public Transform camTran;
    public GameObject scrollFramentObj;

    int gold;

    Vector3 touchPos;
    [HideInInspector]
    public Vector3 targetPos;
    /// <summary>
    /// Static handle to the controller that ran Awake last.
    /// </summary>
    public static GameController my;
    /// <summary>
    /// Z position where the next strip is placed; it starts at 1 and drops by laneWidth per strip,
    /// so after the first ten strips it is 1 - 10 × 12.62 = -125.2.
    /// </summary>
    float laneInitPos = 1f;
    /// <summary>
    /// Spacing along z between strips, and also the scale of the progress bar, which reaches its
    /// end after laneWidth × 100 units.
    /// </summary>
    [HideInInspector]
    public float laneWidth = 12.62f;

    // 森林样式地道
    public GameObject[] forestObjs;

    // 煤炭发电厂样式地道
    public GameObject[] coalObjs;

    /// <summary>
    /// Distinct lane types with their laneChance weights, as set in the inspector.
    /// </summary>
    public List<Lane> lanes;
    /// <summary>
    /// Weighted pool built by CreateLaneList: each lane appears laneChance times, so with weights 3
    /// and 1 the first lane is drawn three times in four.
    /// </summary>
    List<Lane> lanesList;

    /// <summary>
    /// False until the countdown ends, and again after time runs out; while it is false Update does
    /// nothing but the F1 check.
    /// </summary>
    bool gameStart = false;

    /// <summary>
    /// Copy of the starting time budget, taken in Init.
    /// </summary>
    int totalTime;
    float currentTime;
    /// <summary>
    /// Seconds left in the 煤炭发电厂 level; Update takes one off per scaled second and GameOver adds
    /// what is left to the score.
    /// </summary>
    public int timeRemaining = 180;

    /// <summary>
    /// 进行的是哪种关卡模式？
    /// </summary>
    public AdventureLevelType adventureLevelType;

    /// <summary>
    /// 本局当前分数
    /// </summary>
    public int CurrentScore;

    /// <summary>
    /// 本局最高分数
    /// </summary>
    public int maxScore;

    public UILabel timeRemainingText;
    public GameObject gameFailurePageObj;
    public AdventureScene adventureScene;
    public GameObject sucessPageObj;

    //当前得分
    public int gameScore;
    //最高得分
    public int maxGameScore;
    public UILabel ABoardGameGameScore;
    public UILabel maxGameScoreText;
    public UILabel technologyCoalText;
    public UILabel ABoardGameGoldText;
    /// <summary>
    /// Gold paid for tiers 1 to 3 of the 煤炭发电厂 level, indexed by tier minus one.
    /// </summary>
    int[] awardGoldArrayCoal = { 50, 100, 200 };

    //剩余卷轴碎片的数量
    public int scrollFragmentsNum = 0;
    public UILabel scrollFragmentsText;

    //当前行进的距离
    public UILabel curDistanceText;
    //最高行进的距离
    public UILabel maxDistanceText;
    /// <summary>
    /// Gold for forest tiers 1 to 3, which are reached at 400, 800 and 1500 distance.
    /// </summary>
    int[] awardGoldArrayForest = { 70, 140, 260 };
    /// <summary>
    /// Rounded z distance from startPositionObj to the role, refreshed each frame while the role
    /// can move; BlockScript_OnFailure and GameOver use it for the forest result.
    /// </summary>
    public int curDistance;
    public UILabel ABoardGameCurDistance;
    public UILabel currentDistanceText;
    public UILabel technologyForestText;
    public UILabel awardGoldText;

    //用来存储已经生成的赛道预设物
    Queue<GameObject> laneQueueObj = new Queue<GameObject>();
    public Transform landParcleParentTrans;

    /// <summary>
    /// Running velocity for SmoothDamp on the camera rig; it has to persist between frames.
    /// </summary>
    Vector3 velocity = Vector3.zero;

    /// <summary>
    /// Offset from the role to the camera, captured in Init.
    /// </summary>
    Vector3 camRoleVector3;
    Vector3 roleScreenPos;

    //暂时定为10个起步地块
    public GameObject homePositionObj;

    //总共生成了100个地块之后，会继续生成一个终点地块
    public GameObject startPositionObj;
    /// <summary>
    /// Strips created so far in the 煤炭发电厂 level; once it reaches 101, only boundary strips are
    /// added.
    /// </summary>
    int landParcelNum;
    /// <summary>
    /// Boundary strip prefab placed after the last regular strip.
    /// </summary>
    public GameObject laneObj;

    public UISprite ProgressBarSprite;

    public GameObject countDownObjs;

    public UILabel[] propNum;

    /// <summary>
    /// Mask overlays shown over prop buttons that have no stock; indexes 0, 1 and 2 also anchor the
    /// tip of the three DontUsePropTip methods, and the array must be at least as long as propNum.
    /// </summary>
    public GameObject[] propMaskBtn;
    public GameObject propDontUseTip;

    public GameObject roleParent;

    /// <summary>
    /// Runs before Start, so the role clone exists before Init reads its position. The begin page's
    /// tween ends are saved here, before CountDown swaps them, so CountDown always reverses the
    /// original values.
    /// </summary>
    private void Awake()
    {
        my = this;
        isAlreadyFailure = false;
        // A prop still running when the last run ended does not carry into this one.
        StaticPropertyScript.isUseFengDeZhuFu = StaticPropertyScript.isUseHuDun = StaticPropertyScript.isUseWuDiFangHu = false;

        SetRolePlayer();

        // The dead line starts at the origin, and Update moves it from there.
        deadLinePos = Vector3.zero;

        beginAdventurePageFrom = beginAdventurePage.GetComponent<TweenScale>().from;
        beginAdventurePageTo = beginAdventurePage.GetComponent<TweenScale>().to;
    }

    public GameObject grayBgObj;
    public GameObject timeOverPage;
    public GameObject firstFailurePageObj;
    bool doOnce;

    /// <summary>
    /// Shows or hides the dim background, calling SetActive only when the state actually changes.
    /// </summary>
    void GrayBgControl(bool isShow)
    {
        if (isShow)
        {
            if (!grayBgObj.activeSelf)
            {
                grayBgObj.SetActive(true);
            }
        }
        else
        {
            if (grayBgObj.activeSelf)
            {
                grayBgObj.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Public way to hide the dim background.
    /// </summary>
    public void CloseGrayBg()
    {
        GrayBgControl(false);
    }

    /// <summary>
    /// Reads RoleId from PlayerPrefs (0 when absent) and clones each matching role under roleParent
    /// at its stored local position, rotation and scale. The clone's Animator stays off until
    /// BeginCountDown. If no roleId matches, currrentRole keeps its inspector value; if several
    /// match, the last clone wins.
    /// </summary>
    void SetRolePlayer()
    {
        int roleId = 0;

        if (!PlayerPrefs.HasKey("RoleId"))
        {
            roleId = 0;
        }
        else
        {
            roleId = PlayerPrefs.GetInt("RoleId");
        }

        foreach (Role role in roles)
        {
            if (role.roleId == roleId)
            {
                GameObject roleClone = Instantiate(role.gameObject) as GameObject;
                roleClone.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                roleClone.transform.parent = roleParent.transform;
                roleClone.transform.localPosition = role.roleInitPos;
                roleClone.transform.localRotation = Quaternion.Euler(role.roleInitRot);
                roleClone.transform.localScale = role.roleInitScale;
                currrentRole = roleClone.GetComponent<Role>();
            }
        }
    }

    /// <summary>
    /// Subscribes to static events on BlockScript, CrashLandJudge and DeadLineJudge; the success
    /// and fragment events are taken only in the 煤炭发电厂 level type. Because the events are static,
    /// each subscription here has a matching removal in OnDestroy under the same condition.
    /// </summary>
    void Start()
    {
        Init();
        // Builds the weighted pool and places the first ten strips before the first Update.
        CreateLaneList();

        if (adventureLevelType == AdventureLevelType.煤炭发电厂)
        {
            BlockScript.OnSuccess += BlockScript_OnSuccess;
            BlockScript.OnPickUpFragment += BlockScript_OnPickUpFragment;
        }

        BlockScript.OnFirstFailure += BlockScript_OnFirstFailure;
        BlockScript.OnFailure += BlockScript_OnFailure;

        CrashLandJudge.OnCollisionFailure += CrashLandJudge_OnCollisionFailure;
        CrashLandJudge.OnFirstCollisionFailure += CrashLandJudge_OnFirstCollisionFailure;

        DeadLineJudge.OnDeadLineFailure += DeadLineJudge_OnDeadLineFailure;
        DeadLineJudge.OnFirstDeadLineFailure += DeadLineJudge_OnFirstDeadLineFailure;
    }

    /// <summary>
    /// Dead line and collision failures go to the same two handlers as block failures, so all three
    /// sources end a run the same way.
    /// </summary>
    void DeadLineJudge_OnFirstDeadLineFailure()
    {
        BlockScript_OnFirstFailure();
    }

    void DeadLineJudge_OnDeadLineFailure()
    {
        BlockScript_OnFailure();
    }

    void CrashLandJudge_OnFirstCollisionFailure()
    {
        BlockScript_OnFirstFailure();
    }

    void CrashLandJudge_OnCollisionFailure()
    {
        BlockScript_OnFailure();
    }

    /// <summary>
    /// Turns on the role's animation and starts the start sequence; play begins only when CountDown
    /// reaches TimeController.
    /// </summary>
    public void BeginCountDown()
    {
        currrentRole.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        StartCoroutine(CountDown());
    }

    public GameObject propGroupObj;
    /// <summary>
    /// Shows or hides the prop button group, calling SetActive only on a change.
    /// </summary>
    void ClosePropUI(bool openOrClose)
    {
        if (openOrClose)
        {
            if (!propGroupObj.activeSelf)
            {
                propGroupObj.SetActive(true);
            }
        }
        else
        {
            if (propGroupObj.activeSelf)
            {
                propGroupObj.SetActive(false);
            }
        }
    }



    /// <summary>
    /// Counts a picked-up fragment, shows the new total, and replays the label's scale and color
    /// tweens from their start so that each pickup pulses again.
    /// </summary>
    void BlockScript_OnPickUpFragment()
    {
        ScrollFragmentsCounter(1);
        scrollFragmentsText.text = scrollFragmentsNum.ToString();

        scrollFragmentsText.gameObject.GetComponent<TweenScale>().enabled = true;
        scrollFragmentsText.gameObject.GetComponent<TweenScale>().ResetToBeginning();
        scrollFragmentsText.gameObject.GetComponent<TweenScale>().Play();

        scrollFragmentsText.gameObject.GetComponent<TweenColor>().enabled = true;
        scrollFragmentsText.gameObject.GetComponent<TweenColor>().ResetToBeginning();
        scrollFragmentsText.gameObject.GetComponent<TweenColor>().Play();
    }

    /// <summary>
    /// Syncs each prop label with its stored count under the keys Prop1, Prop2 and so on, matched
    /// by index. A count above zero shows the number and hides the mask. Zero, or a missing key,
    /// hides the number and shows the mask, and a missing key is also stored as 0.
    /// </summary>
    public void UpdatePropNum()
    {
        for (int i = 0; i < propNum.Length; i++)
        {
            if (PlayerPrefs.HasKey("Prop" + (i + 1).ToString()))
            {
                propNum[i].text = PlayerPrefs.GetInt("Prop" + (i + 1).ToString()).ToString();

                // The count is read back from the label text just written.
                if (Convert.ToInt32(propNum[i].text) > 0)
                {
                    if (!propNum[i].gameObject.activeSelf)
                    {
                        propNum[i].gameObject.SetActive(true);
                    }

                    if (propMaskBtn[i].activeSelf)
                    {
                        propMaskBtn[i].SetActive(false);
                    }
                }
                else
                {
                    if (propNum[i].gameObject.activeSelf)
                    {
                        propNum[i].gameObject.SetActive(false);
                    }

                    if (!propMaskBtn[i].activeSelf)
                    {
                        propMaskBtn[i].SetActive(true);
                    }
                }
            }
            else
            {
                PlayerPrefs.SetInt("Prop" + (i + 1).ToString(), 0);
                propNum[i].text = "0";

                if (propNum[i].gameObject.activeSelf)
                {
                    propNum[i].gameObject.SetActive(false);
                }

                if (!propMaskBtn[i].activeSelf)
                {
                    propMaskBtn[i].SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// Removes the handlers added in Start; if they stayed attached, the static events would keep
    /// calling into this destroyed controller after the scene reloads.
    /// </summary>
    void OnDestroy()
    {
        if (adventureLevelType == AdventureLevelType.煤炭发电厂)
        {
            BlockScript.OnSuccess -= BlockScript_OnSuccess;
            BlockScript.OnPickUpFragment -= BlockScript_OnPickUpFragment;
        }

        BlockScript.OnFailure -= BlockScript_OnFailure;
        BlockScript.OnFirstFailure -= BlockScript_OnFirstFailure;
        CrashLandJudge.OnCollisionFailure -= CrashLandJudge_OnCollisionFailure;
        CrashLandJudge.OnFirstCollisionFailure -= CrashLandJudge_OnFirstCollisionFailure;
        DeadLineJudge.OnDeadLineFailure -= DeadLineJudge_OnDeadLineFailure;
        DeadLineJudge.OnFirstDeadLineFailure -= DeadLineJudge_OnFirstDeadLineFailure;
    }

    /// <summary>
    /// Final failure from any source; movement stops first. The branch follows adventureScene: in
    /// 煤炭发电厂 it always shows the failure page, while in 森林 a run of 400 or more counts as finished
    /// and shows the success page with settlement, and a shorter run fails. For example,
    /// curDistance 520 goes to GameOver at tier 1.
    /// </summary>
    void BlockScript_OnFailure()
    {
        CloseAudioSource();

        PlayerController.my.isCanMove = false;

        if (adventureScene == AdventureScene.煤炭发电厂)
        {
            ClosePropUI(false);

            GameFailurePage();
        }

        if (adventureScene == AdventureScene.森林)
        {
            if (curDistance >= 400)
            {
                ClosePropUI(false);
                //获得奖励，结算，结束
                if (!sucessPageObj.activeSelf)
                {
                    if (roleRunAudio.isPlaying)
                    {
                        roleRunAudio.Stop();
                    }

                    sucessPageObj.SetActive(true);
                }

                GameOver(adventureScene);
            }
            else
            {
                ClosePropUI(false);

                GameFailurePage();
            }
        }
    }

    public GameObject beginAdventurePage;
    Vector3 beginAdventurePageFrom;
    Vector3 beginAdventurePageTo;
    public AudioSource roleRunAudio;

    /// <summary>
    /// Plays the begin page's scale tween backwards over 0.5 s by swapping the from and to values
    /// saved in Awake, then hides the page and the prop buttons. It shows each countdown child in
    /// turn, one per second, so three children take three seconds. It then starts the clock with
    /// TimeController and brings back the prop buttons with fresh counts. WaitForSeconds uses
    /// scaled time, so a pause stretches the countdown.
    /// </summary>
    IEnumerator CountDown()
    {
        beginAdventurePage.GetComponent<TweenScale>().from = beginAdventurePageTo;
        beginAdventurePage.GetComponent<TweenScale>().to = beginAdventurePageFrom;
        beginAdventurePage.GetComponent<TweenScale>().duration = 0.5f;
        beginAdventurePage.GetComponent<TweenScale>().ResetToBeginning();
        beginAdventurePage.GetComponent<TweenScale>().Play();
        beginAdventurePage.GetComponent<TweenAlpha>().enabled = true;

        yield return new WaitForSeconds(0.5f);

        if (beginAdventurePage.activeSelf) { beginAdventurePage.SetActive(false); }

        for (int i = 0; i < propNum.Length; i++)
        {
            if (propNum[i].transform.parent.gameObject.activeSelf) { propNum[i].transform.parent.gameObject.SetActive(false); }
        }

        for (int i = 0; i < countDownObjs.transform.childCount; i++)
        {
            if (!countDownObjs.transform.GetChild(i).gameObject.activeSelf)
            {
                countDownObjs.transform.GetChild(i).gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(1f);
        }

        TimeController();

        for (int i = 0; i < propNum.Length; i++)
        {
            if (!propNum[i].transform.parent.gameObject.activeSelf) { propNum[i].transform.parent.gameObject.SetActive(true); }
        }

        UpdatePropNum();
    }

    /// <summary>
    /// Raised only in the 煤炭发电厂 level type. Stops the running sound, shows the result through
    /// FaDianChangFinish and records SenLinUnlocked the first time; only the key's presence is
    /// checked here, not its value.
    /// </summary>
    void BlockScript_OnSuccess()
    {
        if (roleRunAudio.isPlaying)
        {
            roleRunAudio.Stop();
        }

        FaDianChangFinish();

        if (!PlayerPrefs.HasKey("SenLinUnlocked"))
        {
            PlayerPrefs.SetString("SenLinUnlocked", "SenLin");
        }

        Time.timeScale = 0;
    }

    /// <summary>
    /// Hides the dim background, shows the success page and settles the score; GameOver then shows
    /// the dim background again and pauses, so the background ends up visible.
    /// </summary>
    void FaDianChangFinish()
    {
        GrayBgControl(false);
        if (!sucessPageObj.activeSelf)
        {
            sucessPageObj.SetActive(true);
        }

        GameOver(adventureScene);
    }

    /// <summary>
    /// Called from Update when the clock is used up: stops sounds, shows the time-over page and
    /// pauses without settling a score.
    /// </summary>
    void FaDianChangTimeOverFinish()
    {
        CloseAudioSource();

        GrayBgControl(false);

        if (!timeOverPage.activeSelf)
        {
            timeOverPage.SetActive(true);
        }

        Time.timeScale = 0;
    }

    //初始化各种信息
    void Init()
    {
        scrollFragmentsNum = 0;
        totalTime = timeRemaining;
        touchPos = Vector3.zero;
        targetPos = Vector3.zero;
        // currentTime is the reference point for Update's one-second ticks; TimeController resets
        // it when play begins.
        currentTime = Time.realtimeSinceStartup;
        camRoleVector3 = camTran.position - currrentRole.transform.position;

        // Loads the stored best for the current level type into its label, storing 0 the first
        // time.
        if (adventureLevelType == AdventureLevelType.无尽模式)
        {
            if (PlayerPrefs.HasKey("MaxDistance"))
            {
                maxDistanceText.text = PlayerPrefs.GetInt("MaxDistance").ToString() + "米";
            }
            else
            {
                PlayerPrefs.SetInt("MaxDistance", 0);
                maxDistanceText.text = "0米";
            }
        }
        else if (adventureLevelType == AdventureLevelType.煤炭发电厂)
        {
            if (PlayerPrefs.HasKey("MaxGameScore"))
            {
                maxGameScoreText.text = PlayerPrefs.GetInt("MaxGameScore").ToString();
            }
            else
            {
                PlayerPrefs.SetInt("MaxGameScore", 0);
                maxGameScoreText.text = "0";
            }
        }
    }

    /// <summary>
    /// The three tip methods use mask indexes 0, 2 and 1 in that order; the tip appears beside
    /// whichever mask is passed.
    /// </summary>
    public void DontUsePropTipFengDeZhuFu()
    {
        DontUsePropTip(propMaskBtn[0].transform);
    }

    public void DontUsePropTipWuDiFangHu()
    {
        DontUsePropTip(propMaskBtn[2].transform);
    }

    public void DontUsePropTipHuDun()
    {
        DontUsePropTip(propMaskBtn[1].transform);
    }

    void DontUsePropTip(Transform whichOne)
    {
        StartCoroutine(TipShow(whichOne));
    }

    /// <summary>
    /// Shows the no-stock tip at x -559, level with the given mask button, slides it 36 units up,
    /// and hides it after 1.5 s of scaled time. A second tap within that window restarts the tween,
    /// but the first coroutine's timer still hides the tip at its own time.
    /// </summary>
    IEnumerator TipShow(Transform whichOne)
    {
        if (!propDontUseTip.activeSelf)
        {
            propDontUseTip.SetActive(true);
        }

        propDontUseTip.GetComponent<TweenPosition>().from = new Vector3(-559, whichOne.localPosition.y, 0);
        propDontUseTip.GetComponent<TweenPosition>().to = new Vector3(-559, whichOne.localPosition.y + 36, 0);
        propDontUseTip.GetComponent<TweenPosition>().ResetToBeginning();

        propDontUseTip.GetComponent<TweenPosition>().Play();

        yield return new WaitForSeconds(1.5f);

        if (propDontUseTip.activeSelf)
        {
            propDontUseTip.SetActive(false);
        }
    }

    //创建地块列表集合
    void CreateLaneList()
    {
        lanesList = new List<Lane>();

        // Each lane is added laneChance times, so a laneChance of 0 or less leaves it out; the
        // pool must end up non-empty, because the draw in CreateLimitedLandParcel indexes it.
        for (int i = 0; i < lanes.Count; i++)
        {
            for (int j = 0; j < lanes[i].laneChance; j++)
            {
                lanesList.Add(lanes[i]);
            }
        }

        // Shuffles the pool in place; the returned reference is the same list.
        ListRandom(lanesList);

        // Ten strips are placed at start, and landParcelNum is set to match that count so the
        // 101-strip limit in Update counts correctly.
        CreateLimitedLandParcel(10);

        //已经创建了10个地块
        landParcelNum = 10;
    }

    /// <summary>
    /// Swaps each position with a randomly drawn one, in place. The int overload of Random.Range
    /// excludes its upper bound, so the drawn index runs from 0 to Count - 2; with four items that
    /// is 0, 1 or 2. A one-item list draws Range(0, 0), which returns 0.
    /// </summary>
    List<T> ListRandom<T>(List<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            int rand = UnityEngine.Random.Range(0, list.Count - 1);

            if (rand != i)
            {
                T tmp = list[i];
                list[i] = list[rand];
                list[rand] = tmp;
            }
        }
        return list;
    }

    /// <summary>
    /// Appends each lane laneChance more times to lanesList and sums the weights into totalWeight;
    /// it needs CreateLaneList to have created the list first.
    /// </summary>
    void CreateLaneRandomList()
    {
        int totalWeight = 0;
        foreach (var lane in lanes)
        {
            totalWeight += lane.laneChance;
        }

        for (int i = 0; i < lanes.Count; i++)
        {
            for (int j = 0; j < lanes[i].laneChance; j++)
            {
                lanesList.Add(lanes[i]);
            }
        }

        
    }

    public AudioSource roleRun;

    public GameObject mouseClickEffectObj;
    public GameObject mouseClickEffectParent;
    /// <summary>
    /// Spawns the click marker under mouseClickEffectParent and destroys it after one second.
    /// </summary>
    void MouseClickEffectControl(Vector3 clickPos)
    {
        GameObject mouseClickEffect = Instantiate(mouseClickEffectObj, clickPos, Quaternion.identity) as GameObject;
        mouseClickEffect.transform.parent = mouseClickEffectParent.transform;
        Destroy(mouseClickEffect, 1f);
    }

    public GameObject deadLineObj;
    /// <summary>
    /// Speed, in units per second of scaled time, at which the dead line moves toward negative z.
    /// </summary>
    public float deadLineSpeed;
    Vector3 deadLinePos;

    /// <summary>
    /// Flat direction from the role to the last target; angle is its signed yaw against this
    /// object's forward.
    /// </summary>
    Vector3 targetDir;
    float angle;

    /// <summary>
    /// Each frame runs the 煤炭发电厂 clock, tap or click input, the distance and progress display, the
    /// camera follow, the dead line and strip streaming, in that order. Several early returns leave
    /// the whole method, so a frame that hits a failure page or a UI element skips everything after
    /// the input step.
    /// </summary>
    void Update()
    {
        // F1 clears all PlayerPrefs, undoes any pause and reloads the current scene; timeScale is
        // restored first because the end pages leave it at 0.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevelName);
        }

        if (!gameStart)
        {
            return;
        }

        if (gameStart && adventureLevelType == AdventureLevelType.煤炭发电厂)
        {
            // A tick happens once more than one scaled second has passed in real time; with
            // timeScale 0 the product stays 0 and the clock stops.
            if ((Time.realtimeSinceStartup - currentTime) * Time.timeScale > 1)
            {
                currentTime = Time.realtimeSinceStartup;

                // The label is recolored before the decrement and shows the value after it: at 31
                // it takes the set color and shows 30, and at 11 it turns red, pulses, starts the
                // CountdownTen sound and shows 10.
                if (timeRemaining > 0)
                {
                    if (timeRemaining <= 31)
                    {
                        timeRemainingText.color = new Color(252 / 255.0f, 177 / 255.0f, 45 / 255.0f, 1);
                    }

                    if (timeRemaining <= 11)
                    {
                        timeRemainingText.color = Color.red;
                        timeRemainingText.GetComponent<TweenScale>().enabled = true;
                        timeRemainingText.GetComponent<TweenScale>().ResetToBeginning();
                        timeRemainingText.GetComponent<TweenScale>().Play();
                    }

                    // CountdownTen is started only when it is enabled and not already playing, so
                    // it is not restarted every second.
                    if (timeRemaining <= 11)
                    {
                        if (GameObject.Find("/MusicAndSound/CountdownTen").GetComponent<AudioSource>().enabled)
                        {
                            if (!GameObject.Find("/MusicAndSound/CountdownTen").GetComponent<AudioSource>().isPlaying)
                            {
                                GameObject.Find("/MusicAndSound/CountdownTen").GetComponent<AudioSource>().Play();
                            }
                        }
                    }



                    timeRemaining--;

                    if (timeRemainingText)
                    {
                        timeRemainingText.text = timeRemaining.ToString();
                    }
                }
                else
                {
                    // The tick after the clock reaches zero ends the run, and clearing gameStart
                    // stops all further Update work.
                    FaDianChangTimeOverFinish();

                    gameStart = false;
                }

            }
        }





        //点击使角色移动
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
        {
            // Input is ignored once a failure page is up or isAlreadyFailure is set, and this
            // return also skips the rest of the frame.
            if (gameFailurePageObj.activeSelf || isAlreadyFailure)
            {
                return;
            }

            touchPos = Input.touches[0].position;
            RaycastHit info;
            Ray ray = Camera.main.ScreenPointToRay(touchPos);

            if (Physics.Raycast(ray, out info))
            {
                // A ray that hits world geometry is still dropped when RayCastControl reports a UI
                // hit, so taps on buttons do not move the role.
                if (RayCastControl.my.isRaycastNGUI)
                {
                    return;
                }

                string tagStr = info.transform.tag;

                // Water areas and the role itself are not valid targets; any other hit becomes the
                // move target, and only the listed ground tags also get a click marker one unit
                // above the ground.
                if (!tagStr.Equals("WaterArea") && !tagStr.Equals("WaterAreaAll") && !info.transform.gameObject.tag.Equals("Role"))
                {
                    targetPos = info.point;
                    PlayerController.my.MoveTo(info.point);

                    if (tagStr.Equals("BrickLand") || tagStr.Equals("GrassLand") ||
                        tagStr.Equals("StoneLand") || tagStr.Equals("SoilLand") ||
                        tagStr.Equals("HighwayLand") || tagStr.Equals("WaterLand"))
                    {
                        MouseClickEffectControl(new Vector3(targetPos.x, 1, targetPos.z));
                    }

                    // The turn angle comes from the flat direction to the target: Acos of its dot
                    // product with this object's forward gives 0 to 180 degrees, and the sign of
                    // the cross product's y picks the side. A target straight to the right gives
                    // dot 0 and cross.y 1, so +90; straight to the left gives -90.
                    targetDir = new Vector3(targetPos.x, currrentRole.transform.position.y, targetPos.z) - currrentRole.transform.position;
                    Vector3 cross = Vector3.Cross(transform.forward, targetDir.normalized);

                    //求出两矢量的点积
                    float dot = Vector3.Dot(transform.forward, targetDir.normalized);
                    angle = Mathf.Acos(dot) * Mathf.Rad2Deg;

                    if (cross.y < 0)
                    {
                        angle *= -1;
                    }

                    // Mathf.Acos returns NaN when rounding pushes dot just past 1 or -1, and the
                    // rotation is skipped in that case.
                    if (!float.IsNaN(angle))
                    {
                        // Rotates this controller's own transform about the role's position; the
                        // role's transform is not turned here.
                        transform.RotateAround(currrentRole.transform.position, Vector3.up, angle);
                    }

                    PlayerController.my.RoleMove();
                }
            }
        }

        // Repeats the touch steps for the mouse, but this runs on every frame the button is held,
        // so dragging keeps retargeting the role and spawns a marker each frame.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
        {
            if (gameFailurePageObj.activeSelf || isAlreadyFailure)
            {
                return;
            }
            
            RaycastHit info;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out info))
            {
                if (RayCastControl.my.isRaycastNGUI)
                {
                    return;
                }

                string tagStr = info.transform.tag;

                if (!tagStr.Equals("WaterArea") && !tagStr.Equals("WaterAreaAll") && !info.transform.gameObject.tag.Equals("Role"))
                {
                    targetPos = info.point;
                    PlayerController.my.MoveTo(info.point);

                    if (tagStr.Equals("BrickLand") || tagStr.Equals("GrassLand") ||
                        tagStr.Equals("StoneLand") || tagStr.Equals("SoilLand") ||
                        tagStr.Equals("HighwayLand") || tagStr.Equals("WaterLand"))
                    {
                        MouseClickEffectControl(new Vector3(targetPos.x, 1, targetPos.z));
                    }

                    targetDir = new Vector3(targetPos.x, currrentRole.transform.position.y, targetPos.z) - currrentRole.transform.position;
                    Vector3 cross = Vector3.Cross(transform.forward, targetDir.normalized);

                    //求出两矢量的点积
                    float dot = Vector3.Dot(transform.forward, targetDir.normalized);
                    angle = Mathf.Acos(dot) * Mathf.Rad2Deg;

                    if (cross.y < 0)
                    {
                        angle *= -1;
                    }

                    if (!float.IsNaN(angle))
                    {
                        transform.RotateAround(currrentRole.transform.position, Vector3.up, angle);
                    }

                    PlayerController.my.RoleMove();
                }
            }
        }


        if (PlayerController.my != null)
        {
            if (PlayerController.my.isCanMove)
            {
                //累计行进的距离
                if (adventureLevelType == AdventureLevelType.无尽模式)
                {
                    // Distance is the rounded z gap from startPositionObj to the role; it is
                    // written as text with the 米 suffix and read back by cutting off the last
                    // character, so 123.6 shows 124米 and gives 124.
                    curDistanceText.text = Mathf.RoundToInt(startPositionObj.transform.localPosition.z - currrentRole.transform.localPosition.z).ToString() + "米";
                    curDistance = Convert.ToInt32(curDistanceText.text.Substring(0, curDistanceText.text.Length - 1));

                    if (PlayerPrefs.HasKey("MaxDistance"))
                    {
                        // A new record is saved at once, on every frame it grows, and the best
                        // label copies the current one and starts its tweens.
                        if (curDistance > PlayerPrefs.GetInt("MaxDistance"))
                        {
                            PlayerPrefs.SetInt("MaxDistance", curDistance);
                            maxDistanceText.text = curDistanceText.text;

                            maxDistanceText.GetComponent<TweenColor>().enabled = true;
                            maxDistanceText.GetComponent<TweenScale>().enabled = true;
                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("MaxDistance", 0);
                    }
                }
                else if (adventureLevelType == AdventureLevelType.煤炭发电厂)
                {
                    // Here the distance is clamped at 0 and drives the progress marker: x = -187.2
                    // + distance / (laneWidth × 100) × 360. With laneWidth 12.62 the scale is
                    // 1262, so 631 units place the marker at -7.2 and 1262 units at 172.8.
                    curDistance = Mathf.RoundToInt(startPositionObj.transform.localPosition.z - currrentRole.transform.localPosition.z);

                    if (curDistance < 0)
                    {
                        curDistance = 0;
                    }

                    ProgressBarSprite.transform.localPosition = new Vector3(-187.2f + (curDistance / (laneWidth * 100)) * 360f, ProgressBarSprite.transform.localPosition.y, ProgressBarSprite.transform.localPosition.z);
                    ProgressBarSprite.transform.GetComponent<TweenScale>().enabled = true;
                    ProgressBarSprite.transform.GetComponent<TweenRotation>().enabled = true;
                }
            }
            else if (adventureLevelType == AdventureLevelType.煤炭发电厂)
            {
                // While the role cannot move, the marker's tweens are switched off.
                ProgressBarSprite.transform.GetComponent<TweenScale>().enabled = false;
                ProgressBarSprite.transform.GetComponent<TweenRotation>().enabled = false;
            }
        }


        //主相机在一定条件下， 随着角色的移动而移动
        roleScreenPos = Camera.main.WorldToScreenPoint(currrentRole.transform.position);

        // The camera rig follows only while the role is past two sevenths of the screen in both x
        // and y, easing toward a point moveSpeed units further along negative z. The thresholds
        // use integer math, so a 1920-pixel width gives 548.
        if (roleScreenPos.x > Screen.width * 2 / 7 &&
            roleScreenPos.y > Screen.height * 2 / 7)
        {
            camTran.parent.position = Vector3.SmoothDamp(camTran.parent.position, (camTran.parent.position - Vector3.forward *
                    PlayerController.my.moveSpeed), ref velocity, 0.95f);
        }

        // The dead line advances on its own, but when the camera gets ahead of it in negative z it
        // jumps to the camera's z, so it is never left behind the view.
        deadLinePos += new Vector3(0, 0, -deadLineSpeed * Time.deltaTime);
        deadLineObj.transform.position = deadLinePos;

        if (camTran.parent.position.z < deadLineObj.transform.position.z)
        {
            deadLineObj.transform.position = new Vector3(deadLineObj.transform.position.x, deadLineObj.transform.position.y, camTran.parent.position.z);
            deadLinePos = deadLineObj.transform.position;
        }

        // A new strip is needed when the next placement point is less than 100 units past the
        // camera along negative z. Each frame adds at most one strip and removes the oldest, which
        // keeps ten strips alive. With the first ten placed, laneInitPos is -125.2, so streaming
        // starts once the camera z drops below -25.2.
        if (laneInitPos - camTran.transform.position.z > -100)
        {
            if (adventureLevelType == AdventureLevelType.无尽模式)
            {
                CreateLimitedLandParcel(1);
                DeleteLandParcel();
            }
            else if (adventureLevelType == AdventureLevelType.煤炭发电厂)
            {
                // In the 煤炭发电厂 level, regular strips continue while the count is below 101, so 91
                // more follow the first ten; after that every new strip is the boundary prefab.
                if (landParcelNum < 101)
                {
                    CreateLimitedLandParcel(1);
                    DeleteLandParcel();

                    landParcelNum++;
                }
                else
                {
                    CreateBoundaryLandParcel();
                    DeleteLandParcel();
                }
            }
        }
    }

    /// <summary>
    /// Lowers the animator's RoleOneRun from 1 toward -1 in steps of 0.1, one step per wait of at
    /// least 0.015 s, which makes about twenty steps.
    /// </summary>
    public IEnumerator RoleStopControl()
    {
        float roleRunFloat = 1;
        while (roleRunFloat > -1)
        {
            roleRunFloat -= 0.1f;
            yield return new WaitForSeconds(0.015f);

            currrentRole.transform.GetChild(0).GetComponent<Animator>().SetFloat("RoleOneRun", roleRunFloat);
        }
    }

    /// <summary>
    /// Reverse ramp that raises RoleOneRun from -1 toward 1 in the same way.
    /// </summary>
    public IEnumerator RoleMoveControl()
    {
        float roleRunFloat = -1;
        while (roleRunFloat < 1)
        {
            roleRunFloat += 0.1f;
            yield return new WaitForSeconds(0.015f);

            currrentRole.transform.GetChild(0).GetComponent<Animator>().SetFloat("RoleOneRun", roleRunFloat);
        }
    }

    /// <summary>
    /// Pausing and resuming only set Time.timeScale; WaitForSeconds coroutines and the clock in
    /// Update stop along with it.
    /// </summary>
    public void GamePause()
    {
        Time.timeScale = 0;
    }

    public void GameContinue()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Stores the highest tier reached for a level key; a lower result never overwrites a higher
    /// one, so a tier 2 after a stored 3 leaves 3.
    /// </summary>
    void GameSettlement(string levelStr, int levelNum)
    {
        if (PlayerPrefs.HasKey(levelStr))
        {
            int storedLevel = PlayerPrefs.GetInt(levelStr);
            if (storedLevel < levelNum)
            {
                PlayerPrefs.SetInt(levelStr, levelNum);
            }
        }
        else
        {
            PlayerPrefs.SetInt(levelStr, levelNum);
        }
    }

    //前提是两个系统进行的是同样的关卡，然后根据具体的情况建立一定的刺激关联，此方法用来处理环境系统的影响关系
    void EnvironmentSystemAffect(string playerPrefsStr, int multipleRalation)
    {
        // Caps the stored value at 0.22 - multipleRalation × 0.009166666 and lowers it only when
        // it is above that cap; 12 gives 0.11 and 24 gives about 0. A missing key is seeded with
        // 0.22 without applying the cap.
        if (PlayerPrefs.HasKey(playerPrefsStr))
        {
            float storedValue = PlayerPrefs.GetFloat(playerPrefsStr);
            if (storedValue > 0.22f - multipleRalation * 0.009166666f)
            {
                PlayerPrefs.SetFloat(playerPrefsStr, 0.22f - multipleRalation * 0.009166666f);
            }
        }
        else
        {
            PlayerPrefs.SetFloat(playerPrefsStr, 0.22f);
        }
    }

    //前提是两个系统进行的是同样的关卡，然后根据具体的情况建立一定的刺激关联，此方法用来处理天空盒环境影响关系
    void EnvironmentSkyBoxAffect(string playerPrefsStr, int multipleRalation)
    {
        // Raises the stored value to at least 40 + multipleRalation × 4.5833335, so 12 gives 95; a
        // missing key is seeded with 40 without the multiplier.
        if (PlayerPrefs.HasKey(playerPrefsStr))
        {
            float storedValue = PlayerPrefs.GetFloat(playerPrefsStr);

            if (storedValue < 40f + multipleRalation * 4.5833335f)
            {
                PlayerPrefs.SetFloat(playerPrefsStr, 40f + multipleRalation * 4.5833335f);
            }
        }
        else
        {
            PlayerPrefs.SetFloat(playerPrefsStr, 40f);
        }
    }

    /// <summary>
    /// Settles the run by scene and always ends by dimming the background and pausing. For 煤炭发电厂
    /// the score is seconds left plus five per fragment: 70 s and 10 fragments give 120, tier 3 and
    /// 200 gold, while 40 s and 4 fragments give 60, tier 2 and 100 gold. The best score is updated
    /// afterwards.
    /// </summary>
    public void GameOver(AdventureScene type)
    {
        switch (type)
        {
            case AdventureScene.煤炭发电厂:
                //关卡结束时 游戏得分
                gameScore = timeRemaining + scrollFragmentsNum * 5;

                if (gameScore >= 120)
                {
                    technologyCoalText.text = "3" + "级";
                    ABoardGameGoldText.text = awardGoldArrayCoal[2].ToString();
                    GoldController(awardGoldArrayCoal[2]);
                    ABoardGameGameScore.text = gameScore.ToString();

                    //存储该局游戏的基本信息
                    GameSettlement("MeiTanFaDianChangLevel", 3);
                }
                else if (gameScore >= 60)
                {
                    technologyCoalText.text = "2" + "级";
                    ABoardGameGoldText.text = awardGoldArrayCoal[1].ToString();
                    GoldController(awardGoldArrayCoal[1]);
                    ABoardGameGameScore.text = gameScore.ToString();

                    GameSettlement("MeiTanFaDianChangLevel", 2);
                }
                else
                {
                    technologyCoalText.text = "1" + "级";
                    ABoardGameGoldText.text = awardGoldArrayCoal[0].ToString();
                    GoldController(awardGoldArrayCoal[0]);
                    ABoardGameGameScore.text = gameScore.ToString();

                    GameSettlement("MeiTanFaDianChangLevel", 1);
                }

                RoleMaxGameScore();

                break;
            // Forest tiers come from distance alone; below 400 no label, gold or tier is set.
            case AdventureScene.森林:
                if (curDistance >= 1500)
                {
                    ABoardGameCurDistance.text = curDistance.ToString();
                    technologyForestText.text = "3" + "级";
                    awardGoldText.text = awardGoldArrayForest[2].ToString();
                    GoldController(awardGoldArrayForest[2]);

                    GameSettlement("ForestLevel", 3);
                }
                else if (curDistance >= 800)
                {
                    ABoardGameCurDistance.text = curDistance.ToString();
                    technologyForestText.text = "2" + "级";
                    awardGoldText.text = awardGoldArrayForest[1].ToString();
                    GoldController(awardGoldArrayForest[1]);

                    GameSettlement("ForestLevel", 2);
                }
                else if (curDistance >= 400)
                {
                    ABoardGameCurDistance.text = curDistance.ToString();
                    technologyForestText.text = "1" + "级";
                    awardGoldText.text = awardGoldArrayForest[0].ToString();
                    GoldController(awardGoldArrayForest[0]);

                    GameSettlement("ForestLevel", 1);
                }
                break;
        }

        GrayBgControl(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Shows the failure page, dims the background, drains color from the main camera by setting
    /// ColorCorrectionCurves saturation to 0, and pauses.
    /// </summary>
    public void GameFailurePage()
    {
        if (!gameFailurePageObj.activeSelf)
        {
            gameFailurePageObj.SetActive(true);
        }
        
        GrayBgControl(true);

        Camera.main.GetComponent<ColorCorrectionCurves>().saturation = 0;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Silences the CountdownTen sound (only in 煤炭发电厂), the RoleRun sound, and the sound on any
    /// child of the role tagged as one of the three prop effects.
    /// </summary>
    void CloseAudioSource()
    {
        if (adventureLevelType == AdventureLevelType.煤炭发电厂)
        {
            AudioSourceControl(GameObject.Find("/MusicAndSound/CountdownTen").GetComponent<AudioSource>());
        }

        AudioSourceControl(GameObject.Find("/MusicAndSound/RoleRun").GetComponent<AudioSource>());

        if (currrentRole != null)
        {
            foreach (Transform item in currrentRole.transform)
            {
                if (item.tag.Equals("WuDiFangHuEffect") || item.tag.Equals("HuDunEffect") || item.tag.Equals("FengDeZhuFuEffect"))
                {
                    if (item.GetComponent<AudioSource>().isPlaying)
                    {
                        item.GetComponent<AudioSource>().Stop();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops the source only when it exists, is enabled and is playing; the bool check on a Unity
    /// object also treats a destroyed one as absent.
    /// </summary>
    void AudioSourceControl(AudioSource audioSource)
    {
        if (audioSource)
        {
            if (audioSource.enabled)
            {
                if (audioSource.isPlaying)
                {
                    audioSource.Stop();
                }
            }
        }
    }

    /// <summary>
    /// A first failure pauses the run behind firstFailurePage instead of ending it; the page stays
    /// until CloseOnFirstFailurePage hands over to the regular failure page.
    /// </summary>
    void BlockScript_OnFirstFailure()
    {
        CloseAudioSource();

        PlayerController.my.isCanMove = false;

        GrayBgControl(true);

        if (firstFailurePageObj)
        {
            firstFailurePageObj.SetActive(true);
        }

        ClosePropUI(false);

        Time.timeScale = 0;
    }

    public void CloseOnFirstFailurePage()
    {
        if (firstFailurePageObj)
        {
            firstFailurePageObj.SetActive(false);
        }

        GameFailurePage();
    }

    //动态创建限定数量的地块预设物
    void CreateLimitedLandParcel(int landParcleCount)
    {
        string lastName = string.Empty;
        int poolType = -1;

        while (landParcleCount > 0)
        {
            landParcleCount--;

            //随机选择一种地形预设物
            int rand = UnityEngine.Random.Range(0, lanesList.Count);
            // poolType records which array rand indexes: 0 forest, 1 coal, 2 lanesList.
            // Instantiation must read from that same array.
            poolType = 2;

            string name = lanesList[rand].laneTrans.name;

            // lastName is local, so repeats are prevented only within one call. Single-strip
            // calls from Update can place the same strip twice in a row. A pool made of one name
            // would loop forever here.
            while (name.Equals(lastName))
            {
                // A repeat drawn from the current mode's style array is redrawn from that same
                // array; any other repeat is redrawn from the whole pool.
                if (adventureLevelType == AdventureLevelType.无尽模式 && IsBePartOfForestOrCoalObj(name))
                {
                    rand = UnityEngine.Random.Range(0, forestObjs.Length);
                    name = forestObjs[rand].gameObject.name;
                    poolType = 0;
                }
                else if (adventureLevelType == AdventureLevelType.煤炭发电厂 && IsBePartOfForestOrCoalObj(name))
                {
                    rand = UnityEngine.Random.Range(0, coalObjs.Length);
                    name = coalObjs[rand].gameObject.name;
                    poolType = 1;
                }
                else
                {
                    rand = UnityEngine.Random.Range(0, lanesList.Count);
                    name = lanesList[rand].laneTrans.name;
                    poolType = 2;
                }
            }

            // Each strip is placed at z laneInitPos under landParcleParentTrans and joins the
            // queue, so DeleteLandParcel can later remove strips in creation order.
            if (adventureLevelType == AdventureLevelType.无尽模式 && poolType == 0)
            {
                GameObject landParcel = Instantiate(forestObjs[rand], new Vector3(0, 0, laneInitPos), Quaternion.identity) as GameObject;
                landParcel.transform.parent = landParcleParentTrans;
                laneQueueObj.Enqueue(landParcel);
            }
            else if (adventureLevelType == AdventureLevelType.煤炭发电厂 && poolType == 1)
            {
                GameObject landParcel = Instantiate(coalObjs[rand], new Vector3(0, 0, laneInitPos), Quaternion.identity) as GameObject;
                landParcel.transform.parent = landParcleParentTrans;
                laneQueueObj.Enqueue(landParcel);
            }
            else
            {
                //然后在适当的位置生成随机出来的地形预设物
                GameObject landParcel = Instantiate(lanesList[rand].laneTrans, new Vector3(0, 0, laneInitPos), Quaternion.identity) as GameObject;
                landParcel.transform.parent = landParcleParentTrans;
                laneQueueObj.Enqueue(landParcel);
            }

            lastName = name;

            // The next strip goes one laneWidth further along negative z.
            laneInitPos -= laneWidth;
        }
    }

    //动态创建表示地块边界的预设物
    void CreateBoundaryLandParcel()
    {
        // Places a boundary strip exactly like a regular one, so the queue and the spacing stay
        // the same.
        GameObject landParcel = Instantiate(laneObj, new Vector3(0, 0, laneInitPos), Quaternion.identity) as GameObject;
        landParcel.transform.parent = landParcleParentTrans;
        laneQueueObj.Enqueue(landParcel);
        laneInitPos -= laneWidth;
    }

    /// <summary>
    /// Destroys the oldest queued strip and drops it from the queue, and the first call also hides
    /// homePositionObj. It is called right after each creation, so the queue length stays constant.
    /// </summary>
    void DeleteLandParcel()
    {
        if (homePositionObj.activeSelf)
        {
            homePositionObj.SetActive(false);
        }

        Destroy(laneQueueObj.Peek());
        laneQueueObj.Dequeue();
    }

    /// <summary>
    /// Tells whether a prefab name belongs to the style array of the current level type, matching
    /// by name; any other level type always gets false.
    /// </summary>
    bool IsBePartOfForestOrCoalObj(string name)
    {
        if (adventureLevelType == AdventureLevelType.无尽模式)
        {
            for (int i = 0; i < forestObjs.Length; i++)
            {
                if (name.Equals(forestObjs[i].name))
                {
                    return true;
                }
            }
        }
        else if (adventureLevelType == AdventureLevelType.煤炭发电厂)
        {
            for (int i = 0; i < coalObjs.Length; i++)
            {
                if (name.Equals(coalObjs[i].name))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool isAlreadyFailure;

    /// <summary>
    /// Maps the id to PropKind and uses the first active prop data object of that type found in the
    /// scene. An id outside the three cases leaves currentProp as it was, so the last prop found is
    /// used again.
    /// </summary>
    public void UseProp(int propId)
    {
        switch ((PropKind)propId)
        {
            case PropKind.风的祝福:
                currentProp = FindObjectOfType<PropDataFengDeZhuFu>();
                break;
            case PropKind.护盾:
                currentProp = FindObjectOfType<PropDataHuDun>();
                break;
            case PropKind.无敌防护:
                currentProp = FindObjectOfType<PropDataWuDiFangHu>();
                break;
        }

        if (currentProp != null)
        {
            currentProp.UseProp();
        }
        else
        {
            Debug.Log("出错了吗？？？");
        }
    }

    /// <summary>
    /// Adds gold to the stored total. The very first award also adds 2000, so a first award of 50
    /// stores 2050; after that, a stored 2050 plus 100 becomes 2150.
    /// </summary>
    public void GoldController(int goldNum)
    {
        if (PlayerPrefs.HasKey("GameGold"))
        {
            gold = PlayerPrefs.GetInt("GameGold");
            gold += goldNum;
            PlayerPrefs.SetInt("GameGold", gold);
        }
        else
        {
            PlayerPrefs.SetInt("GameGold", goldNum + 2000);
        }
    }

    /// <summary>
    /// Returns the stored gold, falling back to the gold field, which stays 0 until GoldController
    /// has read the total.
    /// </summary>
    public int GetGoldNum()
    {
        return PlayerPrefs.GetInt("GameGold", gold);
    }

    /// <summary>
    /// Starts play by setting gameStart and resetting the tick reference, so the first second
    /// counts from now and not from scene load.
    /// </summary>
    public void TimeController()
    {
        gameStart = true;
        currentTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Keeps the best 煤炭发电厂 score; GetInt returns 0 when no best is stored.
    /// </summary>
    public void RoleMaxGameScore()
    {
        if (gameScore > PlayerPrefs.GetInt("MaxGameScore"))
        {
            PlayerPrefs.SetInt("MaxGameScore", gameScore);
        }
    }

    /// <summary>
    /// Adds to the fragment count that GameOver turns into score.
    /// </summary>
    public void ScrollFragmentsCounter(int num)
    {
        scrollFragmentsNum += num;
    }

    /// <summary>
    /// Only logs a message.
    /// </summary>
    public void Share()
    {
        Debug.Log("分享");
    }
}
