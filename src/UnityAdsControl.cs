/*
 * Hooks a click on the child named "GuanKanGuangGao" to show an ad through UnityAdsHelper when one
 * is ready, writing a different debug line in each case.
 */
using UnityEngine;

public class UnityAdsControl: MonoBehaviour {

    private GameObject showAds;
    
	// Use this for initialization
	void Start () {
        showAds = transform.Find("GuanKanGuangGao").gameObject;
        UIEventListener.Get(showAds).onClick = ClickShowAds;
	}
	
	// Update is called once per frame
	void Update () {
	}

    void ClickShowAds(GameObject obj)
    {
        if (UnityAdsHelper.isReady())
        {
            NGUIDebug.Log("?????????????????????????????");
            UnityAdsHelper.Show(null, true);
        }
        else
        {
            NGUIDebug.Log("*****************************");
        }
    }
}
