/*
 * Offers the player a random higher-level car to try. Each ChangeTryCar picks a car up to 19
 * levels above the player's best car level and counts the change toward an ad trigger. The free
 * button shows a rewarded ad and, on success, installs the picked car as GameController's current
 * car. Closing the panel always starts a normal game on MainPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;
using TJ.DevKit;
public class TryCarPanel :BasePanel {
/// <summary>
/// -1 means no change has been counted yet; the first ChangeTryCar, run from OnEnter, makes it 0.
/// </summary>
int  Changenum = -1;
    private CarGameController gameController;
    public Image panelBg;
    public Transform panel;

    public Image Img;
    public Button FreeBtn;
    public Button ChangeBtn;
    CarItem tryCar;
    public CarGameController GameContrl
    {
        get
        {
            if (gameController == null)
            {
                gameController =CarGameController.Instance;
            }
            return gameController;
        }
    }
    public override void OnEnter()
    {
        panelBg.gameObject.SetActive(true);
        panel.localScale=Vector3.zero;
        panel.DOScale(Vector3.one,0.2f).SetEase(Ease.OutBack).SetUpdate(true);
        ChangeTryCar();
    }
    public override void OnExit()
    {
        panel.DOScale(Vector3.zero,0.2f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(delegate
        {
            panelBg.gameObject.SetActive(false);
        });

        // The live panel is located by the name of its instantiated clone.
        GameObject.Find("MainPanel(Clone)").GetComponent<MainPanel>().StartNormalGame();
    }
public void Close()
{
       OnExit();
}

public void FreeBtnClick()
{

Changenum=-1;
OnExit();
// When ok is true, the analytics event is sent and tryCar becomes the current car with
// IsChangeSkin set; otherwise a toast is shown.
TJADHelp.ShowIncent((ok)=>{

if (ok)
{
    Debug.Log("免费适用");
TGAnalyzeEventHelp.AnalyzeEvent("adskin", null);
       GameController.Instance.IsChangeSkin=true;
    OnExit();
    GameController.Instance.currentCar = tryCar;
}
else
{
    Debug.Log("免费适用失败");
    TJSDKBase.Instance.ShowToast("暂无广告");
}


});

GameObject.Find("MainPanel(Clone)").GetComponent<MainPanel>().StartNormalGame();
}

public void ChangeTryCar()
{

    Changenum++;
    // With changeNum '3', the fourth change (Changenum 3) calls NormalorVideo and restarts the
    // count. On channel '4399' the count resets only when it is even, so there the call waits
    // until Changenum reaches 4.
    if (Changenum>=int.Parse(ClodeMessageInit._instance.waterParkMessage.changeNum))
    {
        if (TJApp.channel=="haoyou")
        {
            Changenum = -1;
            TJADHelp.NormalorVideo();
        }
        else if (TJApp.channel=="4399")
        {
            if (Changenum%2==0)
            {
                Changenum = -1;
                TJADHelp.NormalorVideo();
            }
        }
        else
        {
            Changenum = -1;
            TJADHelp.NormalorVideo();
        }
    }

	 // Random.Range with ints excludes the upper bound, so tryIndex is 1 to 19. With maxCarLevel
	 // 40 and tryIndex 15, the sum 55 is clamped to car 50.
	 GameController.Instance.tryIndex =  Random.Range(1, 20);
	tryCar = SlotManager.Instance.GetCarItemById(Mathf.Clamp(GameData.Instance.maxCarLevel + GameController.Instance.tryIndex, 1, 50));
Img.sprite =Resources.Load<Sprite>(tryCar.SpritePath);
Img.SetNativeSize();
Img.transform.localScale=new Vector3(2.3f,2.3f,2.3f);
TGAnalyzeEventHelp.AnalyzeEvent("changeskin", null);
}

}
