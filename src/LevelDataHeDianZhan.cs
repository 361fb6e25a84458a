/*
 * Level subclass whose progress is the saved "HeDianZhanLevel" integer; SetLevel reads it after
 * base.Start has shown or hidden the markers. GetPMValue maps levels 0 to 3 onto a falling table,
 * so the maximum is the first entry and the minimum the last.
 */
using UnityEngine;

public class LevelDataHeDianZhan : Level {

    /// <summary>
    /// Indexed by level, so level 2 gives 0.010.
    /// </summary>
    float[] heDianZhanPMValue ={ 0.02f, 0.015f, 0.010f, 0.005f };

    //Initalize Data
	public override void Start () {
        base.Start();
        SetLevel();
	}

    //set level
    public override void SetLevel()
    {
        if (PlayerPrefs.HasKey("HeDianZhanLevel"))
        {
            level = PlayerPrefs.GetInt("HeDianZhanLevel");
        }
        else
        {
            level = 0;
        }       
    }

    //show star
    public override void LevelShowControl(int levelNum)
    {
        base.LevelShowControl(levelNum);
    }

    //get power meter value
    public override float GetPMValue()
    {
        float value = 0.00f;
        // Any level outside 0 to 3 falls through and returns 0.
        if (level == 0)
        {
            value = heDianZhanPMValue[0];
        }
        else if (level == 1)
        {
            value = heDianZhanPMValue[1];
        }
        else if (level == 2)
        {
            value = heDianZhanPMValue[2];
        }
        else if (level == 3)
        {
            value = heDianZhanPMValue[3];
        }
        return value;
    }

    public override float GetMaxPMValue()
    {
        return heDianZhanPMValue[0];
    }

    public override float GetMinPMValue()
    {
        return heDianZhanPMValue[3];
    }
}
