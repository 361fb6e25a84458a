/*
 * Same pattern as the other level data class, keyed by "HuaGongChangLevel": Start runs base.Start,
 * then SetLevel loads the saved level, or 0 when the key is missing.
 */
using UnityEngine;

public class LevelDataHuaGongChang : Level {

    /// <summary>
    /// Values fall from 0.065 at level 0 to 0.040 at level 3, and GetMaxPMValue and GetMinPMValue
    /// return those two ends directly.
    /// </summary>
    float[] huaGongChangPMValue ={ 0.065f, 0.060f, 0.050f, 0.040f };

    //Initalize Data
    public override void Start()
    {
        base.Start();
        SetLevel();
    }

    //set level
    public override void SetLevel()
    {
        if (PlayerPrefs.HasKey("HuaGongChangLevel"))
        {
            level = PlayerPrefs.GetInt("HuaGongChangLevel");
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
        // Levels outside 0 to 3 keep this initial 0.
        float value = 0.00f;
        if (level == 0)
        {
            value = huaGongChangPMValue[0];
        }
        else if (level == 1)
        {
            value = huaGongChangPMValue[1];
        }
        else if (level == 2)
        {
            value = huaGongChangPMValue[2];
        }
        else if (level == 3)
        {
            value = huaGongChangPMValue[3];
        }
        return value;
    }

    public override float GetMaxPMValue()
    {
        return huaGongChangPMValue[0];
    }

    public override float GetMinPMValue()
    {
        return huaGongChangPMValue[3];
    }
}
