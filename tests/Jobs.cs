// One test for each of the game's jobs, through the host's scene as a player (or caller) drives it.
using System.Collections.Generic;
using System.Linq;
using Host;
using TJ.DevKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;
using State = GameController.GameState;

public class Jobs
{
    /// <summary>
    /// Checks the state right after a fresh boot: level 1 with no diamonds or coins on the main
    /// panel, the menu state, the menu camera pose and every racer still at the start.
    /// </summary>
    [Fact]
    public void J01_BootShowsTheMenu()
    {
        Fresh();
        Assert.Contains("LevelTxt: 1\nScene/Canvas/Panel/MainPanel(Clone)/DiamondTxt: 0\nScene/Canvas/Panel/MainPanel(Clone)/CoinTxt: 0\n", Commands.Look());
        Assert.Equal(State.MENU, Now);
        Near(new Vector3(0, 10, -20), Gc.GameCamera.transform.position);
        Assert.All(Gc.followers, f => Assert.Equal(0, f.result.percent));
        ClodeController m = Cfg;
        // With no remote settings served, these four values keep their built-in defaults, compared
        // as strings in one tuple.
        Assert.Equal(("1", "2", "0.01", "0"), (m.gameSucced, m.changeNum, m.normalYanchi, m.NormalVideoChange));
        Assert.False(Cloud.isReady);
        // Cloud is not ready at boot and reports ready half a second later.
        Do("wait 0.5");
        Assert.True(Cloud.isReady);
    }

    [Fact]
    public void J02_StartCountsDownThenRaces()
    {
        Fresh();
        Race();
        Assert.Equal((State.GAME, 1f), (Now, Gc.GAME.alpha));
        // Each of the four countdown labels shows for one 0.8 s step while nobody moves; after the
        // fourth step, 3.2 s in, the timer is hidden and every racer has advanced.
        foreach (string count in new[] { "3", "2", "1", "开始" })
        {
            Assert.Equal(count, Text("TimerText"));
            Assert.All(Gc.followers, f => Assert.Equal(0, f.result.percent));
            Do("wait 0.8");
        }
        Assert.False(Active("TimerText"));
        Assert.All(Gc.followers, f => Assert.True(f.result.percent > 0));
        // During the race the camera keeps a fixed offset of 5 up and 10 behind followers[0],
        // whose racer J03 shows is named Player.
        Near(Gc.followers[0].transform.position + new Vector3(0, 5, -10), Gc.GameCamera.transform.position);
        Assert.Equal(5, Roots("Stone(Clone)"));
    }

    [Fact]
    public void J03_LiveRankingFollowsThePlace()
    {
        Fresh();
        Race();
        // Index 0 is the player and 1 and 2 are AI1 and AI2, as the name check below confirms.
        var f = Gc.followers;
        f[1].SetPercent(0.6);
        f[2].SetPercent(0.5);
        f[0].SetPercent(0.3);
        // Percents 0.6, 0.5 and 0.3 put AI1 first, AI2 second and the player third; the short wait
        // lets the ranking refresh before the text, slider and list are read.
        Do("wait 0.04");
        Assert.Equal("第 <size=70>3</size> 名", Text("RankText"));
        Assert.Equal(0.3f, Gc.progressionSlider.value, 3);
        Assert.Equal(new[] { "AI1", "AI2", "Player" }, Gc.NPCAndPlayerRankList.Take(3).Select(p => p.PlayerTransform.parent.name));
        Assert.Equal((1, 2), (f[1].character.GetComponent<AiLogic>().rank, f[2].character.GetComponent<AiLogic>().rank));
        Assert.Equal((-120f, 60f), (Find("Arrow").transform.localPosition.x, Find("FirstPlayer").transform.localPosition.x));
        // Only the leader's skin shows its crown; here that is AI1.
        Assert.True(f[1].character.Find("Skin").GetChild(0).GetComponent<CrownShow>().Crown.activeSelf);
    }

