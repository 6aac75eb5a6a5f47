/*
 * Returns the saved player name, creating it on the first call from a fixed prefix and a random
 * number from 1000 to 9999.
 */
using UnityEngine;

/// <summary>
/// 玩家名字，第一次生成后保存
/// </summary>
public static class NameCreater
{
    public static string GetPlayerName()
    {
        if (!PlayerPrefs.HasKey("PlayerName"))
        {
            PlayerPrefs.SetString("PlayerName", "玩家" + Random.Range(1000, 10000));
        }
        return PlayerPrefs.GetString("PlayerName");
    }
}
