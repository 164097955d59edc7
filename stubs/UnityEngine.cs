// Stand-in for the Unity engine: only the members that src/ and host/ call, a frame loop,
// a plain rigidbody step and the contacts that the start program reports. No renderer, no physics solver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;
	public static Vector3 up => new Vector3(0, 1, 0);
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public void Set(float x, float y, float z) => this = new Vector3(x, y, z);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion
{
	public float x, y, z, w;
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	// Degrees; turns about Z, then X, then Y
	public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

	static Quaternion Axis(float x, float y, float z, float degrees)
	{
		float s = MathF.Sin(degrees * MathF.PI / 360);
		return new Quaternion(x * s, y * s, z * s, MathF.Cos(degrees * MathF.PI / 360));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
		return new Vector3(r.x, r.y, r.z);
	}

	public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00}, {w:0.00})";
}

public struct Color
{
	public static Color cyan;
}

public enum KeyCode { Escape }

public static class Input
{
	public static Vector3 acceleration;
	// Set by the start program; held for one frame
	public static KeyCode? keyDown;
	public static bool GetKey(KeyCode key) => keyDown == key;
}

public static class Time
{
	public static float timeScale = 1, deltaTime, fixedDeltaTime = 0.02f;
}

public static class Mathf
{
	public static float Abs(float f) => Math.Abs(f);
}

public static class Random
{
	/// <summary>
	/// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
	/// </summary>
	public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
	// Draws in the editor's scene view only
	public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
}

public static class Screen
{
	public static int sleepTimeout;
}

public static class SleepTimeout
{
	public const int NeverSleep = -1;
}

public static class Application
{
	public static bool isPlaying = true;
	/// <summary>
	/// Only clears isPlaying, which Host.Main and the tests read; in Unity isPlaying is read-only,
	/// and Quit closes the player.
	/// </summary>
	public static void Quit() => isPlaying = false;
}

public static class PlayerPrefs
{
	/// <summary>
	/// Kept in memory only, so stored values last just for the process; Unity's PlayerPrefs keep
	/// them between runs.
	/// </summary>
	static readonly Dictionary<string, int> ints = new();
	public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
	public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Physics
{
	internal static readonly HashSet<(Collider, Collider)> ignored = new();
	public static void IgnoreCollision(Collider a, Collider b) => ignored.UnionWith(new[] { (a, b), (b, a) });
}

public class Object
{
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
	{
		var copy = new GameObject(original.tag);
		foreach (Component c in original.components.Skip(1))
		{
			var clone = (Component)c.MemberwiseClone();
			clone.gameObject = copy;
			copy.components.Add(clone);
		}
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		Engine.objects.Add(copy);
		return copy;
	}
}

public class GameObject : Object
{
	public string tag;
	/// <summary>
	/// A settable field, unlike Unity's read-only activeSelf property.
	/// </summary>
	public bool activeSelf = true;
	internal readonly List<Component> components = new();
	public Transform transform => (Transform)components[0];
	public GameObject gameObject => this;

	public GameObject(string tag)
	{
		this.tag = tag;
		AddComponent(typeof(Transform));
	}

	public Component AddComponent(Type type)
	{
		var c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	/// <summary>
	/// A method that no script defines is skipped silently; Unity's SendMessage by default logs an
	/// error when no receiver is found.
	/// </summary>
	public void SendMessage(string methodName, object value = null) =>
		components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send(methodName, value == null ? null : new[] { value }));
	public void SetActive(bool value) => activeSelf = value;
	public bool CompareTag(string tag) => this.tag == tag;
	/// <summary>
	/// An unknown tag gives null here; Unity throws for a tag that is not defined.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
}

public class Rigidbody : Component
{
	public Vector3 velocity;
	// Mass 1: the force acts for one fixed step
	public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * Time.fixedDeltaTime;
}

public class Collider : Component { }

public class Collision
{
	public GameObject gameObject;
	public Collider collider;
}

public class MonoBehaviour : Component
{
	internal bool started;
	// The engine calls a script's messages by name, private ones too
	internal void Send(string message, object[] args = null) =>
		GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

// The stand-in's player loop, driven by the start program
public static class Engine
{
	public static readonly List<GameObject> objects = new();
	// How to build each scene, by build index
	public static Action[] scenes;
	internal static int current, next = -1;

	static List<MonoBehaviour> Behaviours() =>
		objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

	static void Send(string message) => objects.Where(o => o.activeSelf).ToList().ForEach(o => o.SendMessage(message));

	// Loads a scene asked for, then starts the behaviours that have not started
	public static void Flush()
	{
		if (next >= 0)
		{
			objects.Clear();
			current = next;
			next = -1;
			scenes[current]();
		}
		for (MonoBehaviour b; (b = Behaviours().FirstOrDefault(b => !b.started)) != null; b.Send("Start"))
			b.started = true;
	}

	// One frame
	public static void Step()
	{
		Flush();
		Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
		if (Time.timeScale > 0)
		{
			Send("FixedUpdate");
			foreach (GameObject o in objects.Where(o => o.activeSelf && o.GetComponent<Rigidbody>() != null))
				o.transform.position += o.GetComponent<Rigidbody>().velocity * Time.fixedDeltaTime;
		}
		Send("Update");
		Send("LateUpdate");
		Input.keyDown = null;
	}

	// A contact between two objects, unless their colliders ignore each other
	public static void Contact(GameObject a, GameObject b)
	{
		Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
		if (Physics.ignored.Contains((ca, cb)))
			return;
		a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, collider = cb });
		b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, collider = ca });
	}
}
