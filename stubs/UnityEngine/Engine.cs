// Stand-in for the Unity engine's player loop: the objects of the open scene, the frame loop
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), Invoke,
// coroutines, Destroy, Instantiate, scene loads and the prefabs that Resources.Load hands out.
// The host program registers the scenes and prefabs and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> scene = new List<GameObject> ();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action> ();
		static readonly List<string> sceneOrder = new List<string> ();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>> ();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static readonly List<Invocation> invokes = new List<Invocation> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		static readonly List<Action> hostCalls = new List<Action> ();
		static readonly HashSet<string> reported = new HashSet<string> ();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation> ();
		static string pendingScene;
		static float fixedAccumulator;
		internal static int buildingAssets;
		static int suspended;
		static readonly List<GameObject> suspendedRoots = new List<GameObject> ();

		public static string activeScene { get; private set; } = "";
		public static int activeSceneIndex { get; private set; } = -1;

		// ---- what the host program registers and runs ----

		/// <summary>Registers the code that builds the scene of that name, as the editor's scene file would.</summary>
		public static void RegisterScene (string name, Action build)
		{
			if (!sceneBuilders.ContainsKey (name)) sceneOrder.Add (name);
			sceneBuilders [name] = build;
		}
		/// <summary>Registers the code that builds the prefab kept under that Resources path.</summary>
		public static void RegisterPrefab (string path, Func<GameObject> build) { prefabBuilders [path] = build; }

		/// <summary>Runs an action in the next frame, after Update and before LateUpdate, as a UI button or an SDK callback would.</summary>
		public static void CallNextFrame (Action call) { hostCalls.Add (call); }

		/// <summary>Drops every object, registration and saved time so that a new run starts clean.</summary>
		public static void Reset ()
		{
			// The scene's objects go before the kept managers, which their OnDisable and OnDestroy may still reach.
			foreach (var go in scene.ToList ()) if (go.transform.parent == null && !go.keptOnLoad) DestroyNow (go);
			foreach (var go in scene.ToList ()) if (go.transform.parent == null) DestroyNow (go);
			scene.Clear (); sceneBuilders.Clear (); sceneOrder.Clear (); prefabBuilders.Clear (); prefabs.Clear ();
			invokes.Clear (); coroutines.Clear (); seen.Clear (); destroys.Clear (); hostCalls.Clear (); reported.Clear (); loads.Clear ();
			pendingScene = null; fixedAccumulator = 0; activeScene = ""; activeSceneIndex = -1;
			Time.Reset ();
			Random.InitState (1);
			Input.EndFrame ();
			Input.ClearAxes ();
			Physics.Reset ();
		}

		/// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes, then the scene's builder runs.</summary>
		public static void LoadSceneNow (string name)
		{
			if (!sceneBuilders.TryGetValue (name, out var build)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (var go in scene.ToList ())
				if (go.transform.parent == null && !go.keptOnLoad && !go.destroyed) DestroyNow (go);
			activeScene = name;
			activeSceneIndex = sceneOrder.IndexOf (name);
			Time.timeSinceLevelLoad = 0;
			Build (build);
		}

		/// <summary>Runs code that creates objects, then wakes them all at once, as a scene load does.</summary>
		public static void Build (Action build)
		{
			suspended++;
			try { Guard ("scene build", build); }
			finally { suspended--; }
			if (suspended == 0) {
				var roots = suspendedRoots.ToList ();
				suspendedRoots.Clear ();
				foreach (var go in roots) Activate (go);
			}
		}

		public static void Frames (int n) { for (int i = 0; i < n; i++) Frame (); }
		public static void Seconds (float s) { Frames (Mathf.CeilToInt (s / FrameTime - 1e-4f)); }

		public static void Frame ()
		{
			// Each frame moves the clock forward by exactly FrameTime, scaled by timeScale, so
			// every run advances the same way; in Unity the length of a frame follows the real
			// time that passed.
			Time.BeginFrame (FrameTime);
			foreach (var b in Behaviours ().Where (b => !b.started).ToList ()) RunStart (b);
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast ("FixedUpdate");
				Physics.Step (Time.fixedDeltaTime);
				Time.inFixedStep = false;
				Resume (c => c.waitingFor is WaitForFixedUpdate);
			}
			Broadcast ("Update");
			NavMeshAgent.StepAll (Time.deltaTime);
			RunInvokes ();
			Resume (c => c.Ready ());
			var calls = hostCalls.ToList ();
			hostCalls.Clear ();
			foreach (var call in calls) Guard ("call", call);
			Broadcast ("LateUpdate");
			Cull ();
			// OnGUI is sent once per frame here, whereas Unity calls it at least twice per frame,
			// once for layout and once for repaint, and again for each input event.
			Broadcast ("OnGUI");
			Resume (c => c.waitingFor is WaitForEndOfFrame);
			foreach (var d in destroys.Where (d => d.Value <= Time.time + 1e-5f).ToList ()) {
				destroys.Remove (d);
				if (d.Key) DestroyNow (d.Key);
			}
			foreach (var op in loads.ToList ()) op.Advance ();
			Input.EndFrame ();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadSceneNow (name);
				foreach (var op in loads.ToList ()) op.Finish ();
				loads.Clear ();
			}
		}

		static readonly HashSet<Renderer> seen = new HashSet<Renderer> ();
		/// <summary>Sends OnBecameVisible / OnBecameInvisible to the scripts of each renderer whose visibility changed.</summary>
		static void Cull ()
		{
			seen.RemoveWhere (r => r.destroyed || r.gameObject.destroyed);
			foreach (var r in scene.Where (g => !g.destroyed).SelectMany (g => g.components.OfType<Renderer> ()).ToList ()) {
				bool visible = r.isVisible;
				if (visible == seen.Contains (r)) continue;
				if (visible) seen.Add (r); else seen.Remove (r);
				foreach (var c in r.gameObject.components.ToList ())
					if (c is MonoBehaviour b && !b.destroyed && b.awoken) Call (b, visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		// ---- scene objects and lifecycle ----

		internal static void Register (GameObject go)
		{
			scene.Add (go);
			if (suspended > 0) suspendedRoots.Add (go);
		}
		internal static IEnumerable<GameObject> SceneObjects () { return scene.Where (g => !g.destroyed).ToList (); }
		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			foreach (var go in scene.ToList ())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components.ToList ())
						if (c is MonoBehaviour b && !b.destroyed && b.awoken && b.enabled) yield return b;
		}
		/// <summary>Sends a frame message to every running script.</summary>
		static void Broadcast (string message)
		{
			foreach (var b in Behaviours ().ToList ()) if (Runs (b)) Call (b, message);
		}
		static bool Runs (MonoBehaviour b) { return !b.destroyed && b.enabled && b.started && b.gameObject.activeInHierarchy; }
		static void RunStart (MonoBehaviour b)
		{
			if (b.started || !b.enabled || b.destroyed || !b.gameObject.activeInHierarchy || Doomed (b)) return;
			b.started = true;
			Call (b, "Start");
		}
		/// <summary>Whether the script or an object above it is to be destroyed at the end of this frame: it then gets no Start.</summary>
		static bool Doomed (MonoBehaviour b)
		{
			if (b.doomed) return true;
			for (var t = b.transform; t != null; t = t.parent) if (t.gameObject.doomed) return true;
			return false;
		}
		static bool Live (GameObject go) { return !go.isAsset && !go.destroyed && suspended == 0 && go.activeInHierarchy; }

		static void Activate (GameObject root)
		{
			if (!Live (root)) return;
			foreach (var go in root.SelfAndDescendants (false).ToList ())
				foreach (var c in go.components.ToList ())
					if (c is MonoBehaviour b) Wake (b);
		}
		static void Wake (MonoBehaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy) {
				b.enableSent = true;
				Call (b, "OnEnable");
			}
		}
		static void Sleep (MonoBehaviour b)
		{
			if (!b.enableSent) return;
			b.enableSent = false;
			Call (b, "OnDisable");
		}

		internal static void Added (Component c)
		{
			if (c is MonoBehaviour b && Live (c.gameObject)) Wake (b);
		}
		internal static void EnabledChanged (Behaviour c)
		{
			if (!(c is MonoBehaviour b) || !b.awoken || !Live (c.gameObject)) return;
			if (b.enabled) Wake (b); else Sleep (b);
		}
		internal static void ActiveChanged (GameObject go, bool was)
		{
			if (go.isAsset || suspended > 0) return;
			bool now = go.activeInHierarchy;
			if (now && !was) Activate (go);
			else if (!now && was)
				foreach (var g in go.SelfAndDescendants (true).ToList ()) {
					coroutines.RemoveAll (c => c.owner.gameObject == g);
					foreach (var c in g.components.ToList ())
						if (c is MonoBehaviour b) Sleep (b);
				}
		}

		internal static void ScheduleDestroy (Object obj, float delay)
		{
			if (delay <= 0) obj.doomed = true;
			destroys.Add (new KeyValuePair<Object, float> (obj, Time.time + delay));
		}
		internal static void DestroyNow (Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				foreach (var child in go.transform.children.ToList ()) DestroyNow (child.gameObject);
				bool active = go.activeInHierarchy && !go.isAsset;
				foreach (var c in go.components.ToList ()) {
					if (c is MonoBehaviour b && active) Sleep (b);
					if (c is MonoBehaviour d && d.awoken) Call (d, "OnDestroy");
				}
				foreach (var c in go.components) Forget (c);
				go.transform.SetParentQuiet (null);
				go.destroyed = true;
				scene.Remove (go);
			} else if (obj is Component c && !(c is Transform)) {
				if (c is MonoBehaviour b) {
					if (c.gameObject.activeInHierarchy) Sleep (b);
					if (b.awoken) Call (b, "OnDestroy");
				}
				Forget (c);
				c.gameObject.components.Remove (c);
			} else if (!(obj is Component))
				obj.destroyed = true;
		}
		static void Forget (Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b) {
				coroutines.RemoveAll (r => r.owner == b);
				invokes.RemoveAll (i => i.owner == b);
			}
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		public static MethodInfo Find (Type type, string name, int args)
		{
			if (methods.TryGetValue ((type, name, args), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args);
			if (m == null && args == 1) m = Find (type, name, 0);
			return methods [(type, name, args)] = m;
		}
		/// <summary>Calls a method by name, public or not, as the engine calls its messages; an exception is logged once and the run goes on.</summary>
		public static object Call (object target, string name, params object[] args)
		{
			var m = Find (target.GetType (), name, args.Length);
			if (m == null) return null;
			object result = null;
			Guard (target.GetType ().Name + "." + name, () => result = m.Invoke (target, m.GetParameters ().Length == 0 ? null : args));
			return result;
		}
		internal static bool Send (GameObject go, string name, object arg)
		{
			bool any = false;
			foreach (var c in go.components.ToList ())
				if (c is MonoBehaviour b && !b.destroyed && Find (b.GetType (), name, 1) != null) {
					any = true;
					Call (b, name, arg);
				}
			return any;
		}
		static void Guard (string where, Action action)
		{
			try { action (); }
			catch (Exception e) {
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				string line = e.GetType ().Name + ": " + e.Message + " (in " + where + ")";
				// An exception with the same type, message and place is written to standard output
				// only the first time it happens, whereas Unity logs every occurrence to its
				// console.
				if (reported.Add (line)) Console.WriteLine (line);
			}
		}

		// ---- Invoke and coroutines ----

		class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }
		internal static void AddInvoke (MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add (new Invocation { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
		}
		internal static void CancelInvoke (MonoBehaviour owner, string method = null) { invokes.RemoveAll (i => i.owner == owner && (method == null || i.method == method)); }
		static void RunInvokes ()
		{
			foreach (var i in invokes.Where (i => i.due <= Time.time + 1e-5f).OrderBy (i => i.due).ToList ()) {
				if (!invokes.Contains (i)) continue;
				if (i.repeat > 0) i.due += i.repeat; else invokes.Remove (i);
				if (!i.owner.destroyed && i.owner.gameObject.activeInHierarchy) Call (i.owner, i.method);
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			// No check is made that the owner's object is active; Unity refuses to start a
			// coroutine on an inactive object and logs an error instead.
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Step (c);
			return c;
		}
		internal static void StopCoroutines (MonoBehaviour owner)
		{
			foreach (var c in coroutines.Where (c => c.owner == owner).ToList ()) { c.done = true; coroutines.Remove (c); }
		}
		static void Resume (Func<Coroutine, bool> ready)
		{
			foreach (var c in coroutines.ToList ())
				if (!c.done && coroutines.Contains (c) && ready (c)) Step (c);
		}
		static void Step (Coroutine c)
		{
			bool more = false;
			Guard (c.owner.GetType ().Name + " coroutine", () => more = c.routine.MoveNext ());
			if (!more || c.owner.destroyed) {
				c.done = true;
				coroutines.Remove (c);
				return;
			}
			object y = c.routine.Current;
			if (y is IEnumerator nested) y = StartCoroutine (c.owner, nested);
			c.waitingFor = y;
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		// ---- scenes ----

		internal static void RequestScene (string name, AsyncOperation op)
		{
			if (!sceneBuilders.ContainsKey (name)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			if (op == null) pendingScene = name;
			else { op.sceneName = name; loads.Add (op); }
		}
		internal static void AsyncReady (AsyncOperation op) { pendingScene = op.sceneName; }

		// ---- prefabs and Instantiate ----

		internal static GameObject Prefab (string path)
		{
			if (prefabs.TryGetValue (path, out var p) && p) return p;
			buildingAssets++;
			try {
				// A path with no registered builder gets an empty object named after the last part
				// of the path, so 'Prefabs/Enemy' gives 'Enemy'; Unity's Resources.Load returns
				// null for a path it can't find.
				p = prefabBuilders.TryGetValue (path, out var build) ? build () : new GameObject (path.Substring (path.LastIndexOf ('/') + 1));
			} finally { buildingAssets--; }
			return prefabs [path] = p;
		}

		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (original == null) throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				var copy = original.Copy ();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object> ();
			var root = CloneTree (source, map);
			foreach (var pair in map.ToList ())
				if (pair.Key is Component from && !(from is Transform)) CopyFields (from, (Component)pair.Value, map);
			root.name = source.name + "(Clone)";
			if (parent != null) root.transform.SetParent (parent, false);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			if (!root.isAsset) {
				if (suspended > 0) suspendedRoots.Add (root); else Activate (root);
			}
			return map [original];
		}
		static GameObject CloneTree (GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject (source.name) { tag = source.tag, layer = source.layer, hideFlags = source.hideFlags };
			if (!source.activeSelf) go.SetActiveQuiet (false);
			if (suspended > 0) suspendedRoots.Remove (go);
			map [source] = go;
			if (source.transform is RectTransform rect) go.AddComponent<RectTransform> ().sizeDelta = rect.sizeDelta;
			var t = go.transform;
			map [source.transform] = t;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (var c in source.components.Where (c => !(c is Transform) && !c.destroyed)) {
				var copy = (Component)Activator.CreateInstance (c.GetType (), true);
				copy.Attach (go);
				go.components.Add (copy);
				map [c] = copy;
			}
			foreach (var child in source.transform.children)
				CloneTree (child.gameObject, map).transform.SetParentQuiet (t);
			return go;
		}
		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType ().Namespace?.StartsWith ("UnityEngine") == true;
			if (from is Behaviour b) ((Behaviour)to).SetEnabledQuiet (b.enabled);
			for (var t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engineType && !(f.IsPublic || f.IsDefined (typeof (SerializeField), true))) continue;
					if (!engineType && !Serializable (f.FieldType)) continue;
					f.SetValue (to, Remap (f.GetValue (from), map, 0));
				}
		}
		static bool Serializable (Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof (string) || typeof (Object).IsAssignableFrom (t)) return true;
			if (t.IsArray) return Serializable (t.GetElementType ());
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) return Serializable (t.GetGenericArguments () [0]);
			return t.Namespace == "UnityEngine" && t.IsValueType || t.IsDefined (typeof (SerializableAttribute), false);
		}
		static object Remap (object value, Dictionary<Object, Object> map, int depth)
		{
			if (value is Object o) return map.TryGetValue (o, out var n) ? n : o;
			if (value is Array a) {
				var copy = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue (Remap (a.GetValue (i), map, depth), i);
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				var copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (var item in list) copy.Add (Remap (item, map, depth));
				return copy;
			}
			if (value is IDictionary dict) {
				var copy = (IDictionary)Activator.CreateInstance (value.GetType ());
				foreach (DictionaryEntry e in dict) copy [e.Key] = Remap (e.Value, map, depth);
				return copy;
			}
			if (value != null && !value.GetType ().IsValueType && !(value is string) && value.GetType ().IsDefined (typeof (SerializableAttribute), false) && depth < 7) {
				var copy = Activator.CreateInstance (value.GetType (), true);
				foreach (var f in value.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue (copy, Remap (f.GetValue (value), map, depth + 1));
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1;
		static float frameDelta;
		internal static bool inFixedStep;

		internal static void BeginFrame (float step)
		{
			unscaledTime += step;
			frameDelta = step * timeScale;
			time += frameDelta;
			timeSinceLevelLoad += frameDelta;
		}
		internal static void Reset ()
		{
			time = unscaledTime = timeSinceLevelLoad = frameDelta = 0;
			timeScale = 1;
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;

		internal bool Ready ()
		{
			switch (waitingFor) {
			case null: return true;
			case WaitForSeconds _: return Time.time + 1e-5f >= resumeAt;
			case AsyncOperation op: return op.isDone;
			case Coroutine c: return c.done;
			case WaitForEndOfFrame _: case WaitForFixedUpdate _: return false;
			default: return true;
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public bool allowSceneActivation { get; set; } = true;

		internal void Advance ()
		{
			// Progress climbs by a fixed 0.1 per frame up to 0.9, and then, while
			// allowSceneActivation is true, the scene is queued and loads at the end of that same
			// frame; in Unity progress follows the actual loading work.
			if (progress < 0.9f) progress = Math.Min (0.9f, progress + 0.1f);
			else if (allowSceneActivation) Engine.AsyncReady (this);
		}
		internal void Finish () { progress = 1; isDone = true; }
	}
}
