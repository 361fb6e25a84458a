using UnityEngine;
using Umeng;

public class UmengManager : MonoBehaviour
{
    /// <summary>
    /// True first because Start resumed the session; each callback then alternates pause and
    /// resume.
    /// </summary>
    private bool isPause = true;

	void  Start () {
	DontDestroyOnLoad (transform.gameObject);
	Analytics.onResume (Analytics.AppKey, Analytics.ChannelId);
	}
	
	void OnApplicationPause () {
	if (isPause)
		Analytics.onPause ();
	else
		Analytics.onResume (Analytics.AppKey, Analytics.ChannelId);
	
	isPause = !isPause;
	}

	void OnApplicationQuit () {
		Analytics.onKillProcess ();
	}
}
