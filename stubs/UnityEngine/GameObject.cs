// Part of the Unity engine stand-in: GameObject, with the scene rule (Find makes an object that the code
// names and was never made; GetComponent adds a component that is missing, as if the scene had put it there).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		/// <summary>
		/// This stub accepts any string as a tag, while Unity throws when a tag that is not defined
		/// in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			Engine.Register(this);
			this.name = name;
			AddComponentInternal(typeof(Transform), null);
		}

		public override string name { get { return base.name; } set { string old = base.name; base.name = value; Engine.Renamed(this, old, value); } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfFlag) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			if (before != activeInHierarchy) Engine.ActiveChanged(this, !before);
		}

		public Component AddComponent(Type type) { return AddComponentInternal(type, null); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponentInternal(Type type, Action<Component> beforeAwake)
		{
			return Engine.AddComponent(this, type, beforeAwake);
		}

		// Unity's GetComponent; a component the scene would have held is added when missing (the scene rule)
		public Component GetComponent(Type type)
		{
			Component c = components.FirstOrDefault(x => type.IsInstanceOfType(x));
			if (c == null && Engine.CanAdd(type)) c = AddComponent(type);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = Engine.FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public Component[] GetComponents(Type type) { return components.Where(x => type.IsInstanceOfType(x)).ToArray(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(this, type, includeInactive, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.components.Where(x => type.IsInstanceOfType(x)));
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, type, includeInactive, list);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }
		/// <summary>
		/// The options argument is ignored in this stub. In Unity, RequireReceiver reports an error
		/// when no component has the method, and DontRequireReceiver stays silent.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true); }

		public static GameObject Find(string name) { return Engine.Find(name); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
