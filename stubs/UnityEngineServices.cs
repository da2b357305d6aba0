// Plain stand-in for the Unity engine, written from the game's callers, not from
// Unity's code; it is not the engine. This file: time, input, resources, scenes, prefs, log, physics,
// attributes and the plain data components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine;

public static class Time
{
	internal static double t;
	public static float deltaTime { get; private set; }
	public static float unscaledDeltaTime { get; private set; }
	public static float time => (float)t;
	public static float timeScale { get; set; } = 1;
	internal static void Advance(float dt) { unscaledDeltaTime = dt; deltaTime = dt * timeScale; t += deltaTime; }
	internal static void Reset() { t = 0; deltaTime = unscaledDeltaTime = 0; timeScale = 1; }
}

public enum KeyCode
{
	None = 0, Return = 13, Escape = 27, Space = 32,
	A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	UpArrow = 273, DownArrow, RightArrow, LeftArrow
}

public static class Input
{
	internal static HashSet<KeyCode> queued = new(), down = new(), held = new();
	public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	public static bool GetKey(KeyCode key) => down.Contains(key) || held.Contains(key);
	internal static void Begin() { down = queued; queued = new(); }
	internal static void End() => down.Clear();
}

public static class Resources
{
	public static Object Load(string path) => Host.registry.TryGetValue(path, out var o) && o ? o : null;
	public static T Load<T>(string path) where T : Object
	{
		var o = Load(path);
		if (o is T t) return t;
		if (o is GameObject g && typeof(Component).IsAssignableFrom(typeof(T))) return g.GetComponent<T>();
		if (typeof(T) == typeof(TextAsset))
			foreach (var e in new[] { ".json", ".txt" })
			{
				var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + e);
				if (File.Exists(f)) return (T)(Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
			}
		// Any path gives a new, empty Sprite here, even with nothing stored there; Unity returns
		// null for a path without an asset.
		if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path };
		return null;
	}
}

public static class Application
{
	public static string loadedLevelName { get; internal set; } = "";
	/// <summary>
	/// Only sets a flag for the host; Unity closes the player.
	/// </summary>
	public static void Quit() => Host.QuitRequested = true;
}

public static class PlayerPrefs
{
	class Data
	{
		public Dictionary<string, int> Ints { get; set; } = new();
		public Dictionary<string, float> Floats { get; set; } = new();
		public Dictionary<string, string> Strings { get; set; } = new();
	}
	static string path = "PlayerPrefs.txt";
	static Data d;
	static Data D => d ??= File.Exists(path) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(path)) : new Data();
	internal static void Use(string p) { path = p; d = null; }
	/// <summary>
	/// Every Set writes the whole file at once here; Unity keeps changes in memory until Save or a
	/// normal quit.
	/// </summary>
	static void Put<T>(Dictionary<string, T> m, string key, T value) { Del(key); m[key] = value; Save(); }
	static void Del(string key) { D.Ints.Remove(key); D.Floats.Remove(key); D.Strings.Remove(key); }
	public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(D));
	public static int GetInt(string key, int defaultValue = 0) => D.Ints.TryGetValue(key, out var v) ? v : defaultValue;
	public static float GetFloat(string key, float defaultValue = 0) => D.Floats.TryGetValue(key, out var v) ? v : defaultValue;
	public static string GetString(string key, string defaultValue = "") => D.Strings.TryGetValue(key, out var v) ? v : defaultValue;
	public static void SetInt(string key, int value) => Put(D.Ints, key, value);
	public static void SetFloat(string key, float value) => Put(D.Floats, key, value);
	public static void SetString(string key, string value) => Put(D.Strings, key, value);
	public static bool HasKey(string key) => D.Ints.ContainsKey(key) || D.Floats.ContainsKey(key) || D.Strings.ContainsKey(key);
}

public static class Debug
{
	public static void Log(object message) => Console.Error.WriteLine(message);
	public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
}

public struct LayerMask
{
	public int value;
	public static implicit operator int(LayerMask mask) => mask.value;
	public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public struct RaycastHit
{
	public Vector3 point;
}

public static class Physics
{
	/// <summary>
	/// Always reports no hit with a default hitInfo; Unity casts against the scene's colliders.
	/// </summary>
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5) { hitInfo = default; return false; }
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) => this.header = header; }
[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

public class Sprite : Object { }
public class AudioClip : Object { }
public class TextAsset : Object
{
	public string text { get; }
	public TextAsset(string text) => this.text = text;
}
public class Material : Object
{
	public Color color = Color.white;
	public Material() { }
	public Material(Material source) { color = source.color; name = source.name; }
}

public class Rigidbody : Component { public Vector3 velocity; }
public class Collider : Component { }
public class Renderer : Component
{
	public Material sharedMaterial;
	internal Material own;
	public Material material { get => own ??= sharedMaterial = sharedMaterial is null ? new Material() : new Material(sharedMaterial); set => own = sharedMaterial = value; }
}
public class Animator : Behaviour
{
	public string state, trigger;
	public float speed = 1;
	public void Play(string stateName) => state = stateName;
	public void CrossFade(string stateName, float normalizedTransitionDuration) => state = stateName;
	public void SetTrigger(string name) => trigger = name;
}
public class AudioSource : Behaviour
{
	public AudioClip clip;
	public bool loop, playOnAwake = true, isPlaying;
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
}
/// <summary>
/// Takes the first enabled camera of any kind; Unity's main is the first enabled camera tagged
/// MainCamera.
/// </summary>
public class Camera : Behaviour { public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); }
public class Canvas : Behaviour { public int sortingOrder; }
public class Projector : Behaviour { }
