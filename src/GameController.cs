/*
 * Runs one race level through its states: menu, countdown, race, revive, level complete and game
 * over, each shown by enabling one canvas group and setting the static gameState. SetMenu resets
 * the player, AIs and revive count, and SetGame starts TimerCoroutine, which releases the player
 * and AIs once its countdown ends. While the state is GAME, Update calls RankPlayers every frame,
 * treating follower 0 as the player. SetLevelComplete and nextLevelButtonFuc use the same three
 * rank tiers for the diamond labels and the payout. A failed run goes to SetGameRevive, and
 * ReviveCallBack either resumes the race or falls through to SetGameover.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Dreamteck.Splines;

public class GameController : MonoBehaviour
{
    public Camera UiCamera;
    public Camera GameCamera;

    [Header(" Managers ")]
    public AIManager aiManager;
    public PlayerController playerController;
    private Vibrator vibrator;

    /// <summary>
    /// While this is true, Update skips ranking even during GAME.
    /// </summary>
    private bool cameraLookPlayer;
    public bool istart;
    /// <summary>
    /// Revives allowed per run; SetMenu refills ReveiveCount to this value each time the menu is
    /// shown.
    /// </summary>
    public const int SUMREVIVECOUNT = 1;

    /// <summary>
    /// Static, so the state is shared across instances; Update reads it to decide whether to rank.
    /// </summary>
    public static GameState gameState;
    [Header(" Static ")]
    public static int COINS;


    #region UI Related

    [Header(" Canvases ")]
    public CanvasGroup GAME;

    public CanvasGroup LEVELCOMPLETE,
        GAMEOVER,
        GAMEREVIVE; //canvas for state of the game
    /// <summary>
    /// HideAllCGs runs over this array before a single state canvas is enabled, so at most that one
    /// group stays visible.
    /// </summary>
    public CanvasGroup[] canvases; //list of the canvases to hide for all state and show specific canvas group

    [Header(" UI Stuff ")]
    public Text timerText;

    public Text liveRankingText, levelText, KillScoreText, DiamondRw, DiamondRwSingle, DiamondRwSingle2;
    public Transform killTransform, RewardGet;
    private UIManager uiManager;

    public UIManager UIMng
    {
        get
        {
            // Fetched lazily and cached; the lookup repeats only while the cached value is still
            // null.
            if (uiManager == null)
            {
                uiManager = UIManager.Instance;
            }

            return uiManager;
        }
    }
    #endregion


    #region Live Ranking

    [Header(" Live Ranking ")]
    public SplineFollower[] followers;

    public Slider progressionSlider;
    public int playerRank;
    public GameObject[] skins;
    public CarItem currentCar;
    public static GameController Instance;
    [Header(" Button ")]
    public Button NextLevelButton;
    public Button ADThreeGet;
    public Button SingleRewardBtn;

    

    private int KillNum;
    public bool IsFallGame;
    public int FillTurn;
    public int DailyTurn;
    public bool ISGetReward;

    public bool OfflineCanShow = true;
    public bool HechengCD = true;

    /// <summary>
    /// Starts the cooldown only when none is running, so repeated calls during a cooldown do
    /// nothing.
    /// </summary>
    public void HecehngCD1()
    {
        if (HechengCD)
        {
            StartCoroutine(Hecehng());
        }
    }

    IEnumerator Hecehng()
    {
        HechengCD = false;
        // The cooldown length is read from a config string and parsed as whole seconds.
        yield return new WaitForSeconds(int.Parse(ClodeMessageInit._instance.waterParkMessage.shockNum));
        HechengCD = true;
    }
    #endregion

    public bool IsChangeSkin;
    public int tryIndex;
    [Header("关卡进度")]
    public Slider LevelSlider;
    public Image NormalMap, NextMap, NextmapBg;
    public Sprite[] MapShow;
    public Text Level1, Level2, Level3;

    [Header("看广告复活")] public Button BtnReviveWatchAd;
    /// <summary>
    /// Revive is offered only when ads may be shown and a revive is left; SetMenu refills the count
    /// to SUMREVIVECOUNT each run.
    /// </summary>
    public bool CanRevive
    {
        get
        {
            if (!TJCfgHelp.TJCfgCanShowAD())
            {
                return false;
            }
            return ReveiveCount > 0;
        }
    }
    #region 复活信息
    [Header("复活的进度")]
    public double Progress;
    [Header("复活倒计时")]
    public int TimeCount;

    #endregion

    public bool CanBuffStart;
    private static int InsetCoount;
    public int isFinishint;
    private int winsSinceInterstitial;

    #region 一些震动api

    /// <summary>
    /// Vibrates only on Android, creating the Vibrator on first use and reusing it afterwards.
    /// </summary>
    public void Vibrate(long time)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (vibrator == null)
                vibrator = new Vibrator();
            vibrator.vibrate(time);
        }
    }

    #endregion
    #region 这些是关于击杀的代码的
    /// <summary>
    /// KillNum counts kills for the current run only, because SetGame resets it to zero. The icon
    /// scales to 1.3 and back, taking 0.34 s in all.
    /// </summary>
    public void KillShow()
    {
        SoundManger.Instance.PlaySound("Kill");
        Vibrate(100);
        KillNum++;
        KillScoreText.text = KillNum.ToString();
        killTransform.transform.DOScale(1.3f, 0.17f).OnComplete(() =>
        {
            // The icon may have been destroyed before the first tween finishes, so it is checked
            // before the second tween starts.
            if (killTransform != null)
                killTransform.transform.DOScale(1f, 0.17f);
        });
    }

    #endregion

    void Awake()
    {
        Instance = this;
        Input.multiTouchEnabled = false;
        // GetInt returns 0 when no value is saved yet, and UpdateCoinsTexts writes the value
        // straight back.
        COINS = PlayerPrefs.GetInt("COINS");
        UpdateCoinsTexts();
    }

    public void UpdateCoinsTexts()
    {
        PlayerPrefs.SetInt("COINS", COINS);
    }

    /// <summary>
    /// AIs are initialized before SetMenu because SetMenu calls aiManager.Reset.
    /// </summary>
    void Start()
    {
        ISGetReward = true;
        Input.multiTouchEnabled = false;
        SoundManger.Instance.SetUp();
        AIManager.Instance.InitializeAIs();

        SetMenu();
        StartCoroutine(IEnumerator_ShowUpAutoRefreshBanner());
    }

    /// <summary>
    /// Pays diamonds by rank tier, multiplied by scale: rank 4 or worse pays 1, ranks 2 and 3 pay
    /// 2, and first place pays 3. For example, rank 2 with scale 3 pays 6, which matches the "X6"
    /// label set in SetLevelComplete. It also advances the persisted guide counter, which
    /// GuideCompos checks.
    /// </summary>
    public void nextLevelButtonFuc(int scale)
    {
        CarGameController.Instance.isGuide += 1;
        PlayerPrefs.SetInt("IsGuide", CarGameController.Instance.isGuide);
        // Scale 1 is logged as the plain claim, and any other scale as the ad claim.
        if (scale == 1)
        {
            TGAnalyzeEventHelp.AnalyzeEvent("PTend");
        }
        else
        {
            TGAnalyzeEventHelp.AnalyzeEvent("adend");
        }

        if (playerRank >= 4)
        {
            GameData.Instance.diamondsNum += scale;
        }
        else if (playerRank > 1)
        {
            GameData.Instance.diamondsNum += 2 * scale;
        }
        else
        {
            GameData.Instance.diamondsNum += 3 * scale;
        }

        UIManager.Instance.GetPanel(PanelType.GamePanel).OnExit();
        UIManager.Instance.GetPanel(PanelType.MainPanel).OnEnter();
        ((MainPanel) UIManager.Instance.GetPanel(PanelType.MainPanel)).ShowMainPanel();
        GameCamera.gameObject.SetActive(false);
        SoundManger.Instance.PlaySoundUI("umenucl01", 1);
        SoundManger.Instance.StopWeatherBG();
        // The level advances before SetMenu so that levelText shows the new level.
        MapManager.Instance.SetNextLevel();
        MyUtils.HideAllCGs(canvases);
        SetMenu();
        CurrencyEffect.PlayEffect(CurrencyEffect.CurrencyType.diamond, 2, Vector3.zero);
    }

    public void nextLevelButtonAd()
    {
        // The payout is 3× when the rewarded ad succeeds and 1× when it fails, so the player
        // always gets the base reward.
        TJADHelp.ShowIncent((bool ok) =>
        {
            if (ok)
            {
                nextLevelButtonFuc(3);
            }
            else
            {
                nextLevelButtonFuc(1);
            }
        });
    }
#region 展示banner


    IEnumerator IEnumerator_ShowUpAutoRefreshBanner()
    {
        while (true)
        {



            // Waits in real time, so changes to Time.timeScale do not affect the interval.
            yield return new WaitForSecondsRealtime(150);
        }
    }
#endregion
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }

        if (!cameraLookPlayer && gameState == GameState.GAME) RankPlayers();
    }


    #region Get Random Skin

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so every skin can be picked; skins
    /// must not be empty.
    /// </summary>
    public GameObject GetAISKin()
    {
        return skins[UnityEngine.Random.Range(0, skins.Length)];
    }

    public GameObject GetPlayerSKin()
    {
        return null;
    }

    #endregion


    public void SetRevivePlayerAndNPCPosition()
    {
        playerController.ReviveAttachToRoad();
    }

    #region Live Ranking

    //动态存储玩家和所有NPC的信息列表
    [Header("排行榜中所有玩家的信息")] [SerializeField] public List<PlayerInfo> NPCAndPlayerRankList = new List<PlayerInfo>();

    [Header("所有玩家在飞行时信息记录")] [SerializeField] public List<Vector3> NPCAndPlayerStarFlyInfoList = new List<Vector3>();
    [Serializable]
    public enum EnumPlayerType
    {
        Player,
        NPC
    }

    [Serializable]
    public class PlayerInfo
    {
        [SerializeField] public string PlayerName; //玩家名字
        [SerializeField] public double PlayerPercent; //玩家完成度
        [SerializeField] public EnumPlayerType PlayerTypeEnum; //玩家类型
        [SerializeField] public Transform PlayerTransform; //玩家变换
        [SerializeField] public int PlayerRank; //动态的玩家排名
    }

    /// <summary>
    /// Builds one entry per follower, with follower 0 as the player and follower i named from
    /// NpcNameList[i - 1]. It then sorts the entries by progress, highest first, and gives each AI
    /// its 1-based position.
    /// </summary>
    private void NpcAndPlayerRank()
    {
        NPCAndPlayerRankList.Clear();
        for (int aiIndex = 0; aiIndex < followers.Length; aiIndex++)
        {
            if (aiIndex == 0) //玩家
            {
                NPCAndPlayerRankList.Add(new PlayerInfo()
                {
                    PlayerName = NameCreater.GetPlayerName(),
                    PlayerPercent = followers[0].result.percent,
                    PlayerTypeEnum = EnumPlayerType.Player,
                    PlayerTransform = followers[0].character
                });
            }
            else //NPC
            {
                NPCAndPlayerRankList.Add(new PlayerInfo()
                {
                    PlayerName = AIManager.Instance.NpcNameList[aiIndex - 1],
                    PlayerPercent = followers[aiIndex].result.percent,
                    PlayerTypeEnum = EnumPlayerType.NPC,
                    PlayerTransform = followers[aiIndex].character
                });
            }
        }

        // LINQ orderby is a stable sort, so tied entries keep their follower order, and the player
        // comes before any NPC tied with it.
        var rankindex = (from p in NPCAndPlayerRankList orderby p.PlayerPercent descending select p).ToArray();
        NPCAndPlayerRankList.Clear();
        NPCAndPlayerRankList = rankindex.ToList();
        //设置NPC排名
        for (int i = 0; i < NPCAndPlayerRankList.Count; i++)
        {
            if (NPCAndPlayerRankList[i].PlayerTypeEnum == EnumPlayerType.NPC)
            {
                // Each NPC character must carry an AiLogic component.
                NPCAndPlayerRankList[i].PlayerTransform.GetComponent<AiLogic>().SetRank(i + 1);
            }
        }
    }

    #endregion
    #region 排名和 进度条

    private int oldRank;

    /// <summary>
    /// The rank starts at the follower count and drops by one for each AI that is strictly behind
    /// the player. For example, with 5 followers and the player ahead of 3 of them, the rank is 5 -
    /// 3 = 2. A tied AI counts as ahead here, although the sorted list puts the player first.
    /// </summary>
    private void RankPlayers()
    {
        oldRank = playerRank;

        //动态的玩家排名
        playerRank = followers.Length;
        for (int i = 1; i < followers.Length; i++)
        {
            if (followers[0].result.percent > followers[i].result.percent)
                playerRank--;
        }

        liveRankingText.text = "第 <size=70>" + playerRank + "</size> 名";
        // The label pulses only when the rank changes, not on every frame.
        if (oldRank != playerRank)
        {
            liveRankingText.transform.DOScale(1.5f, 0.1f).OnComplete(() =>
            {
                liveRankingText.transform.DOScale(1f, 0.15f);
            });
        }

        progressionSlider.value = (float) followers[0].result.percent;

        // The sorted list is rebuilt each frame, so the end-of-level analytics read the last
        // ranking.
        NpcAndPlayerRank();
    }

    #endregion

    #region SetMenu

    /// <summary>
    /// Resets everything for the menu and refills the revives. DailyTurn rises on each call, so
    /// from the third call on, every call also enables the comment panel.
    /// </summary>
    public void SetMenu()
    {
        GuideCompos._instance.CanShow = true;
        ((MainPanel) UIMng.GetPanel(PanelType.MainPanel)).UpdateLevelTxt();
        Time.timeScale = 1;
        TJADHelp.RemoveBanner();

        levelText.text = MapManager.Instance.CurShowLevel.ToString();
        MapManager.Instance.FreshMapMaterial();
        istart = false;
        ReveiveCount = SUMREVIVECOUNT;
        CameraCtrl.Instance.InitMenu();

        MyUtils.HideAllCGs(canvases);


        gameState = GameState.MENU;
        playerController.Reset();
        aiManager.Reset();
        playerController.IsStart = false;
        istart = true;
        OfflineCanShow = true;
        progressionSlider.value = (float) followers[0].result.percent;
        DailyTurn++;
        if (DailyTurn > 2)
        {
            Debug.Log("好评引导");
            MrAdManager.Instance.EnableCommentPanel();
        }
    }

    #endregion

    #region SetGame

    public void SetGame()
    {
        GuideCompos._instance.CanShow = false;
        IsChangeSkin = false;
        istart = false;
        OfflineCanShow = false;
        // The bottom banner is removed for one channel name and shown for every other channel.
        if (TJApp.channel == "haoyou")
        {
            TJADHelp.RemoveBanner();
        }
        else
        {
            TJADHelp.ShowDownBanner();
        }
        GameCamera.gameObject.SetActive(true);
        CameraCtrl.Instance.WaitForRun();
        Debug.Log("SetGame");

        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(GAME);
        gameState = GameState.GAME;
        KillNum = 0;
        KillScoreText.text = "0";
        playerController.Reset();
        // The player stays held until TimerCoroutine finishes the countdown.
        playerController.IsStart = false;
        StartCoroutine("TimerCoroutine");
        istart = true;
        TGAnalyzeEventHelp.AnalyzeEvent("start");
        Creat._instance.CreatProps();
        TGAnalyzeEventHelp.AnalyzeLevelStart("level" + MapManager.Instance.CurShowLevel);
        TGAnalyzeEventHelp.AnalyzeEvent("GameStart");
    }

    #endregion

    #region UI

    /// <summary>
    /// Shows 3 for 0.75 s, then 2 and 1 for 0.8 s each, then the start text for 0.5 s, about 2.85 s
    /// in all. Only then do the camera run, the player's start (with the CanBuffStart flag) and the
    /// AI release begin.
    /// </summary>
    IEnumerator TimerCoroutine()
    {
        timerText.transform.parent.gameObject.SetActive(true);

        var timer = 3;
        timerText.text = timer.ToString();
        yield return new WaitForSeconds(0.75f);
        for (int i = 0; i < 2; i++)
        {
            timerText.text = (--timer).ToString();
            timerText.transform.localScale = Vector3.one * 0.5f;
            timerText.transform.DOScale(1.1f, 0.5f).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.8f);
        }

        timerText.transform.localScale = Vector3.one * 0.5f;
        timerText.transform.DOScale(1.1f, 0.5f).SetEase(Ease.OutBack);
        timerText.text = "开始";
        SoundManger.Instance.PlaySound("start");
        yield return new WaitForSeconds(0.5f);
        timerText.transform.parent.gameObject.SetActive(false);

        CameraCtrl.Instance.StartRun();
        playerController.Go(CanBuffStart);
        playerController.IsStart = true;
        aiManager.ReleaseAIs();
    }

    public void SetLevelComplete()
    {               
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(LEVELCOMPLETE);
        // The single-reward labels are 1, 2 or 3 by tier, and the ad label is three times that,
        // matching scale 3 in nextLevelButtonFuc.
        if (playerRank >= 4)
        {
            DiamondRwSingle.text = "X1";
            DiamondRwSingle2.text = "X1";
            DiamondRw.text = "X3";
        }
        else if (playerRank > 1)
        {
            DiamondRwSingle.text = "X2";
            DiamondRwSingle2.text = "X2";

          

            DiamondRw.text = "X6";
        }
        else
        {
            DiamondRwSingle.text = "X3";
            DiamondRwSingle2.text = "X3";
             

            DiamondRw.text = "X9";
        }
        StartCoroutine(WaitForShowGetBtn());
        gameState = GameState.LEVELCOMPLETE;
        UIRank.Instance.RefreshRankItem();

        StartCoroutine(LevelSliderAdd());
        TGAnalyzeEventHelp.AnalyzeLevelFinish("level" + MapManager.Instance.CurShowLevel);
        TGAnalyzeEventHelp.AnalyzeEvent("GameComplete");

        // These events read the list sorted during the race: "first" when the player leads, and
        // "number" plus the player's 1-based position.
        if (NPCAndPlayerRankList!=null && NPCAndPlayerRankList.Count>0)
        {
            if (NPCAndPlayerRankList[0].PlayerTypeEnum == EnumPlayerType.Player)
            {
                TGAnalyzeEventHelp.AnalyzeEvent("first");
            }

            for (int i = 0; i < NPCAndPlayerRankList.Count; i++)
            {
                if (NPCAndPlayerRankList[i].PlayerTypeEnum == EnumPlayerType.Player)
                {
                    TGAnalyzeEventHelp.AnalyzeEvent("number" + (i + 1));
                }
            }

            FillTurn++;
        }
    }

    /// <summary>
    /// Counts wins since the last interstitial and hides all three buttons first. Rank 4 or worse
    /// gets only the single-reward button, after 1 s. Better ranks get the triple-ad button when
    /// ads are allowed, then, after a further 1.6 s, the next-level button if ads are allowed and
    /// the single-reward button otherwise.
    /// </summary>
    IEnumerator WaitForShowGetBtn()
    {
        winsSinceInterstitial++;
        SingleRewardBtn.gameObject.SetActive(false);
        ADThreeGet.gameObject.SetActive(false);
        NextLevelButton.gameObject.SetActive(false);

        if (playerRank >= 4)
        {
            yield return new WaitForSeconds(1f);
            SingleRewardBtn.gameObject.SetActive(true);
            yield return new WaitForSeconds(float.Parse(ClodeMessageInit._instance.waterParkMessage.normalYanchi));
            // Both conditions must hold: the configured win count, and the channel minimum of 2 or
            // 3 for two named channels. For example, with a config value of 1 on the channel
            // needing 3, wins 1 and 2 show nothing, and win 3 shows the ad and resets the count.
            if (winsSinceInterstitial >= int.Parse(ClodeMessageInit._instance.waterParkMessage.gameSucced))
            {
                if (TJApp.channel == "4399")
                {
                    if (winsSinceInterstitial >= 2)
                    {
                        winsSinceInterstitial = 0;
                        TJADHelp.ShowNormal();
                    }
                }
                else if (TJApp.channel == "haoyou")
                {
                    if (winsSinceInterstitial >= 3)
                    {
                        winsSinceInterstitial = 0;
                        TJADHelp.ShowNormal();
                    }
                }
                else
                {
                    winsSinceInterstitial = 0;
                    TJADHelp.ShowNormal();
                }
            }
        }
        else
        {
            yield return new WaitForSeconds(1f);
            ADThreeGet.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
            yield return new WaitForSeconds(float.Parse(ClodeMessageInit._instance.waterParkMessage.normalYanchi));
            
            if (winsSinceInterstitial >= int.Parse(ClodeMessageInit._instance.waterParkMessage.gameSucced))
            {
                if (TJApp.channel == "4399")
                {
                    if (winsSinceInterstitial >= 2)
                    {
                        winsSinceInterstitial = 0;
                        TJADHelp.ShowNormal();
                    }
                }
                else if (TJApp.channel == "haoyou")
                {
                    if (winsSinceInterstitial >= 3)
                    {
                        winsSinceInterstitial = 0;
                        TJADHelp.ShowNormal();
                    }
                }
                else
                {
                    winsSinceInterstitial = 0;
                    TJADHelp.ShowNormal();
                }
            }
            yield return new WaitForSeconds(1.6f);
            if (TJCfgHelp.TJCfgCanShowAD())
            {
                NextLevelButton.gameObject.SetActive(true);
            }
            else
            {
                SingleRewardBtn.gameObject.SetActive(true);
            }
        }
    }
    IEnumerator LevelSliderAdd()
    {
        // curLevel picks the map sprite in groups of four levels, cycling through three sprites.
        // For example, curLevel 5 gives 5 / 4 = 1, so MapShow[1] is shown with MapShow[2] as the
        // next map.
        NormalMap.sprite = MapShow[((MapManager.Instance.curLevel / 4) %3)];
        NextMap.sprite = MapShow[((MapManager.Instance.curLevel / 4 + 1) % 3)];
        
        // CurShowLevel drives the slider. For level 6 it fills from 0.25 to 0.5. On every fourth
        // level it fills from 0.75 to 1 and tints the next map's background.
        if (MapManager.Instance.CurShowLevel%4==0)
        {
            LevelSlider.value = 0.75f;
            while (LevelSlider.value<1)
            {
                yield return new WaitForSeconds(0.025f);
                // The value grows by the frame delta once per 0.025 s wait, so the fill speed
                // depends on frame timing.
                LevelSlider.value += Time.deltaTime;
            }

            NextmapBg.color = new Color(0.69411767f, 1, 0.28627452f, 1);
        }
        else
        {
            LevelSlider.value = (MapManager.Instance.CurShowLevel-1 )% 4 / 4f;
            while (LevelSlider.value < MapManager.Instance.CurShowLevel % 4 / 4f)
            {
                yield return new WaitForSeconds(0.025f);
                LevelSlider.value += Time.deltaTime;
            }

            NextmapBg.color = new Color(1,1,1, 1);
        }
    }
    #endregion

    #region SetGameOver

    public void SetGameRevive()
    {
        Debug.Log("game revive");
        // The revive screen starts its countdown from 9.
        TimeCount = 9;
        gameState = GameState.GAMEREVIVE;
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(GAMEREVIVE);
        UIGameRevive.Instance.Init(followers[0].result.percent);
        TGAnalyzeEventHelp.AnalyzeEvent("revivecome");
    }

    /// <summary>
    /// On success, the race resumes in FLY mode, the player is reattached to the road and one
    /// revive is used up, so CanRevive turns false once the count reaches 0. On failure, it ends
    /// the run.
    /// </summary>
    public void ReviveCallBack(bool success)
    {
        Debug.Log("复活");
        if (success)
        {
            gameState = GameState.GAME;
            playerController.SetPlayerControlMode(PlayerController.CONTROLMODE.FLY);
            MyUtils.HideAllCGs(canvases);
            MyUtils.EnableCG(GAME);
            SetRevivePlayerAndNPCPosition();
            Instance.ReveiveCount--;
            TGAnalyzeEventHelp.AnalyzeEvent("revive");
        }
        else
        {
            SetGameover();
        }
    }

    public int ReveiveCount = SUMREVIVECOUNT;
    public bool GuideDaily = true;

    /// <summary>
    /// 引导计时：空闲五秒后显示开始游戏的提示
    /// </summary>
    public void StartJiShi()
    {
        // Started by name so that StopJiShi can stop it by the same string.
        StartCoroutine("JiShi");
    }

    public void StopJiShi()
    {
        StopCoroutine("JiShi");
    }

    IEnumerator JiShi()
    {
        yield return new WaitForSeconds(5);
        GuideCompos._instance.StartGameAni.SetActive(true);
    }

    public void SetGameover()
    {
        FillTurn++;
        istart = false;
        Debug.Log("game over");
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(GAMEOVER);
        gameState = GameState.GAMEOVER;
        SoundManger.Instance.PlaySound("fail");
        // Progress is truncated to a whole percentage, so 0.876 shows as 87.
        UIGameOver.Instance.SetCompleteText((int)(followers[0].result.percent * 100));
        ((ResultPanel) UIMng.GetPanel(PanelType.ResultPanel)).ChallengeFail();

        TGAnalyzeEventHelp.AnalyzeLevelFail("level" + MapManager.Instance.CurShowLevel);
        TGAnalyzeEventHelp.AnalyzeEvent("GameoFail");
    }

    #endregion

    

    public enum GameState
    {
        MENU,
        GAME,
        LEVELCOMPLETE,
        GAMEOVER,
        GAMEREVIVE,
    }
}
