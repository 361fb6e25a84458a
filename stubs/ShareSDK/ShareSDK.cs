// Plain stand-in for the ShareSDK share service (cn.sharesdk.unity3d): it records the platforms configured and answers a share at once; nothing is sent.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { SinaWeibo = 1, WeChatTimeline = 23 }
    public enum ContentType { Image = 2 }
    public enum MenuArrowDirection { Up = 1 }
    public enum ResponseState { Success = 1, Fail = 2, Cancel = 3 }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public static class ShareSDK
    {
        static readonly Dictionary<PlatformType, Hashtable> platforms = new Dictionary<PlatformType, Hashtable>();

        public static void setCallbackObjectName(string name) { }
        public static void open(string key) { }
        public static void setPlatformConfig(PlatformType type, Hashtable config) { platforms[type] = config; }

        /// <summary>Success with the content when its image file exists and a platform is configured, else Fail.</summary>
        public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
        {
            // The x, y and direction arguments are ignored, no menu appears, and the result comes
            // before this call returns.
            string image = content["image"] as string;
            foreach (PlatformType type in platforms.Keys)
            {
                if (types != null && System.Array.IndexOf(types, type) < 0) continue;
                if (image == null || !File.Exists(image)) break;
                resultHandler(ResponseState.Success, type, content, null, true);
                return;
            }
            Hashtable error = new Hashtable();
            error["error_code"] = platforms.Count == 0 ? 1 : 2;
            error["error_msg"] = platforms.Count == 0 ? "no platform configured" : "image file not found";
            resultHandler(ResponseState.Fail, PlatformType.WeChatTimeline, null, error, true);
        }
    }

    public static class MiniJSON
    {
        public static string jsonEncode(object json) { return JsonSerializer.Serialize(json); }
    }
}
