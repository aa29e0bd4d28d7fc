/*
 * Keeps a UI image pinned over a world-space target on screen each frame and passes that target to
 * the player controller when it is chosen. The marker removes itself once its target is gone.
 */
using System.Runtime.Remoting;
using UnityEngine;
using UnityEngine.UI;

public class ElectricAttakMarkTarget : MonoBehaviour
{

    public Transform tutorial;
    public Transform Target;
    private Vector3 Tposition;
    public Image TargetMarkImage;
    private bool waitingForTarget;
    // Start is called before the first frame update
    void Start()
    {
        TargetMarkImage = GetComponent<Image>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (Target)
        {
            waitingForTarget = false;
            Tposition = Camera.main.WorldToScreenPoint(Target.position);
            // A z of zero or below means the target is behind the camera, so the mark keeps its
            // last position instead of jumping to a mirrored screen point.
            if (Tposition.z > 0)
            {
                TargetMarkImage.rectTransform.position = new Vector3(Tposition.x, Tposition.y, Tposition.z);
            }
        }
        else
        {
            // Target tests false once its object is destroyed, so the marker is removed along with
            // it.
            Destroy(gameObject);
        }
    }

    public void setFinalTarget()
    {
        if (Target == null)
        {
            return;
        }

        Debug.Log("Target Selected");

        References.Instance._playerController.TargetButtonPressed(Target);

    
    }

    public void DestroyObject()
    {
        Debug.Log("Destroy");
        Destroy(gameObject);
    }
}
