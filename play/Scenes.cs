// The scenes and prefabs that the game loads by name, built in code as the editor would have saved
// them: each holds the fewest objects that its scripts need, their inspector fields wired.
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		public static void Register ()
		{
			RegisterMenus ();
			RegisterGameplay ();
		}

		/// <summary>A new object under parent (or at the root), tagged and placed.</summary>
		internal static GameObject Object (string name, Transform parent = null, string tag = null, Vector3? position = null)
		{
			var go = new GameObject (name);
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.SetParent (parent, false);
			if (position.HasValue) go.transform.localPosition = position.Value;
			return go;
		}

		/// <summary>Sets an inspector field, public or [SerializeField] private, by name.</summary>
		internal static T Set<T> (T component, string field, object value) where T : Component
		{
			for (var t = component.GetType (); t != null; t = t.BaseType) {
				var f = t.GetField (field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue (component, value); return component; }
			}
			throw new System.MissingFieldException (component.GetType ().Name, field);
		}
	}
}
