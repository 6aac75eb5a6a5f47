// Stand-in for UnityEngine.Events (Unity engine): UnityEvent and UnityAction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events;

public delegate void UnityAction();

public delegate void UnityAction<T0>(T0 arg0);

[Serializable]
public abstract class UnityEventBase
{
    internal List<Delegate> calls = new List<Delegate>();

    public void RemoveAllListeners()
    {
        calls.Clear();
    }

    // A copy of the event whose listeners are each passed through rebind (Instantiate re-binds them to the clone).
    internal UnityEventBase Clone(Func<Delegate, Delegate> rebind)
    {
        var copy = (UnityEventBase)MemberwiseClone();
        copy.calls = calls.Select(rebind).ToList();
        return copy;
    }
}

[Serializable]
public class UnityEvent : UnityEventBase
{
    public void AddListener(UnityAction call) => calls.Add(call);
    /// <summary>
    /// Remove drops only the first copy of a listener added more than once in this stub, unlike
    /// Unity, which removes every match.
    /// </summary>
    public void RemoveListener(UnityAction call) => calls.Remove(call);

    public void Invoke()
    {
        foreach (UnityAction call in calls.ToArray())
        {
            call();
        }
    }
}

[Serializable]
public class UnityEvent<T0> : UnityEventBase
{
    public void AddListener(UnityAction<T0> call) => calls.Add(call);
    public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);

    public void Invoke(T0 arg0)
    {
        foreach (UnityAction<T0> call in calls.ToArray())
        {
            call(arg0);
        }
    }
}
