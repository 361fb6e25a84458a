/*
 * Backs a level entry on a selection screen. Start reads an unlock flag from PlayerPrefs, then
 * shows or hides every object in levelShows and, when unlocked, lights leaf markers for the
 * current level. TipShow opens a tip on locked entries. Subclasses override SetLevel and the three
 * PM getters to supply saved progress and per-level values; the base getters return 0.
 */
using UnityEngine;

public class Level : MonoBehaviour {

    public int level = 0;
    public float PMValue = 0f;
    public string levelName;
    public GameObject[] levelShows;
    public GameObject lockTip;
    public bool isUnlocked;
    GameObject uIRootObj;
    public GameObject UITipObj;
    public GameObject PreventCollisionsObj;

    //Awake/Start/Update
    public virtual void Awake()
    {
        uIRootObj = GameObject.Find("/SelectScene/UI Root");
    }

	public virtual void Start () {
        // Must run before the branch below, because isUnlocked keeps its inspector value until
        // this call sets it.
        IsAlreadyUnlocked();
        if (isUnlocked)
        {
            foreach(GameObject levelShow in levelShows)
            {
                if (!levelShow.activeSelf)
                {
                    levelShow.SetActive(true);
                }
            }
            LevelShowControl(level);
        }
        else {
            foreach (GameObject levelShow in levelShows)
            {
                if (levelShow.activeSelf)
                {
                    levelShow.SetActive(false);
                }
            }
        }
	}

    /// <summary>
    /// Does nothing when unlocked. The scale grows from about 0.37 to about 1.23 and alpha goes
    /// from 0 to 1; UILogic.CloseUITip plays the same values in reverse.
    /// </summary>
    public virtual void TipShow() {
        if (!isUnlocked)
        {
            if (!UITipObj.activeSelf)
            {
                UITipObj.SetActive(true);
            }
            UITipObj.GetComponent<TweenScale>().from = new Vector3(0.368541f, 0.368541f, 0.368541f);
            UITipObj.GetComponent<TweenScale>().to = new Vector3(1.225077f, 1.225077f, 1.225077f);
            UITipObj.GetComponent<TweenScale>().ResetToBeginning();
            UITipObj.GetComponent<TweenScale>().Play();

            UITipObj.GetComponent<TweenAlpha>().from = 0;
            UITipObj.GetComponent<TweenAlpha>().to = 1;
            UITipObj.GetComponent<TweenAlpha>().ResetToBeginning();
            UITipObj.GetComponent<TweenAlpha>().Play();

            if (!PreventCollisionsObj.activeSelf)
            {
                PreventCollisionsObj.SetActive(true);
            }
        }
        else return;
    }

    public virtual void Update()
    {
       
    }

    public virtual void IsAlreadyUnlocked() {
        // The key is the object's name with spaces removed plus "Unlocked", so "Level 2" checks
        // "Level2Unlocked". Only the key's presence counts, not its value.
        if (PlayerPrefs.HasKey(gameObject.name.Replace(" ", string.Empty)+"Unlocked"))
        {
            isUnlocked = true;
        }
        else {
            isUnlocked = false;
        }
    }

    public virtual void SetLevel()
    {
        level = 0;
    }

    /// <summary>
    /// Branches on the level field but compares names against levelNum. Each entry's name must
    /// parse as an integer or Convert.ToInt32 throws. With levelNum 2, entries named "0" and "1"
    /// show their first child and "2" hides it. Levels below 0 or above 3 change nothing.
    /// </summary>
    public virtual void LevelShowControl(int levelNum) {
        //display 0 leaf
        if (level == 0)
        {
            foreach (GameObject levelShow in levelShows)
            {
                levelShow.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        //display 1,2,3 leaf
        else if (level == 1 || level == 2 || level == 3)
        {
            foreach (GameObject levelShow in levelShows)
            {
                if (System.Convert.ToInt32(levelShow.name) <= levelNum-1)
                {
                    levelShow.transform.GetChild(0).gameObject.SetActive(true);
                }
                else {
                    levelShow.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        else return;
    }

    public virtual float GetPMValue() {
        return 0;
    }

    public virtual float GetMaxPMValue()
    {
        return 0;
    }

    public virtual float GetMinPMValue()
    {
        return 0;
    }
}
