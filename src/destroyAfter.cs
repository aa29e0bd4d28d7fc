using UnityEngine;

public class destroyAfter : MonoBehaviour {
    public float secondsToDestroy;
	// Use this for initialization
	void Start () {
        // Removes the whole GameObject secondsToDestroy seconds after Start. A value of 0 removes
        // it at the end of the frame.
        Destroy(gameObject, secondsToDestroy);
	}
}
