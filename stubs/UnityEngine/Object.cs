// Stand-in for the Unity 4 engine (UnityEngine): the object model. Objects, game objects, components and
// behaviours, with the look-ups, shortcuts and messages that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Stands in for Unity's object model: a game object keeps its components in one list with its
	/// Transform first, and look-ups and messages walk that list.
	/// </summary>
	public class Object {
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		// As in Unity, a destroyed object converts to false and compares equal to null.
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) {
				return aLive == bLive;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return this == (other as Object);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		// Copies a game object with its children and components; the copy joins the scene.
		public static Object Instantiate(Object original) {
			// Only a GameObject can be copied here, so any other Object throws
			// InvalidCastException; Unity also accepts a component and copies its whole game
			// object.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			Engine.Awaken(copy);
			return copy;
		}

		public static void Destroy(Object obj) {
			// Destruction here is immediate and takes only game objects; Unity defers it to the
			// end of the frame and can also destroy a single component.
			GameObject gameObject = (GameObject)obj;
			if (gameObject.transform.parent != null) {
				gameObject.transform.parent = null;
			}
			gameObject.Kill();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool inScene = true;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			Transform transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) {
				Engine.Activate(this, value);
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(required.type) == null) {
					AddComponent(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Awaken(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component component in components) {
				if (type.IsInstanceOfType(component)) {
					return component;
				}
			}
			return null;
		}

		public Component[] GetComponents(Type type) {
			List<Component> found = new List<Component>();
			foreach (Component component in components) {
				if (type.IsInstanceOfType(component)) {
					found.Add(component);
				}
			}
			return found.ToArray();
		}

		// Looks on this object and then its children, active objects only.
		public T GetComponentInChildren<T>() where T : Component {
			if (!activeInHierarchy) {
				return null;
			}
			T own = GetComponent<T>();
			if (own != null) {
				return own;
			}
			foreach (Transform child in transform) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		// As in Unity, an inactive object gets no messages.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!activeInHierarchy) {
				return;
			}
			// The options argument is ignored here; under RequireReceiver, Unity logs an error
			// when no component has a matching method.
			foreach (Component component in components.ToArray()) {
				if (component is MonoBehaviour) {
					Engine.Send(component, methodName, value);
				}
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public GUIText guiText {
			get { return GetComponent<GUIText>(); }
		}

		public GUITexture guiTexture {
			get { return GetComponent<GUITexture>(); }
		}

		public static GameObject Find(string name) {
			foreach (GameObject gameObject in Engine.Live()) {
				if (gameObject.name == name) {
					return gameObject;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject gameObject in Engine.Live()) {
				if (gameObject.tag == tag) {
					found.Add(gameObject);
				}
			}
			return found.ToArray();
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			for (int i = 1; i < components.Count; i++) {
				Component component = components[i].Clone();
				component.gameObject = copy;
				copy.components.Add(component);
			}
			foreach (Transform child in transform) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		// Leaves the scene with its children, to be kept as an asset.
		internal void Store() {
			inScene = false;
			Engine.scene.Remove(this);
			foreach (Transform child in transform) {
				child.gameObject.Store();
			}
		}

		internal void Kill() {
			foreach (Transform child in transform) {
				child.gameObject.Kill();
			}
			foreach (Component component in components) {
				if (component is MonoBehaviour && inScene) {
					Engine.Send(component, "OnDestroy", null);
				}
				component.destroyed = true;
			}
			destroyed = true;
			Store();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		public Component[] GetComponents(Type type) {
			return gameObject.GetComponents(type);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			gameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			gameObject.SendMessage(methodName, null, options);
		}

		public Rigidbody rigidbody {
			get { return gameObject.rigidbody; }
		}

		public Collider collider {
			get { return gameObject.collider; }
		}

		public GUIText guiText {
			get { return gameObject.guiText; }
		}

		internal Component Clone() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		bool enabledFlag = true;

		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) {
					return;
				}
				enabledFlag = value;
				if (this is MonoBehaviour && gameObject.inScene && gameObject.activeInHierarchy) {
					Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}
}
