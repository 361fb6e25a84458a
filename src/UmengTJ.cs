/*
 * Starts Umeng analytics with an app key and channel, then logs the current scene as a started
 * level.
 */
using UnityEngine;
using Umeng;
public class UmengTJ : MonoBehaviour
{
    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "应用宝");
        Umeng.GA.StartLevel(Application.loadedLevelName);
    }

    void Update()
    {
    }
}
