using UnityEngine;

public class RemoveRigidBody : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Strips this object's Rigidbody once, on its first enabled frame.
        Destroy(GetComponent<Rigidbody>());
	}
	
}
