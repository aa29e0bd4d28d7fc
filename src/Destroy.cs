using UnityEngine;

public class Destroy : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // Removes this GameObject 4 seconds after Start.
        Destroy(gameObject, 4f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
