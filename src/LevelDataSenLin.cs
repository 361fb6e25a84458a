/*
 * Supplies the forest scene's effect on pollution, which is negative and so lowers the summed
 * total: values run from -0.01 at level 0 to -0.07 at level 3. Awake reads the level from the
 * PlayerPrefs key ForestLevel and activates every scenery group up to that level, recoloring trees
 * while the level is below 2.
 */
using UnityEngine;

public class LevelDataSenLin : Level {

    public GameObject[] groupLevels;
    private float[] forestPMValue = new float[] { -0.01f, -0.03f, -0.05f, -0.07f };


    public override void Awake()
    {
        base.Awake();
        SetLevel();
        EnvironmentControl(level);
    }

	public override void Start () {
        base.Start();
	}

    public override void SetLevel()
    {
        if (PlayerPrefs.HasKey("ForestLevel"))
        {
            level = PlayerPrefs.GetInt("ForestLevel");
        }
        else
        {
            level = 0;
        }
    }

    private void EnvironmentControl(int levelNum)
    {
        foreach (GameObject go in groupLevels)
        {
            // The eleventh character of the name is read as the group's number, so GroupLevel2
            // gives 2 and stays active for levels 2 and 3. The name needs at least 11 characters
            // with a digit there, or the conversion throws.
            if (System.Convert.ToInt32(go.name.Substring(10, 1)) <= levelNum)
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
            ChangeTreeColor(go);
        }
    }

    public override void LevelShowControl(int levelNum)
    {
        base.LevelShowControl(levelNum);
    }

    /// <summary>
    /// Below level 2, every direct child's material gets one fixed RGBA color, including children
    /// of inactive groups; from level 2 on, colors are left as they are.
    /// </summary>
    private void ChangeTreeColor(GameObject obj)
    {
        if (level < 2)
        {
            foreach (Transform child in obj.transform)
            {
                child.renderer.material.color = new Color(1.0f, 0.84705883f, 0.0f, 1.0f);
            }
        }
    }

    public override float GetPMValue()
    {
        float PMValue = 0;
        if (level == 0)
        {
            PMValue = forestPMValue[0];
        }
        else if (level == 1)
        {
            PMValue = forestPMValue[1];
        }
        else if (level == 2)
        {
            PMValue = forestPMValue[2];
        }
        else if (level == 3)
        {
            PMValue = forestPMValue[3];
        }
        return PMValue;
    }

    public override float GetMaxPMValue()
    {
        // -0.01 is the largest entry and -0.07 the smallest, matching the descending table.
        return forestPMValue[0];
    }

    public override float GetMinPMValue()
    {
        return forestPMValue[3];
    }
}
