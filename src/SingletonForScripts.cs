/*
 * Instance returns the cached T, else one found in the scene, else one on a new hidden Temp
 * object. Awake claims only an empty slot and leaves duplicates alive.
 */
using UnityEngine;

public class SingletonForScripts<T> : MonoBehaviour where T : Component
{
	private static T _instance;
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof (T)) as T;
				if (_instance == null)
				{
					_instance = new GameObject() { name = "Temp", hideFlags = HideFlags.HideAndDontSave }.AddComponent(typeof (T)) as T;
				}
			}
			return _instance;
		}
	}
	
	public virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
	}
}
