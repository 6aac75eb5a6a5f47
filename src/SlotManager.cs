/*
 * Loads the car and level tables from text resources on Awake and serves them by ID. It also
 * tracks the single item being dragged between slots. PickUpItem records the source slot and
 * ItemUI, copies them into the floating pickItem and shows it. While the picked flag is set,
 * Update keeps that copy under the mouse, and DropDownItem hides it and clears the references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单例
/// </summary>
public class SlotManager : MonoBehaviour
{
    private List<CarItem> carItemList;
    private List<LevelData> levelDataList;

    private static SlotManager _instance;
    public static SlotManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Looked up lazily on the GameObject named Scripts; if that object is absent, the
                // call throws.
                _instance = GameObject.Find("Scripts").GetComponent<SlotManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 被挑选起的ItemUI
    /// </summary>
    public ItemUI PickItemUI { get; private set; }
    /// <summary>
    /// 被挑选起的Slot
    /// </summary>
    public Slot pickSlot { get; private set; }
    /// <summary>
    /// The floating copy that follows the pointer, as distinct from PickItemUI, which is the slot
    /// item it was copied from.
    /// </summary>
    public ItemUI pickItem;

    public RectTransform canvaRecttrans;//画布的RectTransform
    public Camera UICamera;//UI相机
    private bool isPickedItem = false;//是否正在挑选物品
    public bool IsPickedItem { get { return isPickedItem; } set { isPickedItem = value; } }
    void Awake()
    {
        ParseItemTxt();
        ParseLevelDataTxt();
    }

    // Update is called once per frame
    void Update()
    {
        if (isPickedItem)
        {
            Vector2 anchoredPosition;
            // Converts the mouse's screen point into the canvas rectangle's local space through
            // the UI camera, so the copy sits under the cursor.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvaRecttrans, Input.mousePosition, UICamera, out anchoredPosition);
            pickItem.SetLocalPosition(anchoredPosition);
        }
    }

    /// <summary>
    /// 挑选Item
    /// </summary>
    /// <param name="itemUI">被挑选的ItemUI</param>
    public void PickUpItem(ItemUI itemUI, Slot slot)
    {
        this.pickSlot = slot;
        this.PickItemUI = itemUI;
        this.pickItem.SetItem(itemUI);
        isPickedItem = true;
        Vector2 anchoredPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvaRecttrans, Input.mousePosition, UICamera, out anchoredPosition);
        pickItem.SetLocalPosition(anchoredPosition);
        pickItem.Show();
    }

    /// <summary>
    /// 继续挑选Item
    /// </summary>
    public void PickUpItem()
    {
        // Sets the drag flag again but keeps the earlier pickSlot and PickItemUI, so it resumes a
        // pick that was never dropped.
        isPickedItem = true;
    }

    /// <summary>
    /// 放置Item
    /// </summary>
    public void DropDownItem()
    {
        this.isPickedItem = false;
        this.pickItem.Hide();
        this.pickSlot = null;
        this.PickItemUI = null;
    }

    public CarItem GetCarItemById(int id)
    {
        // IDs are 1-based and map to list position, so rows must appear in ID order with no gaps;
        // ID 1 reads index 0, and an ID past the count throws.
        return carItemList[id - 1];
    }

    public LevelData GetLevelDataById(int levelid)
    {
        return levelDataList[levelid - 1];
    }

    /// <summary>
    /// 解析配置表txt
    /// </summary>
    void ParseItemTxt()
    {
        carItemList = new List<CarItem>();
        // The first line of the text is a header and is skipped.
        string[] content = Resources.Load<TextAsset>("che").text.Split('\n');
        List<string> temp = new List<string>();
        for (var i = 0; i < content.Length; i++)
        {
            if (i != 0)
                temp.Add(content[i]);
        }
        string[] lines = temp.ToArray();

        CarItem item = null;
        for (var i = 0; i < lines.Length; i++)
        {
            // Trim also removes the carriage return left by splitting on newline alone, and tabs
            // become spaces so either separator works.
            lines[i] = lines[i].Trim();
            lines[i] = lines[i].Replace("\t", " ");
            if (lines[i].Length == 0)
                continue;
            // Empty cells vanish under RemoveEmptyEntries, so every row needs a value in each
            // column up to 36 to keep the indices aligned; a malformed number throws during Awake.
            string[] columns = lines[i].Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            item = new CarItem(int.Parse(columns[0]), columns[1], float.Parse(columns[28]), float.Parse(columns[26]), float.Parse(columns[19]), float.Parse(columns[20]),
                columns[36], "", decimal.Parse(columns[15]), int.Parse(columns[36]), columns[35], int.Parse(columns[24]),int.Parse(columns[17]),columns[9],
                int.Parse(columns[21]), int.Parse(columns[22]));
            carItemList.Add(item);
        }
    }
    void ParseLevelDataTxt()
    {
        levelDataList = new List<LevelData>();
        string[] content = Resources.Load<TextAsset>("LevelData").text.Split('\n');
        List<string> temp = new List<string>();
        for (var i = 0; i < content.Length; i++)
        {
            if (i != 0)
                temp.Add(content[i]);
        }
        string[] lines = temp.ToArray();

        LevelData item = null;
        for (var i = 0; i < lines.Length; i++)
        {
            lines[i] = lines[i].Trim();
            lines[i] = lines[i].Replace("\t", " ");
            if (lines[i].Length == 0)
                continue;
            string[] columns = lines[i].Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            item = new LevelData(int.Parse(columns[0]), int.Parse(columns[1]), int.Parse(columns[2]), decimal.Parse(columns[3]), int.Parse(columns[4]));
            levelDataList.Add(item);
        }
    }
}
