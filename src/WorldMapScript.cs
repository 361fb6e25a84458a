/*
 * Adds up the pollution values of every level in the inspector-assigned array and maps the sum
 * onto a scale where 0.035 becomes 50 and 0.075 becomes 100. Awake publishes the instance through
 * the static field my.
 */
using UnityEngine;

public class WorldMapScript : MonoBehaviour
{

    public float PMValue;
    public Level[] levels;
    public static WorldMapScript my;

    void Awake()
    {
        my = this;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public float GetPMValue()
    {
        float PMValue = 0;
        foreach (Level level in levels)
        {
            // The saved level is read again first, so values stored since the level's own Start
            // are counted.
            level.SetLevel();
            PMValue += level.GetPMValue();
        }
        // The mapping is linear in two pieces: a sum of 0.055 gives 50 + 50 × 0.02 / 0.04 = 75,
        // and a negative sum gives a negative result.
        if (PMValue <= 0.035f)
        {
            PMValue = 50 * PMValue / 0.035f;
        }
        else
        {
            PMValue = 50 + 50 * (PMValue - 0.035f) / 0.040000003f;
        }
        return PMValue;
    }

    public float GetMaxPMValue()
    {
        float PMValue = 0;
        // Max and min use fixed table entries, so these loops need no SetLevel call.
        foreach (Level level in levels)
        {
            PMValue += level.GetMaxPMValue();
        }
        if (PMValue <= 0.035f)
        {
            PMValue = 50 * PMValue / 0.035f;
        }
        else
        {
            PMValue = 50 + 50 * (PMValue - 0.035f) / 0.040000003f;
        }
        return PMValue;
    }

    public float GetMinPMValue()
    {
        float PMValue = 0;
        foreach (Level level in levels)
        {
            PMValue += level.GetMinPMValue();
        }
        if (PMValue <= 0.035f)
        {
            PMValue = 50 * PMValue / 0.035f;
        }
        else
        {
            PMValue = 50 + 50 * (PMValue - 0.035f) / 0.040000003f;
        }
        return PMValue;
    }

}
