using UnityEngine;

public class SelectorTarget : MonoBehaviour
{
    // Start is called before the first frame update
    Transform cam;

    void Start()
    {
        cam = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the selector facing the camera every frame.
        transform.LookAt(cam, Vector3.up);
    }

    public void SelectTarget()
    {
        Debug.Log("Target Selected");

        // Sends the parent object, so this must sit on a child of the target.
        FindObjectOfType<SharkController>().AutoAttack(transform.parent.gameObject);
    }
}
