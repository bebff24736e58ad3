// Stands in for Unity's UnityEngine.Events: UnityEvent and UnityAction with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>Listeners are called in the order added, over a snapshot, so they may add or remove listeners.</summary>
	[Serializable]
	public abstract class UnityEventBase<TAction> where TAction : Delegate {
		[NonSerialized] readonly List<TAction> listeners = new List<TAction>();

		public void AddListener(TAction call) { listeners.Add(call); }
		public void RemoveListener(TAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		internal TAction[] snapshot() { return listeners.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase<UnityAction> {
		public void Invoke() { foreach (UnityAction a in snapshot()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>> {
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in snapshot()) a(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>> {
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in snapshot()) a(arg0, arg1); }
	}
}
