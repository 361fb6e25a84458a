/*
 * Runs a two-role selection screen. A horizontal mouse drag or single-finger swipe that does not
 * begin or end over a UI-layer collider tweens both role objects between fixed local positions. A
 * coroutine then swaps the visible buttons and decides which role spins and runs. Ownership and
 * choice live in PlayerPrefs: GameGold holds the coins BuyRole spends, PayMoney marks the second
 * role as bought, and SetRoleOne and SetRoleTwo each write their own flag and delete the other's.
 * BtnSetStateJudge reads those flags to pick which child of the visible free or use button shows,
 * and runs on enable and after each switch.
 */
using UnityEngine;
using System.Collections;

public class RoleSelectControl : MonoBehaviour {

    /// <summary>
    /// Screen position where the current press began; it is reset to zero after each release so
    /// every drag is measured from its own start.
    /// </summary>
    private Vector3 startPos;
    private Vector3 endPos;
    /// <summary>
    /// Reused by RayCastJudge for each cast; only the layer of the first hit is read.
    /// </summary>
    private RaycastHit hit;
    private Ray ray;
    public Camera cam;

    /// <summary>
    /// Position tweens for the two role objects; AnimationControl(bool) retargets and replays both
    /// together.
    /// </summary>
    public TweenPosition roleOne;
    public TweenPosition roleTwo;

    public Animator roleOneAnim;
    public Animator roleTwoAnim;

    public GameObject freeBtn;
    public GameObject payMoneyBtn;
    private bool isChangeBtn = false;

    public GameObject goldNotEnoughTip;
    public GameObject buySuccessTip;
    public GameObject setSuccessTip;
    public GameObject useBtn;

    //gold number need to cost
    public int rolePrice=10000;

    private Vector3 touchPos;

    public bool isRaycastNGUI;

    public UILabel gameGoldNumText;
    /// <summary>
    /// Enabled while the coin label counts down, disabled when the count reaches its target.
    /// </summary>
    public TweenScale goldIcon;

    /// <summary>
    /// Runs each time the panel is shown: seeds the default selection once, poses the roles, shows
    /// the coin count (0 when GameGold is missing, GetInt's default) and refreshes the button
    /// children.
    /// </summary>
    void OnEnable()
    {
        //firstly updata , select free role set default
        if (!PlayerPrefs.HasKey("FirstSetRoleSet"))
        {
            // FirstSetRoleSet guards this block, so RoleOneSetSuccess is preset only on the first
            // enable or after every key has been deleted, which makes the free role the default
            // choice.
            PlayerPrefs.SetString("FirstSetRoleSet", "Yes");
            PlayerPrefs.SetString("RoleOneSetSuccess", "Yes");
        }

        RoleInit();

        gameGoldNumText.text = PlayerPrefs.GetInt("GameGold").ToString();

        BtnSetStateJudge();
    }

    /// <summary>
    /// Picks the shown role from roleOne's world x. When it equals 46.1, the x of the front
    /// position that both tweens send the shown role to, roleOne runs and spins and roleTwo stops;
    /// any other value gives the reverse. The float comparison is exact.
    /// </summary>
    void RoleInit()
    {
        //show free role
        if (roleOne.transform.position.x == 46.1f)
        {
            roleOneAnim.SetFloat("RoleOneRun", 1);
            roleOneAnim.transform.parent.GetComponent<TweenRotation>().enabled = true;

            roleTwoAnim.SetFloat("RoleOneRun", -1);
            roleTwoAnim.transform.parent.GetComponent<TweenRotation>().enabled = false;
            // The stopped role's parent is turned to a fixed 45-degree yaw, because disabling its
            // rotation tween leaves it at whatever angle it had reached.
            roleTwoAnim.transform.parent.rotation = Quaternion.Euler(0, 45, 0);
        }
        //show pay money role
        else
        {
            roleOneAnim.SetFloat("RoleOneRun", -1);
            roleOneAnim.transform.parent.GetComponent<TweenRotation>().enabled = false;
            roleOneAnim.transform.parent.rotation = Quaternion.Euler(0, 45, 0);

            roleTwoAnim.SetFloat("RoleOneRun", 1);
            roleTwoAnim.transform.parent.GetComponent<TweenRotation>().enabled = true;
        }
    }

    void Start()
    {
        startPos = Vector3.zero;
        endPos = Vector3.zero;

        
    }

