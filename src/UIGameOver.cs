/*
 * Game-over panel that registers itself as the static Instance on Awake and shows a completion
 * percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 游戏结束面板类
/// </summary>
public class UIGameOver : MonoBehaviour
{
    public static UIGameOver Instance;

    public Text CompleteText;

    private void Awake()
    {
        Instance = this;
    }

    public void SetCompleteText(int i)
    {


        // e.g. 75 shows as "75%"; the value is not clamped.
        CompleteText.text = $"{i}%";


    }

}
