// Stand-in for Unity's UnityEngine: objects, components and the scene, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var source = original as GameObject ?? ((Component)(Object)original).gameObject;
        var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
        copy.components.Clear();
        foreach (var c in source.components)
        {
            // MemberwiseClone is shallow, so the clone's list and array fields are the original's
            // own objects, whereas Unity gives a clone copies of its serialized fields.
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            if (clone is MonoBehaviour m) m.started = false;
            copy.components.Add(clone);
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
    }

    public static void Destroy(Object obj) => Engine.doomed.Add(obj);
}

public class SerializeField : Attribute { }

public class GameObject : Object
{
    public string tag = "Untagged";
    internal List<Component> components = new();

    // A prefab is kept out of the scene: it neither updates nor collides.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        AddComponent<Transform>();
        if (!prefab) Engine.scene.Add(this);
    }

    public Transform transform => GetComponent<Transform>();

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        // Unity never leaves a serialized array or list null.
        foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null
                && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                f.SetValue(c, Activator.CreateInstance(f.FieldType, 0));
        components.Add(c);
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;

    public void Translate(Vector3 translation) => Translate(translation, this);
    public void Translate(Vector3 translation, Transform relativeTo) => position = position + relativeTo.rotation * translation;
}

public class MonoBehaviour : Component
{
    internal bool started;

    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

// What the engine does between frames; the host calls Step once a frame.
public static class Engine
{
    public static List<GameObject> scene = new();
    internal static List<Object> doomed = new();
    internal static string levelToLoad;
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Step()
    {
        if (levelToLoad != null)
        {
            scene.Clear();
            touching.Clear();
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevelName = levelToLoad;
            levelToLoad = null;
            Application.scenes[Application.loadedLevelName]();
        }
        Input.NextFrame();
        Time.deltaTime = 0.02f * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.timeSinceLevelLoad += Time.deltaTime;
        var behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            b.Call("Start");
        }
        if (Time.timeScale > 0)
        {
            // FixedUpdate runs exactly once per frame with a fixed 0.02 s step, while Unity may
            // run it several times or not at all in a frame; Awake and OnEnable are never called
            // here.
            behaviours.ForEach(b => b.Call("FixedUpdate"));
            Triggers();
        }
        behaviours.ForEach(b => b.Call("Update"));
        foreach (var o in doomed)
            if (o is GameObject g) scene.Remove(g);
            else ((Component)o).gameObject.components.Remove((Component)o);
        doomed.Clear();
    }

    static void Triggers()
    {
        var colliders = scene.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Vector3 d = a.transform.position - b.transform.position;
                // Any two overlapping unrotated boxes fire OnTriggerEnter2D, unlike Unity, which
                // also needs a trigger collider and a Rigidbody2D; no exit or stay messages are
                // sent.
                if (Math.Abs(d.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(d.y) >= (a.size.y + b.size.y) / 2) continue;
                now.Add((a, b));
                if (touching.Contains((a, b))) continue;
                Enter(a, b);
                Enter(b, a);
            }
        touching = now;
    }

    static void Enter(Collider2D self, Collider2D other)
    {
        foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            m.Call("OnTriggerEnter2D", other);
    }
}