    bool doOnce = false;
    void Update()
    {

        // Only on the first frame, after OnEnable's RoleInit, roleOne's run parameter is forced to
        // 1.
        if (!doOnce)
        {
            doOnce = true;
            roleOneAnim.SetFloat("RoleOneRun", 1);
        }

        if (Input.GetKeyDown(KeyCode.F1))
        {
            // F1 deletes every PlayerPrefs key, including gold, purchase and selection.
            PlayerPrefs.DeleteAll();
        }
        //pc mouse drag
        if (Input.GetMouseButtonDown(0))
        {
            // A press over a UI collider returns before startPos is recorded, and the return also
            // skips the touch branch for this frame.
            if (RayCastJudge())
            {
                return;
            }
            startPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            endPos = Input.mousePosition;
            // Dragging right (end x greater than start x) calls AnimationControl(true) and
            // dragging left calls false; equal x, a plain click, does neither. For example, start
            // 300 and end 520 plays the rightward tween.
            if (endPos.x > startPos.x)
            {
                if(RayCastJudge())
                {
                    return;
                }
                AnimationControl(true);
            }
            if (endPos.x < startPos.x)
            {
                if (RayCastJudge())
                {
                    return;
                }
                AnimationControl(false);
            }
            startPos = Vector3.zero;
            endPos = Vector3.zero;
        }

        //mobile drag
        if (Input.touchCount == 1)
        {
            // Only single-finger touches count, and they use the same startPos and endPos fields
            // as the mouse path.
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                if (RayCastJudge())
                {
                    return;
                }
                startPos = Input.touches[0].position;
            }
            // The swipe is judged when the touch ends.
            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                endPos = Input.touches[0].position;
                if (endPos.x > startPos.x)
                {
                    if (RayCastJudge())
                    {
                        return;
                    }
                    AnimationControl(true);
                }
                if (endPos.x < startPos.x)
                {
                    if (RayCastJudge())
                    {
                        return;
                    }
                    AnimationControl(false);
                }
                startPos = Vector3.zero;
                endPos = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Casts from the camera through Input.mousePosition on both the mouse and touch paths. Returns
    /// true only when the first collider hit is on layer 5, Unity's built-in UI layer; no hit, or a
    /// hit on any other layer, gives false.
    /// </summary>
    private bool RayCastJudge()
    {
        ray = cam.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.gameObject.layer == 5)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        
    }
    /// <summary>
    /// Moves both roles from their current local positions to fixed ends over 1 s. true sends
    /// roleOne to the front position (46.1, 24.6, -16.8) and roleTwo to (-0.05, 0, 0). false sends
    /// roleTwo to the front position and roleOne to (62.33, 0, -58.6).
    /// </summary>
    private void AnimationControl(bool direction)
    {
        roleOne.enabled = true;
        roleTwo.enabled = true;

        roleOne.style = UITweener.Style.Once;
        roleTwo.style = UITweener.Style.Once;

        //from right to left
        if (direction)
        {
            roleOne.from = new Vector3(roleOne.transform.localPosition.x, roleOne.transform.localPosition.y, roleOne.transform.localPosition.z);
            roleOne.to = new Vector3(46.1f, 24.6f, -16.8f);

            roleTwo.from = new Vector3(roleTwo.transform.localPosition.x, roleTwo.transform.localPosition.y, roleTwo.transform.localPosition.z);
            roleTwo.to = new Vector3(-0.05f, 0, 0);
        }
        //from left to right
        else
        {
            roleOne.from = new Vector3(roleOne.transform.localPosition.x, roleOne.transform.localPosition.y, roleOne.transform.localPosition.z);
            roleOne.to = new Vector3(62.33f, 0, -58.6f);

            roleTwo.from = new Vector3(roleTwo.transform.localPosition.x, roleTwo.transform.localPosition.y, roleTwo.transform.localPosition.z);
            roleTwo.to = new Vector3(46.1f, 24.6f, -16.8f);

        }
        // ResetToBeginning after the new from and to restarts each tween at its new start, so a
        // drag made while a tween is running continues from the current spot; style Once stops
        // each play at its end.
        roleOne.ResetToBeginning();
        roleTwo.ResetToBeginning();

        roleOne.duration = 1.0f;
        roleTwo.duration = 1.0f;

        roleOne.Play();
        roleTwo.Play();

        // Button, spin and run updates are deferred to changBtn rather than done here.
        StartCoroutine(changBtn(direction));
    }
    //control switch button during selecting
    IEnumerator changBtn(bool direction)
    {
        // Waits 0.8 s, which is before the 1 s tweens finish. The position tests below therefore
        // read roleOne partway along its path, unless it already sat at that tween's end.
        yield return new WaitForSeconds(0.8f);

        if (!direction)
        {
            //set pay money role state
            if (roleOne.transform.localPosition != new Vector3(46.1f, 24.6f, -16.8f))
            {
                if (freeBtn.gameObject.activeSelf)
                {
                    freeBtn.gameObject.SetActive(false);
                }
                if (!payMoneyBtn.gameObject.activeSelf)
                {
                    payMoneyBtn.gameObject.SetActive(true);
                }
            }
            //judge if role has bought or not
            BtnUpdate();

            // roleTwo starts spinning and running and roleOne stops.
            AnimationControl(roleTwo.gameObject, true);
            AnimationControl(roleOne.gameObject, false);
        }
        else
        {
            // Rightward drag brings roleOne forward: unless roleOne is already at its rear
            // position, the free button replaces the pay button.
            if (roleOne.transform.localPosition != new Vector3(62.33f, 0, -58.6f))
            {
                //set free role state
                if (!freeBtn.gameObject.activeSelf)
                {
                    freeBtn.gameObject.SetActive(true);
                }
                if (payMoneyBtn.gameObject.activeSelf)
                {
                    payMoneyBtn.gameObject.SetActive(false);
                }

            }

            AnimationControl(roleTwo.gameObject, false);
            AnimationControl(roleOne.gameObject, true);
        }

        // Runs last so the children of whichever button ended up visible match the saved
        // selection.
        BtnSetStateJudge();
    }

