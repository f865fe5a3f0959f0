// Stand-in of the engine's API, which can't run on these machines: the UI elements and events that src/
// uses, with their state and listeners; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		private float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	/// <summary>
	/// Calls its listeners when isOn changes, and only then.
	/// </summary>
	public class Toggle : Behaviour
	{
		private bool value;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn
		{
			get { return value; }
			set
			{
				if (this.value == value)
					return;
				this.value = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Listeners in the order added; one whose target object is destroyed is skipped.
	/// </summary>
	public class UnityEvent
	{
		private List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { calls.FindAll(call => !(call.Target is Object target) || target).ForEach(call => call()); }
	}

	public class UnityEvent<T0>
	{
		private List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { calls.FindAll(call => !(call.Target is Object target) || target).ForEach(call => call(arg0)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	/// <summary>
	/// Loads the scenes that the host registered with StandIn.RegisterScene.
	/// </summary>
	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = StandIn.activeScene }; }

		/// <summary>
		/// Destroys what is not kept, builds the named scene (empty if none is registered), sends Awake, then OnLevelWasLoaded.
		/// </summary>
		public static void LoadScene(string sceneName) { StandIn.Load(sceneName, true); }
	}
}
