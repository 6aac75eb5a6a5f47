/*
 * Base for panels: entering activates the panel's GameObject and exiting deactivates it, and
 * subclasses may override either step.
 */
using UnityEngine;

/// <summary>
/// 所有界面的基类：进入时显示，退出时隐藏
/// </summary>
public class BasePanel : MonoBehaviour
{
    public virtual void OnEnter()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnExit()
    {
        gameObject.SetActive(false);
    }
}
