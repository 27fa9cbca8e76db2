// Stand-in for the Unity engine (not the engine): objects, components, events, scene loading and the
// player loop, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public class Object {
		public string name;

		/// <summary>
		/// Copies the object with its components into the scene, wakes the copy and returns its component of
		/// the original's type (or the copy itself for a GameObject). As the engine's serializer does, a
		/// behaviour's copy is a new one that takes only the serialized fields (public or [SerializeField]).
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)") { layer = source.layer };
			copy.components.Clear ();
			foreach (Component c in source.components) {
				Component clone = (Component)(c is MonoBehaviour ? Activator.CreateInstance (c.GetType (), true) : c.MemberwiseClone ());
				clone.gameObject = copy;
				copy.components.Add (clone);
				for (Type type = c.GetType (); c is MonoBehaviour && type != typeof (Component); type = type.BaseType) {
					foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.IsPublic || f.IsDefined (typeof (SerializeField))) {
							f.SetValue (clone, f.GetValue (c));
						}
					}
				}
				if (clone is Transform t) {
					t.parent = null;
					t.children = new List<Transform> ();
					t.localPosition = ((Transform)c).position;
					copy.transform = t;
				}
			}
			Engine.Wake (copy, false);
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components [source.components.IndexOf (original as Component)];
		}

		public static void Destroy (Object obj, float t = 0) {
			if (t > 0) {
				Engine.delayed.Add ((obj, Time.time + t));
			} else if (obj is GameObject go) {
				Engine.Remove (go);
			}
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).keep = true;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.objects.Where (go => go.activeInHierarchy).Select (go => go.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public sealed class GameObject : Object {
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, inScene = true, keep;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Adds a component; as the engine's serializer does, its serialized UnityEvent fields are never null.
		/// A RectTransform takes the place of the Transform.
		/// </summary>
		public T AddComponent<T> () where T : Component {
			T c = (T)Activator.CreateInstance (typeof (T), true);
			c.gameObject = this;
			foreach (FieldInfo f in typeof (T).GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (f.FieldType == typeof (UnityEvent) && (f.IsPublic || f.IsDefined (typeof (SerializeField))) && f.GetValue (c) == null) {
					f.SetValue (c, new UnityEvent ());
				}
			}
			if (c is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : class {
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> () where T : class {
			return GetComponent<T> () ?? transform.children.Select (child => child.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) {
				Engine.Wake (this, true);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : class {
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	/// <summary>
	/// The host's side of the stand-in, called by the program that starts the game: the scene's objects,
	/// the keys held down, the scene builders and the frame loop.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static readonly List<(Object obj, float time)> delayed = new List<(Object, float)> ();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// One frame: Awake and OnEnable to what has not had them, Start to what has not had it, then
		/// Update and LateUpdate to the enabled behaviours of active objects; last, the delayed destroys.
		/// </summary>
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			WakeAll ();
			Each (mb => !mb.started, mb => {
				mb.started = true;
				Send (mb, "Start");
			});
			Each (mb => mb.started, mb => Send (mb, "Update"));
			Each (mb => mb.started, mb => Send (mb, "LateUpdate"));
			foreach (var due in delayed.Where (d => d.time <= Time.time).ToList ()) {
				delayed.Remove (due);
				Object.Destroy (due.obj);
			}
		}

		public static void WakeAll () {
			foreach (GameObject go in objects.ToList ()) {
				Wake (go, false);
			}
		}

		/// <summary>
		/// Takes an object and its children out of the scene: what Destroy does, and how the start keeps a prefab.
		/// </summary>
		public static void Remove (GameObject go) {
			go.inScene = false;
			objects.Remove (go);
			foreach (Transform child in go.transform.children) {
				Remove (child.gameObject);
			}
		}

		internal static void Wake (GameObject go, bool again) {
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToList ()) {
				if (!go.inScene || !go.activeInHierarchy) {
					return;
				}
				if (!mb.awoken) {
					mb.awoken = true;
					Send (mb, "Awake");
					if (mb.enabled) {
						Send (mb, "OnEnable");
					}
				} else if (again && mb.enabled) {
					Send (mb, "OnEnable");
				}
			}
		}

		static void Each (Func<MonoBehaviour, bool> when, Action<MonoBehaviour> call) {
			foreach (GameObject go in objects.ToList ()) {
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToList ()) {
					if (go.inScene && go.activeInHierarchy && mb.enabled && when (mb)) {
						call (mb);
					}
				}
			}
		}

		static void Send (MonoBehaviour mb, string message) {
			var key = (mb.GetType (), message);
			if (!messages.TryGetValue (key, out MethodInfo method)) {
				messages [key] = method = key.Item1.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			}
			method?.Invoke (mb, null);
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			listeners.Add (call);
		}

		public void Invoke () {
			foreach (UnityAction call in listeners.ToList ()) {
				call ();
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// Drops every object but those kept with DontDestroyOnLoad, builds the named scene with the
		/// builder the start registered, and wakes it.
		/// </summary>
		public static void LoadScene (string sceneName) {
			foreach (GameObject go in Engine.objects.Where (go => !go.keep).ToList ()) {
				Engine.Remove (go);
			}
			Engine.scenes [sceneName] ();
			Engine.WakeAll ();
		}
	}
}
