// Stand-in for UnityEngine (Unity engine): objects, components, hierarchy, lifecycle, coroutines, Instantiate, and the host's player loop (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine;

/// <summary>
/// Imitates Unity's object model for a host that drives it frame by frame. Engine keeps every
/// GameObject, behaviour, coroutine and pending destroy in static lists. Each Engine.Frame sends
/// Start to newly awoken behaviours, then FixedUpdate and Update, resumes ready coroutines, steps
/// DOTween, sends LateUpdate and finally destroys what is due. Awake comes from Engine.Refresh
/// whenever an object becomes active in hierarchy, Instantiate goes through Cloner, and
/// Engine.Reset clears all shared state between runs. Of the lifecycle messages only Awake, Start,
/// FixedUpdate, Update, LateUpdate and OnDestroy are ever sent; OnEnable and OnDisable never are,
/// unlike Unity.
/// </summary>
public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    static bool Dead(Object o) => o is null || o.destroyed;

    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);
    public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

    public static Object Instantiate(Object original)
    {
        if (original is GameObject go)
        {
            return Cloner.Clone(go, Cloner.NewMap());
        }
        var map = Cloner.NewMap();
        Cloner.Clone(((Component)original).gameObject, map);
        return map[original];
    }

    public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

    // Happens at the end of the frame, or of the frame when t more scaled seconds have passed.
    public static void Destroy(Object obj, float t = 0)
    {
        if (!Dead(obj))
        {
            Engine.destroys.Add((obj, Engine.time + t));
        }
    }

    /// <summary>
    /// Does nothing in this stub, whereas Unity marks the object to survive a scene load.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool asset;

    public GameObject(string name)
    {
        this.name = name;
        // Every new GameObject gets a RectTransform here, unlike Unity, where a new GameObject
        // gets a plain Transform.
        transform = (Transform)Engine.Attach(this, typeof(RectTransform));
        Engine.objects.Add(this);
    }

    public Transform transform { get; }
    public GameObject gameObject => this;
    public bool activeSelf { get; private set; } = true;
    /// <summary>
    /// Any string is accepted as a tag in this stub, unlike Unity, which throws for a tag that is
    /// not defined.
    /// </summary>
    public string tag { get; set; } = "Untagged";

    // Prefab assets (and what is under them) are never active in hierarchy.
    public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null ? !asset : transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (activeSelf != value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        var c = Engine.Attach(this, type);
        // Only Awake is sent on adding a behaviour here, whereas Unity follows it with OnEnable.
        if (c is MonoBehaviour b && activeInHierarchy)
        {
            Engine.Awake(b);
        }
        return c;
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    // A name, or a path ("Canvas/Panel", "/Root/Child"); active scene objects only, depth first over the roots.
    public static GameObject Find(string name)
    {
        var parts = name.Trim('/').Split('/');
        return Engine.Roots().Select(root => FindIn(root, parts, name.StartsWith("/"))).FirstOrDefault(go => !(go is null));
    }

    static GameObject FindIn(GameObject go, string[] parts, bool fromRoot)
    {
        if (!go.activeInHierarchy)
        {
            return null;
        }
        var t = go.transform;
        int i = parts.Length - 1;
        for (; i >= 0 && !(t is null) && t.name == parts[i]; i--)
        {
            t = t.parent;
        }
        if (i < 0 && (!fromRoot || t is null))
        {
            return go;
        }
        return go.transform.children.Select(child => FindIn(child.gameObject, parts, fromRoot)).FirstOrDefault(found => !(found is null));
    }

    public void SendMessage(string methodName, object value = null)
    {
        if (!activeInHierarchy)
        {
            return;
        }
        bool received = false;
        foreach (var b in components.OfType<MonoBehaviour>().ToArray())
        {
            var m = Engine.Method(b.GetType(), methodName, value);
            if (m != null)
            {
                received = true;
                Engine.Call(b, m, value);
            }
        }
        if (!received)
        {
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public override string name
    {
        get { return gameObject.name; }
        set { gameObject.name = value; }
    }

    public string tag
    {
        get { return gameObject.tag; }
        set { gameObject.tag = value; }
    }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public Component GetComponent(Type type) => gameObject.GetComponent(type);
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
}

public class Behaviour : Component
{
    /// <summary>
    /// Changing this only gates Start and the update messages in this stub, whereas Unity also
    /// sends OnEnable or OnDisable.
    /// </summary>
    public bool enabled { get; set; } = true;
    public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

    public Coroutine StartCoroutine(string methodName, object value = null)
    {
        var m = Engine.Method(GetType(), methodName, value);
        if (m == null)
        {
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        var args = m.GetParameters().Length == 0 ? null : new[] { Engine.Arg(m.GetParameters()[0].ParameterType, value) };
        return Run((IEnumerator)m.Invoke(this, args), methodName);
    }

    public void StopCoroutine(string methodName)
    {
        Engine.coroutines.Where(c => c.owner == (object)this && c.method == methodName).ToList().ForEach(c => c.Stop());
    }

    public void StopAllCoroutines()
    {
        Engine.coroutines.Where(c => c.owner == (object)this).ToList().ForEach(c => c.Stop());
    }

    public static void print(object message) => Debug.Log(message);

    // Runs the routine at once up to its first yield.
    internal Coroutine Run(IEnumerator routine, string method)
    {
        if (!gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = this, routine = routine, method = method };
        Engine.coroutines.Add(c);
        c.Step();
        return c;
    }
}

public class YieldInstruction
{
}

public class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class WaitForSecondsRealtime : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSecondsRealtime(float time) => seconds = time;
}

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal string method;
    internal object wait;
    internal double until;
    internal int frame;
    internal bool done;
    internal Coroutine waiter;

    // Never in the frame it yielded; then by what it waits for (null or anything else: the next frame).
    internal bool Ready => Engine.frame > frame && (wait switch
    {
        WaitForSeconds _ => Engine.time >= until - 1e-6,
        WaitForSecondsRealtime _ => Engine.unscaledTime >= until - 1e-6,
        Coroutine c => c.done,
        _ => true
    });

    internal void Step()
    {
        try
        {
            if (!routine.MoveNext())
            {
                Finish();
                return;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            Finish();
            return;
        }
        frame = Engine.frame;
        wait = routine.Current;
        if (wait is WaitForSeconds w)
        {
            until = Engine.time + w.seconds;
        }
        else if (wait is WaitForSecondsRealtime r)
        {
            until = Engine.unscaledTime + r.seconds;
        }
        else if (wait is IEnumerator nested)
        {
            wait = owner.Run(nested, null);
        }
        if (wait is Coroutine c)
        {
            c.waiter = this;
        }
    }

    // A coroutine waiting for this one goes on at once.
    void Finish()
    {
        Stop();
        if (waiter != null && !waiter.done && waiter.wait == this)
        {
            waiter.Step();
        }
    }

    internal void Stop()
    {
        done = true;
        Engine.coroutines.Remove(this);
    }
}

public class Transform : Component
{
    internal Transform _parent;
    internal readonly List<Transform> children = new List<Transform>();
    private Vector3 euler;

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;

    // Own angles only (0..360); rotations don't compose.
    public Vector3 eulerAngles
    {
        get { return euler; }
        set { euler = new Vector3(Angle(value.x), Angle(value.y), Angle(value.z)); }
    }

    static float Angle(float a) => (a % 360 + 360) % 360;

    /// <summary>
    /// Only the parent's position is added here, so parent rotation and scale do not move children,
    /// unlike Unity, where world position goes through the parent's full transform.
    /// </summary>
    public Vector3 position
    {
        get { return _parent is null ? localPosition : _parent.position + localPosition; }
        set { localPosition = _parent is null ? value : value - _parent.position; }
    }

    public Transform parent
    {
        get { return _parent; }
        set { SetParent(value); }
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    /// <summary>
    /// With worldPositionStays only the world position is kept in this stub, whereas Unity keeps
    /// world rotation and scale too.
    /// </summary>
    public void SetParent(Transform p, bool worldPositionStays = true)
    {
        var world = position;
        _parent?.children.Remove(this);
        _parent = p == null ? null : p;
        if (!(_parent is null))
        {
            _parent.children.Add(this);
            gameObject.asset = false;
        }
        if (worldPositionStays)
        {
            position = world;
        }
        Engine.Refresh(gameObject);
    }

    // A child's name or a path of names ("a/b"), inactive children included.
    public Transform Find(string n)
    {
        var t = this;
        foreach (var part in n.Split('/'))
        {
            t = t?.children.FirstOrDefault(c => c.name == part);
        }
        return t;
    }

    public void SetAsFirstSibling() => Move(0);
    public void SetAsLastSibling() => Move(-1);

    void Move(int index)
    {
        if (!(_parent is null))
        {
            _parent.children.Remove(this);
            _parent.children.Insert(index < 0 ? _parent.children.Count : index, this);
        }
    }

    public void LookAt(Transform target)
    {
        var d = target.position - position;
        float yaw = MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg;
        float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
        eulerAngles = new Vector3(pitch, yaw, 0);
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta { get; set; }

    /// <summary>
    /// Read and written as localPosition's x and y in this stub, so anchors and pivot play no part,
    /// unlike Unity, where it is measured from the anchor reference point.
    /// </summary>
    public Vector2 anchoredPosition
    {
        get { return localPosition; }
        set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }
}

// Instantiate: a copy of the tree; fields copied as Unity serializes them, references into the tree remapped.
static class Cloner
{
    internal static Dictionary<Object, Object> NewMap() => new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);

    internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
    {
        var pairs = new List<(Component, Component)>();
        var root = Make(original, null, map, pairs);
        root.name = original.name + "(Clone)";
        foreach (var (src, dst) in pairs)
        {
            CopyFields(src, dst, map);
        }
        Engine.Refresh(root);
        return root;
    }

    static GameObject Make(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
    {
        var go = new GameObject(src.name) { tag = src.tag };
        var (s, d) = ((RectTransform)src.transform, (RectTransform)go.transform);
        (d.localPosition, d.localScale, d.eulerAngles, d.sizeDelta) = (s.localPosition, s.localScale, s.eulerAngles, s.sizeDelta);
        if (!(parent is null))
        {
            d._parent = parent;
            parent.children.Add(d);
        }
        if (!src.activeSelf)
        {
            go.SetActive(false);
        }
        map[src] = go;
        map[s] = d;
        foreach (var c in src.components.Where(c => !(c is Transform)))
        {
            var copy = Engine.Attach(go, c.GetType());
            map[c] = copy;
            pairs.Add((c, copy));
        }
        foreach (var child in src.transform.children)
        {
            Make(child.gameObject, d, map, pairs);
        }
        return go;
    }

    // The stand-ins' own types: every field; the game's types: the fields Unity serializes.
    static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
    {
        for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (t.Assembly == typeof(Object).Assembly || Serialized(f))
                {
                    f.SetValue(dst, Copy(f.GetValue(src), map));
                }
            }
        }
        if (src is Behaviour b)
        {
            ((Behaviour)dst).enabled = b.enabled;
        }
    }

    static bool Serialized(FieldInfo f)
    {
        return !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute))
            && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializableType(f.FieldType, false);
    }

    static bool SerializableType(Type t, bool element)
    {
        if (t.IsArray)
        {
            return !element && t.GetArrayRank() == 1 && SerializableType(t.GetElementType(), true);
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            return !element && SerializableType(t.GetGenericArguments()[0], true);
        }
        return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t) || SerializableClass(t);
    }

    static bool SerializableClass(Type t)
    {
        return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
            && t.Assembly != typeof(object).Assembly;
    }

    static object Copy(object v, Dictionary<Object, Object> map)
    {
        switch (v)
        {
            case null:
            case string _:
            case ValueType _:
                return v;
            case Object o:
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            case Array a:
                var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    array.SetValue(Copy(a.GetValue(i), map), i);
                }
                return array;
            case UnityEventBase e:
                return e.Clone(d => Rebind(d, map));
        }
        var t = v.GetType();
        if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var copy = (IList)Activator.CreateInstance(t);
            foreach (var item in list)
            {
                copy.Add(Copy(item, map));
            }
            return copy;
        }
        if (SerializableClass(t))
        {
            var copy = Activator.CreateInstance(t, true);
            CopyFields(v, copy, map);
            return copy;
        }
        return v;
    }

    // A listener on an object of the tree, or on a closure holding such objects, is bound again to the copy.
    static Delegate Rebind(Delegate d, Dictionary<Object, Object> map)
    {
        var target = Remap(d.Target, map);
        return target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method);
    }

    static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    static object Remap(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o)
        {
            return map.TryGetValue(o, out var c) ? c : o;
        }
        if (v == null || !v.GetType().IsDefined(typeof(CompilerGeneratedAttribute)))
        {
            return v;
        }
        object copy = null;
        foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var old = f.GetValue(v);
            var nv = Remap(old, map);
            if (nv != old)
            {
                copy ??= memberwiseClone.Invoke(v, null);
                f.SetValue(copy, nv);
            }
        }
        return copy ?? v;
    }
}

