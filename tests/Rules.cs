// The rules the jobs rest on: rewards, revive, remote settings, ads and channels, tasks, shop, number formats, tables.
using System;
using System.Linq;
using Dreamteck.Splines;
using Host;
using TJ.DevKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;
using State = GameController.GameState;

public class Rules
{
    /// <summary>
    /// Puts the car with this ID in the first slot, which sets the earnings the time-prop and
    /// coin-pop tests read.
    /// </summary>
    static void SetCar(int id) => SlotPanel.Instance.slots[0].itemUI.SetItem(SlotManager.Instance.GetCarItemById(id));

    /// <summary>
    /// Diamonds paid are the place's tier, tripled only when the ad button is clicked and the ad
    /// fills: 1st without fill pays 3, 3rd with fill pays 6.
    /// </summary>
    [Theory]
    [InlineData(1, false, "ADThreeGet", "X3", "X9", 3)]
    [InlineData(3, true, "NextLevelButton", "X2", "X6", 2)]
    [InlineData(3, true, "ADThreeGet", "X2", "X6", 6)]
    [InlineData(4, false, "SingleRewardBtn", "X1", "X3", 1)]
    public void RewardTierByPlace(int place, bool fill, string button, string single, string ad, int diamonds)
    {
        Fresh();
        TJAds.fill = fill;
        Finish(place);
        Assert.Equal((single, single, ad), (Text("DiamondRwSingle"), Text("DiamondRwSingle2"), Text("DiamondRw")));
        Do("wait 3", "click " + button);
        Assert.Equal((decimal)diamonds, Data.diamondsNum);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "", true, false)]
    [InlineData(RuntimePlatform.Android, "channel", false, true)]
    [InlineData(RuntimePlatform.IPhonePlayer, "region", true, true)]
    [InlineData(RuntimePlatform.Android, "region", false, false)]
    public void AdsByPlatformTagsAdOpen(RuntimePlatform platform, string tag, bool adOpen, bool ads)
    {
        Fresh();
        Engine.platform = platform;
        // An empty tag adds none; any other name is parsed into one TJAds.Tag.
        TJAds.tags.AddRange(tag == "" ? new TJAds.Tag[0] : new[] { Enum.Parse<TJAds.Tag>(tag) });
        TJCfg.adOpen = adOpen;
        Finish(2);
        Do("wait 3");
        // Ads on or off show four ways at once: the triple and next-level buttons and CanRevive
        // follow it, and the single-reward button is its opposite.
        Assert.Equal((ads, ads, !ads, ads), (Active("ADThreeGet"), Active("NextLevelButton"), Active("SingleRewardBtn"), Gc.CanRevive));
    }

    [Theory]
    [InlineData("ReviveBtn", "3.8", 1)]
    [InlineData("SkipBtn", "0", 0)]
    public void ReviveNoAdOrSkipEndsOnce(string button, string stillReviving, int toasts)
    {
        Fresh();
        Race();
        // Without a fill, Revive shows the no-ad toast and keeps the revive state through 3.8 s,
        // ending by 4.1 s; Skip ends at once. Either way game over is logged once.
        Do("send Player Fall", "click " + button, "wait " + stillReviving);
        Assert.Equal(stillReviving == "0" ? State.GAMEOVER : State.GAMEREVIVE, Now);
        Do("wait 0.3");
        Assert.Equal(State.GAMEOVER, Now);
        Do("wait 5");
        Assert.Equal((1, toasts), (Count("game over"), Count("[Toast] 暂无广告，请稍后再试")));
    }

    [Theory]
    [InlineData("""{"insertADParam": ""}""", "使用本地")]
    [InlineData("""{"insertADParam": "{\"waterpark\":[]}"}""", "数据解析完毕")]
    [InlineData("""{"insertADParam": "{bad"}""", "解析数据失败")]
    [InlineData("not json", "解析数据失败")]
    public void RemoteEmptyOrBadKeepsDefaults(string json, string log)
    {
        Serve(json);
        ClodeController m = Cfg;
        // Empty, empty-array, malformed inner and malformed outer payloads all keep the four
        // defaults, each logging its own line once.
        Assert.Equal(("1", "2", "0.01", "60", 1), (m.gameSucced, m.changeNum, m.normalYanchi, m.shockNum, Count(log)));
        Do("wait 0.5");
        Assert.True(Cloud.isReady);
    }

    [Theory]
    [InlineData("huawei", true)]
    [InlineData("oppo", true)]
    [InlineData("yyb", true)]
    [InlineData("vivo", false)]
    public void PayOnlyOnHuaweiOppoYyb(string channel, bool pay)
    {
        Fresh();
        TJApp.channel = channel;
        Assert.Equal(pay, TJCfgHelp.TJCfgCanShowPay());
    }

    [Theory]
    [InlineData("4399", "1", 4, 1, 0)]
    [InlineData("4399", "1", 4, 2, 1)]
    [InlineData("haoyou", "1", 4, 2, 0)]
    [InlineData("haoyou", "1", 2, 1, 0)]
    [InlineData("", "2", 4, 1, 0)]
    public void InterstitialAfterWinsPerChannel(string channel, string gameSucced, int place, int wins, int ads)
    {
        Fresh();
        TJApp.channel = channel;
        Cfg.gameSucced = gameSucced;
        for (int i = 0; i < wins; i++)
        {
            // The first pass has nothing to claim; later passes claim the last reward before
            // finishing again.
            Do(i > 0 ? "click SingleRewardBtn" : "");
            Finish(place);
            Do("wait 1.2");
        }
        // On 4399 with gameSucced 1 the interstitial comes on the second 4th-place win, not the
        // first; haoyou shows none and no banner, other channels one banner per finish.
        Assert.Equal((ads, channel == "haoyou" ? 0 : wins), (Count("[TJAds] interstitial"), Count("[TJAds] banner")));
    }

    [Theory]
    [InlineData("vivo", true)]
    [InlineData("vivo", false)]
    [InlineData("", false)]
    public void RewardedAdCallback(string channel, bool fill)
    {
        Fresh();
        TJApp.channel = channel;
        TJAds.fill = fill;
        Do("click StartBtn", "click TryFreeBtn");
        // Time runs again and the race starts either way; only a fill gives the car and a step on
        // the second task, and a miss shows the no-ad toast twice.
        Assert.Equal((1f, fill, State.GAME), (Time.timeScale, Gc.currentCar != null, Now));
        Assert.Equal(fill ? 0 : 2, Count("[Toast] 暂无广告"));
        Assert.Equal(fill ? "(1/3)" : "(0/3)", ((TaskPanel)UIManager.Instance.GetPanel(PanelType.TaskPanel)).missionItemList[1].grogressTxt.text);
    }

    [Theory]
    [InlineData("4399", "3", "0", 3, 0, 0)]
    [InlineData("4399", "3", "0", 4, 1, 0)]
    [InlineData("haoyou", "2", "1", 2, 0, 1)]
    public void RerollAdPerChannel(string channel, string changeNum, string video, int rerolls, int normal, int reward)
    {
        Fresh();
        TJApp.channel = channel;
        Cfg.changeNum = changeNum;
        Cfg.NormalVideoChange = video;
        Do("click StartBtn");
        for (int i = 0; i < rerolls; i++)
        {
            Do("click TryChangeBtn");
        }
        // On 4399 with changeNum 3 the interstitial comes on the fourth reroll; on haoyou with
        // NormalVideoChange 1 the second reroll shows a rewarded ad instead.
        Assert.Equal((normal, reward), (Count("[TJAds] interstitial"), Count("[TJAds] reward")));
    }

    [Fact]
    public void TryCarIsClampedToCar50()
    {
        Fresh();
        Data.maxCarLevel = 45;
        Do("click StartBtn");
        // Rerolls until the try index reaches 5, so the offered car from maxCarLevel 45 would pass
        // 50; it is held at ID 50.
        while (Gc.tryIndex < 5)
        {
            Do("click TryChangeBtn");
        }
        TJAds.fill = true;
        Do("click TryFreeBtn");
        Assert.Equal(50, Gc.currentCar.ID);
    }

    [Fact]
    public void TaskOrderAndRedDots()
    {
        Fresh();
        Do("click TaskBtn");
        for (int i = 1; i <= 8; i++)
        {
            Do("send TaskPanel(Clone) UpdateMissionState " + (i <= 3 ? 2 : 1));
            // Steps of 2 then 1: the daily order reads 2,1 from the third update through the
            // seventh and 1,2 again on the eighth.
            Assert.Equal(i >= 3 && i < 8 ? "2,1" : "1,2", Order("TaskContent"));
        }
        Do("click MissionItem(Clone)/GetBtn", "send TaskPanel(Clone) UpdateMissionState 10");
        Assert.Equal(("2,1", "4,3,5"), (Order("TaskContent"), Order("AchieveContent")));
        // Claiming the task pays 10 diamonds and clears the task window's dot, while the
        // achievement and button dots stay on.
        Do("click TaskContent/MissionItem(Clone)/GetBtn");
        Assert.Equal(10m, Data.diamondsNum);
        Assert.Equal((false, true, true), (Find("TaskWindow/TaskTip").GetComponent<Image>().enabled,
            Find("AchieveTip").GetComponent<Image>().enabled, Active("TaskBtn/TaskTip")));
    }

    /// <summary>
    /// Labels use plain numbers below 1000, then k and m with two decimals, capped at 999.00m: 1500
    /// reads 1.50k.
    /// </summary>
    [Theory]
    [InlineData(999, "999")]
    [InlineData(1500, "1.50k")]
    [InlineData(1000000, "1.00m")]
    [InlineData(2000000000, "999.00m")]
    public void TaskRewardFormat(int coins, string label)
    {
        // A one-row mission table registered before boot sets the first reward to the chosen coin
        // amount.
        Fresh(() => Engine.Register("missionsData", new TextAsset("[{\"ID\":1,\"task_type\":1,\"mission_icon\":\"icon_coin\",\"comm_award\":\"1|" + coins + "\",\"complete_condition\":\"0|5\"}]")));
        Do("click TaskBtn");
        Assert.Equal(label, Text("MissionItem(Clone)/Reward"));
    }

    /// <summary>
    /// Each ten cars moves the unit from m to b to t, and car 41 caps all three offers at 999.00t.
    /// </summary>
    [Theory]
    [InlineData(11, "14.75m", "88.47m", "176.95m")]
    [InlineData(21, "15.10b", "90.60b", "181.19b")]
    [InlineData(31, "15.46t", "92.77t", "185.54t")]
    [InlineData(41, "999.00t", "999.00t", "999.00t")]
    public void TimePropFormat(int car, string hours4, string day1, string days2)
    {
        Fresh();
        SetCar(car);
        Do("click TimePropBtn");
        Assert.Equal((hours4, day1, days2), (Text("Reward4Hour"), Text("Reward1Day"), Text("Reward2Day")));
    }

    /// <summary>
    /// The day offer costs 255 and the two-day offer 430 diamonds; one less is refused with a toast
    /// and leaves the diamonds untouched.
    /// </summary>
    [Theory]
    [InlineData("BuyBtn2", 254, 0)]
    [InlineData("BuyBtn2", 255, 86400)]
    [InlineData("BuyBtn3", 429, 0)]
    [InlineData("BuyBtn3", 430, 172800)]
    public void TimePropPrice(string button, int diamonds, double coins)
    {
        Fresh();
        Data.diamondsNum = diamonds;
        Do("click TimePropBtn", "click " + button);
        Assert.Equal((coins == 0 ? diamonds : 0m, coins, coins == 0 ? 1 : 0), (Data.diamondsNum, Data.coinNum, Count("[Toast] 钻石不足")));
    }

    /// <summary>
    /// Pops come every 3 s at speed 1 (none at 2.9 s); at speed 4 the cycle is 0.75 s, so car 1
    /// pops about 0.75 by 0.8 s.
    /// </summary>
    [Theory]
    [InlineData(11, 1, "3", @"^\+\$3\.0\dk$")]
    [InlineData(21, 1, "3", @"^\+\$3\.1\dm$")]
    [InlineData(31, 1, "3", @"^\+\$3\.2\db$")]
    [InlineData(50, 1, "3", @"^\+\$999\.00t$")]
    [InlineData(1, 4, "0.8", @"^\+\$0\.7\d$")]
    [InlineData(1, 1, "2.9", @"^$")]
    public void CarCoinPop(int car, float speed, string wait, string label)
    {
        Fresh();
        SetCar(car);
        BuyCarManager.Instance.coinSpeed = speed;
        Do("wait " + wait);
        Assert.Matches(label, Text("OutputCoin"));
    }

    [Fact]
    public void TablesParse()
    {
        // Builds 37 columns joined by space-tab-space, with the ID in column 0, the model path in
        // column 9 and the output in column 15.
        string Row(int id, string output) => string.Join(" \t ", Enumerable.Range(0, 37).Select(c => c == 0 ? id + "" : c == 9 ? "Cars/car" : c == 15 ? output : "0"));
        Fresh(() =>
        {
            Engine.Register("che", new TextAsset("ID Name\r\n" + Row(1, "1.5") + "\r\n\r\n" + Row(2, "7") + "\r\n"));
            // The blank line between car rows is skipped, and the level row mixes tabs and double
            // spaces yet parses to 100.5 coins and 5 diamonds.
            Engine.Register("LevelData", new TextAsset("Level NeedExp\r\n1\t10  3\t100.5 5\r\n"));
        });
        Assert.Equal((7m, 100.5m, 5), (SlotManager.Instance.GetCarItemById(2).OutputGold_second, SlotManager.Instance.GetLevelDataById(1).RewardCoin, SlotManager.Instance.GetLevelDataById(1).RewardDiamond));
        Assert.Equal(("1.50/s", "1"), (Text("OutputTxt"), Text("Slot1/Car/LevelTxt")));
    }

    [Fact]
    public void ShopOwnedAndSelectedClicks()
    {
        Fresh();
        Do("click ShopBtn", "click Content/1/BtnLocked", "click Content/2/BtnLocked");
        Assert.Equal("OOS", ShopView());
        // Clicking an owned item selects it; clicking the selected one changes nothing.
        Do("click Content/0/BtnOwned");
        Assert.Equal("SOO", ShopView());
        Do("click Content/0/BtnSelected");
        Assert.Equal("SOO", ShopView());
    }

    /// <summary>
    /// The hint shows with 3 races at level 30, but not with 2 races or at level 31.
    /// </summary>
    [Theory]
    [InlineData(2, 30, false)]
    [InlineData(3, 30, true)]
    [InlineData(3, 31, false)]
    public void GuideHintConditions(int races, int level, bool shown)
    {
        Fresh(() => PlayerPrefs.SetInt("IsGuide", races));
        Data.currentUserLevel = level;
        Do("wait 5.1");
        Assert.Equal(shown, Active("StartHint"));
    }

    [Fact]
    public void GuidePanelRestartsTimer()
    {
        Fresh();
        // Each GuidePanel click restarts the 5 s wait, so the hint is off 4.9 s after the second
        // click and on 5.1 s after it.
        Do("click GuidePanel", "wait 3", "click GuidePanel", "wait 4.9");
        Assert.False(Active("StartHint"));
        Do("wait 0.2");
        Assert.True(Active("StartHint"));
    }

    /// <summary>
    /// A broken stone turns its collider off and is gone by 0.6 s; one near its spline end by 0.4
    /// s; game over removes all five by 0.4 s.
    /// </summary>
    [Theory]
    [InlineData("break", 5, 4)]
    [InlineData("end", 4, 4)]
    [InlineData("stop", 0, 0)]
    public void StoneGoes(string how, int soon, int later)
    {
        Fresh();
        Race();
        GameObject stone = Find("Stone(Clone)");
        if (how == "break")
        {
            Do("send Stone(Clone) PlayAni");
            Assert.Equal((false, 1), (stone.GetComponent<Collider>().enabled, Count("Broken = True")));
        }
        if (how == "end")
        {
            stone.GetComponent<SplineFollower>().SetPercent(0.95);
        }
        Do(how == "stop" ? "send GameController SetGameover" : "", "wait 0.4");
        Assert.Equal(soon, Roots("Stone(Clone)"));
        Do("wait 0.2");
        Assert.Equal(later, Roots("Stone(Clone)"));
    }

    [Theory]
    [InlineData(-2f, 0.4f)]
    [InlineData(-0.5f, 0.1f)]
    [InlineData(1f, 0f)]
    public void WaterLiftsByDepth(float y, float lift)
    {
        Fresh();
        Transform racer = Find("PlayerRacer").transform;
        racer.localPosition = new Vector3(0, y, 0);
        Do("send Water OnTriggerStay PlayerRacer");
        // Lift is 0.2 per unit below zero, so -2 gives 0.4 and -0.5 gives 0.1, and a racer above
        // the water gets none.
        Assert.Equal(lift, racer.GetComponent<Rigidbody>().velocity.y, 4);
    }
}
