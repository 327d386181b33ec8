// Stand-in for the Unity engine, which cannot run here: Object and GameObject, with only the
// members that the game's scripts and the player call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// As in Unity, a destroyed Object compares equal to null.
		public static bool operator ==(Object x, Object y)
		{
			return IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		// Clones a GameObject with copies of all its components, scripts included.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			copy.components.Clear();
			foreach (var component in source.components)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.OnCloned();
				copy.components.Add(clone);
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			copy.Awake();
			return copy;
		}

		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			obj.destroyed = true;
			if (obj is Component component) component.gameObject.components.Remove(component);
			if (obj is GameObject go)
			{
				foreach (var c in go.components) c.destroyed = true;
				Engine.objects.Remove(go);
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// Gives an active object of that name, or null.
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		}

		public bool activeInHierarchy { get { return active && !destroyed; } }

		public void SetActive(bool value)
		{
			active = value;
			if (value) Awake();
		}

		// Awake runs once a script is on an active object of a built scene.
		internal void Awake()
		{
			if (Engine.building || !activeInHierarchy) return;
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
			{
				if (script.awoken) continue;
				script.awoken = true;
				Engine.Send(script, "Awake");
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			Awake();
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
	}
}
