/*
 * Loads each UI panel from Resources on first request, parents it under the scene's Canvas/Panel
 * object, and caches it by PanelType so later requests return the same instance.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Each name doubles as a prefab path: the constructor maps TaskPanel to 'UI/TaskPanel', so a
/// prefab with the same name must exist under Resources/UI.
/// </summary>
public enum PanelType
{
    MainPanel,
    SlotPanel,
    TotalPanel,
    SetPanel,
    TaskPanel,
    ShopPanel,
    AccelerationPanel,
    GetPets5Panel,
    PersonalPanel,
    QuickAwardPanel,
    ItemDropPanel,
    OfflineRewardPanel,
    PetRankPanel,
    PetUpdatePanel,
    DailyRewardPanel,
    TimePropPanel,
    TwoTimesPanel,
    MoreGamesPanel,
    GetBigCarPanel,
    BoxReward_Shop,
    BoxReward_Comp,
    BoxReward_Achivivement,
    BoxReward_DayTask,
    BoxReward_Game,
    SlotUnlockPanel,
    TryCarPanel,
    OutTryTimePanel,
    GamePanel,
    ResultPanel,


}
public class UIManager
{
    private static UIManager _instance;
    /// <summary>
    /// Created lazily on first access and shared for the rest of the run.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIManager();
            }
            return _instance;
        }
    }
    private Transform canvasTransform;
    private Transform CanvasTransform
    {
        get
        {
            if (canvasTransform == null)
            {
                // Looked up once by scene path and then cached.
                canvasTransform = GameObject.Find("Canvas/Panel").transform;
            }
            return canvasTransform;
        }
    }
    private Dictionary<PanelType, BasePanel> panelDic;
    private Dictionary<PanelType, string> panelPath;

    public UIManager()
    {
        panelPath = new Dictionary<PanelType, string>();
        foreach(var type in System.Enum.GetValues(typeof(PanelType)))
        {
            panelPath.Add((PanelType)type, "UI/" + type.ToString());
        }

    }
    /// <summary>
    /// Returns false before GetPanel has ever run, because the cache is created there.
    /// </summary>
    public bool IsGetPanel(PanelType paneltype)
    {
        if (panelDic == null)
        {
            return false;
        }
        return panelDic.ContainsKey(paneltype);
    }
    public BasePanel GetPanel(PanelType paneltype)
    {
        if (panelDic == null)
        {
            panelDic = new Dictionary<PanelType, BasePanel>();
        }
        BasePanel panel = panelDic.TryGetValue(paneltype);
        if (panel == null)
        {
            // The prefab is instantiated, placed under the canvas keeping its local layout
            // (worldPositionStays false), and stored, so a later call returns it instead of
            // loading it again.
            GameObject panelgo = Object.Instantiate(Resources.Load(panelPath.TryGetValue(paneltype))) as GameObject;
            panelgo.transform.SetParent(CanvasTransform,false);
            panel = panelgo.GetComponent<BasePanel>();
            panelDic[paneltype] = panel;
            return panel;
        }
        else
        {
            return panel;
        }
    }
}
