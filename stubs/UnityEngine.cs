// Stand-in for the Unity engine: only the members that the scripts call, and the loop that the engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;
#pragma warning disable CS0660, CS0661

namespace UnityEngine;

public class Object
{
    internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly List<(Object obj, float due)> pending = new();
    public string name;
    internal bool destroyed;

    static Object Live(Object o) => o ? o : null;
    public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject source = original as GameObject ?? (original as Component).gameObject;
        GameObject copy = new GameObject(source.name + "(Clone)") { layer = source.layer, active = false };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        // Only the root object's components are copied, not its child objects, whereas Unity
        // clones the whole hierarchy.
        foreach (Component component in source.components.Skip(1))
        {
            Component clone = (Component)component.MemberwiseClone();
            foreach (FieldInfo field in component.GetType().GetFields(Any).Where(f => f.FieldType.IsGenericType))
            {
                if (field.GetValue(component) is IList list)
                    field.SetValue(clone, Activator.CreateInstance(field.FieldType, list));
            }
            if (clone is Behaviour behaviour)
                behaviour.awoke = behaviour.started = false;
            copy.Add(component.GetType(), clone);
        }
        // The copy is always activated here, while Unity gives the clone the same active state as
        // its source.
        copy.SetActive(true);
        return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
    }

    public static void Destroy(Object obj, float t = 0) => pending.Add((obj, Time.time + t));

    internal static void DestroyDue()
    {
        List<Object> due = pending.Where(p => p.due <= Time.time).Select(p => p.obj).ToList();
        pending.RemoveAll(p => p.due <= Time.time);
        due.ForEach(Kill);
    }

    internal static void Kill(Object obj)
    {
        if (obj is GameObject gameObject && obj)
        {
            gameObject.transform.children.ToList().ForEach(child => Kill(child.gameObject));
            gameObject.components.OfType<Behaviour>().Where(b => b.awoke).ToList().ForEach(b => b.Send("OnDestroy"));
            gameObject.components.ForEach(c => c.destroyed = true);
            GameObject.scene.Remove(gameObject);
        }
        obj.destroyed = true;
    }

    public static T[] FindObjectsOfType<T>() where T : Object => GameObject.scene.Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    internal bool active = true;
    public int layer;

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
        Add(typeof(Transform));
    }

    public Transform transform => (Transform)components[0];
    public bool activeSelf => active;
    public T AddComponent<T>() where T : Component => (T)Add(typeof(T));
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        bool wake = value && !active;
        // Deactivating sends no OnDisable here, unlike Unity. A child also keeps running while its
        // parent is inactive, whereas Unity stops it.
        active = value;
        if (wake)
            components.OfType<Behaviour>().ToList().ForEach(b => b.Wake());
    }

    internal Component Add(Type type, Component component = null)
    {
        foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
        {
            if (!components.Any(required.type.IsInstanceOfType))
                Add(required.type);
        }
        component ??= (Component)Activator.CreateInstance(type, true);
        component.gameObject = this;
        components.Add(component);
        if (active)
            (component as Behaviour)?.Wake();
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    /// <summary>
    /// Inactive children are searched too, unlike Unity's GetComponentsInChildren, which skips them
    /// unless asked to include them.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => Tree(transform).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    static IEnumerable<Transform> Tree(Transform t) => t.children.SelectMany(Tree).Prepend(t);

    public T GetComponentInParent<T>() => GetComponent<T>() is T found ? found : transform.parent ? transform.parent.GetComponentInParent<T>() : default;
}

public class Behaviour : Component
{
    bool on = true;
    internal bool awoke, started;

    public bool enabled
    {
        get => on;
        set
        {
            bool wake = value && !on && awoke && gameObject.active;
            // Turning a behaviour off sends no OnDisable in this stub, while Unity does.
            on = value;
            if (wake)
                Send("OnEnable");
        }
    }

    internal void Wake()
    {
        if (!awoke)
        {
            awoke = true;
            Send("Awake");
        }
        if (on)
            Send("OnEnable");
    }

