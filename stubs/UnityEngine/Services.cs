// Stand-in for UnityEngine (Unity engine): Time, Input, PlayerPrefs, Application, Debug, Resources, assets, Camera, audio, animation, physics, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    /// <summary>
    /// Returns the raw deltaTime, or the engine step while that is zero, where Unity gives a
    /// smoothed average of recent frame times.
    /// </summary>
    public static float smoothDeltaTime => deltaTime > 0 ? deltaTime : Engine.step;
    public static float time => (float)Engine.time;
    public static float timeScale { get; set; } = 1;
    public static float fixedDeltaTime => Engine.step;
}

public enum KeyCode
{
    Return = 13, Escape = 27, Space = 32,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
}

public static class Input
{
    public static bool multiTouchEnabled { get; set; } = true;
    public static Vector3 mousePosition => Engine.mousePosition;

    public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    /// <summary>
    /// Reports the same keys as GetKeyDown, so a key counts as released in the frame it is pressed;
    /// Unity reports it only in the frame it is let go.
    /// </summary>
    public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key);
    public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    /// <summary>
    /// The file the host keeps them in between runs (Load at its start, Save on quit); null keeps them in memory only.
    /// </summary>
    public static string file;

    public static void Load()
    {
        values.Clear();
        if (file != null && File.Exists(file))
        {
            foreach (var pair in Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)))
            {
                values[pair.Key] = pair.Value is long l ? (int)l : pair.Value is double d ? (float)d : pair.Value;
            }
        }
    }

    public static void Save()
    {
        if (file != null)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, Newtonsoft.Json.JsonConvert.SerializeObject(values));
        }
    }

    static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

    public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
    public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
    public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
    public static void SetInt(string key, int value) => values[key] = value;
    public static void SetFloat(string key, float value) => values[key] = value;
    public static void SetString(string key, string value) => values[key] = value;
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static void DeleteAll() => values.Clear();
}

public enum RuntimePlatform
{
    OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
}

public enum NetworkReachability
{
    NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
}

public enum LogType
{
    Error, Assert, Warning, Log, Exception
}

public static class Application
{
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static event LogCallback logMessageReceived;

    public static RuntimePlatform platform => Engine.platform;
    /// <summary>
    /// Always reports a local network whatever the connection, unlike Unity, which reports the
    /// device's actual reachability.
    /// </summary>
    public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

    public static void Quit()
    {
        Engine.quit = true;
        PlayerPrefs.Save();
        Debug.Log("[Application] quit");
    }

    internal static void Log(string condition, string stackTrace, LogType type)
    {
        Console.WriteLine(type == LogType.Exception ? condition + "\n" + stackTrace : condition);
        logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    internal static void ClearLogListeners()
    {
        logMessageReceived = null;
    }
}

public static class Debug
{
    static string Text(object message) => message == null ? "Null" : message.ToString();

    public static void Log(object message) => Application.Log(Text(message), "", LogType.Log);
    public static void LogError(object message) => Application.Log(Text(message), "", LogType.Error);
    public static void LogException(Exception e) => Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
}

public class Sprite : Object
{
    public Rect rect;
}

public class TextAsset : Object
{
    public TextAsset() : this("")
    {
    }

    public TextAsset(string text)
    {
        this.text = text;
    }

    public string text { get; }
}

public class AudioClip : Object
{
}

public static class Resources
{
    public static Object Load(string path) => Load(path, typeof(Object));

    public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

    static Object Load(string path, Type type)
    {
        if (Engine.registered.TryGetValue(path, out var asset) && type.IsInstanceOfType(asset))
        {
            return asset;
        }
        var full = Path.Combine(Engine.resourcesFolder, path);
        var dir = Path.GetDirectoryName(full);
        var stem = Path.GetFileName(full);
        if (!Directory.Exists(dir))
        {
            return null;
        }
        foreach (var file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
        {
            var fileName = Path.GetFileName(file);
            if ((fileName != stem && Path.GetFileNameWithoutExtension(fileName) != stem) || fileName.EndsWith(".meta"))
            {
                continue;
            }
            if (!Engine.loaded.TryGetValue(file, out var o))
            {
                Engine.loaded[file] = o = Path.GetExtension(file).ToLowerInvariant() == ".png" ? Png(file, stem) : new TextAsset(File.ReadAllText(file)) { name = stem };
            }
            if (type.IsInstanceOfType(o))
            {
                return o;
            }
        }
        return null;
    }

    static Sprite Png(string file, string name)
    {
        var h = new byte[24];
        using (var s = File.OpenRead(file))
        {
            s.ReadExactly(h);
        }
        int Int(int i) => h[i] << 24 | h[i + 1] << 16 | h[i + 2] << 8 | h[i + 3];
        return new Sprite { name = name, rect = new Rect(0, 0, Int(16), Int(20)) };
    }
}

public class Camera : Behaviour
{
    public float fieldOfView = 60;

    public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
        .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
}

public class CanvasGroup : Behaviour
{
    public float alpha = 1;
    public bool interactable = true;
    public bool blocksRaycasts = true;
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1;
    /// <summary>
    /// Stays true after Play until Stop is called; Unity turns it false once the clip finishes.
    /// </summary>
    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
        Debug.Log("[Audio] play " + (clip == null ? "(none)" : clip.name));
    }

    /// <summary>
    /// Only logs the clip's name and ignores volumeScale; Unity plays the clip scaled by it.
    /// </summary>
    public void PlayOneShot(AudioClip oneShot, float volumeScale = 1)
    {
        Debug.Log("[Audio] play " + oneShot.name);
    }

    public void Stop()
    {
        isPlaying = false;
        Debug.Log("[Audio] stop " + (clip == null ? "(none)" : clip.name));
    }
}

public class Animator : Behaviour
{
    public void Play(string stateName, int layer = -1, float normalizedTime = 0)
    {
        Debug.Log("[Animator] " + name + " play " + stateName);
    }

    public void SetBool(string paramName, bool value)
    {
        Debug.Log("[Animator] " + name + " " + paramName + " = " + value);
    }
}

public class Collider : Behaviour
{
    public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
}

public class BoxCollider : Collider
{
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1;

    public void AddForce(Vector3 force)
    {
        velocity += force / mass * Time.fixedDeltaTime;
    }
}

public static class Handheld
{
    public static void Vibrate()
    {
        Debug.Log("[Handheld] vibrate");
    }
}

public static class RectTransformUtility
{
    /// <summary>
    /// Ignores the camera, rotation, scale and pivot and always returns true, giving the screen
    /// point less the rect's position; Unity projects onto the rect's plane and can return false.
    /// </summary>
    public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
    {
        localPoint = screenPoint - (Vector2)rect.position;
        return true;
    }
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public sealed class SerializeField : Attribute
{
}

public sealed class HideInInspector : Attribute
{
}
