/*
 * Supplies one scene's pollution contribution. The upgrade level saved under the PlayerPrefs key
 * LianYouChangLevel picks one of four values, falling from 0.06 at level 0 to 0.03 at level 3. The
 * first and last table entries serve as the maximum and the minimum.
 */
using UnityEngine;

public class LevelDataLianYouChang : Level {

    private float[] lianYouChangPMValue = new float[]{0.06f, 0.05f, 0.04f, 0.03f };

	public override void Start () {
        base.Start();
        SetLevel();
	}

    /// <summary>
    /// When the key is missing, the level is 0.
    /// </summary>
    public override void SetLevel()
    {
        if (PlayerPrefs.HasKey("LianYouChangLevel"))
        {
            level = PlayerPrefs.GetInt("LianYouChangLevel");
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
    /// A stored level outside 0 to 3 matches no branch and yields 0.
    /// </summary>
    public override float GetPMValue()
    {
        float PMValue = 0;
        if (level == 0)
        {
            PMValue = lianYouChangPMValue[0];
        }
        else if (level == 1)
        {
            PMValue = lianYouChangPMValue[1];
        }
        else if (level == 2)
        {
            PMValue = lianYouChangPMValue[2];
        }
        else if (level == 3)
        {
            PMValue = lianYouChangPMValue[3];
        }
        return PMValue;
    }

    public override float GetMaxPMValue()
    {
        return lianYouChangPMValue[0];
    }

    public override float GetMinPMValue()
    {
        return lianYouChangPMValue[3];
    }
}
