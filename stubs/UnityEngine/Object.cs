// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): plain C#, no rendering. The life cycle lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o) {
			return o is null || o.destroyed;
		}

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original) {
			return Engine.Clone((GameObject)original);
		}

		public static void Destroy(Object obj) {
			Engine.Destroy(obj);
		}

		/// <summary>There is one scene, so nothing is ever unloaded.</summary>
		public static void DontDestroyOnLoad(Object target) {
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool liveActive;
		bool active = true;
		Transform ownTransform;

		/// <summary>Made with typeof(RectTransform), the object uses it as its transform; other types are added.</summary>
		public GameObject(string name, params Type[] types) {
			this.name = name;
			Engine.Register(this);
			bool rect = Array.IndexOf(types, typeof(RectTransform)) >= 0;
			ownTransform = rect ? new RectTransform() : new Transform();
			Attach(ownTransform);
			foreach (Type t in types) {
				if (t != typeof(RectTransform)) {
					AddComponent(t);
				}
			}
		}

		public Transform transform {
			get { return ownTransform; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get {
				if (destroyed || !active) {
					return false;
				}
				Transform p = ownTransform.parent;
				return p is null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			active = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			Engine.Register(c);
		}

		/// <summary>The first active object with this name.</summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.Objects()) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		internal GameObject Copy() {
			return (GameObject)MemberwiseClone();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool enabledState;
		internal bool started;

		/// <summary>Turning it on or off on a live object runs OnEnable or OnDisable.</summary>
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					Engine.EnabledChanged(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}

		/// <summary>Starts the parameterless IEnumerator method of that name, at any access level.</summary>
		public Coroutine StartCoroutine(string methodName) {
			for (Type t = GetType(); t != null; t = t.BaseType) {
				var m = t.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
					| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					return StartCoroutine((IEnumerator)m.Invoke(this, null));
				}
			}
			Debug.Log("Coroutine '" + methodName + "' couldn't be started");
			return null;
		}
	}

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		/// <summary>The parent's position plus the local one; rotation and scale are not composed.</summary>
		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>Keeps the world position, as the engine does by default.</summary>
		public void SetParent(Transform newParent) {
			Vector3 world = position;
			if (!(parentTransform is null)) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (!(newParent is null)) {
				newParent.children.Add(this);
			}
			position = world;
			Engine.Refresh(gameObject);
		}

		/// <summary>Makes the copy of a hierarchy a root at the given position.</summary>
		internal void MakeRoot(Vector3 at) {
			parentTransform = null;
			localPosition = at;
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
		public Vector2 anchorMin;
		public Vector2 anchorMax;

		public Rect rect {
			get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); }
		}
	}
}
