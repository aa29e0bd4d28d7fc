/*
 * Collapses a bridge after Health + 1 calls to Break. Destroy drops Parent under physics and
 * shatters the child meshes. It then detaches each child SurfaceMove NPC and gives it Cube's
 * navigation settings. Each NPC falls briefly before it resumes walking.
 */
using UnityEngine;
using System.Collections;

public class BridgeBreak : MonoBehaviour
{

    public GameObject Parent;
    public GameObject Cube;
    public int Health;

    bool isDistroyed;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// With Health 2, the first two calls bring it to 0 and the third collapses the bridge;
    /// isDistroyed makes every later call do nothing.
    /// </summary>
    public void Break()
    {
        if (!isDistroyed)
        {
            if (Health > 0)
            {
                Health--;
            }
            else
            {
                // A negative starting Health also lands here and collapses on the first call.
                Health = 0;
                Destroy();
                isDistroyed = true;
            }
        }

    }

    /// <summary>
    /// The one-argument Destroy calls inside this method resolve to Unity's static Object.Destroy,
    /// not to this parameterless method.
    /// </summary>
    public void Destroy()
    {
        Parent.AddComponent<Rigidbody>();
        Destroy(Parent.GetComponent<BoxCollider>());
        Parent.GetComponent<Rigidbody>().AddForce((-Parent.transform.up) * 20, ForceMode.Impulse);

        foreach (SplitMeshIntoTriangles mesh in gameObject.GetComponentsInChildren<SplitMeshIntoTriangles>())
        {
            mesh.BreakMesh();
        }

        foreach (SurfaceMove m in gameObject.GetComponentsInChildren<SurfaceMove>())
        {
            // Each NPC borrows the NavCube and effectiveHeight of Cube's SurfaceMove, so its
            // random targets come from Cube's area at Cube's height; Cube must carry a
            // SurfaceMove.
            m.NavCube = Cube.GetComponent<SurfaceMove>().NavCube;
            m.target = Cube.transform.position;
            m.effectiveHeight = Cube.GetComponent<SurfaceMove>().effectiveHeight;
            // Unparenting before Parent is destroyed five seconds later keeps the NPCs alive.
            m.gameObject.transform.SetParent(null);
            m.DoRun = true;
            StartCoroutine(Fall(m.gameObject));

        }
        Destroy(Parent.gameObject, 5);
    }

    IEnumerator Fall(GameObject g)
    {

        // The NPC sits on layer 14 only while it falls and is put back on layer 0 at the end.
        g.layer = 14;
        g.AddComponent<Rigidbody>();
        g.GetComponent<Rigidbody>().AddForce(Vector3.down * 8, ForceMode.Impulse);
        g.GetComponent<Rigidbody>().AddForce(Vector3.left * 3, ForceMode.Impulse);
        // After 0.8 seconds the rigidbody is removed and SurfaceMove is restarted, so scripted
        // movement takes over from physics.
        yield return new WaitForSeconds(.8f);
        Destroy(g.GetComponent<Rigidbody>());

        g.GetComponent<SurfaceMove>().enabled = true;
        g.GetComponent<SurfaceMove>().isActive = true;
        g.GetComponent<SurfaceMove>().Start();
        g.layer = 0;
    }


}
