// Stands in for the Unity player loop: frames, lifecycle messages, coroutines, destruction, scenes, placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

#pragma warning disable SYSLIB0050

namespace UnityStandIn {
	public static class Engine {
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		const int FillDepth = 4;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly stubs = typeof(Engine).Assembly;
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<KeyValuePair<string, AsyncOperation>> loading = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<string, Type> scenes = new Dictionary<string, Type>();
		static readonly Dictionary<string, Action<GameObject>> builds = new Dictionary<string, Action<GameObject>>();
		static readonly HashSet<Type> sceneTypes = new HashSet<Type>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>The root of scene `name` carries `type` instead of the class named `name`; `build` sets on the
		/// inactive root, before Awake, what the scene file holds.</summary>
		public static void registerScene(string name, Type type, Action<GameObject> build = null) {
			scenes[name] = type;
			if (build != null)
				builds[name] = build;
		}

		/// <summary>The newest live component of exactly type T on an active object, or null.</summary>
		public static T find<T>() where T : Component {
			for (int i = behaviours.Count - 1; i >= 0; i--)
				if (behaviours[i].GetType() == typeof(T) && !behaviours[i].destroyed && behaviours[i].owner.activeInHierarchy)
					return (T)(object)behaviours[i];
			return null;
		}

		/// <summary>Runs one frame: async scene loads, Start, Update, coroutines, OnGUI, deferred destruction.</summary>
		public static void step(float deltaTime) {
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			KeyValuePair<string, AsyncOperation>[] loads = loading.ToArray();
			loading.Clear();
			foreach (KeyValuePair<string, AsyncOperation> load in loads) {
				buildScene(load.Key);
				load.Value.isDone = true;
			}
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
				if (mb.live && !mb.started) {
					mb.started = true;
					send(mb, "Start");
				}
			foreach (MonoBehaviour mb in all)
				if (mb.live && mb.started)
					send(mb, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.lastFrame != Time.frameCount && ready(co))
					advance(co);
			coroutines.RemoveAll(co => co.done);
			// OnGUI runs once per frame here, while Unity calls it for each GUI event, at least
			// layout and repaint, so more than once a frame.
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live)
					send(mb, "OnGUI");
			while (doomed.Count > 0) {
				Object[] now = doomed.ToArray();
				doomed.Clear();
				foreach (Object obj in now)
					destroyNow(obj);
			}
			Input.mouseDown[0] = Input.mouseUp[0] = false;
		}

		/// <summary>Builds a root object carrying the given components, serialized fields filled as a scene would.</summary>
		public static GameObject createObject(string name, params Type[] components) {
			GameObject go = new GameObject(name) { placeholder = true, active = false };
			foreach (Type t in components)
				addComponent(go, t, true);
			go.SetActive(true);
			return go;
		}

		/// <summary>Makes the named device current: its player prefs (none for a new name) replace the current
		/// device's, which it keeps for a later switch back. The first device is named "".</summary>
		public static void useDevice(string name) {
			PlayerPrefs.useDevice(name);
		}

		/// <summary>Moves the mouse and holds or releases the left button; the press or release shows in the next frame.</summary>
		public static void setMouse(Vector3 position, bool pressed) {
			Input.mousePosition = position;
			if (pressed != Input.mouse[0])
				(pressed ? Input.mouseDown : Input.mouseUp)[0] = true;
			Input.mouse[0] = pressed;
		}

