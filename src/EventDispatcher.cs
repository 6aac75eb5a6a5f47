/*
 * Holds one multicast delegate per event name; DispatchEvent calls every listener added for that
 * name in order, and does nothing for an unknown name.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 按名字分发事件给注册的监听
/// </summary>
public class EventDispatcher
{
    private Dictionary<string, Action<object>> listeners = new Dictionary<string, Action<object>>();

    public void AddEventListener(string name, Action<object> listener)
    {
        // A new name gives null here, and null plus a delegate is just that delegate.
        listeners[name] = listeners.TryGetValue(name) + listener;
    }

    public void DispatchEvent(string name, object arg)
    {
        Action<object> listener;
        if (listeners.TryGetValue(name, out listener))
        {
            listener(arg);
        }
    }
}
