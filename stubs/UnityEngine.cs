// Stand-in for the Unity engine's objects, components and services, with only the members that the
// game's scripts and the example call. Engine.cs beside it runs the frame loop and the physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Destroys a GameObject with its components and children.
		public static void Destroy (Object obj) { Engine.Destroy ((GameObject)obj); }
		/// <summary>
		/// Destroy and DontDestroyOnLoad cast to GameObject, so passing a component throws
		/// InvalidCastException here, whereas Unity destroys that component alone or keeps its
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).kept = true; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return base.Equals (other); }
		public override int GetHashCode () { return base.GetHashCode (); }
	}

	public sealed class GameObject : Object
	{
		public int layer;
		public readonly Transform transform;
		internal bool kept;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }
		public Light light { get { return GetComponent<Light> (); } }

		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components) {
				if (component is T) {
					return (T)component;
				}
			}
			return null;
		}

		public Component AddComponent (Type componentType)
		{
			Component component = (Component)Activator.CreateInstance (componentType);
			component.name = name;
			component.gameObject = this;
			components.Add (component);
			Engine.Register (component);
			return component;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		// Calls the method of that name on every script of this object, with value when it takes one.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component component in components.ToArray ()) {
				if (component is MonoBehaviour) {
					Engine.Call ((MonoBehaviour)component, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
	}

	// Position and rotation, local to the parent; scale is not kept.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;

		// A new parent keeps the world pose, as in Unity.
		public Transform parent {
			get { return parentTransform; }
			set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Transform root { get { return parent == null ? this : parent.root; } }

		public bool IsChildOf (Transform other)
		{
			for (Transform t = this; t != null; t = t.parent) {
				if (t == other) {
					return true;
				}
			}
			return false;
		}

		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position, Vector3.up); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal readonly List<Collider> inside = new List<Collider> ();
	}

	// A box of the given size round its transform.
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 size = new Vector3 (1f, 1f, 1f);

		internal bool Contains (Vector3 point)
		{
			Vector3 p = Quaternion.Inverse (transform.rotation) * (point - transform.position);
			return Math.Abs (p.x) <= size.x / 2f && Math.Abs (p.y) <= size.y / 2f && Math.Abs (p.z) <= size.z / 2f;
		}

		// A ray that starts inside the box does not hit it, as in Unity.
		public bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			Quaternion toLocal = Quaternion.Inverse (transform.rotation);
			Vector3 o = toLocal * (ray.origin - transform.position), d = toLocal * ray.direction;
			float[] origin = { o.x, o.y, o.z }, direction = { d.x, d.y, d.z }, half = { size.x / 2f, size.y / 2f, size.z / 2f };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (direction [i]) < 1E-09f) {
					if (Math.Abs (origin [i]) > half [i]) {
						return false;
					}
				} else {
					float t1 = (-half [i] - origin [i]) / direction [i], t2 = (half [i] - origin [i]) / direction [i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
			}
			if (near > far || near < 0f || near > maxDistance) {
				return false;
			}
			hitInfo.distance = near;
			hitInfo.point = ray.origin + ray.direction * near;
			hitInfo.collider = this;
			return true;
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator LayerMask (int mask) { LayerMask layerMask; layerMask.value = mask; return layerMask; }
	}

	public static class Physics
	{
		// The nearest enabled, active, non-trigger collider on a layer of layerMask.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			bool found = false;
			RaycastHit hit;
			foreach (Collider collider in Engine.colliders) {
				// Triggers are always skipped here, whereas Unity by default
				// (Physics.queriesHitTriggers true) returns trigger hits as well.
				if (collider.enabled && !collider.isTrigger && (layerMask & (1 << collider.gameObject.layer)) != 0 && collider.gameObject.activeInHierarchy
					&& collider.Raycast (ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance)) {
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}
	}

	// A perspective camera for the world; ScreenToWorldPoint is the orthographic UI camera's.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 1f;

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 p = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float pixelsPerUnit = Screen.height / 2f / MathF.Tan (fieldOfView * MathF.PI / 360f) / p.z;
			return new Vector3 (Screen.width / 2f + p.x * pixelsPerUnit, Screen.height / 2f + p.y * pixelsPerUnit, p.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float unitsPerPixel = orthographicSize * 2f / Screen.height;
			return transform.position + transform.rotation * new Vector3 ((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
		public Shader shader;
	}

	public class Shader : Object {}

	public class Flare : Object {}

	public class Light : Behaviour
	{
		public Flare flare;
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight, fogColor;
	}

	// No sound is made here: a source only knows whether it is playing.
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false when a clip that
		/// does not loop ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720, unlike Unity, where these fields give the real screen
		/// or window size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	// Kept for the life of the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { int value; return ints.TryGetValue (key, out value) ? value : 0; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static bool HasKey (string key) { return ints.ContainsKey (key); }
		public static void DeleteAll () { ints.Clear (); }
		public static void Save () {}
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool GetKeyUp (KeyCode key) { return Engine.keysUp.Contains (key); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// This starts as a local network unless it is set; Unity reports the device's real
		/// connection and does not let it be set.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName = "";

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) { Engine.levelToLoad = name; }
		/// <summary>
		/// This only prints the URL; Unity opens it in a browser or another app.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class HideInInspector : Attribute {}
}