    [Fact]
    public void J04_FinishShowsRewardsRanksButtons()
    {
        Fresh();
        Race();
        // Steps frames until the race ends by itself, capped at 5000 so a race that never finishes
        // fails the assertion instead of hanging.
        for (int i = 0; i < 5000 && Now == State.GAME; i++)
        {
            Engine.Frame();
        }
        Assert.Equal((State.LEVELCOMPLETE, 1f), (Now, Gc.LEVELCOMPLETE.alpha));
        // The tier comes from the place: 4th or lower gives 1, 2nd or 3rd gives 2, 1st gives 3;
        // the ad reward is three times that, so 2nd place reads X2 and X6.
        int tier = Gc.playerRank >= 4 ? 1 : Gc.playerRank > 1 ? 2 : 3;
        Assert.Equal(("X" + tier, "X" + 3 * tier), (Text("DiamondRwSingle"), Text("DiamondRw")));
        // No claim button shows for the first 3 seconds; then 4th or lower gets the single-reward
        // button and better places the next-level button.
        Assert.False(Active("SingleRewardBtn") || Active("ADThreeGet") || Active("NextLevelButton"));
        Do("wait 3");
        Assert.True(Active(Gc.playerRank >= 4 ? "SingleRewardBtn" : "NextLevelButton"));
        Assert.Equal(1, Count("[TJAds] interstitial"));
        Assert.InRange(Gc.LevelSlider.value, 0.25f, 0.3f);
        var list = Gc.NPCAndPlayerRankList;
        // Rows list the racers in ranking order, and only the player's row has its animator
        // enabled.
        for (int i = 0; i < list.Count; i++)
        {
            Assert.Equal(list[i].PlayerName, Text($"Row{i + 1}/Name"));
            Assert.Equal(list[i].PlayerTypeEnum == GameController.EnumPlayerType.Player, Find($"Row{i + 1}").GetComponent<Animator>().enabled);
        }
    }

    [Fact]
    public void J05_ClaimOpensNextLevel()
    {
        Fresh();
        // With the ad set to fill, 2nd place leads to the next-level button; claiming pays the
        // tier-2 reward of 2 diamonds and returns to the menu at level 2.
        TJAds.fill = true;
        Finish(2);
        Do("wait 3", "click NextLevelButton");
        Assert.Equal((2m, State.MENU, 1), (Data.diamondsNum, Now, PlayerPrefs.GetInt("IsGuide")));
        Assert.Equal((1, 0), (Count("[TJGsa] Event PTend"), Count("[TJAds] reward")));
        Assert.Contains("LevelTxt: 2\nScene/Canvas/Panel/MainPanel(Clone)/DiamondTxt: 2\n", Commands.Look());
        Near(new Vector3(0, 10, -20), Gc.GameCamera.transform.position);
        // Back at the menu the result canvas is hidden, so clicking the triple-reward button is
        // refused and the diamonds stay at 2.
        Assert.Equal("no active object ADThreeGet: its canvas is hidden\n", Commands.Do("click ADThreeGet"));
        Assert.Equal(2m, Data.diamondsNum);
    }

    [Fact]
    public void J06_ReviveWithAdFlies()
    {
        Fresh();
        Race();
        // A fall 4 s in, after the countdown, opens the revive panel with its counter at 5.
        Do("wait 4", "send Player Fall", "wait 0.1");
        Assert.Equal((1f, "5"), (Gc.GAMEREVIVE.alpha, Text("CountText")));
        TJAds.fill = true;
        // A filled rewarded ad revives into fly mode and uses up the single revive: the count
        // drops to 0 and CanRevive turns false.
        Do("click ReviveBtn", "wait 5");
        Assert.Equal((State.GAME, 1f, PlayerController.CONTROLMODE.FLY), (Now, Gc.GAME.alpha, Gc.playerController.controlMode));
        Assert.Equal((0, 3m, false), (Gc.ReveiveCount, Data.diamondsNum, Gc.CanRevive));
        // A second fall with no revive left skips the revive panel and ends the game, with the
        // diamonds still at 3.
        Do("send Player Fall", "wait 0.1");
        Assert.Equal((State.GAMEOVER, 0f, 3m), (Now, Gc.GAMEREVIVE.alpha, Data.diamondsNum));
        // Returning to the menu restores CanRevive for the next race.
        Do("send GameController SetMenu");
        Assert.True(Gc.CanRevive);
    }

