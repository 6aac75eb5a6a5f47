/*
 * Answers two questions from SDK state: whether ads may show, decided from TJAds tags and
 * TJCfg.adOpen on Android and iOS and always true on other platforms; and whether payments may
 * show, true only for the "huawei", "oppo" and "yyb" channels.
 */
using UnityEngine;
using UnityEngine.UI;
using TJ.DevKit;
using System;

public class TJCfgHelp : MonoBehaviour
{

	// Use this for initialization
	void Start () {



	}

	public static bool TJCfgCanShowAD(){

		UnityEngine.Debug.Log("TJCfg" + TJCfg.adOpen);
		UnityEngine.Debug.Log("TJAds.tags count" + TJAds.tags.Count);


		foreach (TJAds.Tag tag in TJAds.tags)
		{
			UnityEngine.Debug.Log("TJAds.tags"+tag);
		}

		// On mobile a channel tag allows ads, other tags defer to adOpen, and no tags forbids
		// them; e.g. one non-channel tag with adOpen false returns false.
		switch (Application.platform) {
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			if (TJAds.tags.Contains (TJAds.Tag.channel)) {
				UnityEngine.Debug.Log("-----------------Tag.channel----------------------");
				return true;
			} else if (TJAds.tags.Count >= 1 && !TJAds.tags.Contains (TJAds.Tag.channel)) {
				UnityEngine.Debug.Log("------Tag.no.channel-tags.Count >= 1---------------");
				if (TJCfg.adOpen) {
					return true;
				} else {
					return false;
				}

			} else if (TJAds.tags.Count <= 0) {
				UnityEngine.Debug.Log("------------------tags.Count<=0-------------------");
				return false;
			}

			return false;

		default:
			return true;
				

		}


    }




	public static bool TJCfgCanShowPay(){

		// Channel names are compared with exact, case-sensitive Equals.
		if (TJApp.channel.Equals ("huawei")) {
			return true;
		} else if (TJApp.channel.Equals ("oppo")) {
			return true;
		} else if (TJApp.channel.Equals ("yyb")) {
			return true;
		}else
			return false;
	}

	// Update is called once per frame
	void Update () {
		
	}

}
