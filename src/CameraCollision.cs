using UnityEngine;

public class CameraCollision : MonoBehaviour {
    bool moveCamera;
    float targetDistance;
    
    // Use this for initialization
    void Start () {
        targetDistance = References.Instance.smooth_follow.distance;
        moveCamera = false;
    }

    /// <summary>
    /// A Building trigger eases the follow distance toward 3, and leaving it eases it back to 8.
    /// Easing stops 10 s after the last enter or exit, even if the camera is still inside.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Building") {
            targetDistance = 3f;
            moveCamera = true;
            CancelInvoke("resetMoveCamera");
            Invoke("resetMoveCamera", 10f);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Building")
        {
            targetDistance = 8f;
            moveCamera = true;
            CancelInvoke("resetMoveCamera");
            Invoke("resetMoveCamera", 10f);
        }
    }

    void resetMoveCamera()
    {
        moveCamera = false;
    }
    
    // Update is called once per frame
    void Update () {
        if (moveCamera)
        {
            // The factor is deltaTime, so at 60 fps each frame closes about 1/60 of the remaining
            // gap.
            References.Instance.smooth_follow.distance = Mathf.Lerp(References.Instance.smooth_follow.distance, targetDistance, Time.deltaTime*1f);
        }
    }
}
