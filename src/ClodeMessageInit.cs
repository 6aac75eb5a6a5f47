/*
 * Builds a string-valued settings object, waterParkMessage, and optionally replaces its values
 * with ones fetched online. Awake runs the SDK setup, fills in local defaults and calls
 * ShowMenuItem. When the network is reachable, ShowMenuItem hands a callback to TJCfg.WaitForData.
 * That callback reads the insertADParam string and, if it is non-empty, deserializes it as JSON
 * and copies the waterpark entries over the defaults. The settings are exposed through the static
 * _instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using TJ.DevKit;
using UnityEngine;

/// <summary>
/// Holds game settings as strings. Local defaults are set first and then overwritten by remote
/// parameters when online; isReady reports when settings are ready to read.
/// </summary>
public class ClodeMessageInit : MonoBehaviour
{
    /// <summary>
    /// Set to true in four places: the empty-parameter return, the catch, the end of
    /// ParseCombineGameConfig and the end of Load. Only Load sets it to false.
    /// </summary>
    public bool isReady;

    public static ClodeMessageInit _instance;
    void Awake()
    {
        Debug.Log(TJDK.GO);
        // Called before ShowMenuItem, so it comes before the online lookup within Awake.
        TJSDKBase.Instance.Setup();

        _instance = this;
        waterParkMessage = new ClodeController();
        // These local defaults are kept as strings. They stay in effect when offline or when the
        // online parameter string is empty, and a parsed entry replaces all of them.
        waterParkMessage.clodeOnOrOff = "0";
        waterParkMessage.speddAdd = "0";
        waterParkMessage.gameSucced = "1";
        waterParkMessage.failgame = "1";
        waterParkMessage.changeNum = "2";
        waterParkMessage.randomName = "2";
        waterParkMessage.superBox = "90";
        waterParkMessage.changewindow = "3";
        waterParkMessage.shockNum = "60";
        waterParkMessage.tryAdshow = "2";
        waterParkMessage.tryAdNormal = "0";
        waterParkMessage.Guide = "1";
        waterParkMessage.normalYanchi = "0.01";
        waterParkMessage.NormalVideoChange = "0";
        waterParkMessage.NameCreat = "2";
        waterParkMessage.UpgradeTime = "10";
        waterParkMessage.AirBagOF = "1";
        waterParkMessage.AirBagTime = "60";
        ShowMenuItem();

    }
    public ClodeController waterParkMessage;

    private string CombineGameMenuGameState;


    /// <summary>
    /// 显示道具
    /// </summary>
    private void ShowMenuItem()
    {
        CombineGameMenuGameState = "on";
        Debug.Log("开始解析");

        // When offline, no callback is registered, and isReady comes only from Load, 0.5 s later,
        // with the local defaults.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            //在线参数解析
            try
            {
                // The lambda runs when TJCfg invokes it, so it may set isReady before or after
                // Load does.
                TJCfg.WaitForData(() =>
                {
                    OnlineString totalParseCombineGameConfig = TJCfg.GetOnlineParam<OnlineString>();//调用底层接口获取数据
                    Debug.Log("WaitfortData" + totalParseCombineGameConfig);
                    string parseString = totalParseCombineGameConfig.insertADParam; //获取合集开关数据

                    Debug.Log("参数：" + parseString);
                    if (string.IsNullOrEmpty(parseString))//如果为空直接使用本地数据
                    {
                        Debug.LogError("使用本地");
                        isReady = true;
                        return;
                    }

                    //更新数据
                    ParseCombineGameConfig(parseString);
                    // CombineGameMenuGameState holds "on" from the start of ShowMenuItem, so these
                    // checks only log.
                    if (CombineGameMenuGameState.Contains("on"))
                    {
                        Debug.Log("CombineGameMenuGameState on");
                    }
                    if (CombineGameMenuGameState.Contains("off"))
                    {
                        Debug.Log("CombineGameMenuGameState off");
                    }

                });
            }
            catch (Exception)
            {
                Debug.LogError("解析数据失败");
                isReady = true;
            }
        }

        // Runs in every case. It clears isReady immediately and sets it again after 0.5 s of
        // scaled time, so readers should wait for isReady to be true.
        StartCoroutine("Load");


    }
    IEnumerator Load()                                     //协程函数
    {
        isReady = false;
        yield return new WaitForSeconds(0.5f);
        isReady = true;

    }


    private List<ClodeController> waterparkControllersList;

    /// <summary>
    /// 解析配置组合
    /// </summary>
    /// <param name="parseString"></param>
    /// <param name="UseLocalConfig"></param>
    private void ParseCombineGameConfig(string parseString, bool UseLocalConfig = false)
    {
        //解析并获取Json
        OwnOnlineParam ownOnlineParam = JsonConvert.DeserializeObject<OwnOnlineParam>(parseString);


        // Each entry overwrites every field, so with several entries the last one wins. A key
        // absent from that entry leaves its field null rather than the default. An empty array
        // keeps the defaults and still marks the settings ready.
        foreach (ClodeController waterparkMenuItem in ownOnlineParam.waterpark)
        {
            waterParkMessage.clodeOnOrOff= waterparkMenuItem.clodeOnOrOff;
            Debug.Log("waterParkMessage.clodeOnOrOff" + waterParkMessage.clodeOnOrOff);


            waterParkMessage.speddAdd = waterparkMenuItem.speddAdd;
            waterParkMessage.gameSucced = waterparkMenuItem.gameSucced;
            waterParkMessage.failgame = waterparkMenuItem.failgame;
            waterParkMessage.changeNum = waterparkMenuItem.changeNum;
            waterParkMessage.randomName = waterparkMenuItem.randomName;
            waterParkMessage.superBox = waterparkMenuItem.superBox;
            waterParkMessage.changewindow = waterparkMenuItem.changewindow;
            waterParkMessage.shockNum = waterparkMenuItem.shockNum;
            waterParkMessage.tryAdshow = waterparkMenuItem.tryAdshow;
            waterParkMessage.tryAdNormal = waterparkMenuItem.tryAdNormal;
            waterParkMessage.Guide = waterparkMenuItem.Guide;
            waterParkMessage.normalYanchi = waterparkMenuItem.normalYanchi;
            waterParkMessage.NameCreat = waterparkMenuItem.NameCreat;
            waterParkMessage.NormalVideoChange = waterparkMenuItem.NormalVideoChange;
            waterParkMessage.UpgradeTime = waterparkMenuItem.UpgradeTime;
            waterParkMessage.AirBagOF = waterparkMenuItem.AirBagOF;
            waterParkMessage.AirBagTime = waterparkMenuItem.AirBagTime;

        }
        Debug.Log("数据解析完毕"+ waterParkMessage.AirBagOF);
        isReady = true;
    }


}


/// <summary>
/// The field names match the JSON keys of each waterpark entry, and all values are kept as strings.
/// </summary>
public class ClodeController
{
    public string clodeOnOrOff;//开关

    public string speddAdd;
    public string gameSucced;
    public string failgame;
    public string changeNum;
    public string randomName;
    public string superBox;
    public string changewindow;
    public string shockNum;
    public string tryAdshow;
    public string tryAdNormal;
    public string Guide;//是否关闭引导

    public string NameCreat;//修改名字开关

    public string normalYanchi;
    public string NormalVideoChange;
    public string UpgradeTime;
    public string AirBagOF;
    public string AirBagTime;
}

class CombineGameMenuItem
{
    public string id { get; set; }
    public string name { get; set; }
    public string type { get; set; }
    public string state { get; set; }
    public string sort { get; set; }
    public string tag { get; set; }
    public string des { get; set; }
    public string icon { get; set; }
}

/// <summary>
/// Describes the JSON held in insertADParam. Only waterpark is copied into the settings.
/// </summary>
class OwnOnlineParam
{
    public string gameState;
    public CombineGameMenuItem[] bigIcon;
    public CombineGameMenuItem[] smallIcon;
    public ClodeController[] waterpark;

}
/// <summary>
/// The type passed to TJCfg.GetOnlineParam. Only its insertADParam string is read.
/// </summary>
class OnlineString
{
    public string insertADParam;
}
