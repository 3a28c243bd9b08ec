// Stand-in for the Unity player's loop, which the example and the tests drive: each frame wakes new
// scripts, starts them, moves the rigidbodies and reports what they enter, runs Update and LateUpdate,
// then loads the level that Application.LoadLevel asked for.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Builds the named scene; a name it does not build gives an empty scene.
		public static Action<string> sceneBuilder;
		// Keys released since the last frame; Input.GetKeyUp reads them for one frame.
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode> ();
		internal static string levelToLoad;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Collider> colliders = new List<Collider> ();
		static readonly List<Rigidbody> bodies = new List<Rigidbody> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		internal static void Register (Component component)
		{
			if (component is MonoBehaviour) {
				behaviours.Add ((MonoBehaviour)component);
			} else if (component is Collider) {
				colliders.Add ((Collider)component);
			} else if (component is Rigidbody) {
				bodies.Add ((Rigidbody)component);
			}
		}

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			// Every script of the scene wakes before any starts, so the scene's fields are all set by then.
			foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
				if (!behaviour.awake && !behaviour.destroyed) {
					behaviour.awake = true;
					Call (behaviour, "Awake", null);
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
				if (behaviour.awake && !behaviour.started && Live (behaviour)) {
					behaviour.started = true;
					Call (behaviour, "Start", null);
				}
			}
			if (Time.deltaTime > 0f) {
				MoveBodies ();
			}
			SendToStarted ("Update");
			SendToStarted ("LateUpdate");
			keysUp.Clear ();
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				LoadLevel (name);
			}
		}

		// Every object not kept by DontDestroyOnLoad goes, then the named scene is built.
		public static void LoadLevel (string name)
		{
			Clear (false);
			Application.loadedLevelName = name;
			if (sceneBuilder != null) {
				sceneBuilder (name);
			}
		}

		// A new process: no objects, time at 0 and running, online.
		public static void Reset ()
		{
			Clear (true);
			Time.time = 0f;
			Time.timeScale = 1f;
			keysUp.Clear ();
			levelToLoad = null;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		// Sends a message such as OnApplicationPause to every running script.
		public static void SendToAll (string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
				if (Live (behaviour)) {
					Call (behaviour, methodName, value);
				}
			}
		}

		internal static void Call (MonoBehaviour behaviour, string methodName, object value)
		{
			Type type = behaviour.GetType ();
			string key = type.FullName + "." + methodName;
			MethodInfo method;
			if (!methods.TryGetValue (key, out method)) {
				methods [key] = method = type.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (method != null) {
				method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new object[] { value }, null);
			}
		}

		internal static void Destroy (GameObject gameObject)
		{
			foreach (GameObject other in objects.ToArray ()) {
				if (other.transform.IsChildOf (gameObject.transform)) {
					objects.Remove (other);
					other.destroyed = true;
					foreach (Component component in other.components) {
						component.destroyed = true;
					}
				}
			}
			behaviours.RemoveAll (IsDestroyed);
			colliders.RemoveAll (IsDestroyed);
			bodies.RemoveAll (IsDestroyed);
		}

		static bool IsDestroyed (Component component) { return component.destroyed; }

		static bool Live (MonoBehaviour behaviour) { return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy; }

		static void SendToStarted (string methodName)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
				if (behaviour.started && Live (behaviour)) {
					Call (behaviour, methodName, null);
				}
			}
		}

		static void Clear (bool all)
		{
			foreach (GameObject gameObject in objects.ToArray ()) {
				if (gameObject.transform.parent == null && (all || !gameObject.kept)) {
					Destroy (gameObject);
				}
			}
		}

		// A body moves by its velocity; entering a trigger's box sends OnTriggerEnter, any other box OnCollisionEnter.
		static void MoveBodies ()
		{
			foreach (Rigidbody body in bodies.ToArray ()) {
				if (body.destroyed || !body.gameObject.activeInHierarchy) {
					continue;
				}
				Transform bodyTransform = body.transform;
				bodyTransform.position += body.velocity * Time.deltaTime;
				foreach (Collider collider in colliders.ToArray ()) {
					bool inside = collider.enabled && collider.gameObject.activeInHierarchy && collider.transform.root != bodyTransform.root && collider.Contains (bodyTransform.position);
					if (inside == body.inside.Contains (collider)) {
						continue;
					}
					if (!inside) {
						body.inside.Remove (collider);
					} else {
						body.inside.Add (collider);
						if (collider.isTrigger) {
							body.gameObject.SendMessage ("OnTriggerEnter", collider);
						} else {
							body.gameObject.SendMessage ("OnCollisionEnter", new Collision { collider = collider });
						}
					}
				}
			}
		}
	}
}
