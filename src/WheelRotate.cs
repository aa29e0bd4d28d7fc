/*
 * Spins a wheel 100 degrees about its local x axis each frame. In scene index 2 it looks for a
 * CarMove on a parent and spins only while that car is not stopped; in other scenes, or with no
 * CarMove found, it always spins.
 */
using UnityEngine;

public class WheelRotate : MonoBehaviour {
    Rigidbody rig;
    CarMove move;
	// Use this for initialization
	void Start () {
        rig = GetComponentInParent<Rigidbody>();

        if (Application.loadedLevel == 2)
        {
            move = GetComponentInParent<CarMove>();
        }
    }

    // Update is called once per frame
    void Update () {
        if (move)
        {
            if (!move.StopCar)
            {
                // The step is per frame and not scaled by deltaTime, so the spin rate follows the
                // frame rate.
                transform.Rotate(100, 0, 0);
            }
        }else
        {
            transform.Rotate(100, 0, 0);
        }       
    }
}
