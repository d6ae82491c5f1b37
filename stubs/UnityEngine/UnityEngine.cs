// Stand-in for Unity: the members the scripts call, and the engine's part around them (objects, frames,
// coroutines, input, scene loads). Physics, rotation, sound and rendering are not simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> objects = new List<GameObject>();

    // physics: contacts and moves from the host.
    public static void Step(Action physics = null)
    {
        Time.time += Time.deltaTime;
        List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        behaviours.ForEach(b => b.Call("FixedUpdate"));
        physics?.Invoke();
        behaviours.ForEach(b => b.Call("Update"));
        behaviours.ForEach(b => b.Resume());
        objects.RemoveAll(o => !o);
        Input.down.Clear();
        Input.horizontal = 0;
        SceneManagement.SceneManager.Apply();
    }
}

public class GameObject
{
    public string name;
    public string tag;
    public Transform transform;
    public List<Component> components = new List<Component>();
    public float destroyTime = float.MaxValue;

    public GameObject(string name, string tag = "Untagged")
    {
        (this.name, this.tag) = (name, tag);
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));

    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);

    public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

    public static implicit operator bool(GameObject o) => o != null && Time.time + Time.deltaTime / 2 < o.destroyTime;
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    // As in Unity, only the public fields are copied.
    public Component Copy(GameObject owner)
    {
        Component copy = (Component)Activator.CreateInstance(GetType());
        Array.ForEach(GetType().GetFields(), field => field.SetValue(copy, field.GetValue(this)));
        copy.gameObject = owner;
        return copy;
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
    Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

    public void StartCoroutine(IEnumerator routine)
    {
        routines.Remove(routine);
        if (routine.MoveNext())
        {
            routines[routine] = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public void Resume() => routines.Keys.Where(r => Time.time + Time.deltaTime / 2 >= routines[r]).ToList().ForEach(StartCoroutine);

    public void Call(string methodName, params object[] args)
    {
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public static GameObject Instantiate(GameObject original)
    {
        GameObject copy = new GameObject(original.name, original.tag);
        copy.transform = (Transform)original.transform.Copy(copy);
        copy.components = original.components.Select(c => c.Copy(copy)).ToList();
        return copy;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = Instantiate(original);
        copy.transform.position = position;
        return copy;
    }

    /// <summary>
    /// Unity keeps the object alive until the end of the frame, but here with t = 0 its bool test
    /// turns false at once.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0) => obj.destroyTime = Time.time + t;
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    /// <summary>
    /// This is only a link: unlike in Unity, the child does not follow its parent's moves.
    /// </summary>
    public Transform parent;

    public void Translate(Vector3 translation) => position += translation;
}

public class Collider2D : Component
{
}

public class Collision2D
{
    public GameObject gameObject;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public void AddForce(Vector2 force) => velocity += (Vector3)force * Time.deltaTime;
}

public class Animator : Component
{
    Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => bools[name] = value;

    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class Camera : Component
{
    /// <summary>
    /// With no camera tagged MainCamera this throws, where Unity returns null.
    /// </summary>
    public static Camera main => GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
}

public class AudioClip
{
    public string name;
}

public static class AudioSource
{
    /// <summary>
    /// Only prints the clip name, where Unity plays the clip at the position.
    /// </summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("play " + clip.name);
}

public struct Vector2
{
    public float x;
    public float y;
    public static Vector2 up = new Vector2(0, 1);

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;
    public static Vector3 down = new Vector3(0, -1);

    public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

    public Vector3 normalized => this * (1 / Math.Max(1e-5f, (float)Math.Sqrt(x * x + y * y + z * z)));

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Random
{
    static System.Random random = new System.Random();

    // max is left out, even below min.
    public static int Range(int min, int max) => min <= max ? random.Next(min, max) : random.Next(max + 1, min + 1);
}

public static class Time
{
    public static float time;
    /// <summary>
    /// Fixed at 0.02 s and used for FixedUpdate and Update alike, where Unity's frame time varies.
    /// </summary>
    public static float deltaTime = 0.02f;
}

public enum KeyCode
{
    W, E, UpArrow, Escape
}

// The host sets the keys and buttons that went down in this frame, and the axis.
public static class Input
{
    public static HashSet<string> down = new HashSet<string>();
    public static float horizontal;

    public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());

    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

    public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
}

public static class Application
{
    public static bool quitRequested;

    /// <summary>
    /// Only sets the flag that Program's input loop checks, where Unity closes the player.
    /// </summary>
    public static void Quit() => quitRequested = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
