using UnityEngine;

/// <summary>
/// Holds a copy of the renderer colour and writes it back every frame; only FadeOut lowers its
/// alpha.
/// </summary>
public class fadeOutText : MonoBehaviour {
   
	bool fadeIn = false;
	bool fadeOut = false;
	float fadeSpeed = 0.01f;     // fade speed
	float maxAlpha = 1f;        // maximum alpha level
	float minAlpha = 0f;      
	Color color;
	// Use this for initialization

	void Awake() {
		// store renderer color
		color = GetComponent<Renderer>().material.color;
	}

	void Start () {
		fadeOut = true;	
	}
	
	// Update is called once per frame
	void Update () {

		// Writing the stored copy back each frame is what makes alpha changes to it visible.
		GetComponent<Renderer> ().material.color = color;
	}

	void FadeOut(){
		// decrease alpha over time
		color.a -= fadeSpeed; 
	}
}
