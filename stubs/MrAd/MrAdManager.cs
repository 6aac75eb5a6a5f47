// Stand-in for MrAdManager (an ad SDK): its banners, comment panel and events are log lines.
using UnityEngine;

public class MrAdManager
{
    private static MrAdManager instance;

    public static MrAdManager Instance
    {
        get { return instance ?? (instance = new MrAdManager()); }
    }

    public void EnableCommentPanel()
    {
        Debug.Log("[MrAd] comment panel");
    }

    public void ShowBanner()
    {
        Debug.Log("[MrAd] banner");
    }

    public void CloseBanner()
    {
        Debug.Log("[MrAd] close banner");
    }

    public static void Event(string name, string key, string value)
    {
        Debug.Log("[MrAd] event " + name + " " + key + " " + value);
    }
}
