// Stand-in for the TJ SDK (TJ.DevKit and TJApp): ads, analytics, remote settings and app, set from environment variables; effects are log lines.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public static class TJApp
{
    public static string channel = Environment.GetEnvironmentVariable("TJ_CHANNEL") ?? "";

    public static void Quit()
    {
        Application.Quit();
    }
}

namespace TJ.DevKit
{
    public enum EventType
    {
        发放奖励,
        没有广告,
        关闭
    }

    public static class TJDK
    {
        public static string GO = "TJDK";
    }

    public class TJSDKBase
    {
        public static TJSDKBase Instance { get; } = new TJSDKBase();

        public void Setup()
        {
            Debug.Log("[TJSDK] setup");
        }

        public void ShowToast(string text)
        {
            Debug.Log("[Toast] " + text);
        }
    }

    public static class TJCfg
    {
        public static string file = Environment.GetEnvironmentVariable("TJCFG_FILE");
        public static bool adOpen;

        public static void WaitForData(Action callback)
        {
            callback();
        }

        public static T GetOnlineParam<T>() where T : new()
        {
            return string.IsNullOrEmpty(file) ? new T() : JsonConvert.DeserializeObject<T>(File.ReadAllText(file));
        }
    }

    public static class TJAds
    {
        public enum Tag
        {
            channel,
            region,
            version
        }

        public enum Place
        {
            顶部横幅_TOP_BANNER,
            底部_BOTTOM_MID_
        }

        public class Param
        {
            public Place place;
            public bool extraAd;
            public Dictionary<EventType, Action> cbi = new Dictionary<EventType, Action>();
        }

        public static List<Tag> tags = new List<Tag>();
        public static bool fill = Environment.GetEnvironmentVariable("TJ_AD_FILL") == "1";

        public static void ShowBanner(Param param)
        {
            Debug.Log("[TJAds] banner " + param.place);
        }

        public static void RemoveBanner()
        {
            Debug.Log("[TJAds] remove banner");
        }

        public static void ShowNormal(Param param)
        {
            Debug.Log("[TJAds] interstitial");
        }

        public static void ShowReward(Param param)
        {
            Debug.Log("[TJAds] reward " + (fill ? "played" : "no ad"));
            if (fill)
            {
                Call(param, EventType.发放奖励);
                Call(param, EventType.关闭);
            }
            else
            {
                Call(param, EventType.没有广告);
            }
        }

        private static void Call(Param param, EventType type)
        {
            if (param.cbi.TryGetValue(type, out Action action) && action != null)
            {
                action();
            }
        }
    }

    public static class TJGsa
    {
        public class Param
        {
            public string id;
            public Dictionary<string, string> dic;
        }

        public static void Event(Param param) { Log("Event", param); }
        public static void EventBegin(Param param) { Log("EventBegin", param); }
        public static void EventEnd(Param param) { Log("EventEnd", param); }
        public static void LevelStart(Param param) { Log("LevelStart", param); }
        public static void LevelFinish(Param param) { Log("LevelFinish", param); }
        public static void LevelFail(Param param) { Log("LevelFail", param); }

        private static void Log(string kind, Param param)
        {
            string line = "[TJGsa] " + kind + " " + param.id;
            if (param.dic != null)
            {
                foreach (KeyValuePair<string, string> kv in param.dic)
                {
                    line += " " + kv.Key + "=" + kv.Value;
                }
            }
            Debug.Log(line);
        }
    }
}
