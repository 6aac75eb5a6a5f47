using UnityEngine;

/// <summary>
/// 玩家数据：钻石、金币、广告开关、最好的车、用户等级
/// </summary>
public class GameData : MonoBehaviour
{
    public static GameData Instance;
    public decimal diamondsNum;
    public double coinNum;
    public int adCanShow = 1;
    public int maxCarLevel = 1;
    public int currentUserLevel = 1;

    void Awake()
    {
        Instance = this;
    }

    public void OutputCoin(decimal coin)
    {
        coinNum += (double)coin;
    }
}
