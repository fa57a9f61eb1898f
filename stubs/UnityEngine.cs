// Stand-in for the Unity engine (UnityEngine), only the members called; the player runs frames with PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static bool operator ==(Object a, Object b)
    {
        return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);

    public override string ToString() => name;

    internal virtual void DestroyNow() => destroyed = true;

    /// <summary>
    /// Destroys at once, unlike Unity, which completes destruction after the current frame's
    /// updates.
    /// </summary>
    public static void Destroy(Object obj) => obj.DestroyNow();

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

    public static GameObject Instantiate(GameObject original)
    {
        GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
        clone.SetActive(original.activeSelf);
        // Copies each component field by field but none of the children, unlike Unity, which
        // clones the whole hierarchy.
        foreach (Component component in original.components.Skip(1))
            clone.Attach(component.Clone());
        return clone;
    }

    public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
    {
        return GameObject.all.Where(g => includeInactive || g.activeInHierarchy)
            .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal bool kept;
    bool active = true;

    public string tag = "Untagged";
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
        // Every object gets a RectTransform here, whereas Unity gives plain objects a Transform.
        transform = new RectTransform();
        Attach(transform);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public bool CompareTag(string tag) => this.tag == tag;

    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    internal Component Attach(Component component)
    {
        component.gameObject = this;
        component.name = name;
        components.Add(component);
        Refresh();
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public void SetActive(bool value)
    {
        active = value;
        Refresh();
    }

    internal void Refresh()
    {
        foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            behaviour.Refresh();
        foreach (Transform child in transform.children.ToList())
            child.gameObject.Refresh();
    }

    internal override void DestroyNow()
    {
        foreach (Object part in transform.children.Select(c => (Object)c.gameObject).Concat(components).ToList())
            part.DestroyNow();
        base.DestroyNow();
        all.Remove(this);
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Clone() => (Component)MemberwiseClone();

    internal override void DestroyNow()
    {
        base.DestroyNow();
        gameObject.components.Remove(this);
    }
}

public class Behaviour : Component
{
    /// <summary>
    /// A plain field: changing it calls no OnEnable or OnDisable until the object is next
    /// refreshed, unlike Unity.
    /// </summary>
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started, isOn;

    public static void print(object message) => Debug.Log(message);

    /// <summary>
    /// Returns nothing and treats each yielded value as one frame, unlike Unity, which returns a
    /// Coroutine and honours waits such as WaitForSeconds.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            PlayerLoop.coroutines.Add((this, routine));
    }

    internal void Call(string method)
    {
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    internal void Refresh()
    {
        if (SceneManager.building)
            return;
        if (!awoken && !destroyed && gameObject.activeInHierarchy)
        {
            awoken = true;
            Call("Awake");
        }
        bool on = !destroyed && enabled && gameObject.activeInHierarchy;
        if (on == isOn)
            return;
        isOn = on;
        if (!on)
            PlayerLoop.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this));
        Call(on ? "OnEnable" : "OnDisable");
    }

    internal override void DestroyNow()
    {
        base.DestroyNow();
        Refresh();
    }
}

public static class PlayerLoop
{
    internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

    public static void RunFrame()
    {
        // Time advances a fixed 1/32 second per frame and ignores timeScale, and neither
        // LateUpdate nor FixedUpdate is called, unlike Unity.
        Time.time += Time.deltaTime;
        MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>(false);
        foreach (MonoBehaviour behaviour in behaviours.Where(b => b.isOn && !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (MonoBehaviour behaviour in behaviours.Where(b => b.isOn && b.started))
            behaviour.Call("Update");
        foreach (var coroutine in coroutines.ToList())
        {
            if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                coroutines.Remove(coroutine);
        }
        SceneManager.Step();
        Input.keysDown.Clear();
    }
}

public class Transform : Component
{
    internal List<Transform> children = new List<Transform>();

    public Transform parent;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion localRotation;

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform parent)
    {
        // Leaves the transform in its old parent's children, and a null parent throws, unlike
        // Unity.
        this.parent = parent;
        parent.children.Add(this);
    }
}

public class AsyncOperation { public float progress; public bool isDone; internal string sceneName; }

public class RectTransform : Transform { public Vector3 anchoredPosition3D; }

public struct Vector2 { public float x, y; }

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
    }

    public static bool operator ==(Vector3 a, Vector3 b)
    {
        return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) < 1e-10f;
    }

    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
}

// Nothing is rendered, so a rotation is kept as its Euler angles.
public struct Quaternion
{
    Vector3 euler;

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };

    /// <summary>
    /// Blends the three angles linearly, unlike Unity, which interpolates the rotations as
    /// quaternions.
    /// </summary>
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion { euler = Vector3.Lerp(a.euler, b.euler, t) };

    public static bool operator ==(Quaternion a, Quaternion b) => a.euler == b.euler;

    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

    public static float Round(float f) => MathF.Round(f);
}

public static class Time { public static float deltaTime = 1f / 32; public static float time; public static float timeScale = 1; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class PlayerPrefs
{
    /// <summary>
    /// Held in memory only, so nothing outlives the process, unlike Unity, which saves preferences
    /// to disk.
    /// </summary>
    static Dictionary<string, object> prefs = new Dictionary<string, object>();

    static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out object value) ? (T)value : defaultValue;

    public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
    public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
    public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static void SetString(string key, string value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public static class Input
{
    public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public enum KeyCode { Escape }

public static class Application
{
    public static event Action quitting;

    /// <summary>
    /// Only raises quitting, and the program keeps running, unlike a built Unity player.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public static class Screen { public static int width = 1920, height = 1080; public static int sleepTimeout; }

public static class SleepTimeout { public const int NeverSleep = -1; }

public enum CursorLockMode { None }

public static class Cursor { public static bool visible; public static CursorLockMode lockState; }

public class Camera : Behaviour { public static Camera main; public float fieldOfView; }

public class Sprite : Object { }

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1;

    public void Play() { }
}

public class CanvasGroup : Behaviour { public float alpha = 1; }

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

public class SerializeField : Attribute { }

public class HideInInspector : Attribute { }
