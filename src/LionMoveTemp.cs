using UnityEngine;

/// <summary>
/// Both callbacks are empty, so attaching this component has no effect at runtime.
/// </summary>
public class LionMoveTemp : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