/// <summary>The host's side of the engine: the player loop, prefab assets, registered resources and input.</summary>
public static class Engine
{
    public static float step = 0.02f;
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    public static string resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
    public static bool quit;
    public static Vector3 mousePosition;

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<(Object obj, double time)> destroys = new List<(Object, double)>();
    internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
    internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
    internal static readonly HashSet<KeyCode> keysPending = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
    internal static bool mouseUpPending, mouseUp;
    internal static double time, unscaledTime, fixedTime;
    internal static int frame;
    static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

    public static void Frame()
    {
        frame++;
        Time.unscaledDeltaTime = step;
        Time.deltaTime = step * Time.timeScale;
        time += Time.deltaTime;
        unscaledTime += step;
        keys.UnionWith(keysPending);
        keysPending.Clear();
        (mouseUp, mouseUpPending) = (mouseUpPending, false);
        foreach (var b in behaviours.ToArray())
        {
            if (b.awoken && !b.started && b.isActiveAndEnabled)
            {
                b.started = true;
                if (Message(b, "Start") is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
        }
        // Fixed steps follow scaled time: one a frame at timeScale 1, none while it is 0.
        for (fixedTime += Time.deltaTime; fixedTime >= step - 1e-6; fixedTime -= step)
        {
            Phase("FixedUpdate");
        }
        Phase("Update");
        foreach (var c in coroutines.ToArray())
        {
            if (!c.done && c.Ready)
            {
                c.Step();
            }
        }
        DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
        Phase("LateUpdate");
        for (var due = Due(); due.Count > 0; due = Due())
        {
            due.ForEach(d => DestroyNow(d.obj));
        }
        keys.Clear();
        mouseUp = false;
    }

    public static void Run(float seconds)
    {
        int frames = (int)Math.Ceiling(seconds / step - 1e-4);
        for (int i = 0; i < frames && !quit; i++)
        {
            Frame();
        }
    }

    public static GameObject Asset(GameObject go)
    {
        go.asset = true;
        if (go.transform.parent is null)
        {
            Refresh(go);
        }
        else
        {
            go.transform.SetParent(null, false);
        }
        return go;
    }

    public static void Register(string path, Object asset) => registered[path] = asset;
    public static void PressKey(KeyCode key) => keysPending.Add(key);
    public static void MouseUp() => mouseUpPending = true;
    public static List<GameObject> Roots() => objects.Where(o => !o.destroyed && !o.asset && o.transform.parent is null).ToList();

    public static void Reset()
    {
        foreach (var go in objects)
        {
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
        }
        objects.Clear();
        behaviours.Clear();
        coroutines.Clear();
        destroys.Clear();
        registered.Clear();
        loaded.Clear();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.file = null;
        time = unscaledTime = fixedTime = 0;
        frame = 0;
        Time.deltaTime = Time.unscaledDeltaTime = 0;
        Time.timeScale = 1;
        keys.Clear();
        keysPending.Clear();
        mouseUp = mouseUpPending = false;
        mousePosition = Vector3.zero;
        quit = false;
        platform = RuntimePlatform.LinuxPlayer;
        Application.ClearLogListeners();
        DG.Tweening.DOTween.Clear();
    }

    static List<(Object obj, double time)> Due()
    {
        var due = destroys.Where(d => d.time <= time + 1e-6).ToList();
        destroys.RemoveAll(due.Contains);
        return due;
    }

    static void Phase(string message)
    {
        foreach (var b in behaviours.ToArray())
        {
            if (b.started && b.isActiveAndEnabled)
            {
                Message(b, message);
            }
        }
    }

    internal static Component Attach(GameObject go, Type type)
    {
        var c = (Component)Activator.CreateInstance(type, true);
        c.gameObject = go;
        go.components.Add(c);
        if (c is MonoBehaviour b)
        {
            behaviours.Add(b);
        }
        return c;
    }

    internal static void Awake(MonoBehaviour b)
    {
        b.awoken = true;
        Message(b, "Awake");
    }

    // Awake for what has become active in hierarchy (parents first); coroutines stop where it is no longer.
    internal static void Refresh(GameObject go)
    {
        foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
        {
            if (!go.activeInHierarchy)
            {
                b.StopAllCoroutines();
            }
            else if (!b.awoken && !b.destroyed)
            {
                Awake(b);
            }
        }
        foreach (var child in go.transform.children.ToArray())
        {
            Refresh(child.gameObject);
        }
    }

    static void DestroyNow(Object obj)
    {
        // Destroying a Transform is silently ignored here; Unity refuses it too, but logs an
        // error.
        if (obj.destroyed || obj is Transform)
        {
            return;
        }
        if (obj is GameObject go)
        {
            go.components.ToList().ForEach(Kill);
            go.transform.children.ToList().ForEach(child => DestroyNow(child.gameObject));
            go.destroyed = true;
            go.transform._parent?.children.Remove(go.transform);
            objects.Remove(go);
        }
        else if (obj is Component c)
        {
            Kill(c);
            c.gameObject.components.Remove(c);
        }
        obj.destroyed = true;
    }

    /// <summary>
    /// Only OnDestroy is sent here, whereas Unity sends OnDisable first to a behaviour that was
    /// enabled and active.
    /// </summary>
    static void Kill(Component c)
    {
        if (c is MonoBehaviour b)
        {
            b.StopAllCoroutines();
            if (b.awoken)
            {
                Message(b, "OnDestroy");
            }
            behaviours.Remove(b);
        }
        c.destroyed = true;
    }

    // The method of that name (any visibility, in the class or its bases) taking the argument, or none.
    internal static MethodInfo Method(Type type, string name, object value)
    {
        var found = new List<MethodInfo>();
        for (var t = type; t != null; t = t.BaseType)
        {
            found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(m => m.Name == name && m.GetParameters().Length <= 1));
        }
        return found.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? found.FirstOrDefault();
    }

    static object Message(MonoBehaviour b, string name)
    {
        var key = (b.GetType(), name);
        if (!messages.TryGetValue(key, out var m))
        {
            m = Method(b.GetType(), name, null);
            messages[key] = m = m != null && m.GetParameters().Length == 0 ? m : null;
        }
        return m == null ? null : Call(b, m, null);
    }

    // Like Unity, an exception in the game's code is logged and the loop goes on.
    internal static object Call(object target, MethodInfo m, object value)
    {
        var ps = m.GetParameters();
        try
        {
            return m.Invoke(target, ps.Length == 0 ? null : new[] { Arg(ps[0].ParameterType, value) });
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
            return null;
        }
    }

    internal static object Arg(Type t, object v)
    {
        if (v == null || t.IsInstanceOfType(v))
        {
            return v == null && t.IsValueType ? Activator.CreateInstance(t) : v;
        }
        return t.IsEnum ? Enum.Parse(t, v.ToString()) : Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
    }
}