    [Fact]
    public void J07_GameOverShowsPercent()
    {
        Fresh();
        Race();
        Do("wait 8", "send Player Fall", "click SkipBtn");
        // The label shows the percent truncated to a whole number, so 0.437 reads 43%.
        int percent = (int)(Gc.followers[0].result.percent * 100);
        Assert.True(percent > 0);
        Assert.Equal((1f, percent + "%", 1), (Gc.GAMEOVER.alpha, Text("CompleteText"), Count("[Audio] play fail")));
        Assert.Contains("ResultPanel(Clone)/FailText: 挑战失败\n", Commands.Look());
        // The fail button returns to the menu with the result panel gone and the level still 1.
        Do("click FailBackBtn");
        Assert.Equal((State.MENU, false), (Now, Active("ResultPanel(Clone)")));
        Assert.Contains("MainPanel(Clone)/LevelTxt: 1\n", Commands.Look());
    }

    /// <summary>
    /// Each kill adds one to the score and plays its sound; the vibrate line is logged once per
    /// kill only on Android, so Linux gets 0 and Android 2.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer, 0)]
    [InlineData(RuntimePlatform.Android, 2)]
    public void J08_KillCounts(RuntimePlatform platform, int vibrations)
    {
        Fresh();
        Engine.platform = platform;
        Race();
        Do("send GameController KillShow", "send GameController KillShow", "wait 0.1");
        Assert.Equal(("2", 2), (Text("KillScoreText"), Count("[Audio] play Kill")));
        // The kill counter swells above 1.1 right after a kill and settles back to 1 within half a
        // second.
        Assert.True(Gc.killTransform.localScale.x > 1.1f);
        Do("wait 0.5");
        Assert.Equal(1, Gc.killTransform.localScale.x, 3);
        Assert.Equal(vibrations, Count("[Vibrator] vibrate 100"));
    }

