using System;
using UnityEngine;

/// <summary>
/// Config set on its scene object: the shop's skins.
/// </summary>
public class GameConfigData : MonoBehaviour
{
    public static GameConfigData Instance;
    public ShopItemInfo[] ShopItemInfoData;

    void Awake()
    {
        Instance = this;
    }
}

[Serializable]
public class ShopItemInfo
{
    public Sprite ShopItemSprite;
}
