using UnityEngine;

/// <summary>
/// Every handler is empty, so this component has no effect when attached.
/// </summary>
public class CheckCollision : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
    }
}
