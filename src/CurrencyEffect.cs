/*
 * Spawns count coin or diamond icons at a world position and moves each one to the matching
 * target, destroying the icon when it arrives. The static PlayEffect runs the Play coroutine on
 * the one instance stored in Awake, so a CurrencyEffect must have woken before the first call. The
 * delay and the tweens both use unscaled time, so the effect still plays while Time.timeScale is
 * zero.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 货币飞向对应的数字标签，到达后销毁
/// </summary>
public class CurrencyEffect : MonoBehaviour
{
    public enum CurrencyType
    {
        coin,
        diamond
    }

    private static CurrencyEffect _instance;
    public GameObject coinIcon;
    public GameObject diamondIcon;
    public Transform coinTarget;
    public Transform diamondTarget;

    void Awake()
    {
        _instance = this;
    }

    public static void PlayEffect(CurrencyType type, int count, Vector3 position, float delay = 0)
    {
        _instance.StartCoroutine(_instance.Play(type, count, position, delay));
    }

    IEnumerator Play(CurrencyType type, int count, Vector3 position, float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        Transform target = type == CurrencyType.coin ? coinTarget : diamondTarget;
        for (int i = 0; i < count; i++)
        {
            GameObject icon = Instantiate(type == CurrencyType.coin ? coinIcon : diamondIcon);
            icon.transform.SetParent(transform, false);
            icon.transform.position = position;
            // All icons of one call leave together and each takes 0.5 s; a count of 0 or less
            // spawns none.
            icon.transform.DOMove(target.position, 0.5f).SetUpdate(true).OnComplete(() => Destroy(icon));
        }
    }
}
