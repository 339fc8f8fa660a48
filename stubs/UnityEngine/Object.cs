// Stand-in for the Unity engine: objects, their components and hierarchy, messages and the
// behaviours' life cycle. The engine itself is not rebuilt; this holds what the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only a GameObject can be copied here, whereas Unity also clones from a component;
		/// references among the copied behaviours' fields are redirected to the copies through map.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			foreach (Component c in map.Values.OfType<MonoBehaviour>())
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					Object value = f.GetValue(c) as Object;
					if ((object)value != null && map.ContainsKey(value)) f.SetValue(c, map[value]);
				}
			if (copy.activeInHierarchy) GameObject.Switch(copy, true);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children.ToList()) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Destruction is immediate here, while Unity waits until the end of the frame; a component
		/// passed in is left alone, where Unity would remove it.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject g = obj as GameObject;
			if (g == null) return;
			if (g.activeInHierarchy) GameObject.Switch(g, false);
			g.transform.parent = null;
			Kill(g);
		}

		static void Kill(GameObject g) {
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
			g.destroyed = true;
			GameObject.all.Remove(g);
			foreach (Component c in g.components) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awake) b.Call("OnDestroy");
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			g.keep = true;
		}

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (object)a == (object)b || Dead(a) && Dead(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value == active || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Switch(this, value);
		}

		// Wakes the behaviours of a subtree that became active, or tells them they stopped being active.
		internal static void Switch(GameObject g, bool on) {
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
				if (on) {
					// Only Awake runs; unlike Unity, no OnEnable is called when an object becomes
					// active.
					b.Wake();
				} else if (b.awake && b.enabled) {
					b.Call("OnDisable");
				}
			}
			foreach (Transform child in g.transform.children.ToList())
				if (child.gameObject.active) Switch(child.gameObject, on);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy) b.Wake();
			return c;
		}

		/// <summary>
		/// Options are ignored: a missing receiver gives no error with RequireReceiver, as it does
		/// in Unity.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName); }

		internal void Send(string methodName, params object[] args) {
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, args);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>
		/// Matches the name only; Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) {
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		internal void Wake() {
			if (awake) return;
			awake = true;
			Call("Awake");
		}

		public void Invoke(string methodName, float time) {
			Time.After(this, time, () => Call(methodName));
		}

		public void StartCoroutine(string methodName) {
			Resume((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		void Resume(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			Time.After(this, wait != null ? wait.seconds : 0, () => Resume(routine));
		}

		public static void print(object message) { Debug.Log(message); }

		// Calls the method of that name, public or private, as the engine does; an exception is
		// written out and the game goes on.
		internal bool Call(string methodName, params object[] args) {
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m == null) return false;
			try {
				m.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
			return true;
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position {
			// World position ignores the parents' rotation, which Unity's Transform applies.
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 d = value - parent.position, s = parent.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keep = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = keep;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}
}
