/*
 * Supplies a scene's pollution value from its saved upgrade level and shows the scenery group for
 * that level. Awake records an unlock entry, reads the level from the PlayerPrefs key
 * MeiTanFaDianChangLevel and switches the child groups, so the scene is arranged before any Start
 * runs. The value table falls from 0.06 at level 0 to 0.03 at level 3.
 */
using UnityEngine;

public class LevelDataMeiTanFaDianChang : Level {

    public GameObject[] groupLevels;
    private float[] meiTanFaDianChangPMValue = new float[] { 0.06f, 0.05f, 0.04f, 0.03f };


    public override void Awake()
    {
        base.Awake();
        // The key is the object name with spaces removed plus Unlocked, so "Coal Plant" gives
        // "CoalPlantUnlocked". It is written only when absent, and its value is the unchanged
        // name.
        if (!PlayerPrefs.HasKey(this.gameObject.name.Replace(" ", string.Empty) + "Unlocked"))
        {
            PlayerPrefs.SetString(this.gameObject.name.Replace(" ", string.Empty) + "Unlocked", this.gameObject.name);
        }
        SetLevel();
        EnvironmentControl(level);
    }

	public override void Start () {
        base.Start();
	}

    public override void SetLevel()
    {
        if (PlayerPrefs.HasKey("MeiTanFaDianChangLevel"))
        {
            level = PlayerPrefs.GetInt("MeiTanFaDianChangLevel");
        }
        else
        {
            level = 0;
        }
    }

    /// <summary>
    /// Only the group named exactly GroupLevel plus the level number stays active, and if no name
    /// matches, every group ends inactive; checking activeSelf first skips calls that would change
    /// nothing.
    /// </summary>
    private void EnvironmentControl(int levelNum)
    {
        foreach (GameObject go in groupLevels)
        {
            if (go.name.Equals("GroupLevel" + levelNum))
            {
                if (!go.activeSelf)
                {
                    go.SetActive(true);
                }
            }
            else
            {
                if (go.activeSelf)
                {
                    go.SetActive(false);
                }
            }
        }
    }

    public override void LevelShowControl(int levelNum)
    {
        base.LevelShowControl(levelNum);
    }

    public override float GetPMValue()
    {
        float PMValue = 0;
        if (level == 0)
        {
            PMValue = meiTanFaDianChangPMValue[0];
        }
        else if (level == 1)
        {
            PMValue = meiTanFaDianChangPMValue[1];
        }
        else if (level == 2)
        {
            PMValue = meiTanFaDianChangPMValue[2];
        }
        else if (level == 3)
        {
            PMValue = meiTanFaDianChangPMValue[3];
        }
        return PMValue;
    }

    public override float GetMaxPMValue()
    {
        return meiTanFaDianChangPMValue[0];
    }

    public override float GetMinPMValue()
    {
        return meiTanFaDianChangPMValue[3];
    }
}
