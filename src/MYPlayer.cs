/*
 * Drives a Rigidbody from the Vertical and Horizontal input axes. Horizontal input turns the
 * object each frame, and vertical input moves it forward, either by adding force or by setting
 * velocity, as chosen by currentType.
 */
using UnityEngine;

public class MYPlayer : MonoBehaviour
{
    // Start is called before the first frame update

    public float moveSpeed;
    private Rigidbody playerRigidbody;
    public float Gravity;
    public BehaviourType currentType;
    void Start()
    {
        playerRigidbody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        float v = Input.GetAxis("Vertical");
        float h = Input.GetAxis("Horizontal");


        // The rotation is applied every frame without Time.deltaTime, so turning speed depends on
        // frame rate.
        transform.rotation *= Quaternion.Euler(transform.up * h);

        switch (currentType)
        {
            case BehaviourType.Force:
                playerRigidbody.AddForce(transform.forward * v * moveSpeed/2.0f);

                break;
            case BehaviourType.Velocity:
                // Velocity is only set while there is input, so with the axis at zero the body
                // keeps its current velocity.
                if (Mathf.Abs(v) > 0)
                {
                    playerRigidbody.velocity = transform.forward * v / 2.0f * moveSpeed;
                }
                break;
        }
    }

    public enum BehaviourType
    {
        Force,
        Velocity,
    }
}
