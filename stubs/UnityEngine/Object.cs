// Stand-in for the Unity engine (not on these machines): its object model, GameObject, Component,
// Transform, Behaviour, MonoBehaviour and coroutines, holding only what the scripts in src/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Host.destroys.Add(obj);

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.kept = true;

		// Copies the object with its children and components; references inside the original point
		// inside the copy. Awake runs at once on the copy's active behaviours.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here; Unity's Instantiate also takes a component and
			// returns its copy.
			if (!(original is GameObject g) || !g) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			var copy = Copy(g, null, map);
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object r && map.TryGetValue(r, out var inCopy)) f.SetValue(c, inCopy);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var o in map.Values.OfType<GameObject>()) Host.Wake(o);
			return copy;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject(g.name) { tag = g.tag, layer = g.layer, isStatic = g.isStatic };
			c.SetActive(g.activeSelf);
			c.transform.parent = parent;
			c.transform.localPosition = g.transform.localPosition;
			c.transform.rotation = g.transform.rotation;
			c.transform.localScale = g.transform.localScale;
			map[g] = c;
			map[g.transform] = c.transform;
			foreach (var k in g.components.Where(k => !(k is Transform))) {
				// MemberwiseClone copies every field, private and unserialized ones too, and
				// leaves arrays and lists shared with the original; Unity copies only serialized
				// fields and gives the copy its own collections.
				var k2 = (Component)k.MemberwiseClone();
				k2.gameObject = c;
				if (k2 is MonoBehaviour m) m.awoken = m.started = false;
				c.components.Add(k2);
				map[k] = k2;
			}
			foreach (var child in g.transform.children) Copy(child.gameObject, c.transform, map);
			return c;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, kept;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		internal bool inScene => !destroyed && !transform.root.gameObject.prefab;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that no object has gives an empty array, unlike Unity, which throws when the tag
		/// is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.inScene && g.activeInHierarchy && g.tag == tag).ToArray();

		// Calls the named method, private ones included, on every MonoBehaviour of the object.
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (var m in components.OfType<MonoBehaviour>().ToArray()) received |= Host.Send(m, methodName, value);
			// Throws here, where Unity logs an error for a message with no receiver.
			if (!received) throw new MissingMethodException("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	// Positions nest by translation only; rotation and scale are the object's own.
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get => parentTransform;
			set {
				var p = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
			}
		}
		internal Transform root => parentTransform == null ? this : parentTransform.root;
		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;
		public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float wakeAt;
		internal int frame;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored: AddComponent adds no required component, while Unity adds it along
		/// with the one asked for.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
