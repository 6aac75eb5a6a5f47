/*
 * Keeps the car part's singleton, a static event dispatcher made again on every Awake, a guide
 * count read from PlayerPrefs (0 when unset), and the preview image. UpdataCarPreView loads the
 * item's sprite, shows or hides it, and records the item as GameController's current car.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 养车部分的总控：引导次数、事件分发、预览的赛车
/// </summary>
public class CarGameController : MonoBehaviour
{
    public static CarGameController Instance;
    public static EventDispatcher EventDispatcher = new EventDispatcher();
    public int isGuide;
    public Image previewImg;

    void Awake()
    {
        Instance = this;
        EventDispatcher = new EventDispatcher();
        isGuide = PlayerPrefs.GetInt("IsGuide");
    }

    public void UpdataCarPreView(CarItem item, bool show)
    {
        previewImg.sprite = Resources.Load<Sprite>(item.SpritePath);
        previewImg.enabled = show;
        GameController.Instance.currentCar = item;
    }
}
