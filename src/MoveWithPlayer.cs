using UnityEngine;

/// <summary>
/// Copies the player's position every frame; the player must exist when Start runs.
/// </summary>
public class MoveWithPlayer : MonoBehaviour
{
    GameObject player;
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = player.transform.position;
    }
}
