/// <summary>
/// One row of the level table (Resources/LevelData).
/// </summary>
public class LevelData
{
    public int Level;
    public int NeedExp;
    public int MaxBuyCarLevel;
    /// <summary>
    /// Kept as decimal, which matches the decimal parameter of GameData.OutputCoin.
    /// </summary>
    public decimal RewardCoin;
    public int RewardDiamond;

    /// <summary>
    /// Arguments are stored unchecked, so zero or negative values pass through as given.
    /// </summary>
    public LevelData(int level, int needExp, int maxBuyCarLevel, decimal rewardCoin, int rewardDiamond)
    {
        Level = level;
        NeedExp = needExp;
        MaxBuyCarLevel = maxBuyCarLevel;
        RewardCoin = rewardCoin;
        RewardDiamond = rewardDiamond;
    }
}
