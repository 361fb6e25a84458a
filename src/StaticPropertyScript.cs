using UnityEngine;

/// <summary>
/// Global flags and counter shared across scripts through static fields. They reset only on app
/// restart, not on scene load.
/// </summary>
public class StaticPropertyScript : MonoBehaviour
{

    public static int dynamicNumAddInt = 10;
    public static bool isUseFengDeZhuFu = false;
    public static bool isUseHuDun=false;
    public static bool isUseWuDiFangHu = false;

}