    [Fact]
    public void J09_CameraStates()
    {
        Fresh();
        Transform cam = Gc.GameCamera.transform;
        Race();
        // At race start the camera waits at the countdown pose before it begins to follow.
        Near(new Vector3(0, 4, -8), cam.position);
        Do("wait 6");
        Near(Gc.followers[0].transform.position + new Vector3(0, 5, -10), cam.position);
        Assert.InRange(Gc.GameCamera.fieldOfView, 50, 50.2f);
        // Switching to fly eases the camera toward offset (0, 12, -15): still more than 1 away
        // after 0.1 s, there after 4 s, with the view widened to about 60.
        Do("send CameraCtrl RunToFly", "wait 0.1");
        Assert.True((Gc.followers[0].transform.position + new Vector3(0, 12, -15) - cam.position).magnitude > 1);
        Do("wait 4");
        Near(Gc.followers[0].transform.position + new Vector3(0, 12, -15), cam.position);
        Assert.InRange(Gc.GameCamera.fieldOfView, 59.8f, 60);
        // The close-up stops time and puts the camera at a fixed point; the pool view then moves
        // it to another fixed point.
        Do("send CameraCtrl RunToCloseUp", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Near(new Vector3(5, 2, 395), cam.position);
        Do("send CameraCtrl CloseUpToPool", "wait 0.1");
        Near(new Vector3(0, 3, -6), cam.position);
    }

    [Fact]
    public void J10_RemoteJsonLastEntryWins()
    {
        // insertADParam holds a second JSON document as a string, with a waterpark array of
        // setting sets.
        Serve("""{"insertADParam": "{\"waterpark\":[{\"changeNum\":\"5\",\"shockNum\":\"9\"},{\"changeNum\":\"7\",\"gameSucced\":\"3\"}]}"}""");
        ClodeController m = Cfg;
        // The last entry wins as a whole: its changeNum 7 replaces 5, and shockNum, set only in
        // the first entry, ends null rather than 9 or its default.
        Assert.Equal(("7", "3", null), (m.changeNum, m.gameSucced, m.shockNum));
        Do("wait 0.5");
        Assert.True(Cloud.isReady);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(0, 0)]
    public void J11_AdsOnlyWithAdCanShow(int adCanShow, int shown)
    {
        Fresh();
        Data.adCanShow = adCanShow;
        Finish(4);
        // After finishing 4th and waiting past a second, one bottom banner and one interstitial
        // appear only when adCanShow is 1.
        Do("wait 1.1");
        Assert.Equal((shown, shown), (Count("[TJAds] banner 底部_BOTTOM_MID_"), Count("[TJAds] interstitial")));
    }

    [Fact]
    public void J12_AnalyticsReachTheSdk()
    {
        Fresh();
        Finish(2);
        TGAnalyzeEventHelp.AnalyzeEventBegin("shop", new Dictionary<string, string> { { "item", "3" } });
        TGAnalyzeEventHelp.AnalyzeEventEnd("shop");
        // Ending the next race as a loss adds the LevelFail line; every listed line, including the
        // shop begin with its item=3 parameter, must appear exactly once.
        Do("send GameController SetGameover");
        foreach (string line in new[] { "Event start", "LevelStart level1", "Event GameStart", "LevelFinish level1", "Event GameComplete", "Event number2", "EventBegin shop item=3", "EventEnd shop", "LevelFail level1" })
        {
            Assert.Equal(1, Count("[TJGsa] " + line));
        }
    }

    [Fact]
    public void J13_SoundSavedAndRestored()
    {
        // The saved volume is set to 0 before boot, so both sources start muted.
        Fresh(() => PlayerPrefs.SetFloat("SoundVolume", 0));
        SoundManger sound = SoundManger.Instance;
        Do("wait 0.02");
        Assert.Equal((0f, 0f), (sound.bgAudioSource.volume, sound.soundAudioSource.volume));
        // openSound saves volume 1 and unmutes; closeSound saves 0 and mutes again.
        sound.openSound();
        Assert.Equal((1f, 1f), (PlayerPrefs.GetFloat("SoundVolume"), sound.soundAudioSource.volume));
        sound.closeSound();
        Assert.Equal((0f, 0f), (PlayerPrefs.GetFloat("SoundVolume"), sound.bgAudioSource.volume));
        sound.PlaySound("victory");
        sound.PlaySoundUI("GetAward", 1);
        Assert.Equal((1, 1, 1), (Count("[Audio] play bg"), Count("[Audio] play victory"), Count("[Audio] play GetAward")));
    }

    [Fact]
    public void J14_ShopUnlockSelects()
    {
        Fresh();
        Do("click ShopBtn");
        Assert.Same(GameConfigData.Instance.ShopItemInfoData[2].ShopItemSprite, Find("Content/2").GetComponent<Image>().sprite);
        // Unlocking item 1 moves the S from item 0 to item 1 and leaves item 0 as O; a reboot from
        // the saved GameSavaData string shows the same.
        Assert.Equal("SLL", ShopView());
        Do("click Content/1/BtnLocked");
        Assert.Equal("OSL", ShopView());
        string saved = PlayerPrefs.GetString("GameSavaData");
        Fresh(() => PlayerPrefs.SetString("GameSavaData", saved));
        Do("click ShopBtn");
        Assert.Equal("OSL", ShopView());
    }

    [Fact]
    public void J15_TaskUnlocksAndPays()
    {
        Fresh();
        Do("click TaskBtn", "wait 0.3");
        // Daily tasks 1 and 2 and achievements 3 to 5 are listed in order; the first task pays 500
        // coins after 5 steps.
        Assert.Equal(("1,2", "3,4,5"), (Order("TaskContent"), Order("AchieveContent")));
        Assert.Equal(("500", "(0/5)"), (Text("MissionItem(Clone)/Reward"), Text("MissionItem(Clone)/ProgressText")));
        // The red dot on the task button stays off through four steps and lights once the fifth
        // completes the task.
        for (int i = 0; i < 5; i++)
        {
            Assert.False(Active("TaskBtn/TaskTip"));
            Do("send TaskPanel(Clone) UpdateMissionState 1");
        }
        Assert.True(Active("TaskBtn/TaskTip"));
        // Claiming pays 500 coins, clears the dot and moves the claimed task after task 2.
        Do("click MissionItem(Clone)/GetBtn");
        Assert.Equal((500d, "500", false), (Data.coinNum, Text("CoinTxt"), Active("TaskBtn/TaskTip")));
        Assert.Equal("2,1", Order("TaskContent"));
        // Closing plays out briefly: the panel is still active 0.1 s later and gone by 0.3 s.
        Do("click TaskCloseBtn", "wait 0.1");
        Assert.True(Active("TaskPanel(Clone)"));
        Do("wait 0.2");
        Assert.False(Active("TaskPanel(Clone)"));
    }

    [Fact]
    public void J16_TimePropsSell()
    {
        Fresh();
        Data.diamondsNum = 55;
        Do("click TimePropBtn");
        // The offers are 4 hours, 1 day and 2 days of car 1's earnings: 14,400 is 4 × 3600 seconds
        // at one coin each, shown as 14.40k.
        Assert.Equal(("14.40k", "86.40k", "172.80k"), (Text("Reward4Hour"), Text("Reward1Day"), Text("Reward2Day")));
        // The first buy costs exactly the 55 diamonds given; the second, with none left, is
        // refused with a toast and changes nothing.
        Do("click BuyBtn1");
        Assert.Equal((0m, 14400d, "14400"), (Data.diamondsNum, Data.coinNum, Text("CoinTxt")));
        Do("click BuyBtn1");
        Assert.Equal((0m, 14400d, 1), (Data.diamondsNum, Data.coinNum, Count("[Toast] 钻石不足")));
    }

    [Fact]
    public void J17_TryCar()
    {
        Fresh();
        Do("click StartBtn");
        Assert.NotNull(Find("TryCarImg").GetComponent<Image>().sprite);
        Assert.InRange(Gc.tryIndex, 1, 19);
        // With changeNum at its default of 2, only the second reroll shows an interstitial.
        Do("click TryChangeBtn");
        Assert.Equal(0, Count("[TJAds] interstitial"));
        Do("click TryChangeBtn");
        Assert.Equal(1, Count("[TJAds] interstitial"));
        TJAds.fill = true;
        Do("click TryFreeBtn");
        // A filled rewarded ad starts the race with the tried car, whose ID is one above the try
        // index.
        Assert.Equal((1 + Gc.tryIndex, State.GAME, 1), (Gc.currentCar.ID, Now, Count("SetGame")));
    }

    [Fact]
    public void J18_CarSlots()
    {
        Fresh();
        Do("click Slot1");
        Engine.mousePosition = new Vector3(120, -80, 0);
        Do("wait 0.02");
        Assert.Equal("1", Text("PickItem/LevelTxt"));
        Near(new Vector3(120, -80, 0), Find("PickItem").transform.localPosition);
        // Dropping on the preview equips car 1 and hides the picked item; 3 s later it pops about
        // 3 coins.
        Do("drag Slot1 Preview");
        Assert.False(Active("PickItem"));
        Image preview = Find("Preview").GetComponent<Image>();
        Assert.True(preview.enabled && preview.sprite != null);
        Assert.Equal(1, Gc.currentCar.ID);
        Do("wait 3");
        Assert.Matches(@"^\+\$3\.0\d$", Text("OutputCoin"));
        Assert.Equal("3", Text("CoinTxt"));
    }

    [Fact]
    public void J19_GuideHint()
    {
        // With IsGuide at 3 the hint waits 5 s of idle; the click at 3 s restarts that wait, so it
        // is off 4.9 s later and on 5.1 s later.
        Fresh(() => PlayerPrefs.SetInt("IsGuide", 3));
        Do("wait 3", "click LevelTxt", "wait 4.9");
        Assert.False(Active("StartHint"));
        Do("wait 0.2");
        Assert.True(Active("StartHintText"));
        Race();
        Assert.False(Active("StartHint"));
    }

    [Fact]
    public void J20_PanelMadeOnce()
    {
        Fresh();
        Assert.False(Active("TimePropPanel(Clone)"));
        // Opening, closing and reopening reuses the first panel instead of building a second.
        Do("click TimePropBtn", "click TimePropCloseBtn", "wait 0.3", "click TimePropBtn");
        Assert.Single(Children("Canvas/Panel"), c => c.name == "TimePropPanel(Clone)");
        Assert.Same(Find("Canvas/Panel/TimePropPanel(Clone)").GetComponent<TimePropPanel>(), UIManager.Instance.GetPanel(PanelType.TimePropPanel));
        // After the panel is destroyed, GetPanel still returns one on the next frame.
        Object.Destroy(Find("Canvas/Panel/TimePropPanel(Clone)"));
        Do("wait 0.02");
        Assert.NotNull(UIManager.Instance.GetPanel(PanelType.TimePropPanel));
    }

    [Fact]
    public void J21_SpeedPickups()
    {
        Fresh();
        int misses = 0;
        // A P press may miss once, but two misses in a row fail; each spawned pickup sits at (0,
        // 0, 20).
        for (int i = 0; i < 8; i++)
        {
            int before = Roots("SpeedAdd(Clone)");
            Do("key P");
            misses = Roots("SpeedAdd(Clone)") > before ? 0 : misses + 1;
            Assert.True(misses < 2);
            if (misses == 0)
            {
                Near(new Vector3(0, 0, 20), Engine.Roots().Last(r => r.name == "SpeedAdd(Clone)").transform.position);
            }
        }
    }

    [Fact]
    public void J22_SampleTargets()
    {
        Fresh();
        Assert.Equal("FPS: 50", Text("FPS"));
        Do("click PlayLeftBtn", "click PlayRightBtn");
        Assert.Equal((1, 1), (Count("[Animator] LeftTarget play Hit"), Count("[Animator] RightTarget play Hit")));
    }

    [Fact]
    public void J23_EscapeQuits()
    {
        Fresh();
        Race();
        Do("wait 1", "key Escape");
        Assert.Equal((true, 1), (Engine.quit, Count("[Application] quit")));
    }

    [Fact]
    public void J24_ProgressKept()
    {
        Fresh(() => PlayerPrefs.file = System.IO.Path.GetTempFileName());
        string file = PlayerPrefs.file;
        Finish(4);
        // 4th place pays 1 diamond and opens level 2; Escape then quits, and Application.Quit
        // saves the prefs to the temporary file.
        Do("wait 3", "click SingleRewardBtn", "wait 3", "key Escape");
        double coins = Data.coinNum;
        Assert.True(coins > 0);
        // The second boot loads that same file first, so level, diamonds and coins must come back
        // unchanged.
        Fresh(() =>
        {
            PlayerPrefs.file = file;
            PlayerPrefs.Load();
        });
        Assert.Equal((2, 1m, coins), (MapManager.Instance.CurShowLevel, Data.diamondsNum, Data.coinNum));
        Assert.Contains("LevelTxt: 2\nScene/Canvas/Panel/MainPanel(Clone)/DiamondTxt: 1\nScene/Canvas/Panel/MainPanel(Clone)/CoinTxt: " + coins.ToString("f0"), Commands.Look());
    }
}
