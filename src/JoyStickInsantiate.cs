using UnityEngine;

/// <summary>
/// Only the first touch is read: a joystick is created where it begins and the one tagged "Single
/// Joystick" is removed where it ends.
/// </summary>
public class JoyStickInsantiate : MonoBehaviour
{


    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        { // is at least one finger touching the screen?

			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				// Created at screen pixel coordinates with z 0, so the prefab is expected to sit
				// in screen space.
				Instantiate (Resources.Load ("Single Joystick"),new Vector3(Input.GetTouch (0).position.x,Input.GetTouch (0).position.y,0.0f),Quaternion.identity);
			}
        }
		if (Input.touchCount > 0) { // is at least one finger touching the screen?
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				GameObject obj = GameObject.FindWithTag ("Single Joystick");
				if (obj != null) {

					Destroy (obj.gameObject);
				
				}
			}
		}
    }
}
