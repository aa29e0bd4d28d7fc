/*
 * Finds the Animator on the object tagged Player at start; upperVal and lowerVal are set in the
 * inspector.
 */
using UnityEngine;

public class CameraDistanceController : MonoBehaviour {
    Animator playerAnim;
    public float upperVal;
    public float lowerVal;

    // Use this for initialization
    void Start () {
        playerAnim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
    }
}
