/*
 * Keeps this object across scene loads and reports app resume, pause and quit to Umeng analytics
 * with the stored app key and channel.
 */
using UnityEngine;
using Umeng;

public class UmengManager : MonoBehaviour
{
	void  Start () {
	DontDestroyOnLoad (transform.gameObject);
	Analytics.onResume (Analytics.AppKey, Analytics.ChannelId);
	}
	
	void OnApplicationPause (bool pauseStatus) {
	if (pauseStatus)
		Analytics.onPause ();
	else
		Analytics.onResume (Analytics.AppKey, Analytics.ChannelId);
	}

	void OnApplicationQuit () {
		Analytics.onKillProcess ();
	}
}
