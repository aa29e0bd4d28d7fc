// The engine's part: registers the scenes and prefabs, then runs the commands of DESIGN.md -
// scenes, frames, UI calls, animation states, input, placing objects, setting and showing values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Play
{
	public class Host
	{
		/// <summary>
		/// Types named in commands (state behaviours, and static owners for set and show) are
		/// looked up by full name only in the assembly that declares MenuManager.
		/// </summary>
		static readonly Assembly game = typeof (MenuManager).Assembly;
		/// <summary>
		/// Holds one behaviour instance per animator and class name, reused by later state
		/// commands, so fields set on enter are still there on exit.
		/// </summary>
		readonly Dictionary<(Animator, string), StateMachineBehaviour> states = new Dictionary<(Animator, string), StateMachineBehaviour> ();
		/// <summary>
		/// Set when a call or state command queues work. Flush clears it and runs a single frame
		/// for a whole run of consecutive queued commands.
		/// </summary>
		bool callsWaiting;

		public Host ()
		{
			Engine.Reset ();
			Scenes.Register ();
		}

		/// <summary>Runs one command line; an unknown command or object prints one line and the run goes on.</summary>
		public void Execute (string line)
		{
			// Everything after '#' is dropped, so "frames 3 # wait" becomes the words "frames" and
			// "3".
			int hash = line.IndexOf ('#');
			if (hash >= 0) line = line.Substring (0, hash);
			var words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			// Any other command first runs the frame for queued work. After "call A x", "call B
			// y", "show A", both calls happen in one frame before show reads values.
			if (words [0] != "call" && words [0] != "state") Flush ();
			Console.WriteLine ("> " + string.Join (" ", words));
			try {
				Run (words [0], words.Skip (1).ToArray ());
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException || e is InvalidCastException) {
				Console.WriteLine ("Bad arguments for " + words [0] + ": " + e.Message);
			}
		}

		/// <summary>Runs the frame in which the calls given since the last frame happen; consecutive calls share one frame.</summary>
		public void Flush ()
		{
			if (!callsWaiting) return;
			callsWaiting = false;
			Engine.Frame ();
		}

		void Run (string command, string[] args)
		{
			switch (command) {
			// Scene names may contain spaces, so all arguments are joined back together.
			case "scene": Engine.LoadSceneNow (string.Join (" ", args)); break;
			case "frames": Engine.Frames (int.Parse (args [0], CultureInfo.InvariantCulture)); break;
			case "seconds": Engine.Seconds (float.Parse (args [0], CultureInfo.InvariantCulture)); break;
			// The object and method are resolved only when the queued action runs, so lookup
			// messages appear during the later frame.
			case "call": Engine.CallNextFrame (() => Call (args [0], args [1], args.Skip (2).ToArray ())); callsWaiting = true; break;
			case "state": State (args [0], args [1], args [2]); break;
			// The last word is the value and the rest is the axis name, so "axis Mouse X 0.5" sets
			// "Mouse X" to 0.5. With no arguments, args[-1] throws IndexOutOfRangeException, which
			// Execute reports.
			case "axis": Input.SetAxis (string.Join (" ", args.Take (args.Length - 1)), Number (args [args.Length - 1])); break;
			// Button, key and touch each run their own frame at once, so the input is seen in a
			// frame after any queued calls.
			case "button": Input.PressButton (args [0]); Engine.Frame (); break;
			case "key": Input.PressKey (args [0]); Engine.Frame (); break;
			case "touch": Input.AddTouch (float.Parse (args [0], CultureInfo.InvariantCulture), float.Parse (args [1], CultureInfo.InvariantCulture)); Engine.Frame (); break;
			case "move": Move (args [0], new Vector3 (Number (args [1]), Number (args [2]), Number (args [3]))); break;
			case "set": Set (args [0], string.Join (" ", args.Skip (1))); break;
			case "show": Show (args [0], args.Skip (1).ToArray ()); break;
			case "find": Console.WriteLine ("[find] " + string.Join (" ", args) + ": " + string.Join (", ", GameObject.FindGameObjectsWithTag (string.Join (" ", args)).Select (g => g.name))); break;
			case "prefs": foreach (var p in PlayerPrefs.All ()) Console.WriteLine ("[prefs] " + p.Key + " = " + p.Value); break;
			default: Console.WriteLine ("Unknown command: " + command); break;
			}
		}

		/// <summary>
		/// Parsing uses the invariant culture, so "0.5" reads the same under any system locale.
		/// </summary>
		static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

		/// <summary>The active object named (with or without "(Clone)") or tagged so.</summary>
		public static GameObject Find (string name)
		{
			// Lookup order: an exact name, then the name with "(Clone)", then GameObject.Find
			// (which also takes "Parent/Child" paths), then a tag. The first hit wins.
			var all = Object.FindObjectsOfType<GameObject> ();
			return all.FirstOrDefault (g => g.name == name) ?? all.FirstOrDefault (g => g.name == name + "(Clone)")
				?? GameObject.Find (name) ?? all.FirstOrDefault (g => g.CompareTag (name));
		}
		/// <summary>
		/// Prints the miss and returns null; every caller simply stops when it gets null.
		/// </summary>
		static GameObject Require (string name)
		{
			var go = Find (name);
			if (go == null) Console.WriteLine ("No active object named or tagged " + name);
			return go;
		}

		void Call (string objectName, string method, string[] args)
		{
			var go = Require (objectName);
			if (go == null) return;
			bool any = false;
			// Every component with a matching method is called, so one command may invoke several
			// components. Arguments are converted separately for each method's parameter types.
			foreach (var c in go.GetComponents<Component> ()) {
				var m = Engine.Find (c.GetType (), method, args.Length);
				// Only methods taking exactly as many parameters as words were given are used.
				if (m == null || m.GetParameters ().Length != args.Length) continue;
				any = true;
				var values = m.GetParameters ().Select ((p, i) => Convert (args [i], p.ParameterType)).ToArray ();
				Console.WriteLine ("[call] " + go.name + " " + c.GetType ().Name + "." + method + "(" + string.Join (", ", args) + ")");
				Engine.Call (c, method, values);
			}
			if (!any) Console.WriteLine (go.name + " has no method " + method + " taking " + args.Length + " argument(s)");
		}

		void State (string objectName, string className, string phase)
		{
			var go = Require (objectName);
			if (go == null) return;
			// An Animator on the object itself is preferred; otherwise the first one among its
			// children is used.
			var animator = go.GetComponent<Animator> () ?? go.GetComponentInChildren<Animator> ();
			var type = game.GetType (className);
			if (animator == null || type == null || !typeof (StateMachineBehaviour).IsAssignableFrom (type)) {
				Console.WriteLine ("No animator on " + objectName + " or no state behaviour " + className);
				return;
			}
			if (!states.TryGetValue ((animator, className), out var behaviour))
				states [(animator, className)] = behaviour = (StateMachineBehaviour)Activator.CreateInstance (type, true);
			Engine.CallNextFrame (() => {
				// Any phase other than "exit" runs OnStateEnter. Both calls get a default state
				// info and layer 0.
				if (phase == "exit") behaviour.OnStateExit (animator, new AnimatorStateInfo (), 0);
				else behaviour.OnStateEnter (animator, new AnimatorStateInfo (), 0);
			});
			callsWaiting = true;
		}

		void Move (string objectName, Vector3 position)
		{
			var go = Require (objectName);
			if (go != null) go.transform.position = position;
		}

		/// <summary>A member named by "Class.member" (static), "OBJECT.Component.member" or "OBJECT.member".</summary>
		static (object target, MemberInfo member) Member (string path)
		{
			// The last dot separates the member name, so "Player.Health.hp" gives owner
			// "Player.Health" and name "hp".
			int dot = path.LastIndexOf ('.');
			if (dot < 0) return (null, null);
			string owner = path.Substring (0, dot), name = path.Substring (dot + 1);
			var type = game.GetType (owner);
			var member = type == null ? null : MemberOf (type, name, BindingFlags.Static);
			// A static member on a type in the game assembly wins over any object with the same
			// name.
			if (member != null) return (null, member);
			int split = owner.LastIndexOf ('.');
			var go = Find (owner);
			// If the owner is an object, all its components are searched. Otherwise it is split at
			// its last dot into an object and a component type name, so "Player.Health" searches
			// only Player's components whose type name is Health. The first component holding the
			// member wins.
			var components = go != null ? go.GetComponents<Component> ()
				: split < 0 ? new Component[0] : Find (owner.Substring (0, split))?.GetComponents<Component> ().Where (c => c.GetType ().Name == owner.Substring (split + 1)).ToArray () ?? new Component[0];
			foreach (var c in components) {
				member = MemberOf (c.GetType (), name, BindingFlags.Instance);
				if (member != null) return (c, member);
			}
			return (null, null);
		}
		static MemberInfo MemberOf (Type type, string name, BindingFlags kind)
		{
			for (var t = type; t != null; t = t.BaseType) {
				// Walking base types with DeclaredOnly also finds private members of base classes.
				// Only fields and properties count; methods are skipped.
				var m = t.GetMember (name, kind | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x is FieldInfo || x is PropertyInfo);
				if (m != null) return m;
			}
			return null;
		}
		/// <summary>
		/// Relies on MemberOf returning only fields and properties.
		/// </summary>
		static Type TypeOf (MemberInfo m) { return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType; }
		static object Get (object target, MemberInfo m) { return m is FieldInfo f ? f.GetValue (target) : ((PropertyInfo)m).GetValue (target); }

		static void Set (string path, string value)
		{
			var (target, member) = Member (path);
			if (member == null) { Console.WriteLine ("No member " + path); return; }
			// A value that cannot be converted throws here, and Execute reports it.
			object v = Convert (value, TypeOf (member));
			if (member is FieldInfo f) f.SetValue (target, v); else ((PropertyInfo)member).SetValue (target, v);
		}

		static void Show (string what, string[] members)
		{
			var type = game.GetType (what);
			// A name that is both a type and an active object is treated as the object. With no
			// members listed, only public static fields are shown, not properties.
			if (type != null && Find (what) == null) {
				var names = members.Length > 0 ? members : type.GetFields (BindingFlags.Static | BindingFlags.Public).Select (f => f.Name).ToArray ();
				foreach (var n in names) {
					var m = MemberOf (type, n, BindingFlags.Static);
					Console.WriteLine ("[show] " + what + "." + n + " = " + (m == null ? "(no such member)" : Text (Get (null, m))));
				}
				return;
			}
			var go = Require (what);
			if (go == null) return;
			if (members.Length == 0) {
				Console.WriteLine ("[show] " + go.name + " active=" + go.activeInHierarchy + " tag=" + go.tag + " position=" + go.transform.position
					+ " components: " + string.Join (", ", go.GetComponents<Component> ().Select (c => c.GetType ().Name)));
				return;
			}
			foreach (var path in members) {
				// The object's actual name is put in front, so "show Player Health.hp" resolves
				// Health on Player through Member.
				var (target, member) = Member (go.name + "." + path);
				Console.WriteLine ("[show] " + go.name + "." + path + " = " + (member == null ? "(no such member)" : Text (Get (target, member))));
			}
		}
		static string Text (object v)
		{
			// Arrays print element by element, recursively, e.g. "[1, 2]".
			if (v is Array a) return "[" + string.Join (", ", a.Cast<object> ().Select (Text)) + "]";
			// Unity's Object truth test makes a destroyed object print as "null".
			if (v is Object o) return o ? o.name : "null";
			return v == null ? "null" : System.Convert.ToString (v, CultureInfo.InvariantCulture);
		}

		/// <summary>A command word as a value of the parameter's type: numbers, true/false, enum names, object names.</summary>
		static object Convert (string s, Type type)
		{
			if (type == typeof (string)) return s;
			// Enum names match case-insensitively.
			if (type.IsEnum) return Enum.Parse (type, s, true);
			if (type == typeof (bool)) return bool.Parse (s);
			if (type == typeof (GameObject)) return Find (s);
			// For a component parameter, the word names the object whose component is taken. The
			// result is null if the object or the component is missing.
			if (typeof (Component).IsAssignableFrom (type)) return Find (s)?.GetComponent (type);
			// Every other type goes through ChangeType with the invariant culture, e.g. "3" to
			// int.
			return System.Convert.ChangeType (s, type, CultureInfo.InvariantCulture);
		}
	}
}
