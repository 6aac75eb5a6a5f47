/*
 * Main menu panel. It wires the four buttons to open their panels through UIManager, and keeps the
 * coin and output texts current by listening for "event_updatecoin" and "event_outputspeed" on
 * CarGameController's dispatcher. It is shown and hidden only through its CanvasGroup, so the
 * object stays active. StartNormalGame is the way into a race: it leaves the menu, shows GamePanel
 * and calls GameController.SetGame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面：关卡、钻石、金币、产出，以及开始、任务、时间道具、商店按钮
/// </summary>
public class MainPanel : BasePanel
{
    public Text levelTxt;
    public Text diamondTxt;
    public Text coinTxt;
    public Text outputTxt;
    public Button startBtn;
    public Button taskBtn;
    public Button timePropBtn;
    public Button shopBtn;
    public GameObject taskTipObj;
    public CanvasGroup canvasGroup;

    void Awake()
    {
        startBtn.onClick.AddListener(() => UIManager.Instance.GetPanel(PanelType.TryCarPanel).OnEnter());
        taskBtn.onClick.AddListener(() => UIManager.Instance.GetPanel(PanelType.TaskPanel).OnEnter());
        timePropBtn.onClick.AddListener(() => UIManager.Instance.GetPanel(PanelType.TimePropPanel).OnEnter());
        shopBtn.onClick.AddListener(() => UIManager.Instance.GetPanel(PanelType.ShopPanel).OnEnter());
        // The event argument must be a boxed double, because unboxing an int or a decimal as
        // double throws. f0 shows no decimals, so 1234.6 becomes 1235.
        CarGameController.EventDispatcher.AddEventListener("event_updatecoin", coin => coinTxt.text = ((double)coin).ToString("f0"));
        CarGameController.EventDispatcher.AddEventListener("event_outputspeed", speed => outputTxt.text = ((double)speed).ToString("f2") + "/s");
        // Fills the diamond and coin texts once at start, since the listeners only react to later
        // events.
        ShowMainPanel();
    }

    /// <summary>
    /// InitMission is called here rather than in Awake, so it runs after the Awake of every active
    /// object in the scene.
    /// </summary>
    void Start()
    {
        (UIManager.Instance.GetPanel(PanelType.TaskPanel) as TaskPanel).InitMission();
    }

    /// <summary>
    /// 主界面用CanvasGroup显示隐藏，对象一直保持激活，试驾界面可以一直找到它
    /// </summary>
    public override void OnEnter()
    {
        MyUtils.EnableCG(canvasGroup);
    }

    public override void OnExit()
    {
        MyUtils.HideAllCGs(new[] { canvasGroup });
    }

    public void UpdateLevelTxt()
    {
        levelTxt.text = MapManager.Instance.CurShowLevel.ToString();
    }

    public void ShowMainPanel()
    {
        diamondTxt.text = GameData.Instance.diamondsNum.ToString();
        coinTxt.text = GameData.Instance.coinNum.ToString("f0");
    }

    public void UpdateTaskUnlockTip(bool show)
    {
        taskTipObj.SetActive(show);
    }

    /// <summary>
    /// 只在菜单状态下开始比赛，重复调用无效
    /// </summary>
    public void StartNormalGame()
    {
        if (GameController.gameState != GameController.GameState.MENU)
        {
            return;
        }
        OnExit();
        UIManager.Instance.GetPanel(PanelType.GamePanel).OnEnter();
        GameController.Instance.SetGame();
    }
}
