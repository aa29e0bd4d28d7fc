using UnityEngine;

/// <summary>
/// Shared device values, such as the memory size and shadow support read by ShadowsPerDevice.
/// </summary>
public class StaticVariables : MonoBehaviour
{
    public static int SystemMemorySize;
    public static int videoGraphicsMemorySize;
    public static bool supportShadows;
    public static bool onlyOnce;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
