/*
 * Revive panel. Init starts a totalTime countdown tween that drives the number and the fill image,
 * plus a coroutine that declines the revive one second before the tween ends. A granted reward
 * video kills both, revives and adds 3 diamonds; the jump button kills both and declines. Both
 * must be stopped before calling ReviveCallBack, or the timeout coroutine would send a second,
 * declining callback.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System.Collections;

/// <summary>
/// 复活面板类
/// </summary>
public class UIGameRevive : MonoBehaviour
{
    public static UIGameRevive Instance;

    #region 变量

    public Image countImage;

    public Text countText;

    public Transform reviveBtn;

    public float totalTime = 5;

    public GameObject jumpBtn;

    #endregion

    private void Awake()
    {
        Instance = this;
    }
    #region 初始化（动画播放）
    public void Init(double progress)
    {
        // Local copy the tween drives down to 0, so totalTime itself stays unchanged for the next
        // Init.
        float timeLeft = totalTime;

        jumpBtn.SetActive(false);

        // Started by name so that StopCoroutine("WaitForClose") in the button handlers can stop
        // it.
        StartCoroutine("WaitForClose");

        TGAnalyzeEventHelp.AnalyzeEvent("showRevive");

        // SetTarget(gameObject) lets DOTween.Kill(gameObject) find and stop this tween.
        DOTween.To(() => timeLeft, x => timeLeft = x, 0, totalTime).SetEase(Ease.Linear).OnUpdate(() =>
        {

            // Ceil keeps a whole number on screen; e.g. 4.2 s left shows 5 and 0.3 s shows 1.
            countText.text = Mathf.Ceil(timeLeft).ToString();

            countImage.fillAmount = timeLeft / totalTime;

        }).SetTarget(gameObject).OnComplete(() =>
        {
            Debug.Log("123456");

            countText.text = 0.ToString();

        });
    }

    IEnumerator WaitForClose()
    {
        // With totalTime 5 this fires after 4 s, while the counter still reads 1.
        yield return new WaitForSeconds(totalTime-1);

        GameController.Instance.ReviveCallBack(false);


    }

    #endregion

    #region 按钮事件

    public void ReviveBtnClick()
    {
        TJADHelp.ShowIncentWithoutShowNormal((bool ok) => {

            if (ok)
            {
                // Kills the countdown tween, whose target is gameObject.
                DOTween.Kill(gameObject);
                StopCoroutine("WaitForClose");
                GameController.Instance.ReviveCallBack(true);

                // The 3 diamonds are added only on the granted-reward path.
                GameData.Instance.diamondsNum += 3;

                Debug.Log("点击复活按钮 成功 获得X3钻石");
            }
            else
            {
                Debug.Log("点击复活按钮 失败");
            }

        });
    }

    public void JumpBtnClick()
    {
        StopCoroutine("WaitForClose");
        TGAnalyzeEventHelp.AnalyzeEvent("reviveJumpBtn");

        DOTween.Kill(gameObject);
        GameController.Instance.ReviveCallBack(false);
    }

    #endregion

}
