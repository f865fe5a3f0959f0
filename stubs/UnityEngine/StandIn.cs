// Stand-in of the engine's API, which can't run on these machines: the world of objects, scene loads, the
// frame loop and messages, with the host side that the engine itself would be.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The stand-in's own host side: register scenes and Resources assets, open the first scene, run frames,
	/// and clear the world so that each run starts clean.
	/// </summary>
	public static class StandIn
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float time, rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public WaitForSeconds wait; public float since; }

		internal static List<GameObject> objects = new List<GameObject>();	// Every object of the scenes
		internal static List<Invocation> invokes = new List<Invocation>();	// InvokeRepeating calls
		internal static List<Routine> routines = new List<Routine>();		// Running coroutines
		internal static bool loading;										// A scene is being built: no Awake yet
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, List<Object>> resources = new Dictionary<string, List<Object>>();

		public static string activeScene;									// Name of the loaded scene
		public static bool quitRequested;									// Set by Application.Quit

		/// <summary>
		/// Registers the code that builds a scene's objects under the scene's name.
		/// </summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static bool HasScene(string name) { return scenes.ContainsKey(name); }

		/// <summary>
		/// Takes asset out of the scene and serves it to Resources.LoadAll under path.
		/// </summary>
		public static void RegisterResource(string path, GameObject asset)
		{
			objects.Remove(asset);
			if (!resources.ContainsKey(path))
				resources[path] = new List<Object>();
			resources[path].Add(asset);
		}

		/// <summary>
		/// Opens the first scene; as in the engine, it gets no OnLevelWasLoaded.
		/// </summary>
		public static void OpenScene(string name) { Load(name, false); }

		internal static void Load(string name, bool levelLoaded)
		{
			foreach (GameObject go in objects.Where(go => !go.transform.parent && !go.kept).ToArray())
				Object.Destroy(go);
			int first = objects.Count;
			activeScene = name;
			loading = true;
			if (scenes.TryGetValue(name, out Action build))
				build();
			loading = false;
			Awake(objects.Skip(first).ToArray());
			if (levelLoaded)
				foreach (GameObject go in objects.ToArray())
					go.SendMessage("OnLevelWasLoaded", 0);
		}

		internal static void Awake(GameObject[] entered)
		{
			foreach (GameObject go in entered)
				go.SendMessage("Awake");
		}

		/// <summary>
		/// Runs one frame: Start where due, FixedUpdate, bodies moved, Update, invokes, coroutines.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] live = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
			foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in live)
				Send(behaviour, "FixedUpdate");
			foreach (Rigidbody2D body in objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Rigidbody2D>()).Where(b => b).ToArray())
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			foreach (MonoBehaviour behaviour in live)
				Send(behaviour, "Update");
			foreach (Invocation call in invokes.ToArray())
				while (call.time <= Time.time && invokes.Contains(call))
				{
					call.time += call.rate;
					Send(call.target, call.method);
				}
			invokes.RemoveAll(call => !call.target);
			foreach (Routine routine in routines.ToArray())
				if (routine.wait == null || Time.time >= routine.since + routine.wait.seconds)
					Step(routine);
			Input.keysDown.Clear();
		}

		internal static void Step(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.owner || !routine.steps.MoveNext())
				return;
			routine.wait = routine.steps.Current as WaitForSeconds;
			routine.since = Time.time;
			routines.Add(routine);
		}

		/// <summary>
		/// Removes every object, kept or not, with no messages, and resets prefs, clock and input; Random
		/// restarts from a fixed seed, so that each run after a clear repeats.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				go.components.ForEach(component => component.destroyed = true);
			}
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.touchCount = 0;
			Input.acceleration = Input.mousePosition = Vector3.zero;
			quitRequested = false;
			Random.random = new System.Random(0);
		}

		/// <summary>
		/// Calls a message on a live script: its method of that name, private or not, with or without the argument.
		/// </summary>
		internal static void Send(Component component, string message, object argument = null)
		{
			MethodInfo method = component is MonoBehaviour && component ? component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (method == null)
				return;
			try
			{
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
