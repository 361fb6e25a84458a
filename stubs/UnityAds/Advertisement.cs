// Plain stand-in for the Unity Ads service (UnityEngine.Advertisements): supported, ready once initialized with a game id; Show reports Finished at once and shows no ad.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static string gameId;

        public static bool isSupported { get { return true; } }
        public static void Initialize(string appId, bool testMode) { gameId = appId; }
        public static bool IsReady() { return !string.IsNullOrEmpty(gameId); }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(IsReady() ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
