/// <summary>
/// Saved state of a shop item: locked, owned or currently selected.
/// </summary>
public enum ShopType
{
    Locked,
    Ownered,
    Selected,
}
