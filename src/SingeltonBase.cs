using UnityEngine;

/// <summary>
/// Singleton base.
/// Use to create singelton classes which persist between scenes
/// Be careful! only use this for managers and menu.
/// If you need to access any game objects in the scene use SingletonForScripts.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : Component
{
	private static T _instance;
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				// Lazily finds an existing instance. If none exists, a hidden GameObject that is
				// not saved is created to host one.
				_instance = FindObjectOfType(typeof (T)) as T;
				if (_instance == null)
				{
					_instance = new GameObject() { hideFlags = HideFlags.HideAndDontSave }.AddComponent(typeof (T)) as T;
				}
			}
			return _instance;
		}
	}
	
	public virtual void Awake()
	{
		// The object is marked persistent even when it is then destroyed as a duplicate.
		DontDestroyOnLoad(gameObject);
		if (_instance == null)
		{
			_instance = this as T;
		} 


		else if (!gameObject.GetComponent<TapdaqManager>())// Destroy Duplicate instances except tapdaq
		{
			Destroy (gameObject);
		}
	}
}
