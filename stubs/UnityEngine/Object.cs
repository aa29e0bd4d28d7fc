// Stand-in for the Unity engine (UnityEngine.Object): the base of every engine object. A destroyed
// object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed, doomed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }

		internal Object Copy ()
		{
			var o = (Object)MemberwiseClone ();
			o.id = ++nextId;
			o.destroyed = o.doomed = false;
			return o;
		}

		public int GetInstanceID () { return id; }
		public override int GetHashCode () { return id; }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }

		public static Object Instantiate (Object original) { return Engine.Clone (original, null, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Clone (original, position, rotation, null); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Clone (original, null, null, null); }
		public static T Instantiate<T> (T original, Transform parent) where T : Object { return (T)Engine.Clone (original, null, null, parent); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone (original, position, rotation, null); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) { if (obj) Engine.ScheduleDestroy (obj, t); }
		public static void DestroyObject (Object obj) { Destroy (obj, 0f); }
		public static void DontDestroyOnLoad (Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object's root is marked here, unlike Unity, which applies DontDestroyOnLoad
			// only to root objects and warns for any other.
			if (go) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static T[] FindObjectsOfType<T> () where T : Object { return FindObjectsOfType (typeof (T)).Cast<T> ().ToArray (); }
		public static Object[] FindObjectsOfType (Type type)
		{
			var found = new List<Object> ();
			foreach (var go in Engine.SceneObjects ()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType (go)) found.Add (go);
				foreach (var c in go.components)
					if (type.IsInstanceOfType (c) && !c.destroyed && (!(c is Behaviour b) || b.enabled)) found.Add (c);
			}
			var typed = (Object[])Array.CreateInstance (type, found.Count);
			found.CopyTo (typed);
			return typed;
		}
	}
}
