/*
 * Each frame moves a reflection probe to the main camera's position mirrored across y = 0 and
 * re-renders it.
 */
using UnityEngine;

public class RealtimeReflection : MonoBehaviour {

    ReflectionProbe probe;

    void Awake()
    {
        probe = GetComponent<ReflectionProbe>();
    }

    void Update()
    {
        probe.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y*-1, Camera.main.transform.position.z);
                
        probe.RenderProbe();
    }
}
