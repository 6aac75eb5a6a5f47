/*
 * Builds and maintains two scrolling lists, daily missions and achievements, from the missionsData
 * table rows. InitMission instantiates one MissionItem per row, parses its reward and condition
 * strings, and files it into per-tab lists of all items, collected items and claimable items.
 * Those lists decide the row order: claimable rows first, collected rows last, and each group by
 * ascending ID. They also drive the red-dot tips on the tabs and on MainPanel. UpdateMissionState
 * passes progress updates to the matching items, and OnEnter and OnExit animate the panel in and
 * out while showing or closing the banner ad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TaskPanel : BasePanel
{
    public Image taskRecttransImg;
    public Transform panel;
    /// <summary>
    /// Awake keys these sprites by asset name. Every mission_icon value in the table must match one
    /// of these names, or the dictionary lookup during item creation throws.
    /// </summary>
    public Sprite[] missionIcons;

    public Transform taskContent;
    public Transform achieveContent;
    public MissionItem missionItem;
    public MissionItem achieveItem;
    public Dictionary<string,Sprite> missionIconDic=new Dictionary<string, Sprite>();

    public List<MissionItem> missionItemList=new List<MissionItem>();
    public List<MissionItem> achieveItemList=new List<MissionItem>();

    /// <summary>
    /// Items already collected (SaveDataIsGeted 1). They are kept sorted by ID and placed at the
    /// bottom of their list.
    /// </summary>
    List<MissionItem> missionFinishList=new List<MissionItem>();
    List<MissionItem> achieveFinishList=new List<MissionItem>();

    /// <summary>
    /// Items that are unlocked but not yet collected. They are kept sorted by ID, placed at the top
    /// of their list and counted for the red-dot tips.
    /// </summary>
    List<MissionItem> missionUnLockList= new List<MissionItem>();
    List<MissionItem> achieveUnLockList= new List<MissionItem>();

    public ScrollRect missionRect;
    public ScrollRect achieveRect;

    public Button closeBtn;

    public string[] saveMissionData;

    public Image missionTipImg;
    public Image achieveTipImg;

    List<missionsData> missionList;
    void Awake()
    {
        // Dictionary.Add throws if two sprites share a name, so sprite names must be unique.
        if(missionIcons.Length>0)
        {
            for(int i=0;i<missionIcons.Length;i++)
            {
                missionIconDic.Add(missionIcons[i].name,missionIcons[i]);
            }
        }
        closeBtn.onClick.AddListener(CloseBtnClick);

        Debug.Log("任务界面初始化");
        // The panel hides itself right after creation and is shown only through OnEnter.
        this.gameObject.SetActive(false);
    }
    void Start()
    {

    }
    void CloseBtnClick()
    {
        OnExit();
    }
    public override void OnEnter()
    {
        // Scrolling stays off while the scale-in tween plays and is turned back on in its
        // completion callback.
        missionRect.vertical=false;
        achieveRect.vertical=false;
        this.gameObject.SetActive(true);
        // The backdrop starts at alpha 170/255 (about 0.67) and fades to 0.7. SetUpdate(true) runs
        // the scale tween on unscaled time, so it still plays when Time.timeScale is 0.
        taskRecttransImg.color=new Color(0,0,0,170/255f);
        panel.localScale=Vector3.zero;
        taskRecttransImg.DOFade(0.7f,0.2f);
        panel.DOScale(Vector3.one,0.2f).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate 
        {
            missionRect.vertical=true;
            achieveRect.vertical=true;
        });
        MrAdManager.Instance.ShowBanner();
    }
    public override void OnExit()
    {
        taskRecttransImg.DOFade(0f,0.2f);
        // The GameObject is deactivated only once the shrink tween completes, so the close
        // animation stays visible.
        panel.DOScale(Vector3.zero,0.2f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(delegate 
        {
            this.gameObject.SetActive(false);
        });
        MrAdManager.Instance.CloseBanner();
    }
    public void InitMission()
    {
        // All six bookkeeping lists are emptied before the table is walked, so afterwards they
        // hold only the items created in this call.
        missionItemList.Clear();
        achieveItemList.Clear();

        missionFinishList.Clear();
        achieveFinishList.Clear();

        missionUnLockList.Clear();
        achieveUnLockList.Clear();

        missionList =Table<missionsData>.values;
        for(int i=0;i<missionList.Count;i++)
        {
            CreateMissionItem(missionList[i]);
        }
    }
    void CreateMissionItem(missionsData missiondata)
    {
        // Rows with task_type 1 become daily missions under taskContent. Any other value becomes
        // an achievement under achieveContent.
        if(missiondata.task_type==1)
         {
          MissionItem item=Instantiate(missionItem).GetComponent<MissionItem>();
          item.gameObject.SetActive(true);
          item.transform.SetParent(taskContent,false);
          item.missionData=missiondata;
          item.missionImg.sprite=missionIconDic[missiondata.mission_icon];

        // comm_award is 'type|amount', and complete_condition holds two '|'-separated numbers. For
        // a mission these are current and target progress, so '0|5' gives grogressCurrent 0,
        // grogressTarget 5 and the text '(0/5)'.
        string[] comm_award =  missiondata.comm_award.Split(new char[]{'|'});
        string[] complete_condition =  missiondata.complete_condition.Split(new char[]{'|'});
        // Reward type '1' means coins, shown abbreviated through NumToString; any other type means
        // diamonds. The mission type set here (1 or 2) is the value UpdateMissionState matches
        // against.
        if(comm_award[0] =="1" )
        {
            item.rewardType = 1;
            item.rewardCoinData = int.Parse(comm_award[1]);
            item.rewardTxt.text =NumToString(item.rewardCoinData);
            item.missionContentTxt.text="勤劳的饲养员\n<size=23>合成5只萌宠</size> ";
            item.missionType=1;
        }
        else
        {
            item.rewardType = 2;
            item.rewardDiaData =int.Parse(comm_award[1]);
            item.rewardTxt.text=item.rewardDiaData.ToString();
            item.missionContentTxt.text="观看视频\n<size=23>观看任意视频广告3次</size> ";
            item.missionType=2;
        }

        item.sliderImg.fillAmount=0;
        item.grogressTarget= int.Parse(complete_condition[1]);
        item.grogressCurrent=int.Parse(complete_condition[0]);
        item.grogressTxt.text="("+complete_condition[0]+"/"+complete_condition[1]+")";
        item.GetBtnObj.interactable=false;
        // InitData runs only after every field above is filled, and the two saved flags checked
        // below are read after it.
        item.InitData();
        missionItemList.Add(item);

        // A collected item joins the finished list, and an item that is unlocked but not collected
        // joins the unlocked list. The Contains checks keep duplicates out.
        if(item.SaveDataIsGeted==1&&!missionFinishList.Contains(item))
        {
            missionFinishList.Add(item);
        }
        if(item.SaveDataIsGeted!=1&&item.SavaDataIsUnlock==1&&!missionUnLockList.Contains(item))
        {
            missionUnLockList.Add(item);
        }
         }
         else
         {
          MissionItem achieveitem=Instantiate(achieveItem).GetComponent<MissionItem>();
          achieveitem.gameObject.SetActive(true);
          achieveitem.transform.SetParent(achieveContent,false);
          achieveitem.missionData=missiondata;
          achieveitem.missionImg.sprite=missionIconDic[missiondata.mission_icon];
          // Only achievement icons are resized to the sprite's native size.
          achieveitem.missionImg.SetNativeSize();

        string[] comm_award =  missiondata.comm_award.Split(new char[]{'|'});
        string[] complete_condition =  missiondata.complete_condition.Split(new char[]{'|'});
        // Achievement coin rewards are shown as plain integers, not abbreviated like mission
        // rewards.
        if(comm_award[0] =="1" )
        {
            achieveitem.rewardType = 1;
            achieveitem.rewardCoinData = int.Parse(comm_award[1]);
            achieveitem.rewardTxt.text = achieveitem.rewardCoinData.ToString();
            achieveitem.missionContentTxt.text="勤劳的老司机\n<size=23>合成5只萌宠</size> ";
        }
        else
        {
            achieveitem.rewardType = 2;
            achieveitem.rewardDiaData =  int.Parse(comm_award[1]);
            achieveitem.rewardTxt.text=achieveitem.rewardDiaData.ToString();
            achieveitem.missionContentTxt.text=missiondata.task_name_eng+"\n<size=23>获得过至少"+complete_condition[1]+"只"+complete_condition[0]+"级萌宠</size> ";
        }

        achieveitem.sliderImg.fillAmount=0;
        // For achievements, complete_condition is 'level|count'. With '5|3', the target is 3,
        // progress starts at 0 and missionType becomes 5, the pet level that UpdateMissionState
        // later matches.
        achieveitem.grogressTarget= int.Parse(complete_condition[1]);
        achieveitem.grogressCurrent= 0;
        achieveitem.grogressTxt.text="("+0+"/"+complete_condition[1]+")";
        achieveitem.missionType=int.Parse(complete_condition[0])  ;
        achieveitem.GetBtnObj.interactable=false;
        achieveitem.InitData();
        achieveItemList.Add(achieveitem);
        if(achieveitem.SaveDataIsGeted==1&&!achieveFinishList.Contains(achieveitem))
        {
            achieveFinishList.Add(achieveitem);
        }
        if(achieveitem.SaveDataIsGeted!=1&&achieveitem.SavaDataIsUnlock==1&&!achieveUnLockList.Contains(achieveitem))
        {
            achieveUnLockList.Add(achieveitem);
        }

         }
         // Positions and tips are refreshed after every row, so the final order holds once the
         // last row has been created.
         UpdateAchieveItemPos();
         UpdateMissionItemPos();
         UpdateTaskUnlockTip();
    }
    /// <summary>
    /// Re-sorts the achievement rows. A given getedmission joins the finished list and leaves the
    /// unlocked list, and a given unlockmission joins the unlocked list. Both lists are sorted by
    /// ascending missionData.ID. Unlocked rows are then moved to the top of achieveContent and
    /// finished rows to the bottom, while the other rows keep their relative order between them.
    /// </summary>
    public void UpdateAchieveItemPos(MissionItem getedmission=null,MissionItem unlockmission=null)
    {
        if(getedmission!=null&&!achieveFinishList.Contains(getedmission))
        {
         achieveFinishList.Add(getedmission);
        }
        MissionItem s=null;

     // Selection sort: each pass finds the smallest ID from position i onward and swaps it into
     // slot i.
     for (int i=0; i<achieveFinishList.Count; i++)
     {
         //假设每次最小值是第i个
         MissionItem  minVal=achieveFinishList[i];
         int index=i;
         //遍历准备交换
         for (int j=i+1; j<achieveFinishList.Count; j++)
         {
             //如果找到比minVal更小的值
             if (minVal.missionData.ID>achieveFinishList[j].missionData.ID)
             {
                 //将当前值作为最小
                 minVal=achieveFinishList[j];
                 //记录最小值索引
                 index=j;
             }
         }
         //交换
         s=achieveFinishList[i];
         achieveFinishList[i]=achieveFinishList[index];
         achieveFinishList[index]=s;
     }

     if(getedmission!=null&&achieveUnLockList.Contains(getedmission))
        {
         achieveUnLockList.Remove(getedmission);
        }
        if(unlockmission!=null&&!achieveUnLockList.Contains(unlockmission))
        {
         achieveUnLockList.Add(unlockmission);
        }
        MissionItem s2=null;
         for (int i=0; i<achieveUnLockList.Count; i++)
         {
             //假设每次最小值是第i个
             MissionItem  minVal=achieveUnLockList[i];
             int index=i;
             //遍历准备交换
             for (int j=i+1; j<achieveUnLockList.Count; j++)
             {
                 //如果找到比minVal更小的值
                 if (minVal.missionData.ID>achieveUnLockList[j].missionData.ID)
                 {
                     //将当前值作为最小
                     minVal=achieveUnLockList[j];
                     //记录最小值索引
                     index=j;
                 }
             }
             //交换
             s2=achieveUnLockList[i];
             achieveUnLockList[i]=achieveUnLockList[index];
             achieveUnLockList[index]=s2;
         }
         if(achieveUnLockList.Count>0)
         {
             // Walking backwards with SetAsFirstSibling leaves the lowest ID on top. For IDs 3, 7
             // and 9, row 9 moves up first, then 7 above it, then 3 above both.
             for(int i=achieveUnLockList.Count;i>0;i--)
             {
                 achieveUnLockList[i-1].transform.SetAsFirstSibling();
             }
         }
         // Walking forwards with SetAsLastSibling leaves the finished rows at the bottom in
         // ascending ID order.
         for(int i=0;i<achieveFinishList.Count;i++)
         {
             achieveFinishList[i].transform.SetAsLastSibling();
         }
    }
    /// <summary>
    /// Applies the same ordering rules as UpdateAchieveItemPos to the daily mission lists and
    /// taskContent.
    /// </summary>
    public void UpdateMissionItemPos(MissionItem getedmission=null,MissionItem unlockmission=null)
    {
        if(getedmission!=null&&!missionFinishList.Contains(getedmission))
        {
         missionFinishList.Add(getedmission);
        }
        MissionItem s=null;

     for (int i=0; i<missionFinishList.Count; i++)
     {
         //假设每次最小值是第i个
         MissionItem  minVal=missionFinishList[i];
         int index=i;
         //遍历准备交换
         for (int j=i+1; j<missionFinishList.Count; j++)
         {
             //如果找到比minVal更小的值
             if (minVal.missionData.ID>missionFinishList[j].missionData.ID)
             {
                 //将当前值作为最小
                 minVal=missionFinishList[j];
                 //记录最小值索引
                 index=j;
             }
         }
         //交换
         s=missionFinishList[i];
         missionFinishList[i]=missionFinishList[index];
         missionFinishList[index]=s;
     }

     if(getedmission!=null&&missionUnLockList.Contains(getedmission))
        {
         missionUnLockList.Remove(getedmission);
        }
        if(unlockmission!=null&&!missionUnLockList.Contains(unlockmission))
        {
         missionUnLockList.Add(unlockmission);
        }
        MissionItem s2=null;
         for (int i=0; i<missionUnLockList.Count; i++)
         {
             //假设每次最小值是第i个
             MissionItem  minVal=missionUnLockList[i];
             int index=i;
             //遍历准备交换
             for (int j=i+1; j<missionUnLockList.Count; j++)
             {
                 //如果找到比minVal更小的值
                 if (minVal.missionData.ID>missionUnLockList[j].missionData.ID)
                 {
                     //将当前值作为最小
                     minVal=missionUnLockList[j];
                     //记录最小值索引
                     index=j;
                 }
             }
             //交换
             s2=missionUnLockList[i];
             missionUnLockList[i]=missionUnLockList[index];
             missionUnLockList[index]=s2;
         }
         if(missionUnLockList.Count>0)
         {
             for(int i=missionUnLockList.Count;i>0;i--)
             {

                 missionUnLockList[i-1].transform.SetAsFirstSibling();
             }
         }
         for(int i=0;i<missionFinishList.Count;i++)
         {

             missionFinishList[i].transform.SetAsLastSibling();
         }
    }
    /// <summary>
    /// Abbreviates coin amounts: 999 gives '999', 1500 gives '1.50k' and 2500000 gives '2.50m'.
    /// From 1,000,000,000 up, the text is fixed at '999.00m'.
    /// </summary>
    string NumToString(int num)
    {
        string showNum = "";
            if(num < 1000)
            {
                showNum = num.ToString("f0");
            }
            else if(num < 1000000)
            {
                showNum = (num / 1000f).ToString("f2") + "k";
            }
            else if(num < 1000000000)
            {
                showNum = (num / 1000000f).ToString("f2") + "m";
            }
            else
            {
                showNum =999.ToString("f2") + "m";
            }
            return showNum;
    }
    /// <summary>
    /// Values below 3 address daily missions (types 1 and 2). Values of 3 or more address
    /// achievements whose missionType, the pet level from complete_condition, equals the value, so
    /// achievements with a level below 3 are not reached here. The tips are refreshed afterwards.
    /// </summary>
    public void UpdateMissionState(int missionType)
    {
      Debug.Log("更新任务状态"+missionType);

      if(missionType<3)
      {
      for(int i=0;i<missionItemList.Count;i++)
      {
        if(missionItemList[i].missionType==missionType)
        {
            missionItemList[i].UpdateMission();
        }
      }
      }
      else
      {
      for(int i=0;i<achieveItemList.Count;i++)
      {
        if(achieveItemList[i].missionType==missionType)
        {
           achieveItemList[i].UpdateMission();
        }
      }
      }

      UpdateTaskUnlockTip();
    }
    //更新任务提示
    public void UpdateTaskUnlockTip()
    {

      // MainPanel's red dot is on when either list has a claimable item, and each tab's tip image
      // follows its own list. GetPanel creates MainPanel if it has not been loaded yet.
      if(missionUnLockList.Count>0||achieveUnLockList.Count>0)
      {
        //主界面任务显示小红点
        (UIManager.Instance.GetPanel(PanelType.MainPanel) as MainPanel).UpdateTaskUnlockTip(true);
        missionTipImg.enabled=missionUnLockList.Count>0;
        achieveTipImg.enabled=achieveUnLockList.Count>0;

      }
      else
      {
        (UIManager.Instance.GetPanel(PanelType.MainPanel) as MainPanel).UpdateTaskUnlockTip(false);
        missionTipImg.enabled=false;
        achieveTipImg.enabled=false;
      }
    }

    public void AchieveToggleClick(Toggle t)
    {
        // The analytics event is sent only when the toggle turns on, not when it turns off.
        if(t.isOn)
        {
           MrAdManager.Event("success","","");
        }
    }
}
