// Stand-in for the Unity engine's GameObject: name, tag, layer, active state, components and the
// scene-wide Find calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keptOnLoad;
		internal bool isAsset;
		bool active = true;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			isAsset = Engine.buildingAssets > 0;
			var t = new Transform ();
			t.Attach (this);
			this.components.Add (t);
			if (!isAsset) Engine.Register (this);
			foreach (var type in components) AddComponent (type);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActiveChanged (this, was);
		}
		internal void SetActiveQuiet (bool value) { active = value; }
		public bool CompareTag (string t) { return tag == t; }

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.m_Type0) == null) AddComponent (r.m_Type0);
			if (type == typeof (RectTransform) && !(transform is RectTransform)) {
				var rect = new RectTransform ();
				rect.Attach (this);
				rect.TakeOver (transform);
				components [0] = rect;
				return rect;
			}
			var c = (Component)Activator.CreateInstance (type, true);
			c.Attach (this);
			components.Add (c);
			Engine.Added (c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		internal IEnumerable<Component> Live () { return components.Where (c => !c.destroyed); }
		public Component GetComponent (Type type) { return Live ().FirstOrDefault (type.IsInstanceOfType); }
		public T GetComponent<T> () { return Live ().OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return Live ().OfType<T> ().ToArray (); }

		internal IEnumerable<GameObject> SelfAndDescendants (bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var child in transform.children.ToList ())
				foreach (var go in child.gameObject.SelfAndDescendants (includeInactive)) yield return go;
		}
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> ()
		{
			return SelfAndDescendants (false).SelectMany (g => g.Live ().OfType<T> ()).ToArray ();
		}
		public T GetComponentInParent<T> ()
		{
			for (var t = transform; t != null; t = t.parent) {
				if (!t.gameObject.activeInHierarchy) continue;
				var c = t.gameObject.GetComponent<T> ();
				if (c != null) return c;
			}
			return default (T);
		}

		public static GameObject Find (string name)
		{
			// Leading and trailing slashes are trimmed, so "/A/B" matches a B under any object
			// named A in this stub, unlike Unity, where a leading slash requires A to be a root
			// object.
			string[] path = name.Trim ('/').Split ('/');
			foreach (var go in Engine.SceneObjects ()) {
				if (!go.activeInHierarchy || go.name != path [path.Length - 1]) continue;
				var t = go.transform;
				bool match = true;
				for (int i = path.Length - 2; i >= 0 && match; i--) {
					t = t.parent;
					match = t != null && t.name == path [i];
				}
				if (match) return go;
			}
			return null;
		}
		public static GameObject FindWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag (tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// Any string is accepted as a tag and an unknown one just gives an empty array in this
			// stub, unlike Unity, which throws for a tag that is not defined.
			return Engine.SceneObjects ().Where (g => g.activeInHierarchy && g.tag == tag).ToArray ();
		}
	}
}
