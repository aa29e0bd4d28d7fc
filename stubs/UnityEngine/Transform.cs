// Stand-in for the Unity engine's Transform: a parent/child hierarchy with real position,
// rotation and scale math.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }
		public Transform root { get { var t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An out-of-range index throws the list's ArgumentOutOfRangeException in this stub, where
		/// Unity throws a UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild (int index) { return children [index]; }

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			if (p == this || (object)p == parentTransform) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			parentTransform?.children.Remove (this);
			parentTransform = p;
			p?.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3 (scale.x / NonZero (ps.x), scale.y / NonZero (ps.y), scale.z / NonZero (ps.z));
			}
			Engine.ActiveChanged (gameObject, was);
		}
		/// <summary>Takes the place of another transform in the hierarchy, as a RectTransform replaces a Transform.</summary>
		internal void TakeOver (Transform old)
		{
			localPosition = old.localPosition;
			localRotation = old.localRotation;
			localScale = old.localScale;
			parentTransform = old.parentTransform;
			if (parentTransform != null) parentTransform.children [parentTransform.children.IndexOf (old)] = this;
			foreach (var c in old.children) { c.parentTransform = this; children.Add (c); }
			old.children.Clear ();
		}
		internal void SetParentQuiet (Transform p)
		{
			parentTransform?.children.Remove (this);
			parentTransform = p;
			p?.children.Add (this);
		}
		static float NonZero (float f) { return Mathf.Abs (f) < 1e-6f ? 1 : f; }
		public void DetachChildren () { foreach (var c in children.ToList ()) c.SetParent (null); }

		public Transform Find (string n)
		{
			Transform t = this;
			foreach (var part in n.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild (string n) { return Find (n); }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation (Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation (Vector3.up, value); } }

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale (localScale, p);
			return parentTransform == null ? v : parentTransform.TransformPoint (v);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 v = (parentTransform == null ? p : parentTransform.InverseTransformPoint (p)) - localPosition;
			v = Quaternion.Inverse (localRotation) * v;
			return new Vector3 (v.x / NonZero (localScale.x), v.y / NonZero (localScale.y), v.z / NonZero (localScale.z));
		}
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

		public void Translate (Vector3 t) { position += TransformDirection (t); }
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }

		public void Rotate (Vector3 euler) { localRotation = localRotation * Quaternion.Euler (euler); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public void LookAt (Transform target) { LookAt (target.position, Vector3.up); }
		public void LookAt (Transform target, Vector3 worldUp) { LookAt (target.position, worldUp); }
		public void LookAt (Vector3 worldPosition) { LookAt (worldPosition, Vector3.up); }
		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation (d, worldUp);
		}
	}
}
