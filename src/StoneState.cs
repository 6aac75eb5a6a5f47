/// <summary>
/// 石头的状态
/// </summary>
public enum StoneState
{
    Normal,
    Broken
}
