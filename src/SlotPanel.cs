/*
 * Works over the car slots, counting only those whose HasCar is true. It sums their
 * OutputGold_second, finds the slot with the lowest item ID, and pulses the slots holding a car
 * with a given ID. The pulse sequences are kept in selectAnims, so StopAnimSelectSameSlot can kill
 * them and reset every slot's scale.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The car slots: total output, lowest car, and the pulse on slots holding the picked car.
/// </summary>
public class SlotPanel : MonoBehaviour
{
    public static SlotPanel Instance;
    public List<Slot> slots = new List<Slot>();
    public GameObject trashObj;
    private List<Sequence> selectAnims = new List<Sequence>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Coins per second of all cars in the slots.
    /// </summary>
    public double UpdateOutccputSpeed()
    {
        double speed = 0;
        foreach (Slot slot in slots)
        {
            if (slot.HasCar)
                speed += (double)slot.itemUI.item.OutputGold_second;
        }
        return speed;
    }

    public Slot FindMinCarSlot()
    {
        Slot min = null;
        foreach (Slot slot in slots)
        {
            // On a tie the first slot found is kept; the result is null when no slot has a car.
            if (slot.HasCar && (min == null || slot.itemUI.item.ID < min.itemUI.item.ID))
                min = slot;
        }
        return min;
    }

    public void AnimSelectSameSlot(ItemUI itemUI)
    {
        // Stopping first leaves only one set of pulses running, whatever was picked before.
        StopAnimSelectSameSlot();
        foreach (Slot slot in slots)
        {
            if (slot.HasCar && slot.itemUI.item.ID == itemUI.item.ID)
            {
                Sequence pulse = DOTween.Sequence();
                pulse.Append(slot.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f));
                pulse.Append(slot.transform.DOScale(Vector3.one, 0.3f));
                // A loop count of -1 repeats forever: each pulse grows to 1.1 and back in 0.6 s
                // until it is killed.
                pulse.SetLoops(-1);
                selectAnims.Add(pulse);
            }
        }
    }

    public void StopAnimSelectSameSlot()
    {
        foreach (Sequence pulse in selectAnims)
        {
            pulse.Kill();
        }
        selectAnims.Clear();
        foreach (Slot slot in slots)
        {
            slot.transform.localScale = Vector3.one;
        }
    }
}
