/*
 * Holds the player's diamonds, coins and a few level and ad fields on one instance set in Awake.
 * Diamonds and coins are read from PlayerPrefs strings in Awake, and each property setter writes
 * the new value back at once, so the stored value always follows memory.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// 玩家数据：钻石、金币、广告开关、最好的车、用户等级；钻石和金币存在PlayerPrefs里
/// </summary>
public class GameData : MonoBehaviour
{
    public static GameData Instance;
    private decimal diamonds;
    private double coins;
    public int adCanShow = 1;
    public int maxCarLevel = 1;
    public int currentUserLevel = 1;

    public decimal diamondsNum
    {
        get { return diamonds; }
        set
        {
            diamonds = value;
            PlayerPrefs.SetString("diamondsNum", value.ToString(CultureInfo.InvariantCulture));
        }
    }

    public double coinNum
    {
        get { return coins; }
        set
        {
            coins = value;
            // The round-trip "R" format with the invariant culture keeps the double exact and
            // readable by Awake's double.Parse whatever the device's locale.
            PlayerPrefs.SetString("coinNum", value.ToString("R", CultureInfo.InvariantCulture));
        }
    }

    void Awake()
    {
        Instance = this;
        diamonds = decimal.Parse(PlayerPrefs.GetString("diamondsNum", "0"), CultureInfo.InvariantCulture);
        coins = double.Parse(PlayerPrefs.GetString("coinNum", "0"), CultureInfo.InvariantCulture);
    }

    public void OutputCoin(decimal coin)
    {
        coinNum += (double)coin;
    }
}
