/*
 * Spins a wheel mesh to match its WheelCollider and, for objects tagged FW, also turns it by the
 * steer angle.
 */
using UnityEngine;

public class WheelRotate1 : MonoBehaviour {
    public WheelCollider wheel;

    private bool CheckIfFront;
	// Use this for initialization
	void Start () {
		if(this.CompareTag("FW"))
        {
            CheckIfFront = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // rpm/60*360 gives degrees per second: 120 rpm is 720°/s, or 14.4° in a 0.02 s frame.
        transform.Rotate(wheel.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        if (CheckIfFront)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, wheel.steerAngle - transform.localEulerAngles.z, transform.localEulerAngles.z);
        }
	}
}
