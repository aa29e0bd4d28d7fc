using UnityEngine;



public class AnimationEvent : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	
	}
		
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Gives animation events that call PlayFxBundle0 a receiver; the call does nothing.
	/// </summary>
	public void PlayFxBundle0()
	{
	}

}
