// Stands in for Unity's Component, Behaviour, MonoBehaviour, Transform, BoxCollider2D and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		internal bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value)
					return;
				_enabled = value;
				Engine.refresh(this);
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && owner.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine); }
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		Vector3 euler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		/// <summary>Degrees, read back in [0, 360); only z turns points (2D).</summary>
		public Vector3 localEulerAngles {
			get { return euler; }
			set { euler = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); }
		}

		static float wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		public Transform parent {
			get { return _parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform value, bool worldPositionStays) {
			if (value == _parent || value == this)
				return;
			Vector3 world = position;
			Vector3 scale = lossyScale;
			float angle = worldAngle;
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = value;
			if (value != null)
				value.children.Add(this);
			if (worldPositionStays) {
				position = world;
				Vector3 ps = value != null ? value.lossyScale : new Vector3(1, 1, 1);
				localScale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
				// Unity keeps the full world rotation; here only the z angle is carried over, and
				// x and y stay as local values.
				localEulerAngles = new Vector3(euler.x, euler.y, angle - (value != null ? value.worldAngle : 0));
			}
			Engine.refresh(gameObject);
		}

		static float div(float a, float b) { return b == 0 ? 0 : a / b; }

		float worldAngle { get { return euler.z + (_parent != null ? _parent.worldAngle : 0); } }

		static Vector3 turn(Vector3 p, float degrees) {
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(p.x * c - p.y * s), (float)(p.x * s + p.y * c), p.z);
		}

		internal Vector3 lossyScale {
			get {
				if (_parent == null)
					return localScale;
				Vector3 p = _parent.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 s = localScale;
			Vector3 q = localPosition + turn(new Vector3(p.x * s.x, p.y * s.y, p.z * s.z), euler.z);
			return _parent == null ? q : _parent.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 s = localScale, d = turn((_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition, -euler.z);
			return new Vector3(div(d.x, s.x), div(d.y, s.y), div(d.z, s.z));
		}

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException, not Unity's
		/// out-of-bounds exception.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
	}

	/// <summary>
	/// Empty here: Unity's BoxCollider2D has a size, an offset and physics, none of which exist in
	/// this stub.
	/// </summary>
	public class BoxCollider2D : Behaviour { }

	public class ScriptableObject : Object { }
}
