// Stand-in for the Unity engine: the members the scripts call, and the host's side (see README).
// WWW reads files under the WWW_ROOT setting.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Hands back the original itself, set active, whereas Unity returns a new copy that keeps the
    /// original's active state.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object
    {
        (original as GameObject)?.SetActive(true);
        return original;
    }

    public static void DontDestroyOnLoad(Object target) { }
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public readonly Transform transform;
    readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        // Every object gets a RectTransform here; in Unity a plain GameObject gets a Transform.
        transform = Add(new RectTransform());
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new() => Add(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        if (component is MonoBehaviour behaviour)
        {
            // Unity's serializer leaves no serialized UnityEvent null.
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (typeof(UnityEvent).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null
                    && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            Host.behaviours.Add(behaviour);
            if (activeInHierarchy) behaviour.Wake();
        }
        return component;
    }

    /// <summary>
    /// Switching an object off calls no OnDisable here, unlike Unity.
    /// </summary>
    public void SetActive(bool value)
    {
        if (activeSelf == value) return;
        activeSelf = value;
        if (activeInHierarchy) Wake();
    }

    void Wake()
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Wake();
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.gameObject.Wake();
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component, IEnumerable
{
    /// <summary>
    /// position is a plain field here, not derived from the parent and anchoredPosition as in
    /// Unity.
    /// </summary>
    public Vector3 position;
    public Vector3 localScale = Vector3.one;
    public Transform parent { get; private set; }
    readonly List<Transform> children = new();

    public void SetParent(Transform parent)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
    }

    public Transform GetChild(int index) => children[index];
    public Transform FindChild(string name) => children.Find(child => child.name == name);
    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class RectTransform : Transform
{
    public Vector2 anchoredPosition, sizeDelta;
    public Vector3 anchoredPosition3D { get => anchoredPosition; set => anchoredPosition = value; }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    bool awake;
    internal bool started;

    internal void Wake()
    {
        if (!awake)
        {
            awake = true;
            Call("Awake");
        }
        if (enabled) Call("OnEnable");
    }

    internal void Call(string method) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) Host.coroutines.Add((this, routine));
    }

    public static void print(object message) => Debug.Log(message);
}

// The host's player loop: one call is one frame. A coroutine stops once its object is inactive.
public static class Host
{
    internal static readonly List<MonoBehaviour> behaviours = new();
    internal static readonly List<(MonoBehaviour, IEnumerator)> coroutines = new();

    public static void Frame()
    {
        var pending = coroutines.ToList();
        var live = behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        foreach (var behaviour in live.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (var behaviour in live) behaviour.Call("Update");
        // The yielded value is ignored, so every coroutine steps once per frame; Unity waits as
        // each yield instruction says.
        foreach (var (owner, routine) in pending)
            if (!owner.gameObject.activeInHierarchy || !routine.MoveNext()) coroutines.Remove((owner, routine));
    }
}

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 one => new Vector2(1, 1);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 down => new Vector2(0, -1);
    public static Vector2 left => new Vector2(-1, 0);
    public static Vector2 right => new Vector2(1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    public void Normalize() => this = normalized;
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override string ToString() => $"({x:F1}, {y:F1})";
}

public record struct Vector3(float x, float y, float z = 0)
{
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color white => new Color(1, 1, 1, 1);
    public static Color clear => new Color(0, 0, 0, 0);
}

public record struct Rect(float x, float y, float width, float height);

public class Texture2D(int width, int height) : Object
{
    public int width = width, height = height;
}

public class Sprite : Object
{
    public Rect rect;

    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class AudioSource : Behaviour
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class Camera : Behaviour { }

public class Canvas : Behaviour
{
    public Camera worldCamera;
}

public static class RectTransformUtility
{
    /// <summary>
    /// Treats position as the centre and ignores camera, pivot, scale and rotation, all of which
    /// Unity takes into account.
    /// </summary>
    public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
    {
        var offset = screenPoint - rect.position;
        return Math.Abs(offset.x) <= rect.sizeDelta.x / 2 && Math.Abs(offset.y) <= rect.sizeDelta.y / 2;
    }

    public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
    {
        // Always succeeds with a plain offset from position, whereas Unity projects through the
        // camera and can return false.
        localPoint = screenPoint - rect.position;
        return true;
    }
}

public static class Time
{
    public static float deltaTime;
}

public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

public record struct Touch(Vector2 position);

public static class Input
{
    public static readonly HashSet<KeyCode> heldKeys = new();
    public static readonly List<Touch> touches = new();
    public static int touchCount => touches.Count;
    public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
    public static Touch GetTouch(int index) => touches[index];
}

public static class PlayerPrefs
{
    /// <summary>
    /// Kept only in memory for the run; Unity writes them to disk.
    /// </summary>
    static readonly Dictionary<string, object> prefs = new();
    public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var value) ? (int)value : defaultValue;
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static string GetString(string key) => prefs.TryGetValue(key, out var value) ? (string)value : "";
    public static void SetString(string key, string value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public static class Application
{
    public static string loadedLevelName;
    public static readonly List<string> openedURLs = new();
    /// <summary>
    /// Only records the name; Unity loads the scene.
    /// </summary>
    public static void LoadLevel(string name) => loadedLevelName = name;
    /// <summary>
    /// Records the URL instead of opening it.
    /// </summary>
    public static void OpenURL(string url) => openedURLs.Add(url);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Resources
{
    static readonly Dictionary<string, Object> assets = new();
    public static void Add(string path, Object asset) => assets[path] = asset;
    public static T Load<T>(string path) where T : Object => assets.GetValueOrDefault(path) as T;
}

public class WWW
{
    public readonly string error, text = "";
    readonly byte[] bytes = new byte[0];

    public WWW(string url)
    {
        var uri = new Uri(url);
        var file = Path.Combine(Environment.GetEnvironmentVariable("WWW_ROOT") ?? "", uri.Host, uri.AbsolutePath.TrimStart('/'));
        if (!File.Exists(file))
        {
            error = "404 Not Found";
            return;
        }
        bytes = File.ReadAllBytes(file);
        text = Encoding.UTF8.GetString(bytes);
    }

    // Width and height from the PNG header.
    public Texture2D texture => new Texture2D(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
}
