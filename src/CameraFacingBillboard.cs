/*
 * Turns this object every frame to face the same way as m_Camera, with the camera's up direction,
 * so a billboard always lies flat toward the view.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    public Camera m_Camera;

    void Update()
    {
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
            m_Camera.transform.rotation * Vector3.up);

    }
}
