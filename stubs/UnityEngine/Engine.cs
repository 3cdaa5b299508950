// Stand-in for the game engine's player loop: the life cycle of objects and components, the frame,
// coroutines, Instantiate and Destroy. The host (play/) drives it with Reset, Frame, Tap and Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	/// <summary>
	/// Keeps every object and component in lists and runs Unity's life cycle over them. The first
	/// Frame wakes the loaded scene. Each Frame then runs pending Start calls, fixed steps, Update,
	/// due coroutines, Animators, end-of-frame coroutines and queued destruction, in that order.
	/// Callbacks are looked up by name through reflection and cached per type.
	/// </summary>
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public bool done;
			public bool endOfFrame;
			public int readyFrame;
			public double readyTime;
		}

		static List<GameObject> objects = new List<GameObject>();
		static List<Component> components = new List<Component>();
		internal static List<Camera> cameras = new List<Camera>();
		static List<Behaviour> pendingStarts = new List<Behaviour>();
		static List<Routine> routines = new List<Routine>();
		static List<GameObject> toDestroy = new List<GameObject>();
		static Dictionary<(Type, string), Action<object>> methods = new Dictionary<(Type, string), Action<object>>();
		static bool live;
		static int frameCount;
		static double fixedTime;
		internal static double time;
		internal static bool tapped;

		/// <summary>Callbacks that threw since the last Reset; each was written to stderr.</summary>
		public static int Errors { get; private set; }

		/// <summary>Forgets every object and restores the engine's start state; the seed fixes Random.</summary>
		public static void Reset(int seed = 1) {
			objects.Clear();
			components.Clear();
			cameras.Clear();
			pendingStarts.Clear();
			routines.Clear();
			toDestroy.Clear();
			live = false;
			frameCount = 0;
			fixedTime = 0;
			time = 0;
			tapped = false;
			Errors = 0;
			Time.timeScale = 1;
			Application.targetFrameRate = -1;
			Screen.width = 1920;
			Screen.height = 1080;
			Random.generator = new System.Random(seed);
		}

		/// <summary>A touch at screen pixel (x, y), seen by the next frame only.</summary>
		public static void Tap(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			tapped = true;
		}

		/// <summary>Runs an action as the engine runs a callback: an exception is written out and counted.</summary>
		public static void Run(Action action) {
			try {
				action();
			} catch (Exception e) {
				Errors++;
				Console.Error.WriteLine(e);
			}
		}

		/// <summary>One frame. The first one wakes the loaded scene.</summary>
		public static void Frame() {
			if (!live) {
				live = true;
				foreach (GameObject go in objects.ToArray()) {
					if (!go.liveActive && go.activeInHierarchy) {
						go.liveActive = true;
						Activated(go);
					}
				}
			}
			frameCount++;
			float dt = Time.deltaTime;
			while (pendingStarts.Count > 0) {
				Behaviour[] batch = pendingStarts.ToArray();
				pendingStarts.Clear();
				foreach (Behaviour b in batch) {
					if (!b.started && Live(b)) {
						b.started = true;
						Call(b, "Start");
					}
				}
			}
			fixedTime += dt;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6) {
				fixedTime -= Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			time += dt;
			// No LateUpdate pass follows in this stub, unlike Unity, which calls LateUpdate on
			// every enabled behaviour after Update and coroutines.
			Each("Update");
			foreach (Routine r in routines.ToArray()) {
				if (!r.done && !r.endOfFrame && frameCount >= r.readyFrame && time >= r.readyTime - 1e-6) {
					Step(r);
				}
			}
			foreach (Component c in components.ToArray()) {
				if (c is Animator a && Live(a)) {
					a.Advance(dt);
				}
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.done && r.endOfFrame) {
					Step(r);
				}
			}
			routines.RemoveAll(r => r.done);
			while (toDestroy.Count > 0) {
				GameObject[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (GameObject go in batch) {
					Kill(go);
				}
			}
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			tapped = false;
		}

		/// <summary>The player closes: OnDestroy on every woken component.</summary>
		public static void Quit() {
			// Quitting here calls only OnDestroy, unlike Unity, which also sends OnApplicationQuit
			// and OnDisable to live behaviours first.
			foreach (Component c in components.ToArray()) {
				if (c.awoken && !c.destroyed) {
					Call(c, "OnDestroy");
				}
			}
		}

		/// <summary>For the host: every object, in creation order.</summary>
		public static IEnumerable<GameObject> Objects() {
			return objects;
		}

		internal static void Register(GameObject go) {
			objects.Add(go);
		}

		internal static void Register(Component c) {
			components.Add(c);
			if (c is Camera cam) {
				cameras.Add(cam);
			}
		}

		static bool Live(Behaviour b) {
			return !b.destroyed && b.enabled && b.gameObject.liveActive;
		}

		static void Each(string method) {
			foreach (Component c in components.ToArray()) {
				if (c is Behaviour b && b.started && Live(b)) {
					Action<object> call = Method(b.GetType(), method);
					if (call != null) {
						Run(() => call(b));
					}
				}
			}
		}

		/// <summary>The parameterless method of that name, at any access level, in the type or its bases.</summary>
		static Action<object> Method(Type type, string name) {
			if (methods.TryGetValue((type, name), out Action<object> found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType) {
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					ParameterExpression p = Expression.Parameter(typeof(object));
					// A Start or other message written as an IEnumerator is called here and its
					// enumerator dropped, so its body never runs, unlike Unity, which runs such a
					// Start as a coroutine.
					found = Expression.Lambda<Action<object>>(Expression.Call(Expression.Convert(p, t), m), p).Compile();
					break;
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static void Call(Component c, string method) {
			Action<object> call = Method(c.GetType(), method);
			if (call != null) {
				Run(() => call(c));
			}
		}

		/// <summary>Brings the object's life-cycle state in line after SetActive or a new parent.</summary>
		internal static void Refresh(GameObject go) {
			if (!live || go.destroyed) {
				return;
			}
			bool now = go.activeInHierarchy;
			if (now == go.liveActive) {
				return;
			}
			go.liveActive = now;
			if (now) {
				Activated(go);
			} else {
				Deactivated(go);
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Refresh(child.gameObject);
			}
		}

		static void Activated(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (!go.liveActive) {
					return;
				}
				Wake(c);
			}
		}

		static void Wake(Component c) {
			if (!c.awoken) {
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !b.enabledState && c.gameObject.liveActive) {
				b.enabledState = true;
				Call(b, "OnEnable");
				if (!b.started) {
					pendingStarts.Add(b);
				}
			}
		}

		static void Deactivated(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (c is Behaviour b) {
					Disable(b);
				}
			}
			foreach (Routine r in routines) {
				if (ReferenceEquals(r.owner.gameObject, go)) {
					r.done = true;
				}
			}
		}

		internal static void Added(Component c) {
			if (live && c.gameObject.liveActive) {
				Wake(c);
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			if (!live || !b.awoken || !b.gameObject.liveActive) {
				return;
			}
			if (b.enabled) {
				Wake(b);
			} else {
				Disable(b);
			}
		}

		static void Disable(Behaviour b) {
			if (b.enabledState) {
				b.enabledState = false;
				Call(b, "OnDisable");
			}
		}

		/// <summary>Runs to the first yield at once, as the engine does.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			Step(r);
			if (!r.done) {
				routines.Add(r);
			}
			return new Coroutine();
		}

		static void Step(Routine r) {
			bool more = false;
			Run(() => more = r.steps.MoveNext());
			if (!more) {
				r.done = true;
				return;
			}
			object wait = r.steps.Current;
			r.endOfFrame = wait is WaitForEndOfFrame;
			r.readyFrame = frameCount + 1;
			r.readyTime = wait is WaitForSeconds w ? time + w.seconds : 0;
		}

		/// <summary>A method called by name on every MonoBehaviour of the object, as animation events are.</summary>
		internal static void SendMessage(GameObject go, string method) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour) {
					Call(c, method);
				}
			}
		}

		/// <summary>
		/// Copies the hierarchy field by field, then points every reference into the original hierarchy at
		/// its copy. The copy is a root at the original's position and wakes at once if it is active.
		/// </summary>
		internal static GameObject Clone(GameObject original) {
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<object> made = new List<object>();
			CopyTree(original.transform, map, made);
			foreach (object o in made) {
				Repoint(o, map);
			}
			GameObject root = (GameObject)map[original];
			root.transform.MakeRoot(original.transform.position);
			root.name = original.name + "(Clone)";
			Refresh(root);
			return root;
		}

		static void CopyTree(Transform t, Dictionary<object, object> map, List<object> made) {
			GameObject go = t.gameObject.Copy();
			go.liveActive = false;
			Register(go);
			map[t.gameObject] = go;
			made.Add(go);
			foreach (Component c in t.gameObject.components) {
				Component copy = c.Copy();
				copy.awoken = false;
				if (copy is Behaviour b) {
					b.enabledState = false;
					b.started = false;
				}
				Register(copy);
				map[c] = copy;
				made.Add(copy);
			}
			foreach (Transform child in t.children) {
				CopyTree(child, map, made);
			}
		}

		static void Repoint(object o, Dictionary<object, object> map) {
			for (Type t = o.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(o);
					if (value == null) {
						continue;
					}
					if (value is Object && map.TryGetValue(value, out object copy)) {
						f.SetValue(o, copy);
					} else if (value is UnityEventBase e) {
						f.SetValue(o, e.Copy());
					} else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
						if (Inside(array, map)) {
							Array fresh = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
							for (int i = 0; i < array.Length; i++) {
								fresh.SetValue(Map(array.GetValue(i), map), i);
							}
							f.SetValue(o, fresh);
						}
					} else if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
						if (Inside(list, map)) {
							IList fresh = (IList)Activator.CreateInstance(value.GetType());
							foreach (object item in list) {
								fresh.Add(Map(item, map));
							}
							f.SetValue(o, fresh);
						}
					}
				}
			}
		}

		static bool Inside(IEnumerable items, Dictionary<object, object> map) {
			foreach (object item in items) {
				if (item != null && map.ContainsKey(item)) {
					return true;
				}
			}
			return false;
		}

		static object Map(object item, Dictionary<object, object> map) {
			return item != null && map.TryGetValue(item, out object copy) ? copy : item;
		}

		/// <summary>Game objects go at the end of the frame; other objects (textures) at once.</summary>
		internal static void Destroy(Object o) {
			if (o is GameObject go) {
				toDestroy.Add(go);
			} else if (!(o is null)) {
				// A component is marked destroyed at once and gets no OnDestroy here, unlike
				// Unity, which delays its destruction to the end of the frame and calls its
				// OnDestroy.
				o.destroyed = true;
			}
		}

		static void Kill(GameObject go) {
			if (go.destroyed) {
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Kill(child.gameObject);
			}
			if (go.liveActive) {
				go.liveActive = false;
				Deactivated(go);
			}
			foreach (Component k in go.components) {
				if (k.awoken) {
					Call(k, "OnDestroy");
				}
				k.destroyed = true;
			}
			Transform parent = go.transform.parent;
			if (!(parent is null)) {
				parent.children.Remove(go.transform);
			}
			go.destroyed = true;
		}
	}
}
