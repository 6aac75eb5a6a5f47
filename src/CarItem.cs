/// <summary>
/// One row of the car table (Resources/che); only the columns the game reads are kept.
/// </summary>
public class CarItem
{
    public int ID;
    public string SpritePath;
    public decimal OutputGold_second;

    public CarItem(int id, string name, float buyPrice, float priceRate, float speed, float acceleration,
        string modelName, string desc, decimal outputGold_second, int modelIndex, string prefabPath, int unlockLevel, int diamondPrice, string spritePath,
        int buyLevel, int diamondLevel)
    {
        ID = id;
        SpritePath = spritePath;
        OutputGold_second = outputGold_second;
    }
}
