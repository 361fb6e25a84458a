// Plain stand-in for the UnityAdsHelper sample script: it hands on to the Advertisement stand-in and logs the result.
using UnityEngine;
using UnityEngine.Advertisements;

public static class UnityAdsHelper
{
    public static bool isReady() { return Advertisement.IsReady(); }

    public static void Show(string zoneId, bool rewarded)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result => Debug.Log("UnityAdsHelper: " + result);
        Advertisement.Show(zoneId, options);
    }
}
