// Stand-in for the Unity 4 engine (UnityEngine): the host's part, stand-in only. Engine keeps the scene,
// sends the messages by name and runs one frame per Step; Resources holds the assets that a host adds.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// One frame: pending Start calls, one physics step unless paused, then Update and LateUpdate.
		public static void Step() {
			if (Time.timeScale > 0) {
				Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
				Time.time += Time.deltaTime;
				Broadcast("FixedUpdate");
				Physics.Simulate();
			} else {
				Time.deltaTime = 0;
			}
			Broadcast("Update");
			Broadcast("LateUpdate");
			Input.NextFrame();
		}

		// Ends the scene: every live object is destroyed.
		public static void Clear() {
			foreach (GameObject gameObject in scene.ToArray()) {
				if (gameObject) {
					gameObject.Kill();
				}
			}
			pending.Clear();
		}

		internal static GameObject[] Live() {
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject gameObject in scene) {
				if (gameObject.activeInHierarchy) {
					live.Add(gameObject);
				}
			}
			return live.ToArray();
		}

		static void Broadcast(string message) {
			StartPending();
			foreach (GameObject gameObject in Live()) {
				foreach (Component component in gameObject.components.ToArray()) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour && behaviour.enabled && gameObject.activeInHierarchy) {
						Send(behaviour, message, null);
					}
				}
			}
		}

		static void StartPending() {
			for (int i = 0; i < pending.Count; i++) {
				MonoBehaviour behaviour = pending[i];
				bool alive = behaviour && behaviour.gameObject.inScene;
				if (alive && !(behaviour.enabled && behaviour.gameObject.activeInHierarchy)) {
					continue;
				}
				pending.RemoveAt(i--);
				if (alive) {
					Send(behaviour, "Start", null);
				}
			}
		}

		internal static void Awaken(GameObject gameObject) {
			foreach (Component component in gameObject.components.ToArray()) {
				Awaken(component);
			}
			foreach (Transform child in gameObject.transform) {
				Awaken(child.gameObject);
			}
		}

		// Awake and OnEnable at once, Start before the first update.
		internal static void Awaken(Component component) {
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || !component.gameObject.inScene) {
				return;
			}
			Send(behaviour, "Awake", null);
			if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
				Send(behaviour, "OnEnable", null);
			}
			pending.Add(behaviour);
		}

		internal static void Activate(GameObject gameObject, bool active) {
			foreach (Component component in gameObject.components.ToArray()) {
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.enabled && gameObject.inScene) {
					Send(behaviour, active ? "OnEnable" : "OnDisable", null);
				}
			}
			foreach (Transform child in gameObject.transform) {
				if (child.gameObject.activeSelf) {
					Activate(child.gameObject, active);
				}
			}
		}

		// Calls the method of that name that the component's class declares, public or not.
		internal static void Send(Component component, string message, object value) {
			Type type = component.GetType();
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName)) {
				byName = new Dictionary<string, MethodInfo>();
				methods[type] = byName;
			}
			MethodInfo method;
			if (!byName.TryGetValue(message, out method)) {
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				byName[message] = method;
			}
			if (method != null) {
				object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { value };
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}
	}

	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Stand-in only: keeps obj as the asset of that name; a game object leaves the scene.
		public static void Add(string name, Object obj) {
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				gameObject.Store();
			}
			assets[name] = obj;
		}

		public static Object Load(string path) {
			Object found;
			assets.TryGetValue(path, out found);
			return found;
		}
	}
}
