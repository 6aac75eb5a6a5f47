/*
 * Sells fixed blocks of idle coin income for diamonds. On OnEnter it reads the current per-second
 * output speed from SlotPanel, multiplies it by the seconds in 4, 24 and 48 hours, stores the
 * three amounts and shows them abbreviated. The buy buttons spend 55, 255 or 430 diamonds to add
 * the matching stored amount to the coin balance and announce the new total with event_updatecoin.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;
using TJ.DevKit;
public class TimePropPanel :BasePanel {

    public Button closeBtn;
    public Transform panel;

    public Text rewardCoinTxt1;
    public Text rewardCoinTxt2;
    public Text rewardCoinTxt3;

    /// <summary>
    /// Coin amounts computed in the last OnEnter. They stay 0 until the panel has been entered, and
    /// a purchase uses the stored value rather than recomputing it.
    /// </summary>
    decimal reward1;
    decimal reward2;
    decimal reward3;
    void Awake()
    {
        closeBtn.onClick.AddListener(CloseBtnClick);
    }
    void CloseBtnClick()
    {
        OnExit();
    }
    public override void OnEnter()
    {
        panel.localScale=Vector3.zero;
        this.gameObject.SetActive(true);
        panel.DOScale(Vector3.one,0.2f).SetUpdate(true).SetEase(Ease.OutBack);

        rewardCoinTxt1.text=GetReward4Hour();
        rewardCoinTxt2.text=GetReward1Day();
        rewardCoinTxt3.text=GetReward2Day();
    }
    string GetReward4Hour()
    {
        double speed= SlotPanel.Instance.UpdateOutccputSpeed();
        // Speed is per second: at 2 coins a second, 2*4*60*60 = 28800, shown as '28.80k'.
        reward1=(decimal)(speed*4*60*60);
        return NumToString(reward1);
    }
    string GetReward1Day()
    {
        double speed= SlotPanel.Instance.UpdateOutccputSpeed();
        reward2=(decimal)(speed*24*60*60);
        return NumToString(reward2);
    }
    string GetReward2Day()
    {
        double speed= SlotPanel.Instance.UpdateOutccputSpeed();
        reward3=(decimal)(speed*48*60*60);
        return NumToString(reward3);
    }
    public override void OnExit()
    {
        panel.DOScale(Vector3.zero,0.2f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            this.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Abbreviates with 'k', 'm', 'b' and 't' suffixes. For example, 3,200,000,000 gives '3.20b',
    /// and values from 1,000,000,000,000,000 up are fixed at '999.00t'.
    /// </summary>
    string NumToString(decimal num)
    {

        string showNum = "";
            if(num < 1000)
            {
                showNum = num.ToString("f0");
            }
            else if(num < 1000000)
            {
                showNum = (num / 1000).ToString("f2") + "k";
            }
            else if(num < 1000000000)
            {
                showNum = (num / 1000000).ToString("f2") + "m";
            }
            else if(num < 1000000000000)
            {
                showNum = (num / 1000000000).ToString("f2") + "b";
            }
            else if(num < 1000000000000000)
            {
                showNum = (num / 1000000000000).ToString("f2") + "t";
            }
            else
            {
                showNum =999.ToString("f2") + "t";
            }
            return showNum;

    }
public void BuyBtn1Click()
{
    // The check and the deduction use the same cost. With fewer diamonds nothing changes and only
    // a toast is shown.
    if(GameData.Instance.diamondsNum>=55)
     {
     SoundManger.Instance.PlaySoundUI("GetAward",1);
    GameData.Instance.diamondsNum-=55;
    CurrencyEffect.PlayEffect(CurrencyEffect.CurrencyType.coin,100,Vector3.zero,0);
    GameData.Instance.coinNum+=(double)reward1;
    // Listeners receive the new total coin balance, not the amount that was added.
    CarGameController.EventDispatcher.DispatchEvent("event_updatecoin",GameData.Instance.coinNum);
     }
     else
     {
         TJSDKBase.Instance.ShowToast("钻石不足");
     }
}
public void BuyBtn2Click()
{
     if(GameData.Instance.diamondsNum>=255)
     {
     SoundManger.Instance.PlaySoundUI("GetAward",1);
    GameData.Instance.diamondsNum-=255;
    CurrencyEffect.PlayEffect(CurrencyEffect.CurrencyType.coin,100,Vector3.zero,0);
    GameData.Instance.coinNum+=(double)reward2;
    CarGameController.EventDispatcher.DispatchEvent("event_updatecoin",GameData.Instance.coinNum);
     }
     else
     {
         TJSDKBase.Instance.ShowToast("钻石不足");
     }
}
public void BuyBtn3Click()
{
     if(GameData.Instance.diamondsNum>=430)
     {
     SoundManger.Instance.PlaySoundUI("GetAward",1);
    GameData.Instance.diamondsNum-=430;
    CurrencyEffect.PlayEffect(CurrencyEffect.CurrencyType.coin,100,Vector3.zero,0);
    GameData.Instance.coinNum+=(double)reward3;
    CarGameController.EventDispatcher.DispatchEvent("event_updatecoin",GameData.Instance.coinNum);
     }
     else
     {
         TJSDKBase.Instance.ShowToast("钻石不足");
     }
}
}