		/// <summary>
		/// Neither load mode unloads anything: the new root is added beside existing objects,
		/// whereas Unity's Single mode closes the scenes already open.
		/// </summary>
		internal static void buildScene(string name) {
			Type type;
			if (!scenes.TryGetValue(name, out type))
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
					Type t = a.GetType(name);
					if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t))
						type = t;
				}
			if (type == null) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			sceneTypes.Add(type);
			Type panel = Type.GetType("UIPanel");
			GameObject root = new GameObject(name) { placeholder = true, active = false };
			foreach (Type t in panel == null ? new[] { type } : new[] { panel, type })
				addComponent(root, t, true);
			Action<GameObject> build;
			if (builds.TryGetValue(name, out build))
				build(root);
			root.SetActive(true);
		}

		internal static AsyncOperation queueScene(string name) {
			AsyncOperation op = new AsyncOperation();
			loading.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		// ---- components and lifecycle

		internal static Component addComponent(GameObject go, Type type, bool fill) {
			if (!fillable(type)) {
				Debug.LogError("AddComponent: " + type + " is not a concrete component type");
				return null;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
				behaviours.Add(mb);
			if (fill)
				fillFields(c, go, c, 0);
			refresh(c);
			return c;
		}

		internal static bool fillable(Type type) {
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform);
		}

		internal static void refresh(GameObject go) {
			foreach (Component c in go.components.ToArray())
				refresh(c);
			foreach (Transform child in go.transform.children.ToArray())
				refresh(child.gameObject);
		}

		/// <summary>Awake on first activation, then OnEnable or OnDisable as active and enabled change.</summary>
		internal static void refresh(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed)
				return;
			if (!mb.awoken && mb.owner.activeInHierarchy) {
				mb.awoken = true;
				send(mb, "Awake");
			}
			bool active = mb.owner.activeInHierarchy;
			if (!mb.destroyed && mb.awoken && mb.live != (active && mb._enabled)) {
				mb.live = !mb.live;
				if (!active)
					stopCoroutines(mb);
				send(mb, mb.live ? "OnEnable" : "OnDisable");
			}
		}

		internal static void send(MonoBehaviour mb, string message) {
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(mb.GetType(), message);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = key.Key; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, Fields, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null)
				return;
			try {
				IEnumerator routine = m.Invoke(mb, null) as IEnumerator;
				if (routine != null)
					startCoroutine(mb, routine);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		// ---- destruction

		internal static void destroy(Object obj) {
			if (!obj || obj.destroyPending)
				return;
			obj.destroyPending = true;
			doomed.Add(obj);
		}

		static void destroyNow(Object obj) {
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray())
					destroyNow(child.gameObject);
				foreach (Component part in go.components.ToArray())
					retire(part);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				go.transform.destroyed = true;
			} else if (c != null && !(c is Transform)) {
				retire(c);
				c.owner.components.Remove(c);
			}
			// Destroying a Transform alone marks nothing and logs nothing here, while Unity
			// refuses it with an error.
			if (!(c is Transform))
				obj.destroyed = true;
		}

		static void retire(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (mb.live) {
					mb.live = false;
					send(mb, "OnDisable");
				}
				if (mb.awoken)
					send(mb, "OnDestroy");
				stopCoroutines(mb);
				behaviours.Remove(mb);
			}
			if (!(c is Transform))
				c.destroyed = true;
		}

		// ---- coroutines

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.owner.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine);
			coroutines.Add(co);
			advance(co);
			return co;
		}

		internal static void stopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner)
					co.done = true;
		}

		static bool ready(Coroutine co) {
			object w = co.waitFor;
			if (w is WaitForSeconds)
				return Time.time >= co.resumeAt;
			if (w is Coroutine)
				return ((Coroutine)w).done;
			if (w is WWW)
				return ((WWW)w).isDone;
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			return true;
		}

		/// <summary>Runs the coroutine to its next yield; a yielded IEnumerator runs nested until its end.</summary>
		static void advance(Coroutine co) {
			co.lastFrame = Time.frameCount;
			while (!co.done) {
				IEnumerator it = co.stack.Peek();
				bool more;
				try {
					more = it.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (co.done)
					return;
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0)
						finish(co);
					continue;
				}
				if (it.Current is IEnumerator) {
					co.stack.Push((IEnumerator)it.Current);
					continue;
				}
				co.waitFor = it.Current;
				if (co.waitFor is WaitForSeconds)
					co.resumeAt = Time.time + ((WaitForSeconds)co.waitFor).seconds;
				return;
			}
		}

		/// <summary>A coroutine waiting on this one resumes in the same frame.</summary>
		static void finish(Coroutine co) {
			co.done = true;
			foreach (Coroutine waiting in coroutines.ToArray())
				if (!waiting.done && waiting.waitFor == co)
					advance(waiting);
		}

		// ---- what the missing scene and prefab files would have set

		internal static Object blankAsset(Type type, string name) {
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		/// <summary>Fills null serialized fields the game's own classes declare.</summary>
		static void fillFields(object target, GameObject holder, Component self, int depth) {
			for (Type t = target.GetType(); t != null && t.Assembly != stubs; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (serialized(f) && f.GetValue(target) == null) {
						object value = make(f.FieldType, f.Name, holder, self, depth);
						if (value != null)
							f.SetValue(target, value);
					}
		}

		static bool serialized(FieldInfo f) {
			return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static bool serializableClass(Type t) {
			return (t.Attributes & TypeAttributes.Serializable) != 0 && t.IsClass && !t.IsAbstract
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
		}

		static object make(Type type, string name, GameObject holder, Component self, int depth) {
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(TextAsset))
				return blankAsset(type, name);
			if (type == typeof(GameObject))
				return new GameObject(name) { placeholder = true, prefab = true };
			if (typeof(Component).IsAssignableFrom(type)) {
				if (type.Assembly != stubs)
					for (Transform t = holder.transform; t != null; t = t.parent)
						foreach (Component c in t.gameObject.components)
							if (c != self && type.IsInstanceOfType(c))
								return c;
				if (depth >= FillDepth || !(fillable(type) || type == typeof(Transform)) || sceneTypes.Contains(type))
					return null;
				GameObject child = new GameObject(name) { placeholder = true };
				child.transform.SetParent(holder.transform, false);
				if (type == typeof(Transform))
					return child.transform;
				Component made = (Component)Activator.CreateInstance(type, true);
				made.owner = child;
				child.components.Add(made);
				if (made is MonoBehaviour)
					behaviours.Add((MonoBehaviour)made);
				fillFields(made, child, made, depth + 1);
				refresh(made);
				return made;
			}
			if (serializableClass(type) && depth < FillDepth) {
				object inst = Activator.CreateInstance(type, true);
				fillFields(inst, holder, self, depth + 1);
				return inst;
			}
			return null;
		}

		// ---- Instantiate: a copy of the hierarchy through its serialized fields, references inside it remapped

		internal static Object instantiate(Object original) {
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				Object copy = blankAsset(original.GetType(), original.name + "(Clone)");
				copyFields(original, copy, new Dictionary<Object, Object>(), 0);
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = cloneTree(src, map);
			root.name = src.name + "(Clone)";
			root.active = false;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					copyFields(pair.Key, pair.Value, map, 0);
			root.SetActive(src.activeSelf);
			return map[original];
		}

		static GameObject cloneTree(GameObject src, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name) { placeholder = src.placeholder, active = src.activeSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) {
					Component made = (Component)Activator.CreateInstance(c.GetType(), true);
					made.owner = go;
					go.components.Add(made);
					if (made is MonoBehaviour)
						behaviours.Add((MonoBehaviour)made);
					if (c is Behaviour)
						((Behaviour)made)._enabled = ((Behaviour)c)._enabled;
					map[c] = made;
				}
			foreach (Transform child in src.transform.children)
				cloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void copyFields(object from, object to, Dictionary<Object, Object> map, int depth) {
			for (Type t = from.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (serialized(f) && copyable(f.FieldType))
						f.SetValue(to, copyValue(f.GetValue(from), map, depth));
		}

		static bool copyable(Type t) {
			if (t.IsArray)
				return copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return copyable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || serializableClass(t);
		}

		static object copyValue(object value, Dictionary<Object, Object> map, int depth) {
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null)) {
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(copyValue(array.GetValue(i), map, depth), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(copyValue(item, map, depth));
				return copy;
			}
			if (depth >= 10 || !serializableClass(value.GetType()))
				return null;
			object inst = Activator.CreateInstance(value.GetType(), true);
			copyFields(value, inst, map, depth + 1);
			return inst;
		}
	}
}
