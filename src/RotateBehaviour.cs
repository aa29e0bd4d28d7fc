using UnityEngine;

public class RotateBehaviour : MonoBehaviour {
	public Vector3 RotationAmount;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// RotationAmount is degrees per second. For example, (0, 90, 0) gives a quarter turn each
		// second.
		transform.Rotate(RotationAmount*Time.deltaTime);
	}
}
