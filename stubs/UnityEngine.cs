// Stand-in for the Unity engine, the host program, not Unity itself: only the members that the
// scripts, the example and the tests call. Nothing is rendered, simulated or animated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class HideInInspector : Attribute
{
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

    internal void Call(string name, params object[] args) =>
        GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class GameObject
{
    public string name, tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public readonly Transform transform;
    readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
        transform = AddComponent<Transform>();
    }

    public GameObject gameObject => this;
    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        SetActive(activeSelf);
        return c;
    }

    // Awake runs once, as soon as a behaviour is on an active object.
    public void SetActive(bool value)
    {
        // No OnEnable or OnDisable is sent and there are no child objects to carry along, unlike
        // Unity's SetActive.
        activeSelf = value;
        foreach (var m in GetComponents<MonoBehaviour>().Where(m => value && !m.awoken))
        {
            m.awoken = true;
            m.Call("Awake");
        }
    }

    public void SendMessage(string methodName, object value)
    {
        // When no method matches, this stub does nothing, unlike Unity, which logs an error by
        // default.
        foreach (var m in GetComponents<MonoBehaviour>())
        {
            m.Call(methodName, value);
        }
    }

    public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
    public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;

    public void LookAt(Vector3 target)
    {
        double x = target.x - position.x, y = target.y - position.y, z = target.z - position.z;
        // Angles come out between -180 and 180, and Rotate never wraps them, unlike Unity, whose
        // eulerAngles read back between 0 and 360.
        eulerAngles = new Vector3((float)(-Math.Atan2(y, Math.Sqrt(x * x + z * z)) * 180 / Math.PI), (float)(Math.Atan2(x, z) * 180 / Math.PI), 0);
    }

    public void Rotate(float x, float y, float z) => eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
}

public class Collider : Component
{
}

public class Collision
{
    public GameObject gameObject;
}

public class Rigidbody : Component
{
    public bool isKinematic;
}

public class Animator : Behaviour
{
}

public class AudioSource : Behaviour
{
    public bool isPlaying;
    /// <summary>
    /// Here isPlaying stays true; in Unity it turns false once the clip ends.
    /// </summary>
    public void Play() => isPlaying = true;
}

public static class Time
{
    public static float deltaTime, time, timeScale = 1;
}

public static class PlayerPrefs
{
    internal static readonly Dictionary<string, object> values = new();
    public static void SetInt(string key, int value) => values[key] = value;
    public static void SetString(string key, string value) => values[key] = value;
    public static int GetInt(string key) => values.TryGetValue(key, out var v) ? (int)v : 0;
    public static string GetString(string key) => values.TryGetValue(key, out var v) ? (string)v : "";
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// The host's loop: a level starts with Reset, then Play runs its frames.
public static class Engine
{
    public const float Frame = 0.02f;
    public static readonly List<GameObject> objects = new();
    static readonly List<(IEnumerator routine, float due)> waiting = new();

    public static void Reset()
    {
        objects.Clear();
        waiting.Clear();
        PlayerPrefs.values.Clear();
        Time.time = 0;
        Time.timeScale = 1;
    }

    // Runs a coroutine to its next yield; a WaitForSeconds there waits scaled time.
    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            waiting.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }
    }

    public static void Play(float seconds)
    {
        for (int n = (int)Math.Round(seconds / Frame); n > 0; n--)
        {
            Time.deltaTime = Frame * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var m in objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(m => m.enabled).ToArray())
            {
                if (!m.started)
                {
                    m.started = true;
                    m.Call("Start");
                }
                m.Call("Update");
            }
            // A yield null reached during Start or Update resumes at the end of this same frame,
            // whereas Unity waits for the next frame.
            foreach (var w in waiting.Where(w => w.due < Time.time + Frame / 2).ToArray())
            {
                waiting.Remove(w);
                Resume(w.routine);
            }
        }
    }
}
