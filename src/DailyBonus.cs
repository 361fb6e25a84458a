/*
 * Starts the main scene. It saves today's UTC day as the login day, shows the new-player guide on
 * the first visit, and otherwise offers a daily reward. A reward is offered when no exit day is
 * saved yet or when the saved exit day differs from today; OnDestroy and OnApplicationQuit save
 * the exit day. The offer shows one of three random reward children, whose buttons call a
 * GetReward wrapper that adds one to a per-prop count in PlayerPrefs; GetRewardSuccessTip then
 * shrinks and fades the panel away. Closing the guide runs the same reward check.
 */
using UnityEngine;

using System.Collections;

public class DailyBonus : MonoBehaviour {

    //登陆和退出时间
    private int loginDataDay, backDataDay;
    //是否已经领取奖励
    private bool isHaveReceived = false;


    /// <summary>
    /// When set in the inspector, Awake erases all PlayerPrefs, including the keys used by the
    /// other scripts.
    /// </summary>
    public bool isClearLoginBack = false;
    public GameObject dailyBonusObj , getRewardSuccessTip,PreventCollisionsObj,newGuideObj,meiTanFaDianZhanObj;


    void Awake()
    {
        if (isClearLoginBack)
        {
            PlayerPrefs.DeleteAll();
        }
    }

	// Use this for initialization
	void Start () {
       
       //记录用户登陆的时间
       TimeRecord(true);
       // On the first visit the guide takes the place of the reward offer, and the reward check
       // waits until CloseNewGuide.
       if(!PlayerPrefs.HasKey("NewGuideMainScene")){
           
           PlayerPrefs.SetString("NewGuideMainScene","YES");
           if(!newGuideObj.activeSelf){
              newGuideObj.SetActive(true);
              if(PreventCollisionsObj!=null){
                 PreventCollisionsObj.SetActive(true);
              }     
           }
       }else{
          ReceiveBonus();
       }
	}
	
	// Update is called once per frame
	void Update () {
	   
	}


    //退出关闭时调用，记录用户退出游戏的时间
    void OnDestroy()
    {
        TimeRecord(false);
    }

    void OnApplicationQuit()
    {
        TimeRecord(false);
    }


    void TimeRecord(bool loginOrBack)
    {
        if (loginOrBack)
        {
            // Only the day of the month is kept, for example 15 for the 15th, not the full date.
            loginDataDay = System.DateTime.UtcNow.Day;
            PlayerPrefs.SetInt("LoginDataDay", loginDataDay);
        }
        else
        {
            backDataDay = System.DateTime.UtcNow.Day;
            PlayerPrefs.SetInt("BackDataDay", backDataDay);
        }
    }
    bool IsCanReceiveBonus()
    {
        // If no exit has ever been saved, this counts as a new day, and today is saved so that the
        // key exists.
        if (!PlayerPrefs.HasKey("BackDataDay"))
        {
            backDataDay = System.DateTime.UtcNow.Day;
            PlayerPrefs.SetInt("BackDataDay", backDataDay);
            return true;
        }
       
        
            // Start has just written LoginDataDay, so this compares today with the day of the last
            // exit. Example: exit on the 14th and return on the 15th gives 15 != 14, so a bonus;
            // exit and return both on the 15th gives none.
            loginDataDay = PlayerPrefs.GetInt("LoginDataDay");
            backDataDay = PlayerPrefs.GetInt("BackDataDay");
        
        if (loginDataDay != backDataDay)
        {
           
            return true;
        }
        return false;
    }


    //判定是否能获得每日道具
    void ReceiveBonus()
    {

        if (IsCanReceiveBonus())
        {

            if(PreventCollisionsObj!=null){
                PreventCollisionsObj.SetActive(true);
            }
            

            if (dailyBonusObj)
            {
                if(!dailyBonusObj.transform.parent.gameObject.activeSelf){
                  dailyBonusObj.transform.parent.gameObject.SetActive(true);
                }

                // The integer Random.Range excludes its maximum, so the index is 0, 1 or 2, and
                // dailyBonusObj needs at least three children.
                int rewardIndex = Random.Range(0, 3);

                if(!dailyBonusObj.transform.GetChild(rewardIndex).gameObject.activeSelf){
                   dailyBonusObj.transform.GetChild(rewardIndex).gameObject.SetActive(true);
                }
            }
           
        }
    }

