// Stands in for Unity's GameObject: components, activation and placeholders built from missing scene files.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine {
	/// <summary>
	/// Keeps components in a list headed by the Transform, and SetActive runs Engine.refresh.
	/// Unlike Unity, a placeholder's GetComponent, and through it GetComponentInChildren, adds a
	/// missing concrete component instead of giving null. SendMessage skips an absent method
	/// silently where Unity logs an error.
	/// </summary>
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool placeholder, prefab;
		internal bool active = true;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			_transform = new Transform();
			_transform.owner = this;
			components.Add(_transform);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !prefab && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value || destroyed)
				return;
			active = value;
			Engine.refresh(this);
		}

		/// <summary>Calls the parameterless method of that name on each MonoBehaviour here, if the object is active.</summary>
		public void SendMessage(string methodName) {
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && !c.destroyed)
						Engine.send((MonoBehaviour)c, methodName);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) { return Engine.addComponent(this, type, false); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			Component c = find(type);
			if (c == null && placeholder && Engine.fillable(type))
				c = Engine.addComponent(this, type, true);
			return c;
		}

		internal Component find(Type type) {
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponentInChildren<T>() {
			T[] all = GetComponentsInChildren<T>(false);
			if (all.Length == 0 && placeholder)
				return GetComponent<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> all = new List<T>();
			if (includeInactive || activeInHierarchy || prefab)
				collect(all, includeInactive);
			return all.ToArray();
		}

		void collect<T>(List<T> all, bool inactive) {
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					all.Add((T)(object)c);
			foreach (Transform child in _transform.children)
				if (inactive || child.gameObject.active)
					child.gameObject.collect(all, inactive);
		}
	}
}
