// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: what a script on a
// GameObject can reach, Invoke and coroutines.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;
		internal void Attach (GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		/// <summary>
		/// Tags are compared as plain strings, so a tag that is not defined simply gives false;
		/// Unity reports an error when asked to compare with an undefined tag.
		/// </summary>
		public bool CompareTag (string t) { return owner.tag == t; }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T[] GetComponents<T> () { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T> (); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged (this);
			}
		}
		internal void SetEnabledQuiet (bool value) { isEnabled = value; }
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableSent;

		public void Invoke (string methodName, float time) { Engine.AddInvoke (this, methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.AddInvoke (this, methodName, time, repeatRate); }
		public void CancelInvoke () { Engine.CancelInvoke (this); }
		public void CancelInvoke (string methodName) { Engine.CancelInvoke (this, methodName); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
		public void StopAllCoroutines () { Engine.StopCoroutines (this); }

		public static void print (object message) { Debug.Log (message); }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class ScriptableObject : Object { }
}
