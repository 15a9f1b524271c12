// Stand-in for the Unity engine's objects and components (UnityEngine), not the real engine: Instantiate, Destroy, Find, tags and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Unity's rule: a destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Clones the whole hierarchy; references inside it point at the clones, outside ones keep
		/// their target. The clone has no parent and keeps its own activeSelf.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			GameObject clone = Copy(original, null, map, original.name + "(Clone)");
			foreach (var pair in map.ToList()) {
				if (pair.Key is Component from && !(from is Transform)) {
					for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(pair.Value, Remap(f.GetValue(from), map));
						}
					}
				}
			}
			// The rotation argument is ignored here, unlike Unity, which gives the clone that
			// rotation.
			clone.transform.position = position;
			Player.Awaken(clone);
			return clone;
		}

		private static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map, string name) {
			var clone = new GameObject(name) { tag = original.tag, active = original.active };
			map[original] = clone;
			map[original.transform] = clone.transform;
			clone.transform.SetParent(parent);
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1)) {
				map[c] = clone.Attach((Component) Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, clone.transform, map, child.gameObject.name);
			}
			return clone;
		}

		private static object Remap(object value, Dictionary<object, object> map) {
			if (value is Object[] array) {
				var copy = (Object[]) array.Clone();
				for (int i = 0; i < copy.Length; i++) copy[i] = (Object) Remap(copy[i], map);
				return copy;
			}
			return value != null && map.TryGetValue(value, out object clone) ? clone : value;
		}

		public static void Destroy(Object obj) {
			// Only a GameObject can be destroyed here; a component fails the cast, unlike Unity,
			// which removes just that component. The object also counts as null at once, where
			// Unity finishes destruction only after the current frame's update.
			var go = (GameObject) obj;
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) Destroy(child.gameObject);
		}

		public static void Destroy(Object obj, float seconds) {
			Player.Schedule(null, () => Destroy(obj), seconds, 0);
		}

		public static void DontDestroyOnLoad(Object obj) {
			((GameObject) obj).kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			Attach(new Transform());
			Player.objects.Add(this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public Transform transform {
			get { return (Transform) components[0]; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal Component Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = (T) Attach(new T());
			Player.Awaken(this);
			return component;
		}

		public void SetActive(bool value) {
			active = value;
			if (value) Player.Awaken(this);
		}

		public bool CompareTag(string value) {
			return tag == value;
		}

		public T GetComponent<T>() {
			return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// Self first, then the active children, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			return Hierarchy().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		internal IEnumerable<GameObject> Hierarchy() {
			return new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Hierarchy()));
		}

		/// <summary>
		/// Active objects only, oldest first.
		/// </summary>
		public static GameObject Find(string name) {
			// Matches the whole name only, unlike Unity, which also reads a slash in the name as a
			// path through parents.
			return Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Player.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// Calls the method on every script of the object; a string argument is converted to the
		/// parameter's type.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
				// A method that no script has is skipped silently here, where Unity by default
				// logs a missing receiver as an error. A string argument is also converted to the
				// parameter's type, which Unity does not do.
				MethodInfo method = Player.Method(script.GetType(), methodName, value == null ? 0 : 1);
				if (method != null && !destroyed) {
					Player.Call(script, methodName, value == null ? new object[0] : new[] { Convert.ChangeType(value, method.GetParameters()[0].ParameterType) });
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}

		public bool CompareTag(string tag) {
			return gameObject.CompareTag(tag);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Player.Schedule(this, () => Player.Call(this, methodName), time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Player.Schedule(this, () => Player.Call(this, methodName), time, repeatRate);
		}

		/// <summary>
		/// Runs to the first yield at once, then on later frames.
		/// </summary>
		public void StartCoroutine(System.Collections.IEnumerator routine) {
			if (Player.Next(routine)) Player.coroutines.Add((this, routine));
		}
	}

	public enum Space { World, Self }

	/// <summary>
	/// Position is the parent's position plus localPosition; rotation and parent scale are ignored.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation {
			get { return Quaternion.identity; }
		}

		public Vector3 right {
			get { return new Vector3(1, 0, 0); }
		}

		internal Vector3 lossyScale {
			get {
				Vector3 scale = parent == null ? Vector3.one : parent.lossyScale;
				return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
			}
		}

		public void SetParent(Transform newParent) {
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public void Translate(Vector3 translation, Space relativeTo) {
			localPosition = localPosition + translation;
		}
	}
}
