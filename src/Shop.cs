/*
 * Builds one shop item per entry in GameConfigData's shop item list and hooks each item's three
 * state buttons to handlers that rewrite the saved ShopType of that entry. Both the config array
 * and the save array mGameShopSavaData are read by the same index. A click on an owned or locked
 * item first demotes any Selected entry to Ownered, then promotes the clicked one to Selected,
 * refreshes every item's visible button and saves. UpdateButtons reads each item's index back from
 * its GameObject name, so that name must stay a plain integer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 商店的管理类
/// </summary>
public class Shop : MonoBehaviour
{
    [Header("所有的商店里按钮")]
    public GameObject[] ShopItemGameobjects;
    [Header("商店里商店里元素的预制体")]
    public GameObject ShopItemPrefab;
    [Header("所有元素的父物体")]
    public GameObject Content;

    /// <summary>
    /// Count of config entries; the save array is indexed with the same range, so it must hold at
    /// least this many entries.
    /// </summary>
    private int shopItemLenth;

    // Start is called before the first frame update
    void Start()
    {
        shopItemLenth = GameConfigData.Instance.ShopItemInfoData.Length;  //初始化数组
        ShopItemGameobjects = new GameObject[shopItemLenth];
        for (int i = 0; i < shopItemLenth; i++)
        {
            // Fresh copy per iteration for the closures below; capturing i itself would make every
            // listener see the loop's final value.
            int index = i;           
            //创建新的物体
            ShopItemGameobjects[index] = Instantiate(ShopItemPrefab);
            //父子关系的转换
            ShopItemGameobjects[index].transform.SetParent(Content.transform);
            //将该对象的名字转换成数组的索引值
            ShopItemGameobjects[index].name = index.ToString();
            // The displayed sprite comes from the config entry at the same index as the save
            // entry.
            ShopItemGameobjects[index].GetComponent<ShopItemUpdataState>().ImgShow.sprite = GameConfigData.Instance.ShopItemInfoData[index].ShopItemSprite;
            //注册对应的按钮事件
            ShopItemGameobjects[index].GetComponent<ShopItemUpdataState>().BtnOwned.onClick.AddListener(() =>
            {
                Debug.Log("状态已经拥有:----->" + index);
                BtnOwnedClick(index);
            });
            ShopItemGameobjects[index].GetComponent<ShopItemUpdataState>().BtnLocked.onClick.AddListener(() =>
            {
                Debug.Log("状态锁住状态:----->" + index);
                BtnLockedClick(index);
            });
            ShopItemGameobjects[index].GetComponent<ShopItemUpdataState>().BtnSelected.onClick.AddListener(() =>
            {
                Debug.Log("状态选择状态:----->" + index);
                BtnSelectedClick(index);
            });
            ShopItemGameobjects[index].SetActive(true);
        }
        // Runs once after all items exist, so each item shows the button matching its saved state
        // from the first frame.
        UpdateButtons();
    }

    //----------------------------------------------------
    //按鈕的点击事件
    //1.
    private void BtnOwnedClick(int index)
    {
        //清空其他的按钮状态为选择位置已有状态
        //循环数组里存储的状态
        for (int i = 0; i < shopItemLenth; i++)
        {
            // Demoting every Selected entry first keeps at most one entry Selected after the
            // promotion below.
            if (GameDataManage.Instance.mSavaData.mGameShopSavaData[i].ShopItemType == ShopType.Selected)
            {
                GameDataManage.Instance.mSavaData.mGameShopSavaData[i].ShopItemType = ShopType.Ownered;
            }
        }
        //标记当前物体的类型为选择中状态
        if (GameDataManage.Instance.mSavaData.mGameShopSavaData[index].ShopItemType == ShopType.Ownered)
        {
            // Promotion depends on the state after the demotion pass; an entry that was Selected
            // has just become Ownered and so is promoted again.
            GameDataManage.Instance.mSavaData.mGameShopSavaData[index].ShopItemType = ShopType.Selected;
            Debug.Log("已选择...");
            Debug.Log("拥有状态的按钮状态改为选择状态:----->" + index);
        }

        // The UI is refreshed from the in-memory data, then the same data is written by
        // SavaGameData.
        UpdateButtons();
        GameDataManage.Instance.SavaGameData();
    }
    //2.
    private void BtnLockedClick(int index)
    {
        // Unlocking checks no price or currency; a Locked entry moves straight to Selected.
        Debug.Log("进行解锁:"+index);
        //清空其他的按钮状态为选择位置已有状态
        //循环数组里存储的状态
        for (int i = 0; i < shopItemLenth; i++)
        {
            if (GameDataManage.Instance.mSavaData.mGameShopSavaData[i].ShopItemType == ShopType.Selected)
            {
                GameDataManage.Instance.mSavaData.mGameShopSavaData[i].ShopItemType = ShopType.Ownered;
            }
        }
        //标记当前物体的类型为选择中状态
        if (GameDataManage.Instance.mSavaData.mGameShopSavaData[index].ShopItemType == ShopType.Locked)
        {
            // If the clicked entry was not Locked, the demotion above still ran, so no entry is
            // left Selected.
            GameDataManage.Instance.mSavaData.mGameShopSavaData[index].ShopItemType = ShopType.Selected;

            Debug.Log("已解锁");
            Debug.Log("将当前锁住的按钮状态改为选择:----->" + index);
        }
        UpdateButtons();
        GameDataManage.Instance.SavaGameData();
    }
    //3.
    private void BtnSelectedClick(int index)
    {
        // Clicking the item already in use changes no data and triggers no refresh or save.
        Debug.Log("该商品本来就在选择使用中...");
    }
    //----------------------------------------------------
    private void UpdateButtons()
    {
        //循环数组
        //每个按钮的活动性取决于什么按钮被选择了(顺序循环)
        foreach (var item in ShopItemGameobjects)
        {
            //创建一个临时索引key值，用来当前所遍历物体的类型方便得到对应的数据类型
            int key = int.Parse(item.name);
            //判断当前物体的类型
            if (GameDataManage.Instance.mSavaData.mGameShopSavaData[key].ShopItemType == ShopType.Selected)
            {
                // Selected maps to state 1, Ownered to 2 and any other type to 0, matching the
                // codes ShopItemUpdataState.UpdateState expects.
                Debug.Log("刷新已选择当前"+key);
                //刷新当前物体状态为选择中
                item.GetComponent<ShopItemUpdataState>().UpdateState(1);
            }
            else if (GameDataManage.Instance.mSavaData.mGameShopSavaData[key].ShopItemType == ShopType.Ownered)
            {
                Debug.Log("刷新解锁"+key);
                //刷新当前物体的状态为已经拥有
                item.GetComponent<ShopItemUpdataState>().UpdateState(2);
            }
            else
            {
                Debug.Log("刷新未解锁" + key);
                //刷新当前物体的状态为未解锁
                item.GetComponent<ShopItemUpdataState>().UpdateState(0);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