    //set success
    public void SetSuccess()
    {
        TipFunc(setSuccessTip);
    }
    //button func
    public void SetRoleOne()
    {
        // Stores RoleId 0 and leaves RoleOneSetSuccess as the only set flag by deleting
        // RoleTwoSetSuccess; BtnSetStateJudge reads these flags.
        PlayerPrefs.SetInt("RoleId", 0);
        PlayerPrefs.SetString("RoleOneSetSuccess", "Yes");
        if (PlayerPrefs.HasKey("RoleTwoSetSuccess"))
        {
            PlayerPrefs.DeleteKey("RoleTwoSetSuccess");
        }
    }
    public void SetRoleTwo()
    {
        // Mirror of SetRoleOne for RoleId 1 and RoleTwoSetSuccess.
        PlayerPrefs.SetInt("RoleId", 1);
        PlayerPrefs.SetString("RoleTwoSetSuccess", "Yes");
        if (PlayerPrefs.HasKey("RoleOneSetSuccess"))
        {
            PlayerPrefs.DeleteKey("RoleOneSetSuccess");
        }
    }
    //buy func
    public void BuyRole()
    {
        // Without a GameGold key the purchase fails and the key is created with value 0.
        if(PlayerPrefs.HasKey("GameGold"))
        {
            int gameGoldNum = PlayerPrefs.GetInt("GameGold");
            // Spends only when the gold covers the full price. For example, 25000 at price 10000
            // saves 15000 while the label counts down from 25000, and 9999 shows the not-enough
            // tip and changes nothing.
            if(gameGoldNum>=rolePrice)
            {
                // The count-down receives its start and end values up front, so it runs alongside
                // while the deduction below is saved immediately.
                StartCoroutine(NumTextDynamicDecrease(gameGoldNum, (gameGoldNum-rolePrice),gameGoldNumText));
                
                gameGoldNum -= rolePrice;

                PlayerPrefs.SetInt("GameGold", gameGoldNum);

                if(payMoneyBtn.activeSelf)
                {
                    payMoneyBtn.SetActive(false);
                }
                if(!useBtn.activeSelf)
                {
                    useBtn.SetActive(true);
                }

                TipFunc(buySuccessTip);

                // BtnUpdate checks PayMoney to treat the second role as owned.
                PlayerPrefs.SetString("PayMoney", "YES");
            }
            else
            {
                TipFunc(goldNotEnoughTip);
            }
        }
        else
        {
            PlayerPrefs.SetInt("GameGold", 0);
            TipFunc(goldNotEnoughTip);
        }
    }
    /// <summary>
    /// Counts the label down to targetNum without going below it, keeping goldIcon's tween enabled
    /// during the count. If primaryNum is not above targetNum, the loop is skipped and the icon is
    /// simply disabled.
    /// </summary>
    IEnumerator NumTextDynamicDecrease(int primaryNum,int targetNum,UILabel gameGoldText)
    {
        while (primaryNum > targetNum)
        {
            // Steps by rolePrice / 100, at least 1, for example 100 gold per tick at a price of
            // 10000, which is about 100 ticks. The last tick stops at the target.
            primaryNum = Mathf.Max(primaryNum - Mathf.Max(rolePrice / 100, 1), targetNum);
            gameGoldText.text = primaryNum.ToString();

            goldIcon.enabled = true;

            // A wait this short still yields at least one frame, so one step shows per frame; 100
            // steps take about 100 frames.
            yield return new WaitForSeconds(0.0005f);
            
        }
        goldIcon.enabled = false;
    }

