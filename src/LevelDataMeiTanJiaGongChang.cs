/*
 * Supplies a scene's pollution value. Start reads the upgrade level from the PlayerPrefs key
 * MeiTanJiaGongChangLevel, defaulting to 0. GetPMValue picks from a table that falls from 0.04 at
 * level 0 to 0.015 at level 3.
 */
using UnityEngine;

public class LevelDataMeiTanJiaGongChang : Level
{
    private float[] meiTanJiaGongChangPMValue = new float[] { 0.04f, 0.03f, 0.02f, 0.015f };

	public override void Start () {
        base.Start();
        SetLevel();
	}

    public override void SetLevel()
    {
        if (PlayerPrefs.HasKey("MeiTanJiaGongChangLevel"))
        {
            level = PlayerPrefs.GetInt("MeiTanJiaGongChangLevel");
        }
        else
        {
            level = 0;
        }
    }

    public override void LevelShowControl(int levelNum)
    {
        base.LevelShowControl(levelNum);
    }

    /// <summary>
    /// Any level outside 0 to 3 yields 0, which is below the value GetMinPMValue reports.
    /// </summary>
    public override float GetPMValue()
    {
        float PMValue = 0;
        if (level == 0)
        {
            PMValue = meiTanJiaGongChangPMValue[0];
        }
        else if (level == 1)
        {
            PMValue = meiTanJiaGongChangPMValue[1];
        }
        else if (level == 2)
        {
            PMValue = meiTanJiaGongChangPMValue[2];
        }
        else if (level == 3)
        {
            PMValue = meiTanJiaGongChangPMValue[3];
        }
        return PMValue;
    }

    /// <summary>
    /// Index 0 holds the largest entry and index 3 the smallest, so these bounds depend on the
    /// table staying in descending order.
    /// </summary>
    public override float GetMaxPMValue()
    {
        return meiTanJiaGongChangPMValue[0];
    }

    public override float GetMinPMValue()
    {
        return meiTanJiaGongChangPMValue[3];
    }
}
