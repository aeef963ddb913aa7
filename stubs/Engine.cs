// Stand-in for the Unity engine (not served by any registry): scene objects, components, messages,
// the frame loop and scene switching, doing the work that the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Gone { get { return false; } }

		// As in Unity, an object of a scene that has gone compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			return ReferenceEquals (a, b) || ((a is null || a.Gone) && (b is null || b.Gone));
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			// Only a GameObject can be copied in this stub, any other Object fails the cast;
			// Unity's Instantiate copies any Object.
			return (T)(Object)Engine.Clone ((GameObject)(Object)original);
		}

		// As in Unity, Destroy frees what the object holds; the scripts destroy only textures.
		public static void Destroy (Object target)
		{
			// Unity destroys the object after the current Update loop and takes a destroyed
			// GameObject or component out of the scene; this stub frees at once and leaves any
			// GameObject or component in the scene.
			target.Release ();
		}

		internal virtual void Release ()
		{
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept, gone;
		public int layer;

		public bool activeSelf { get; private set; } = true;

		public Transform transform { get; private set; }

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Engine.Objects.Add (this);
			transform = (Transform)Engine.Add (this, components.FirstOrDefault (t => typeof(Transform).IsAssignableFrom (t)) ?? typeof(Transform));
			foreach (Type type in components.Where (t => !typeof(Transform).IsAssignableFrom (t))) {
				Engine.Add (this, type);
			}
		}

		internal override bool Gone { get { return transform.root.gameObject.gone; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name)
		{
			return Engine.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)Engine.Add (this, typeof(T));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			return Engine.Tree (this, includeInactive).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		public void SetActive (bool value)
		{
			// Turning an object off sends no OnDisable in this stub, while Unity sends it to each
			// enabled behaviour that becomes inactive.
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy) {
				Engine.Activate (Engine.Tree (this, false));
			}
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool Gone { get { return gameObject.Gone; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T> (includeInactive);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			// Setting false sends no OnDisable here, unlike Unity.
			set {
				bool wasEnabled = isEnabled;
				isEnabled = value;
				if (value && !wasEnabled && awoken && gameObject.activeInHierarchy) {
					Engine.Send (this, "OnEnable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Engine.Invokes.Add ((this, methodName, Time.time + time));
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	/// <summary>
	/// Unlike Unity, position is the parent's position plus localPosition, with no parent rotation
	/// or scale applied, and eulerAngles is kept per object without combining the parents'
	/// rotations.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		internal Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set {
				Vector3 origin = parentTransform is null ? Vector3.zero : parentTransform.position;
				localPosition = new Vector3 (value.x - origin.x, value.y - origin.y, value.z - origin.z);
			}
		}

		internal Vector3 lossyScale {
			get {
				Vector3 outer = parentTransform is null ? new Vector3 (1, 1, 1) : parentTransform.lossyScale;
				return new Vector3 (localScale.x * outer.x, localScale.y * outer.y, localScale.z * outer.z);
			}
		}

		public void Translate (float x, float y, float z)
		{
			localPosition = localPosition + new Vector3 (x, y, z);
		}

		public void Rotate (float x, float y, float z)
		{
			eulerAngles = eulerAngles + new Vector3 (x, y, z);
		}
	}

	public class RectTransform : Transform
	{
	}

	/// <summary>
	/// The running scene and the frame loop; the host registers the scenes and runs the frames.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static readonly List<Component> Components = new List<Component> ();
		internal static readonly List<BoxCollider2D> Colliders = new List<BoxCollider2D> ();
		internal static readonly List<(MonoBehaviour target, string method, float due)> Invokes = new List<(MonoBehaviour, string, float)> ();
		internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo> ();
		static HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)> ();
		internal static string ActiveScene = "", PendingScene;
		internal static AsyncOperation Loading;
		internal static float LevelLoadTime;
		static double FrameTime, FixedTime;
		static int Building;

		internal static int FrameCount { get; private set; }

		/// <summary>Every object of the running scene, in creation order.</summary>
		public static IReadOnlyList<GameObject> SceneObjects { get { return Objects; } }

		public static void RegisterScene (string name, Action builder)
		{
			Builders [name] = builder;
		}

		/// <summary>Runs one frame of dt seconds of game time.</summary>
		public static void Frame (float dt = 0.02f)
		{
			FrameCount++;
			if (Loading != null) {
				if (Loading.progress >= 0.9f) {
					Loading.progress = 1;
					PendingScene = Loading.scene;
					Loading = null;
				} else {
					Loading.progress = Math.Min (0.9f, Loading.progress + 0.3f);
				}
			}
			if (PendingScene != null) {
				string scene = PendingScene;
				PendingScene = null;
				Switch (scene);
			}
			ForEachLive (b => {
				if (!b.started) {
					b.started = true;
					Send (b, "Start");
				}
			});
			while (FixedTime + Time.fixedDeltaTime <= FrameTime + dt + 1e-6) {
				FixedTime += Time.fixedDeltaTime;
				Time.time = (float)FixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				ForEachLive (b => {
					if (b.started) {
						Send (b, "FixedUpdate");
					}
				});
				CheckTriggers ();
			}
			FrameTime += dt;
			Time.time = (float)FrameTime;
			Time.deltaTime = dt;
			// Unity sends LateUpdate after every Update; this stub never sends it.
			ForEachLive (b => {
				if (b.started) {
					Send (b, "Update");
				}
			});
			foreach (var call in Invokes.Where (c => c.due <= Time.time + 1e-4f).ToList ()) {
				Invokes.Remove (call);
				if (!call.target.Gone) {
					Send (call.target, call.method);
				}
			}
		}

		static void Switch (string scene)
		{
			if (!Builders.ContainsKey (scene)) {
				Debug.LogError ("Scene '" + scene + "' is not registered");
				return;
			}
			foreach (GameObject o in Objects.Where (o => !o.transform.root.gameObject.kept)) {
				o.gone = true;
			}
			Remove (Objects.Where (o => o.gone).ToList ());
			ActiveScene = scene;
			LevelLoadTime = Time.time;
			int first = Objects.Count;
			Building++;
			Builders [scene] ();
			Building--;
			Activate (Objects.Skip (first).ToList ());
		}

		static void ForEachLive (Action<MonoBehaviour> action)
		{
			for (int i = 0; i < Components.Count; i++) {
				if (Components [i] is MonoBehaviour b && b.enabled && b.gameObject.activeInHierarchy) {
					action (b);
				}
			}
		}

		internal static void Remove (List<GameObject> objects)
		{
			var removed = new HashSet<GameObject> (objects);
			Objects.RemoveAll (removed.Contains);
			Components.RemoveAll (c => removed.Contains (c.gameObject));
			Colliders.RemoveAll (c => removed.Contains (c.gameObject));
		}

		internal static Component Add (GameObject owner, Type type)
		{
			Component component = (Component)Activator.CreateInstance (type, true);
			component.gameObject = owner;
			owner.components.Add (component);
			Components.Add (component);
			if (component is BoxCollider2D collider) {
				Colliders.Add (collider);
			}
			if (Building == 0 && ActiveScene != "" && component is MonoBehaviour b && owner.activeInHierarchy) {
				Wake (b);
			}
			return component;
		}

		/// <summary>The object and its descendants, depth first, the object first.</summary>
		internal static IEnumerable<GameObject> Tree (GameObject top, bool includeInactive)
		{
			if (!includeInactive && !top.activeInHierarchy) {
				yield break;
			}
			yield return top;
			foreach (Transform child in top.transform.children.ToList ()) {
				foreach (GameObject o in Tree (child.gameObject, includeInactive)) {
					yield return o;
				}
			}
		}

		/// <summary>Awake once, then OnEnable, for the behaviours of objects that became active.</summary>
		internal static void Activate (IEnumerable<GameObject> objects)
		{
			foreach (GameObject o in objects.ToList ()) {
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToList ()) {
					if (o.activeInHierarchy) {
						Wake (b);
					}
				}
			}
		}

		static void Wake (MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Send (b, "Awake");
			}
			if (b.enabled) {
				Send (b, "OnEnable");
			}
		}

		internal static void Send (Component target, string message, params object[] args)
		{
			Type type = target.GetType ();
			if (!Methods.TryGetValue ((type, message), out MethodInfo method)) {
				for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == message && m.GetParameters ().Length == args.Length);
				}
				Methods [(type, message)] = method;
			}
			try {
				method?.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		/// <summary>A trigger that begins to overlap another collider tells the behaviours of both objects.</summary>
		static void CheckTriggers ()
		{
			// Only BoxCollider2D takes part, and only OnTriggerEnter2D is sent; Unity also sends
			// OnTriggerStay2D, OnTriggerExit2D and the collision messages for colliders that are
			// not triggers.
			var now = new HashSet<(Collider2D, Collider2D)> ();
			List<BoxCollider2D> live = Colliders.Where (c => c.Live).ToList ();
			foreach (BoxCollider2D trigger in live.Where (c => c.isTrigger)) {
				foreach (BoxCollider2D other in live.Where (c => c != trigger && c.Overlaps (trigger))) {
					now.Add ((trigger, other));
					if (!Touching.Contains ((trigger, other))) {
						foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
							Send (b, "OnTriggerEnter2D", other);
						}
						foreach (MonoBehaviour b in other.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
							Send (b, "OnTriggerEnter2D", trigger);
						}
					}
				}
			}
			Touching = now;
		}

		/// <summary>Copies a prefab into the scene; references inside it point at their copies.</summary>
		internal static GameObject Clone (GameObject original)
		{
			var copies = new Dictionary<Object, Object> ();
			var created = new List<GameObject> ();
			Building++;
			GameObject root = CloneTree (original, null, copies, created);
			foreach (var pair in copies.Where (p => p.Key is Component && !(p.Key is Transform)).ToList ()) {
				for (Type t = pair.Key.GetType (); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (pair.Key);
						if (value is Object reference) {
							field.SetValue (pair.Value, copies.TryGetValue (reference, out Object copy) ? copy : reference);
						} else if (value == null || value is string || field.FieldType.IsValueType) {
							field.SetValue (pair.Value, value);
						}
					}
				}
			}
			Building--;
			Activate (created);
			return root;
		}

		static GameObject CloneTree (GameObject original, Transform parent, Dictionary<Object, Object> copies, List<GameObject> created)
		{
			GameObject copy = new GameObject (original.name, original.transform.GetType ()) { layer = original.layer };
			created.Add (copy);
			copies [original] = copy;
			copies [original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component component in original.components.Skip (1)) {
				copies [component] = Add (copy, component.GetType ());
			}
			foreach (Transform child in original.transform.children) {
				CloneTree (child.gameObject, copy.transform, copies, created);
			}
			copy.SetActive (original.activeSelf);
			return copy;
		}
	}
}
