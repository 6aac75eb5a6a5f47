using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A slot of the car panel. Pressing it picks its car up; ending the drag puts the car back unless
/// something (the preview) took the drop.
/// </summary>
public class Slot : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler
{
    public ItemUI itemUI;

    public bool HasCar
    {
        get { return itemUI != null && itemUI.item != null; }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!HasCar)
            return;
        SlotManager.Instance.PickUpItem(itemUI, this);
        itemUI.PickedState();
        SlotPanel.Instance.AnimSelectSameSlot(itemUI);
    }

    // Unity sends end-drag only to an object that handles drag.
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!HasCar)
            return;
        itemUI.RevertPickState();
        if (SlotManager.Instance.IsPickedItem)
        {
            SlotManager.Instance.DropDownItem();
        }
        SlotPanel.Instance.StopAnimSelectSameSlot();
    }
}
