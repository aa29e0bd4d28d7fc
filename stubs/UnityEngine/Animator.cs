// Stand-in for the Unity engine's Animator: it keeps its parameters and stays in its Idle state.
// There are no clips: animation events and state-machine callbacks are fired by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public class RuntimeAnimatorController : Object { }
	public class Avatar : Object { }

	/// <summary>The legacy animation component: only switched on and off.</summary>
	public class Animation : Behaviour { }

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName (string name) { return stateName == name; }
	}

	public class Animator : Behaviour
	{
		Dictionary<int, object> parameters = new Dictionary<int, object> ();
		string state = "Idle";
		public float speed { get; set; } = 1;
		public bool applyRootMotion { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; } = new Avatar ();

		public static int StringToHash (string name)
		{
			unchecked {
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}
		void Set (string name, object value)
		{
			parameters [StringToHash (name)] = value;
		}
		T Get<T> (int id) { return parameters.TryGetValue (id, out var v) && v is T t ? t : default (T); }

		public void SetBool (string name, bool value) { Set (name, value); }
		public bool GetBool (string name) { return Get<bool> (StringToHash (name)); }
		public void SetFloat (string name, float value) { Set (name, value); }
		public float GetFloat (string name) { return Get<float> (StringToHash (name)); }
		public void SetInteger (string name, int value) { Set (name, value); }
		public int GetInteger (string name) { return Get<int> (StringToHash (name)); }
		public void SetTrigger (string name) { Set (name, true); }
		public void ResetTrigger (string name) { Set (name, false); }

		/// <summary>
		/// Always reports Idle, whatever parameters were set, while Unity reports the state being
		/// played.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { stateName = state }; }
		/// <summary>
		/// Gives false for every state here, while Unity says whether the layer holds that state.
		/// </summary>
		public bool HasState (int layerIndex, int stateID) { return false; }
		/// <summary>
		/// Gives -1 for every name, while Unity gives -1 only for a layer that does not exist.
		/// </summary>
		public int GetLayerIndex (string layerName) { return -1; }

		public void SetIKPositionWeight (AvatarIKGoal goal, float value) { }
		public void SetIKRotationWeight (AvatarIKGoal goal, float value) { }
		public void SetIKPosition (AvatarIKGoal goal, Vector3 position) { }
		public void SetIKRotation (AvatarIKGoal goal, Quaternion rotation) { }
	}
}
