using UnityEngine;

/// <summary>
/// Has no effect yet: the collider is fetched and water contacts are detected, but nothing acts on
/// them.
/// </summary>
public class Jet_Ski_Swimmer_Collider_Change : MonoBehaviour
{
    BoxCollider boxCollider;

    // Use this for initialization
    void Start()
    {
        boxCollider = GetComponent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collide)
    {
        if (collide.gameObject.CompareTag("Water"))
        {
        }
    }
}
