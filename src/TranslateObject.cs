using UnityEngine;

public class TranslateObject : MonoBehaviour
{

    public Vector3 speed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