    //wrap up tip func
    void TipFunc(GameObject obj)
    {
        // Unity's object truth test skips a null or destroyed tip.
        if (obj)
        {
            if (!obj.activeSelf)
            {
                obj.SetActive(true);
            }
            // Each call restarts the tip's slide-up from y -265.88 to -220.3, so the tip object
            // must carry a TweenPosition.
            obj.GetComponent<TweenPosition>().from = new Vector3(3, -265.88f, 0);
            obj.GetComponent<TweenPosition>().to = new Vector3(3, -220.3f, 0);
            obj.GetComponent<TweenPosition>().ResetToBeginning();
            obj.GetComponent<TweenPosition>().Play();
            
            // TipDisappear deactivates the tip one second later.
            StartCoroutine(TipDisappear(obj));
        }
    }
    //tip disappear auto
    IEnumerator TipDisappear(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        if(obj.activeSelf)
        {
            obj.SetActive(false);
        }
    }

    //switch button state
    void BtnUpdate()
    {
        //second role has setted, show the switch button
        if (PlayerPrefs.HasKey("PayMoney"))
        {
            // Owned: the use button replaces the pay button and roleTwo spins and runs. Not owned:
            // the pay button shows and the use button is hidden.
            if (payMoneyBtn.activeSelf)
            {
                payMoneyBtn.SetActive(false);
            }
            if (!useBtn.activeSelf)
            {
                useBtn.SetActive(true);
            }

            AnimationControl(roleTwo.gameObject,true);
        }
        else
        {
            if (!payMoneyBtn.activeSelf)
            {
                payMoneyBtn.SetActive(true);
            }
            if (useBtn.activeSelf)
            {
                useBtn.SetActive(false);
            }
        }

        // changBtn calls BtnSetStateJudge again right after this on every leftward switch.
        BtnSetStateJudge();
    }
    //控制按钮状态
    public void BtnSetStateJudge()
    {
        // When the free button is visible, the use button is hidden and the free button shows
        // child 1 if RoleOneSetSuccess exists, otherwise child 0. This check runs first, so if
        // both buttons were visible the use button is already off before its own check.
        if (freeBtn.activeSelf)
        {
            useBtn.SetActive(false);
            if (PlayerPrefs.HasKey("RoleOneSetSuccess"))
            {
                if (freeBtn.transform.GetChild(0).gameObject.activeSelf)
                {
                    freeBtn.transform.GetChild(0).gameObject.SetActive(false);
                }
                if (!freeBtn.transform.GetChild(1).gameObject.activeSelf)
                {
                    freeBtn.transform.GetChild(1).gameObject.SetActive(true);
                }
            }
            else
            {
                if (!freeBtn.transform.GetChild(0).gameObject.activeSelf)
                {
                    freeBtn.transform.GetChild(0).gameObject.SetActive(true);
                }
                if (freeBtn.transform.GetChild(1).gameObject.activeSelf)
                {
                    freeBtn.transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
        // Same rule for the use button, driven by RoleTwoSetSuccess; each button needs at least
        // two children.
        if (useBtn.activeSelf)
        {
            freeBtn.SetActive(false);
            if (PlayerPrefs.HasKey("RoleTwoSetSuccess"))
            {
                if (useBtn.transform.GetChild(0).gameObject.activeSelf)
                {
                    useBtn.transform.GetChild(0).gameObject.SetActive(false);
                }
                if (!useBtn.transform.GetChild(1).gameObject.activeSelf)
                {
                    useBtn.transform.GetChild(1).gameObject.SetActive(true);
                }
            }
            else
            {
                if (!useBtn.transform.GetChild(0).gameObject.activeSelf)
                {
                    useBtn.transform.GetChild(0).gameObject.SetActive(true);
                }
                if (useBtn.transform.GetChild(1).gameObject.activeSelf)
                {
                    useBtn.transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
    }

    //role switch
    private void AnimationControl(GameObject obj,bool isActivity)
    {
        // Only direct children tagged Role change: their TweenRotation follows isActivity, and the
        // Animator on their own first child gets RoleOneRun 1 when active and -1 when not.
        foreach(Transform child in obj.transform)
        {
            if (child.gameObject.tag.Equals("Role"))
            {
                child.gameObject.GetComponent<TweenRotation>().enabled = isActivity;
                if(isActivity)
                {
                    child.gameObject.transform.GetChild(0).GetComponent<Animator>().SetFloat("RoleOneRun", 1f);
                }
                else
                {
                    child.gameObject.transform.GetChild(0).GetComponent<Animator>().SetFloat("RoleOneRun", -1f);
                }
            }
        }
    }

}
