using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public static class UnityUtility
{
    /// <summary>
    /// Adds an EventTrigger entry of that type to obj (adding the EventTrigger if it has none).
    /// </summary>
    public static void AddTriggersListener(GameObject obj, EventTriggerType type, UnityAction<BaseEventData> action)
    {
        EventTrigger trigger = obj.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = obj.AddComponent<EventTrigger>();
        }
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener(action);
        trigger.triggers.Add(entry);
    }
}
