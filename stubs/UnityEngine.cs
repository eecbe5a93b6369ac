// Plain stand-in for the Unity engine, which can't run here: only the members that src/ calls, plus
// Engine, through which the console host builds scenes and drives frames. Nothing is drawn, and
// there is no physics beyond contacts by radius.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static readonly Dictionary<int, Action> scenes = new();
    public static bool pointerDown, pointerHeld, pointerOverUI;
    internal static readonly List<GameObject> objects = new();
    internal static readonly Dictionary<Object, float> doomed = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new();
    static readonly HashSet<Component> awoken = new(), started = new();
    static readonly HashSet<(Collider, Collider)> touching = new();
    internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    // A prefab: an object kept out of the scene, for Instantiate to copy.
    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        objects.Remove(prefab);
        return prefab;
    }

    public static void Reset()
    {
        foreach (var g in objects.ToList())
        {
            Object.DestroyNow(g);
        }
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Awake runs in the first frame after an object is made. Unity calls it during
        // AddComponent or Instantiate on an active object.
        Send(b => awoken.Add(b), "Awake");
        Send(b => b.enabled && started.Add(b), "Start");
        Send(b => b.enabled && started.Contains(b), "Update");
        // A coroutine started during this frame's Update is queued at the current time before this
        // loop copies the list. So if it yields null it resumes in the same frame, whereas Unity
        // resumes it in the next one.
        foreach (var c in coroutines.ToList())
        {
            if (c.resumeAt <= Time.time && coroutines.Remove(c) && c.owner && c.owner.gameObject.activeInHierarchy)
            {
                Run(c.owner, c.routine);
            }
        }
        var colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int k = i + 1; k < colliders.Count; k++)
            {
                Collider a = colliders[i], b = colliders[k];
                // Any two enabled colliders within their summed radii touch, without the Rigidbody
                // Unity needs. The Collision passed carries only gameObject.
                if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                {
                    touching.Remove((a, b));
                }
                else if (touching.Add((a, b)))
                {
                    Hit(a, b);
                    Hit(b, a);
                }
            }
        }
        foreach (var pair in doomed.ToList())
        {
            if (pair.Value <= Time.time && doomed.Remove(pair.Key))
            {
                Object.DestroyNow(pair.Key);
            }
        }
    }

    static void Send(Func<MonoBehaviour, bool> due, string message)
    {
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (b && b.gameObject.activeInHierarchy && due(b))
            {
                Call(b, message);
            }
        }
    }

    static void Hit(Collider target, Collider other)
    {
        foreach (var b in target.gameObject.components.OfType<MonoBehaviour>().ToList())
        {
            Call(b, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }
    }

    // Calls a message or button method if the target has it; an exception is logged.
    public static void Call(Component target, string message, params object[] args)
    {
        try
        {
            target.GetType().GetMethod(message, AnyMethod)?.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        try
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }
    }
}

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object exists) => !(exists is null) && !exists.destroyed;
    // As in Unity, a destroyed object equals null.
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = Copy(original, null);
        copy.name += "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
        copy.transform.parent = parent;
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.rotation = original.transform.rotation;
        foreach (var c in original.components.Where(c => !(c is Transform)))
        {
            // The copy is shallow: fields pointing at objects inside the original still point at
            // them. Unity's Instantiate redirects such references to the copy.
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        foreach (var child in original.transform.children)
        {
            Copy(child.gameObject, copy.transform);
        }
        return copy;
    }

    public static void Destroy(Object obj, float t = 0f) => Engine.doomed[obj] = Time.time + t;

    internal static void DestroyNow(Object obj)
    {
        if (obj.destroyed)
        {
            return;
        }
        obj.destroyed = true;
        if (obj is Component component)
        {
            component.gameObject.components.Remove(component);
            return;
        }
        var g = (GameObject)obj;
        Engine.objects.Remove(g);
        g.transform.parent?.children.Remove(g.transform);
        foreach (var c in g.components)
        {
            c.destroyed = true;
        }
        foreach (var child in g.transform.children.ToList())
        {
            DestroyNow(child.gameObject);
        }
    }

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal readonly List<Component> components = new();
    internal bool activeSelf = true, kept;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only the flag changes. Unity's SetActive would also call OnEnable or OnDisable on the
    /// object's behaviours.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// The name is matched whole. Unity's Find reads a name containing '/' as a path through the
    /// hierarchy.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(string methodName)
    {
        Engine.Run(this, (IEnumerator)GetType().GetMethod(methodName, Engine.AnyMethod).Invoke(this, null));
        return new Coroutine();
    }

    public static void print(object message) => Debug.Log(message);
}

// Position is the parent's plus localPosition; parent rotation and scale are ignored.
public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;
    internal readonly List<Transform> children = new();
    Transform parentTransform;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Transform parent
    {
        get => parentTransform;
        set
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = world;
        }
    }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

    public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Quaternion(float x, float y, float z, float w)
{
    public float x = x, y = y, z = z, w = w;

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    // Unity's order: z first, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => Axis(0f, 1f, 0f, y) * Axis(1f, 0f, 0f, x) * Axis(0f, 0f, 1f, z);

    static Quaternion Axis(float ax, float ay, float az, float degrees)
    {
        float half = degrees * MathF.PI / 360f, sin = MathF.Sin(half);
        return new Quaternion(ax * sin, ay * sin, az * sin, MathF.Cos(half));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
}

public class Collision
{
    public GameObject gameObject;
}

// A sphere of the given radius, for contacts only.
public class Collider : Behaviour
{
    public float radius = 0.5f;
}

// No physics runs, so Sleep has nothing to stop.
public class Rigidbody : Component
{
    public void Sleep()
    {
    }
}

// Holds its colour's alpha; nothing is drawn.
public class Renderer : Component
{
    public float alpha = 1f;
}

public static class Input
{
    public static bool GetMouseButtonDown(int button) => button == 0 && Engine.pointerDown;

    public static bool GetMouseButton(int button) => button == 0 && Engine.pointerHeld;
}

public static class Time
{
    public static float deltaTime, time;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

// Keeps its ints as key=value lines in the file at path.
public static class PlayerPrefs
{
    public static string path = "playerprefs.txt";

    static Dictionary<string, int> Load() => File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

    public static int GetInt(string key, int defaultValue = 0) => Load().TryGetValue(key, out int value) ? value : defaultValue;

    public static void SetInt(string key, int value)
    {
        var prefs = Load();
        prefs[key] = value;
        File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
    }
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public class Coroutine
{
}

public class HeaderAttribute(string header) : Attribute
{
    public string header = header;
}

public class HideInInspectorAttribute : Attribute
{
}
