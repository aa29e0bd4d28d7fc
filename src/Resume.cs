using UnityEngine;

public class Resume : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void resumeGame()
    {
        // Restores normal time flow, undoing any pause that set timeScale to zero.
        Time.timeScale = 1;
    }
}
