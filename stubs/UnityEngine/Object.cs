// Stand-in for the Unity engine (not Unity): objects, components and the scene, plain C# with no
// rendering. Only the members that the game's scripts call, and the few that the host side needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// Copies the whole hierarchy of original as "name(Clone)"; references inside the copy point at
		// the copy, references outside it are kept.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.Copy(null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component made in map.Values.OfType<Component>())
				for (Type type = made.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(made) is Object value && map.TryGetValue(value, out Object inCopy))
							field.SetValue(made, inCopy);
			return (T)map[original];
		}

		// Removed at the end of the frame, or t seconds later.
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj is GameObject gameObject) Host.DestroyAt(gameObject, Time.time + t);
		}

		public static void DestroyImmediate(Object obj)
		{
			(obj as GameObject)?.Remove();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool removed;
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !removed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public bool active { set { SetActive(value); } }

		public void SetActive(bool value) { activeSelf = value; }

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
				if (component is T found) return found;
			return default(T);
		}

		public static GameObject Find(string name)
		{
			return scene.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return scene.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		public override string ToString() { return name + " (UnityEngine.GameObject)"; }

		// Calls the method named so on each enabled script of this object, private ones included.
		internal void Send(string method, object value)
		{
			if (!activeInHierarchy) return;
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour script && script.enabled) Host.Call(script, method, value);
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components)
				if (!(component is Transform))
				{
					Component made = component.CopyTo(copy);
					copy.components.Add(made);
					map[component] = made;
				}
			foreach (Transform child in transform) child.gameObject.Copy(copy.transform, map);
			return copy;
		}

		internal void Remove()
		{
			foreach (Transform child in transform) child.gameObject.Remove();
			transform.parent = null;
			removed = true;
			scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		// As in the engine, a component of a destroyed object can't be used.
		internal void Alive()
		{
			if (gameObject.removed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed");
		}

		// Calls the method on this object's scripts, then on each parent's, up to the root.
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			for (Transform at = transform; at != null; at = at.parent) at.gameObject.Send(methodName, value);
		}

		internal virtual Component CopyTo(GameObject copy)
		{
			var made = (Component)MemberwiseClone();
			made.gameObject = copy;
			return made;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// The game's log goes to standard error.
		public static void print(object message) { Console.Error.WriteLine(message ?? "Null"); }
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 at = position;
				Quaternion turn = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = at;
				rotation = turn;
			}
		}

		internal Transform root => parent == null ? this : parent.root;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value.normalized : Quaternion.Inverse(parent.rotation) * value.normalized; }
		}

		public Vector3 forward => rotation * Vector3.forward;

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		// The children in order.
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
