// Stand-in for the Unity engine: what src/ and the start call, a plain player loop, and the editor's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class RangeAttribute(float min, float max) : Attribute;

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);

    public static float Distance(Vector3 a, Vector3 b)
    {
        var d = a + b * -1;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }
}

public enum ForceMode
{
    Impulse
}

public class GameObject
{
    public Transform transform;

    public GameObject()
    {
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        Editor.components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => Editor.components.OfType<T>().FirstOrDefault(c => c.gameObject == this);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new(1, 1, 1);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float drag;

    // Mass 1: an impulse adds the force to the velocity.
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Editor.Run(routine);
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public static class Time
{
    public static float timeScale = 1, time;
}

public static class Random
{
    static System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Editor
{
    internal static List<Component> components = new();
    static Dictionary<IEnumerator, float> routines = new();

    public static T Make<T>(params object[] fields) where T : Component, new()
    {
        var component = new GameObject().AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    public static void Reset()
    {
        components.Clear();
        routines.Clear();
        Time.time = 0;
        Time.timeScale = 1;
    }

    // Frames of 0.02 s game time, for that many real seconds at timeScale.
    public static void Play(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f / Time.timeScale)
        {
            Time.time += 0.02f;
            // The stub has no gravity, unlike Unity, where a Rigidbody falls by default; only drag
            // slows a body here.
            foreach (var body in components.OfType<Rigidbody>())
            {
                body.transform.position += body.velocity * 0.02f;
                body.velocity *= 1 - body.drag * 0.02f;
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.enabled))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, "Update");
            }
            foreach (var routine in routines.Where(r => r.Value <= Time.time).Select(r => r.Key).ToList())
            {
                Run(routine);
            }
        }
    }

    /// <summary>
    /// Only non-public Start and Update are found here, unlike Unity, which also calls public ones.
    /// </summary>
    static void Call(MonoBehaviour behaviour, string name) => behaviour.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(behaviour, null);

    internal static void Run(IEnumerator routine)
    {
        routines.Remove(routine);
        if (routine.MoveNext())
        {
            routines[routine] = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }
}
