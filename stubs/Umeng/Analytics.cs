// Replacement for the Umeng analytics SDK (Analytics, GA): each call is appended as one line to umeng_events.txt in the data folder instead of being uploaded.
using System;
using System.IO;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        static bool logEnabled;

        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }

        /// <summary>Appends one line to the events file, and logs it when logging is on.</summary>
        protected static void Record(string call, params object[] args)
        {
            string line = DateTime.UtcNow.ToString("o") + "\t" + call + "\t" + string.Join("\t", args);
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "umeng_events.txt"), line + Environment.NewLine);
            if (logEnabled) Debug.Log("Umeng: " + call + " " + string.Join(" ", args));
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
            Record("start", appKey, channelId);
        }

        public static void SetLogEnabled(bool value) { logEnabled = value; }

        public static void onResume(string appKey, string channelId) { Record("resume", appKey, channelId); }
        public static void onPause() { Record("pause"); }
        public static void onKillProcess() { Record("kill"); }
        public static void Event(string eventId) { Record("event", eventId); }
    }

    public class GA : Analytics
    {
        static string level;
        static float levelStart;

        public static void StartLevel(string name)
        {
            level = name;
            levelStart = Time.realtimeSinceStartup;
            Record("startLevel", name);
        }

        /// <summary>Reports the seconds since the same level started.</summary>
        public static void FinishLevel(string name)
        {
            float seconds = name == level ? Time.realtimeSinceStartup - levelStart : 0;
            Record("finishLevel", name, seconds.ToString("0.0"));
        }

        public static void Buy(string item, int amount, double price) { Record("buy", item, amount, price); }
    }
}
