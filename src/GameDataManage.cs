/*
 * Lazily creates one GameDataManage that holds the shop's saved state. On creation it reads the
 * JSON under SaveKey and deserializes it as is, or, with nothing saved, builds one entry per item
 * in GameConfigData.Instance.ShopItemInfoData. Nothing is written until SavaGameData serializes
 * the whole of mSavaData.
 */
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The shop's saved state, kept as JSON in PlayerPrefs.
/// </summary>
public class GameDataManage
{
    /// <summary>
    /// Existing saves are found only under this exact key.
    /// </summary>
    private const string SaveKey = "GameSavaData";
    private static GameDataManage _instance;
    public static GameDataManage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameDataManage();
            }
            return _instance;
        }
    }

    public SavaData mSavaData;

    private GameDataManage()
    {
        string json = PlayerPrefs.GetString(SaveKey, "");
        // A loaded array keeps the length it was saved with, even if the item count in the config
        // differs.
        if (json != "")
        {
            mSavaData = JsonConvert.DeserializeObject<SavaData>(json);
            return;
        }
        // First run: one entry per shop item, the first selected, the rest locked.
        int count = GameConfigData.Instance.ShopItemInfoData.Length;
        mSavaData = new SavaData();
        mSavaData.mGameShopSavaData = new GameShopSavaData[count];
        for (int i = 0; i < count; i++)
        {
            mSavaData.mGameShopSavaData[i] = new GameShopSavaData();
            // With 3 items this gives Selected, Locked, Locked.
            mSavaData.mGameShopSavaData[i].ShopItemType = i == 0 ? ShopType.Selected : ShopType.Locked;
        }
    }

    public void SavaGameData()
    {
        PlayerPrefs.SetString(SaveKey, JsonConvert.SerializeObject(mSavaData));
    }
}

public class SavaData
{
    public GameShopSavaData[] mGameShopSavaData;
}

public class GameShopSavaData
{
    public ShopType ShopItemType;
}
