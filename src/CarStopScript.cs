using UnityEngine;


public class CarStopScript : MonoBehaviour {

    /// <summary>
    /// This stops a CarMove on the parent, not CarControllerTraffic.
    /// </summary>
    CarMove carMove;
	// Use this for initialization
	void Start () {
        carMove = GetComponentInParent<CarMove>();
	}

    void OnTriggerEnter(Collider collide)
    {
        // A player or enemy entering stops the car, and the player also takes CarHit.
        if (collide.CompareTag("Player"))
        {
            carMove.StopCar = true;
            collide.gameObject.GetComponent<PlayerController>().CarHit();
        }

        if (collide.CompareTag("Enemy"))
        {
            
            carMove.StopCar = true;
        }
    }

    void OnTriggerStay(Collider collide)
    {
        // A player or enemy still inside stops the car again after another one has left.
        if (collide.CompareTag("Player") || collide.CompareTag("Enemy"))
        {
            carMove.StopCar = true;
        }
    }

    void OnTriggerExit(Collider collide)
    {
        // Either tag leaving releases the car; one still inside stops it again in OnTriggerStay.
        if (collide.CompareTag("Player"))
        {
            carMove.StopCar = false;
        }

        if (collide.CompareTag("Enemy"))
        {
            carMove.StopCar = false;
        }
    }
}
