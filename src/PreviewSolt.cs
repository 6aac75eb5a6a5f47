/*
 * Acts as a drop target for the car preview: releasing a dragged slot item here sends its car to
 * the preview and ends the drag. The other pointer handlers do nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class PreviewSolt : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler, IPointerDownHandler, IDragHandler, IDropHandler, IEndDragHandler
{
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (SlotManager.Instance.IsPickedItem)
        {
            ItemUI itemUI = SlotManager.Instance.PickItemUI;
            CarGameController.Instance.UpdataCarPreView(itemUI.item, true);
            SlotManager.Instance.DropDownItem();
        }

        // The highlight on matching slots stops even when nothing was held.
        SlotPanel.Instance.StopAnimSelectSameSlot();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
