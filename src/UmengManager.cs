using UnityEngine;
using Umeng;

public class UmengManager : MonoBehaviour
{
    /// <summary>
    /// Whether the last callback reported the app paused.
    /// </summary>
    private bool isPause = false;

	void  Start () {
	DontDestroyOnLoad (transform.gameObject);
	Analytics.onResume (Analytics.AppKey, Analytics.ChannelId);
	}
	
	void OnApplicationPause (bool pauseStatus) {
	isPause = pauseStatus;
	if (isPause)
		Analytics.onPause ();
	else
		Analytics.onResume (Analytics.AppKey, Analytics.ChannelId);
	}

	void OnApplicationQuit () {
		Analytics.onKillProcess ();
	}
}
