// Stand-in of the engine's API, which can't run on these machines: a plain replacement with only the
// members that src/ calls. Objects, components and the scene hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object; a destroyed one compares equal to null and is false.
	/// </summary>
	public class Object
	{
		public string name;									// Object name
		internal bool destroyed;							// Set by Destroy

		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? b && ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destroys a GameObject with its children and components, or one component; both get OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj)
				return;
			Component component = obj as Component;
			if (component)
			{
				StandIn.Send(component, "OnDestroy");
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			go.transform.SetParent(null);
			StandIn.objects.Remove(go);
			foreach (Component each in go.components)
			{
				StandIn.Send(each, "OnDestroy");
				each.destroyed = true;
			}
			go.destroyed = true;
		}

		/// <summary>
		/// Keeps the root object of target through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Transform root = target is GameObject go ? go.transform : ((Component)target).transform;
			while (root.parent)
				root = root.parent;
			root.gameObject.kept = true;
		}

		/// <summary>
		/// The first component of the given type on an active object.
		/// </summary>
		public static Object FindObjectOfType(System.Type type)
		{
			return StandIn.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>
		/// Copies original with its components and children into the active scene.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			int first = StandIn.objects.Count;
			GameObject copy = Copy(original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.localEulerAngles = rotation.eulerAngles;
			StandIn.Awake(StandIn.objects.Skip(first).ToArray());
			return copy;
		}

		private static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			go.transform.SetParent(parent);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localEulerAngles = original.transform.localEulerAngles;
			go.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = go;
				go.components.Add(clone);
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, go.transform);
			return go;
		}
	}

	/// <summary>
	/// An object of the scene: a name, a tag, a Transform and components.
	/// </summary>
	public class GameObject : Object
	{
		public string tag = "Untagged";						// Tag for FindGameObjectsWithTag
		public bool activeSelf = true;						// Own active flag
		public readonly Transform transform;				// Position and hierarchy
		internal List<Component> components = new List<Component>();
		internal bool kept;									// Set by DontDestroyOnLoad

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			StandIn.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Adds a component; it gets Awake at once, or with the rest of a scene that is being loaded.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (!StandIn.loading)
				StandIn.Send(component, "Awake");
			return component;
		}

		/// <summary>
		/// Calls the named method, private ones included, on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
				StandIn.Send(component, methodName, value);
		}

		/// <summary>
		/// The first active object with this name, or with this path ("Parent/Child").
		/// </summary>
		public static GameObject Find(string name)
		{
			return StandIn.objects.FirstOrDefault(go => go.activeInHierarchy && ("/" + go.Path).EndsWith("/" + name));
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return StandIn.objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}

		private string Path { get { return transform.parent ? transform.parent.gameObject.Path + "/" + name : name; } }
	}

	/// <summary>
	/// Base of everything attached to a GameObject.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	/// <summary>
	/// Position, rotation and scale, with parent and children; a child's position follows its parent's.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		/// <summary>
		/// Moves this transform under parent (null: to the root), keeping its local position.
		/// </summary>
		public void SetParent(Transform parent)
		{
			if (this.parent)
				this.parent.children.Remove(this);
			this.parent = parent;
			if (parent)
				parent.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }

		public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }

		public void Translate(Vector3 translation) { position += translation; }
	}

	/// <summary>
	/// A component that can be enabled or disabled.
	/// </summary>
	public class Behaviour : Component
	{
		public bool enabled = true;							// Disabled behaviours get no Update
	}

	/// <summary>
	/// Base of the scripts: messages by name, invokes and coroutines on the game clock.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;								// Start has run

		public static void print(object message) { Debug.Log(message); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StandIn.invokes.Add(new StandIn.Invocation { target = this, method = methodName, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			StandIn.invokes.RemoveAll(call => call.target == this && call.method == methodName);
		}

		/// <summary>
		/// Runs routine to its first yield now, then on: after WaitForSeconds on the game clock, else the next frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			StandIn.Step(new StandIn.Routine { owner = this, steps = routine });
		}
	}
}
