// Stand-in of the engine's API, which can't run on these machines: value types, clock, input, prefs and
// the other static services that src/ calls, in their plainest working form.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public record struct Vector2(float x, float y)
	{
		public Vector2 normalized { get { float length = MathF.Sqrt(x * x + y * y); return new Vector2(x / length, y / length); } }
		public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public void Normalize() { this *= 1f / MathF.Sqrt(sqrMagnitude); }
		public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	/// <summary>
	/// A rotation, kept here as its Euler angles.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	/// <summary>
	/// The game clock: advanced by StandIn.Frame, scaled by timeScale.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Random
	{
		internal static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape, O, P }

	/// <summary>
	/// Input as the host sets it: one finger's touch, the tilt, and the keys down this frame.
	/// </summary>
	public static class Input
	{
		public static int touchCount;
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Application
	{
		public static void Quit() { StandIn.quitRequested = true; }

		/// <summary>
		/// There is no renderer here: only logs what was asked.
		/// </summary>
		public static void CaptureScreenshot(string filename) { Debug.Log("Application.CaptureScreenshot(" + filename + "): no renderer here"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		/// <summary>
		/// There is no editor to pause here: only logs what was asked.
		/// </summary>
		public static void Break() { Log("Debug.Break(): no editor here"); }
	}

	/// <summary>
	/// Preferences, kept in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out object value) ? (int)value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
	}

	public static class Resources
	{
		/// <summary>
		/// Every component of the type in the scenes, on inactive objects too.
		/// </summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Component { return StandIn.objects.SelectMany(go => go.components).OfType<T>().ToArray(); }

		/// <summary>
		/// The assets that the host registered under path.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			return StandIn.resources.TryGetValue(path, out List<Object> assets) ? assets.OfType<T>().ToArray() : new T[0];
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
