/*
 * Activates groups of scene objects on demand, with one parameterless method per group, each
 * calling SetActive(true) on its field. AIRigEnabled does the same for every entry of AIRig.
 */
using UnityEngine;

public class GameObjectInvoke : MonoBehaviour
{
    public GameObject DynamicObjects1;
    public GameObject DynamicObjects2;
    public GameObject BreakableObjects;
    public GameObject NavMesh1;
    public GameObject NavMesh2;

    public GameObject[] AIRig;

    // Use this for initialization
    void Start()
    {

    }

    void AIRigEnabled()
    {
        // An empty AIRig does nothing. Every element must be assigned, because SetActive is called
        // on each element without a check.
        for (int i = 0; i < AIRig.Length; i++)
        {
            AIRig[i].SetActive(true);
        }
    }

    void NavMesh1Enabled()
    {
        NavMesh1.SetActive(true);
    }

    void NavMesh2Enabled()
    {
        NavMesh2.SetActive(true);
    }

    void DynamicObjects1Func()
    {
        DynamicObjects1.SetActive(true);
    }

    void DynamicObjects2Func()
    {
        DynamicObjects2.SetActive(true);
    }

    void BreakableObjectsFunc()
    {
        BreakableObjects.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
