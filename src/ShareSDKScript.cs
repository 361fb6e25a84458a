using UnityEngine;
using System;
using System.Collections;
using cn.sharesdk.unity3d;



public class ShareSDKScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        /*You must call this function for register a callback method that will be invoked when the asynchronous process had finished */
        ShareSDK.setCallbackObjectName("ShareWeiXin");

        /**************************ShareSDK initialization****************************/

        /*this function provide support for initialize the ShareSDK library */
        ShareSDK.open("YOUR_SHARESDK_APP_KEY");

        /************************ShareSDK platform information ************/

        /*Have to config the Platform informations which want to be use 
        if don't want to configuration in code , you can use 
        the ShareSDK.xml config in Assets/Plugins/Android/assets/ShareSDK.xml  */

        //weixin configuration
        Hashtable wechatConfig = new Hashtable();
        wechatConfig.Add("app_id", "YOUR_WECHAT_APP_ID");
        wechatConfig.Add("app_secret", "YOUR_WECHAT_APP_SECRET");
        // Only WeChat Timeline and Sina Weibo are configured. The share menu can show only
        // platforms set here or in ShareSDK.xml.
        ShareSDK.setPlatformConfig(PlatformType.WeChatTimeline, wechatConfig);

        //sina weibo configuration
        Hashtable sinaWeiboConfig = new Hashtable();
        sinaWeiboConfig.Add("app_key", "YOUR_WEIBO_APP_KEY");
        sinaWeiboConfig.Add("app_secret", "YOUR_WEIBO_APP_SECRET");
        sinaWeiboConfig.Add("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, sinaWeiboConfig);

    }
    void Update()
    {

    }
    void OnGUI()
    {
       
}
    /// <summary>
    /// The screenshot must be written to disk before Share runs, because Share points the image
    /// field at that file.
    /// </summary>
    public void ShareWeiXin()
    {
        StartCoroutine(SceenShot());
    }
    private void Share()
    {

        /*set the share content*/
        Hashtable content = new Hashtable();
        content["content"] = "拯救城市";
        // This must match the path written in SceenShot. Each share overwrites the same file.
        string imgPath = Application.persistentDataPath +"/01.jpg";
        content["image"] = imgPath;
        content["title"] = "test title";
        content["description"] = "test description";
        content["url"] = "http://www.mob.com";
        content["type"] = Convert.ToString((int)ContentType.Image);

        //注意：不使用     ShareSDK.onShareResultHandler  方法，此方法在这个版本当中已经过时
        ShareResultEvent shareResultEvent = new ShareResultEvent(ShareResultHandler);

        /*show share menu layout                           x  y */
        ShareSDK.showShareMenu(null, content, 100, 100, MenuArrowDirection.Up, shareResultEvent);
        
    }

    IEnumerator SceenShot()
    {
        // ReadPixels reads the back buffer, which holds the finished frame only after rendering.
        // Reading it earlier can capture a partly drawn image.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        //Get Image from screen
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        //Encode texture into JPG
        byte[] bytes = tex.EncodeToJPG();
        // Freed right after encoding. A full-screen texture is made for every share.
        Destroy(tex);

        //Write to os

        string imgPath = Application.persistentDataPath + "/01.jpg";
            System.IO.File.WriteAllBytes(imgPath, bytes);

        //Share
        Share();
    }

    /*Callback, when Mono-behaviour action (share, authorize e.t.c) had closed*/
    private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        if (state == ResponseState.Success)
        {
            print("share result :");
            print(MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] +
                "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /*Callback, when Mono-behaviour action (share, authorize e.t.c) had closed*/
    private void AuthResultHandler(ResponseState state, PlatformType type, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("success !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + 
                   "; error msg = " + error["error_msg"]);

        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    /*Callback, when Mono-behaviour action (share, authorize e.t.c) had closed*/
    private void GetUserInfoResultHandler(ResponseState state, PlatformType type, Hashtable user, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("get user result :");
            print(MiniJSON.jsonEncode(user));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] +
                    "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
}
