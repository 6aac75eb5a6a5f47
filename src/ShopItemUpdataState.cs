/*
 * Holds the three state buttons and the picture of one shop item and shows exactly one of the
 * buttons for a given state code; Shop hooks up the button clicks and calls UpdateState after
 * every state change.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店item物体名称调整状态类
/// 用于刷新状态
/// </summary>
public class ShopItemUpdataState : MonoBehaviour
{
    [Header("选择中按钮")]
    public Button BtnSelected;
    [Header("已拥有按钮")]
    public Button BtnOwned;
    [Header("锁住按钮")]
    public Button BtnLocked;
    [Header("展示的图片")]
    public Image ImgShow;
    //刷新状态的方法
    /// <summary>
    /// 更新状态
    /// </summary>
    /// <param name="state">0锁住 1选中 2拥有</param>
    public void UpdateState(int state)
    {
        // 0 shows only the locked button, 1 only the selected one, 2 only the owned one; any other
        // value changes nothing and leaves the previous buttons visible.
        switch (state)
        {
            case 0:
                BtnSelected.gameObject.SetActive(false);
                BtnOwned.gameObject.SetActive(false);
                BtnLocked.gameObject.SetActive(true);
                break;
            case 1:
                BtnSelected.gameObject.SetActive(true);
                BtnOwned.gameObject.SetActive(false);
                BtnLocked.gameObject.SetActive(false);
                break;
            case 2:
                BtnSelected.gameObject.SetActive(false);
                BtnOwned.gameObject.SetActive(true);
                BtnLocked.gameObject.SetActive(false);
                break;
        }
    }
}
