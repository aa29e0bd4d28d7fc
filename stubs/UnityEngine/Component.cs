// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: what a script on a
// GameObject can reach, Invoke and coroutines.
using System;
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
		public bool CompareTag (string t) { return owner.tag == t; }

		public Component GetComponent (Type type) { return owner.GetComponent (type); }
		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public Component GetComponent (string type) { return owner.GetComponent (type); }
		public T[] GetComponents<T> () { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T> (); }
		public T GetComponentInChildren<T> (bool includeInactive) { return owner.GetComponentInChildren<T> (includeInactive); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return owner.GetComponentsInChildren<T> (includeInactive); }
		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T> (); }
		public T[] GetComponentsInParent<T> () { return owner.GetComponentsInParent<T> (); }
		public void SendMessage (string methodName) { owner.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { owner.SendMessage (methodName, value); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { owner.SendMessage (methodName, value, options); }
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
		public void CancelInvoke () { Engine.CancelInvoke (this, null); }
		public void CancelInvoke (string methodName) { Engine.CancelInvoke (this, methodName); }
		public bool IsInvoking (string methodName) { return Engine.IsInvoking (this, methodName); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine, null); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value)
		{
			var routine = (IEnumerator)Engine.Call (this, methodName, value == null ? new object[0] : new[] { value });
			return routine == null ? null : Engine.StartCoroutine (this, routine, methodName);
		}
		public void StopCoroutine (IEnumerator routine) { Engine.StopCoroutines (this, c => c.routine == routine); }
		public void StopCoroutine (Coroutine routine) { Engine.StopCoroutines (this, c => c == routine); }
		public void StopCoroutine (string methodName) { Engine.StopCoroutines (this, c => c.methodName == methodName); }
		public void StopAllCoroutines () { Engine.StopCoroutines (this, c => true); }

		public static void print (object message) { Debug.Log (message); }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T> () where T : ScriptableObject { return (T)Activator.CreateInstance (typeof (T), true); }
	}
}
