// Stands in for Unity's UnityEngine.Object: names, deferred destruction, "destroyed equals null", Instantiate.
using System;

namespace UnityEngine {
	/// <summary>
	/// Destroyed objects compare equal to null, as in Unity; DontDestroyOnLoad does nothing, since
	/// scene loads here unload nothing.
	/// </summary>
	public class Object {
		string _name;
		internal bool destroyed, destroyPending;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static void Destroy(Object obj) { UnityStandIn.Engine.destroy(obj); }

		public static void DontDestroyOnLoad(Object target) { }

		public static T Instantiate<T>(T original) where T : Object { return (T)UnityStandIn.Engine.instantiate(original); }

		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool a_null = !a, b_null = !b;
			if (a_null || b_null)
				return a_null && b_null;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) {
			if (other == null)
				return !this;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}
}
