/*
 * Supplies a scene's pollution value. Start reads the upgrade level from the PlayerPrefs key
 * ShengWuNengChangLevel, defaulting to 0. GetPMValue picks from a table that falls from 0.02 at
 * level 0 to 0.005 at level 3.
 */
using UnityEngine;

public class LevelDataShengWuNengChang : Level {

    private float[] shengWuNengChangPMValue = new float[] { 0.02f, 0.015f, 0.01f, 0.005f };

	public override void Start () {
        base.Start();
        SetLevel();
	}

    public override void SetLevel()
    {
        if (PlayerPrefs.HasKey("ShengWuNengChangLevel"))
        {
            level = PlayerPrefs.GetInt("ShengWuNengChangLevel");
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
            PMValue = shengWuNengChangPMValue[0];
        }
        else if (level == 1)
        {
            PMValue = shengWuNengChangPMValue[1];
        }
        else if (level == 2)
        {
            PMValue = shengWuNengChangPMValue[2];
        }
        else if (level == 3)
        {
            PMValue = shengWuNengChangPMValue[3];
        }
        return PMValue;
    }

    /// <summary>
    /// Index 0 holds the largest entry and index 3 the smallest, so these bounds depend on the
    /// table staying in descending order.
    /// </summary>
    public override float GetMaxPMValue()
    {
        return shengWuNengChangPMValue[0];
    }

    public override float GetMinPMValue()
    {
        return shengWuNengChangPMValue[3];
    }
}
