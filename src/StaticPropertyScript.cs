using UnityEngine;

/// <summary>
/// Global flags and counter shared across scripts through static fields. The prop flags are
/// cleared when a level starts (GameController.Awake); the counter resets only on app restart.
/// </summary>
public class StaticPropertyScript : MonoBehaviour
{

    public static int dynamicNumAddInt = 10;
    public static bool isUseFengDeZhuFu = false;
    public static bool isUseHuDun=false;
    public static bool isUseWuDiFangHu = false;

}
