/*
 * Tracks the level in PlayerPrefs as curLevel, which starts at 0, and CurShowLevel, which starts
 * at 1. SetNextLevel advances both together, and one map is active for each block of four levels.
 */
using UnityEngine;

/// <summary>
/// 关卡进度与地图显示，每四关换一张地图
/// </summary>
public class MapManager : MonoBehaviour
{
    public static MapManager Instance;
    public GameObject[] maps;
    public int curLevel;
    public int CurShowLevel;

    void Awake()
    {
        Instance = this;
        curLevel = PlayerPrefs.GetInt("curLevel", 0);
        CurShowLevel = PlayerPrefs.GetInt("CurShowLevel", 1);
    }

    public void SetNextLevel()
    {
        curLevel++;
        CurShowLevel++;
        PlayerPrefs.SetInt("curLevel", curLevel);
        PlayerPrefs.SetInt("CurShowLevel", CurShowLevel);
    }

    public void FreshMapMaterial()
    {
        for (int i = 0; i < maps.Length; i++)
        {
            // For example, curLevel 9 with 2 maps gives 9 / 4 = 2 and 2 % 2 = 0, so only maps[0]
            // is active.
            maps[i].SetActive(i == curLevel / 4 % maps.Length);
        }
    }
}
