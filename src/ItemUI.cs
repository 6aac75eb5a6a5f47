/*
 * Shows one car in a slot, loaded from a CarItem or copied from another ItemUI. Slot instances pay
 * out on a timer set by the shared coin speed: each payout credits the car's gold, shows a
 * floating "+$" label and broadcasts the new coin total. The pick instance only mirrors the car
 * being dragged.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ItemUI : MonoBehaviour
{
    public Image Img;
    public RectTransform recttrans;
    public CarItem item { get; private set; }
    public Sprite ItemSprite;

    public Text levelTxt;
    public Text outputcoin_text;
    private RectTransform outputcoin_recttrans;

    public bool isFirstItem = false;
    public bool isPickItemUI = false;
    private float timer;
    private float timeRate;

    public void Start()
    {
        // The floating pick copy has no coin label, so the label's RectTransform is only fetched
        // for slot items.
        if (!isPickItemUI)
            outputcoin_recttrans = outputcoin_text.GetComponent<RectTransform>();
        if(isFirstItem)
        {
            // The first slot starts with car ID 1, which is row index 0 of the parsed table.
            item = SlotManager.Instance.GetCarItemById(1);
            SetItem(item);

            //刷新价格与购来金币速度
            CarGameController.EventDispatcher.DispatchEvent("event_outputspeed",SlotPanel.Instance.UpdateOutccputSpeed());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(isPickItemUI)
            return;
        timer += Time.deltaTime;
        // A higher coin speed shortens the payout interval: at speed 1 or less it stays 3 seconds,
        // and at speed 2 it becomes 1.5 seconds.
        if (BuyCarManager.Instance.coinSpeed <= 1)
            timeRate = 3f;
        else
            timeRate = 3f / BuyCarManager.Instance.coinSpeed;
        if (timer >= timeRate)
        {
            // The whole accumulated timer is paid out, not just timeRate, so a long frame still
            // credits all the time that passed.
            ShowOutputCoin(timer);
            timer = 0;
        }
    }

    /// <summary>
    /// 设置Item
    /// </summary>
    /// <param name="itemUI"></param>
    public void SetItem(ItemUI itemUI)
    {
        // Copies the sprite and car without reloading from Resources; SlotManager uses this to
        // make the floating copy match the picked slot item.
        Img.sprite = itemUI.ItemSprite;
        this.ItemSprite = itemUI.ItemSprite;
        this.item = itemUI.item;
        Img.SetNativeSize();
        if (levelTxt != null)
        {
            levelTxt.text = this.item.ID.ToString();
        }
    }

    public void SetItem(CarItem carItem)
    {
        this.ItemSprite = Resources.Load<Sprite>(carItem.SpritePath);
        this.item = carItem;
        Img.sprite = ItemSprite;
        Img.SetNativeSize();
        
        if (levelTxt != null)
        {
            levelTxt.text = carItem.ID.ToString();
        }
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void SetLocalPosition(Vector3 position)
    {
        this.transform.localPosition = position;
    }

    public void PickedState()
    {
        Img.color = new Color(1, 1, 1, 0.5f);
    }

    public void RevertPickState()
    {
        Img.color = Color.white;
    }

    private void ShowOutputCoin(float time)
    {
        outputcoin_recttrans.localPosition = Vector3.zero;
        outputcoin_text.enabled = true;

        // Gold earned is the per-second output times the elapsed seconds; for example, 500 per
        // second over 3 seconds gives 1500, shown as 1.50k.
        decimal outputcoin = item.OutputGold_second * (decimal)time;
        string result = "";
        if (outputcoin < 1000)
        {
            result = outputcoin.ToString("f2");
        }
        else if (outputcoin < 1000000)
        {
            result = ((outputcoin) / 1000).ToString("f2") + "k";
        }
        else if (outputcoin < 1000000000)
        {
            result = (outputcoin / 1000000).ToString("f2") + "m";
        }
        else if (outputcoin < 1000000000000)
        {
            result = (outputcoin / 1000000000).ToString("f2") + "b";
        }
        else if (outputcoin < 1000000000000000)
        {
            result = (outputcoin / 1000000000000).ToString("f2") + "t";
        }
        else
        {
            // From 10^15 upward the label stays at 999.00t, but the full amount is still credited
            // below.
            result = (999).ToString("f2") + "t";
        }

        outputcoin_text.text = "+$" + result;

        // The label rises to anchored Y 112.4 over 0.3 seconds and is then hidden until the next
        // payout.
        outputcoin_recttrans.DOAnchorPosY(112.4f, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            outputcoin_text.enabled = false;
        });
        GameData.Instance.OutputCoin(outputcoin);
        CarGameController.EventDispatcher.DispatchEvent("event_updatecoin",GameData.Instance.coinNum);
    }
}
