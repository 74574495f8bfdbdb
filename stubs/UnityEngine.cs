// A plain stand-in for the Unity engine, which these machines don't have: only the members that the
// scripts in src/ call, and the smallest player loop that calls their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Removes only a GameObject, and at once, so a component passed here is left in place; Unity
    /// also destroys components and waits until the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) { Player.scene.Remove(obj as GameObject); }

    /// <summary>
    /// Tests only for null, where Unity also gives false for an object that has been destroyed.
    /// </summary>
    public static implicit operator bool(Object obj) { return obj != null; }
}

public class GameObject : Object
{
    public string name;
    public Transform transform;
    public List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Player.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    // Calls the method of that name on each component that has one, private or not.
    public void SendMessage(string message)
    {
        foreach (var component in components.ToArray())
        {
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component { return gameObject.components.OfType<T>().FirstOrDefault(); }
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 forward = new Vector3(0, 0, 1);

    public void LookAt(Vector3 point) { forward = (point - position).normalized; }
}

public class MonoBehaviour : Component
{
    public List<IEnumerator> coroutines = new List<IEnumerator>();

    // Runs to its first yield now, then a step each frame.
    public void StartCoroutine(IEnumerator routine)
    {
        // Yielded values are ignored here, so each coroutine steps once per frame, where Unity
        // waits on instructions such as WaitForSeconds.
        if (routine.MoveNext()) coroutines.Add(routine);
    }
}

public class CharacterController : Component
{
    // No collision: the floor is the scene's.
    public void Move(Vector3 motion) { transform.position = transform.position + motion; }
}

public class AudioSource : Component
{
    public float volume = 1f;
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : new Vector3();

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1f;
}

public enum KeyCode { Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, P }

public static class Input
{
    public static bool GetKeyDown(KeyCode key) { return Player.keys.Contains(key); }
}

public static class Physics
{
    public static Vector3 gravity = new Vector3(0, -9.81f, 0);
}

public static class Random
{
    static System.Random random = new System.Random();

    static float Next() => random.NextSingle() * 2 - 1;

    public static Vector3 insideUnitSphere
    {
        get
        {
            var point = new Vector3(Next(), Next(), Next());
            return point.magnitude > 1 ? insideUnitSphere : point;
        }
    }
}

public static class Cursor
{
    /// <summary>
    /// Starts false here, while in Unity the cursor starts visible.
    /// </summary>
    public static bool visible;
}

// The player loop: the host sends Awake and Start, then runs the frames.
public static class Player
{
    public static List<GameObject> scene = new List<GameObject>();
    public static KeyCode[] keys = { };

    public static void Send(string message)
    {
        foreach (var obj in scene.ToArray()) obj.SendMessage(message);
    }

    public static void Frame(float time, params KeyCode[] pressed)
    {
        keys = pressed;
        Time.deltaTime = time * Time.timeScale;
        Send("Update");
        foreach (var obj in scene.ToArray())
        {
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>()) behaviour.coroutines.RemoveAll(routine => !routine.MoveNext());
        }
    }
}