    internal void Send(string message)
    {
        for (Type type = GetType(); type != typeof(Behaviour); type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(message, Any | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (method != null)
            {
                // An exception from a message stops the whole frame loop here, whereas Unity logs
                // it and goes on with the other scripts.
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }
    }
}

public class MonoBehaviour : Behaviour
{
}

public class Transform : Component
{
    /// <summary>
    /// Positions are world positions only: moving a parent does not move its children here, as it
    /// does in Unity.
    /// </summary>
    public Vector3 position;
    public Quaternion rotation = Quaternion.Euler(0, 0, 0);
    internal List<Transform> children = new();
    public Transform parent { get; private set; }
    public Transform root => parent ? parent.root : this;
    public Vector3 right => rotation * Vector3.right;

    public Vector3 eulerAngles
    {
        get => rotation.eulerAngles;
        set => rotation = Quaternion.Euler(value.x, value.y, value.z);
    }

    public Vector3 forward
    {
        get => rotation * Vector3.forward;
        set => rotation = Quaternion.LookRotation(value);
    }

    public void LookAt(Vector3 worldPosition) => forward = worldPosition - position;

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
    }

    public void SetAsLastSibling() => SetParent(parent);
}

public class Rigidbody : Component
{
    /// <summary>
    /// No physics step reads velocity here, so bodies never move by it, unlike Unity.
    /// </summary>
    public Vector3 velocity;
    public float mass = 1;
    public Vector3 position { get => transform.position; set => transform.position = value; }
}

public class Collider : Component
{
}

public class Camera : Component
{
    public float fieldOfView = 60;
}

public class Canvas : Component
{
    public int sortingOrder;
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static explicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 right => new Vector3(1, 0, 0);
    public float magnitude => ((N.Vector3)this).Length();
    public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
    public static Vector3 operator /(Vector3 a, float d) => (N.Vector3)a / d;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp((N.Vector3)a, (N.Vector3)b, Mathf.Clamp(t, 0, 1));
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    const float Deg = 180 / MathF.PI;
    N.Quaternion q;

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y / Deg, x / Deg, z / Deg) };
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp(t, 0, 1)) };
    public static Quaternion LookRotation(Vector3 f) => Euler(-MathF.Asin(f.y / f.magnitude) * Deg, MathF.Atan2(f.x, f.z) * Deg, 0);
    public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform((N.Vector3)point, rotation.q);

    public Vector3 eulerAngles => new Vector3(
        Degrees(MathF.Asin(Mathf.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))),
        Degrees(MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
        Degrees(MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z))));

    static float Degrees(float radians) => (radians * Deg + 360) % 360;
}

public struct Color(float r, float g, float b, float a = 1)
{
    public float r = r, g = g, b = b, a = a;
    public static Color green => new Color(0, 1, 0);
    public static Color blue => new Color(0, 0, 1);
    public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}

public struct LayerMask
{
    public int value;
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    /// <summary>
    /// Every frame advances time by exactly 0.02 s and runs FixedUpdate once, unlike Unity's
    /// variable frame time.
    /// </summary>
    public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
}

public static class Physics
{
    /// <summary>
    /// A collider counts only if its object's position lies within the radius, whereas Unity tests
    /// the collider's volume.
    /// </summary>
    public static Collider[] OverlapSphere(Vector3 center, float radius, int mask) =>
        Object.FindObjectsOfType<Collider>().Where(c => (mask & 1 << c.gameObject.layer) != 0 && Vector3.Distance(c.transform.position, center) <= radius).ToArray();
}

public static class Gizmos
{
    public static Color color;
    public static void DrawWireSphere(Vector3 center, float radius) => Debug.Log($"WireSphere {center} radius {radius} {color}");
    public static void DrawCube(Vector3 center, Vector3 size) => Debug.Log($"Cube {center} size {size} {color}");
    public static void DrawLine(Vector3 from, Vector3 to) => Debug.Log($"Line {from} to {to} {color}");
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Screen
{
    public static int width = 1280, height = 720;
}

public static class Application
{
    public static bool isPlaying { get; internal set; }
    public static string bundleIdentifier;
}

public class SerializeField : Attribute
{
}

public class ExecuteInEditMode : Attribute
{
}

public class RangeAttribute(float min, float max) : Attribute
{
}

public class HeaderAttribute(string header) : Attribute
{
}

public class RequireComponent(Type type) : Attribute
{
    public Type type = type;
}

public class ContextMenu(string menuItem) : Attribute
{
    public string menuItem = menuItem;
}

public static class Engine
{
    static IEnumerable<Behaviour> Live() => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled);

    public static void Run(int frames)
    {
        Application.isPlaying = true;
        for (int i = 0; i < frames; i++)
        {
            foreach (Behaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
            {
                foreach (Behaviour behaviour in Live().Where(b => b.started).ToList().Where(b => b && b.enabled && b.gameObject.active))
                    behaviour.Send(message);
            }
            Object.DestroyDue();
            Time.time += Time.deltaTime;
        }
        Application.isPlaying = false;
    }

    public static void DrawGizmos() => Live().ToList().ForEach(b => b.Send("OnDrawGizmos"));

    public static void ContextMenu(Object target, string item) =>
        target.GetType().GetMethods(Object.Any).First(m => m.GetCustomAttribute<UnityEngine.ContextMenu>()?.menuItem == item).Invoke(target, null);
}
