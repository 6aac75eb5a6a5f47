/*
 * Failure screen. ChallengeFail shows it. The back button hides it and the game panel, shows the
 * main panel with fresh currency texts, turns off the game camera and returns GameController to
 * the menu state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 失败结算界面，按钮回到主界面（没有奖励，关卡不变）
/// </summary>
public class ResultPanel : BasePanel
{
    public Button backBtn;

    void Awake()
    {
        backBtn.onClick.AddListener(BackBtnClick);
    }

    public void ChallengeFail()
    {
        OnEnter();
    }

    void BackBtnClick()
    {
        OnExit();
        UIManager.Instance.GetPanel(PanelType.GamePanel).OnExit();
        UIManager.Instance.GetPanel(PanelType.MainPanel).OnEnter();
        ((MainPanel)UIManager.Instance.GetPanel(PanelType.MainPanel)).ShowMainPanel();
        GameController.Instance.GameCamera.gameObject.SetActive(false);
        GameController.Instance.SetMenu();
    }
}
