/*
 * Static helpers over TJAds for banners, normal ads and reward videos. Bottom banners and normal
 * ads show only when GameData.adCanShow is 1. A reward video reports to an optional Action<bool>:
 * true when the reward is granted, false when no ad is available. On the "vivo" channel it also
 * pauses the game with timeScale 0, and each reward, no-ad and close callback sets timeScale back
 * to 1. NormalorVideo picks a normal ad or a reward video from a remote config value.
 */
using UnityEngine;
using TJ.DevKit;
using System;
using EventType = TJ.DevKit.EventType;

public class TJADHelp : MonoBehaviour{

	public static void ShowUpBanner(){

		TJAds.ShowBanner (new TJAds.Param () { place = TJAds.Place.顶部横幅_TOP_BANNER });
	
	}

    public static void RemoveBanner()
    {
        TJAds.RemoveBanner();
    }

	public static void ShowDownBanner(){


        // Only an adCanShow of exactly 1 allows the bottom banner; the top banner above is not
        // gated.
        if(GameData.Instance.adCanShow == 1)
        {
            TJAds.ShowBanner(new TJAds.Param() { place = TJAds.Place.底部_BOTTOM_MID_ });
        }

	}



	public static void ShowNormal(){

        if (GameData.Instance.adCanShow == 1)
        {
            TJAds.ShowNormal(new TJAds.Param());
        }

    }

	public static void ShowIncentWithoutShowNormal(Action<bool> act = null){

        if (TJApp.channel.Equals("vivo"))
        {
            // Freezes game time while the video runs; every callback registered below restores it
            // on this channel.
            Time.timeScale = 0;
        }

		// extraAd is always false here, whatever the remote config says.
		TJAds.Param para = new TJAds.Param () { extraAd = false };
	

		para.cbi.Add (EventType.发放奖励, () => {
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                // A granted reward also sets the task panel's mission state to 2, whether or not a
                // callback was given.
                act(true);
            }
            (UIManager.Instance.GetPanel(PanelType.TaskPanel) as TaskPanel).UpdateMissionState(2);
		});

		para.cbi.Add (EventType.没有广告,()=>{

            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                // The "no ad" toast shows only when a callback was passed.
                act(false);
                TJSDKBase.Instance.ShowToast("暂无广告，请稍后再试");
            }
        });

		para.cbi.Add (EventType.关闭, () => {
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
        });

		TJAds.ShowReward (para);

	}

	public static void ShowIncent(Action<bool> act = null){

        if (TJApp.channel.Equals("vivo"))
        {
            Time.timeScale = 0;
        }

        TJAds.Param para = new TJAds.Param();
		
		// extraAd becomes true only when tryAdNormal is "1" and the channel is neither "oppo" nor
		// "haoyou".
		if (ClodeMessageInit._instance.waterParkMessage.tryAdNormal =="1")
		{
           
            if (TJApp.channel.Equals("oppo") || TJApp.channel.Equals("haoyou"))
            {
                para.extraAd = false;
            }
            else
            {
                para.extraAd = true;
            }
		}
		else
		{
			para.extraAd = false;
		}


		para.cbi.Add(EventType.发放奖励,()=>{

            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                act(true);
            }
            (UIManager.Instance.GetPanel(PanelType.TaskPanel) as TaskPanel).UpdateMissionState(2);
		});

		para.cbi.Add(EventType.没有广告,()=>{

            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                act(false);
                TJSDKBase.Instance.ShowToast("暂无广告，请稍后再试");
            }

            
        });

		para.cbi.Add(EventType.关闭, () => {

            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
        });

		TJAds.ShowReward(para);



	}

	public static void NormalorVideo (){

		UnityEngine.Debug.Log("NormalorVideo");
		
		// "0" always gives a normal ad; any other value is parsed as a float and passed to
		// MyExtension.GaiLv, where true shows a reward video and false a normal ad.
		if (ClodeMessageInit._instance.waterParkMessage.NormalVideoChange =="0")
		{
			UnityEngine.Debug.Log("0000000000000");
			
			ShowNormal();
		}else if (MyExtension.GaiLv(float.Parse(ClodeMessageInit._instance.waterParkMessage.NormalVideoChange)))
		{
			UnityEngine.Debug.Log("800000000000000");
			
			ShowIncent();
		}else
		{
			UnityEngine.Debug.Log("200000000000000");
			
			ShowNormal();
		}
		
		
	}

}