    public void FengDeZhuFuGetReward()
    {
        // Ids are FengDeZhuFu 1, HuDun 2, WuDiFangHu 3, saved under "Prop" + id.
        GetReward(1);
    }


    public void HuDunGetReward()
    {
        GetReward(2);
    }

    public void WuDiFangHuGetReward()
    {
        GetReward(3);
    }

    public void GetReward(int propId)
    {

        // Example: Prop2 saved as 4 becomes 5; a missing key starts at 1.
        if(PlayerPrefs.HasKey("Prop"+propId)){
            int propNum = PlayerPrefs.GetInt("Prop" +propId);
            propNum += 1;
            PlayerPrefs.SetInt("Prop" + propId, propNum);
        }else{
            PlayerPrefs.SetInt("Prop" + propId, 1);
        }

    }

    public void GetRewardSuccessTip()
    {
        if (!getRewardSuccessTip.activeSelf)
        {
            getRewardSuccessTip.SetActive(true);
        }

        StartCoroutine(TweenScaleControl());

    }

    IEnumerator TweenScaleControl()
    {
        // The wait lets the success tip show before the panel shrinks to 0.2 scale and fades out
        // over 0.5 s.
        yield return new WaitForSeconds(0.9f);
        
        if(dailyBonusObj){
            
            dailyBonusObj.transform.parent.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
            dailyBonusObj.transform.parent.GetComponent<TweenScale>().to = new Vector3(0.2f, 0.2f, 0.2f);
            dailyBonusObj.transform.parent.GetComponent<TweenScale>().duration = 0.5f;
            dailyBonusObj.transform.parent.GetComponent<TweenScale>().ResetToBeginning();
            dailyBonusObj.transform.parent.GetComponent<TweenScale>().Play();

            dailyBonusObj.transform.parent.GetComponent<TweenAlpha>().from = 1f;
            dailyBonusObj.transform.parent.GetComponent<TweenAlpha>().to = 0f;
            dailyBonusObj.transform.parent.GetComponent<TweenAlpha>().duration = 0.5f;
            dailyBonusObj.transform.parent.GetComponent<TweenAlpha>().ResetToBeginning();
            dailyBonusObj.transform.parent.GetComponent<TweenAlpha>().Play();

        }
        
        // This 0.3 s wait is shorter than the 0.5 s tweens, so the panel is hidden before they
        // finish.
        yield return new WaitForSeconds(0.3f);
        
        if (dailyBonusObj.transform.parent.gameObject.activeSelf)
        {
            dailyBonusObj.transform.parent.gameObject.SetActive(false);
        }
        
        if(PreventCollisionsObj){
            PreventCollisionsObj.SetActive(false);
        }

        // Only the first time the reward panel closes, the meiTanFaDianZhanObj panel is shown.
        if(!PlayerPrefs.HasKey("FirstLoginZJCS")){
            PlayerPrefs.SetString("FirstLoginZJCS", "NO");

            if(!meiTanFaDianZhanObj.activeSelf){
               meiTanFaDianZhanObj.SetActive(true);
            }
        }

    }


    public void CloseNewGuide()
    {
        StartCoroutine(CloseNewGuideWindow());
        // Called right away, so the reward panel can open while the guide is still shrinking.
        ReceiveBonus();
    }

    IEnumerator CloseNewGuideWindow()
    {
       

        newGuideObj.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
        newGuideObj.GetComponent<TweenScale>().to = new Vector3(0.2951581f,0.2951581f,0.2951581f);
        newGuideObj.GetComponent<TweenScale>().duration = 0.5f;
        newGuideObj.GetComponent<TweenScale>().ResetToBeginning();
        newGuideObj.GetComponent<TweenScale>().Play();

        // Enabling TweenAlpha starts its fade using the values already set on the component.
        newGuideObj.GetComponent<TweenAlpha>().enabled = true;
        
        yield return new WaitForSeconds(0.5f);

       

    }
}
