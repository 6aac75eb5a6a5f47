/*
 * One mission row that counts progress toward grogressTarget, unlocks its reward on reaching it,
 * and pays coins or diamonds once when claimed. Progress, unlock and claim flags live in
 * PlayerPrefs under keys built from the mission ID, so InitData must run after missionData is set
 * and before the other methods. On unlock and on claim it asks TaskPanel to move the row;
 * task_type 1 goes to the mission list and every other type to the achievements.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One task or achievement row of TaskPanel. Progress, unlocked and claimed are saved per mission ID.
/// </summary>
public class MissionItem : MonoBehaviour
{
    public missionsData missionData;
    public Image missionImg;
    public int rewardType;
    public int rewardCoinData;
    public int rewardDiaData;
    public Text rewardTxt;
    public Text missionContentTxt;
    public int missionType;
    public Image sliderImg;
    public int grogressTarget;
    public int grogressCurrent;
    public Text grogressTxt;
    public Button GetBtnObj;
    public int SaveDataIsGeted;
    public int SavaDataIsUnlock;
    private bool btnWired;

    string Key(string name)
    {
        // For an ID of 5 and the name "geted" this gives "Mission5_geted".
        return "Mission" + missionData.ID + "_" + name;
    }

    public void InitData()
    {
        // The field's current value is the default, so a mission that was never saved starts from
        // the value set in the inspector.
        grogressCurrent = PlayerPrefs.GetInt(Key("progress"), grogressCurrent);
        SavaDataIsUnlock = PlayerPrefs.GetInt(Key("unlock"), 0);
        SaveDataIsGeted = PlayerPrefs.GetInt(Key("geted"), 0);
        ShowState();
        // InitData can run more than once, and this flag keeps GetBtnClick from being subscribed
        // again on each call.
        if (!btnWired)
        {
            btnWired = true;
            GetBtnObj.onClick.AddListener(GetBtnClick);
        }
    }

    public void UpdateMission()
    {
        // Once unlocked, progress stops counting at the value that reached the target.
        if (SavaDataIsUnlock == 1)
            return;
        grogressCurrent++;
        PlayerPrefs.SetInt(Key("progress"), grogressCurrent);
        if (grogressCurrent >= grogressTarget)
        {
            SavaDataIsUnlock = 1;
            PlayerPrefs.SetInt(Key("unlock"), 1);
            TaskPanel panel = UIManager.Instance.GetPanel(PanelType.TaskPanel) as TaskPanel;
            if (missionData.task_type == 1)
                panel.UpdateMissionItemPos(null, this);
            else
                panel.UpdateAchieveItemPos(null, this);
        }
        ShowState();
    }

    void ShowState()
    {
        grogressTxt.text = "(" + grogressCurrent + "/" + grogressTarget + ")";
        // Float division gives the bar's fill, so 3 of 10 gives 0.3. A target of 0 gives Infinity,
        // or NaN when progress is also 0.
        sliderImg.fillAmount = (float)grogressCurrent / grogressTarget;
        GetBtnObj.interactable = SavaDataIsUnlock == 1 && SaveDataIsGeted != 1;
    }

    void GetBtnClick()
    {
        // Blocks a claim before unlock or a second claim, whatever the button's state.
        if (SavaDataIsUnlock != 1 || SaveDataIsGeted == 1)
            return;
        if (rewardType == 1)
        {
            GameData.Instance.coinNum += rewardCoinData;
            // This event refreshes MainPanel's coin text. Diamonds send no event.
            CarGameController.EventDispatcher.DispatchEvent("event_updatecoin", GameData.Instance.coinNum);
        }
        else
        {
            GameData.Instance.diamondsNum += rewardDiaData;
        }
        SaveDataIsGeted = 1;
        PlayerPrefs.SetInt(Key("geted"), 1);
        ShowState();
        TaskPanel panel = UIManager.Instance.GetPanel(PanelType.TaskPanel) as TaskPanel;
        if (missionData.task_type == 1)
            panel.UpdateMissionItemPos(this);
        else
            panel.UpdateAchieveItemPos(this);
        panel.UpdateTaskUnlockTip();
    }
}
