/*
 * A glass tube that shatters when Break is called: it scores its tag, stops the player's
 * rigidbody, hides its own mesh and pushes the listed Enemies toward the player. The collision
 * handler only logs contacts. NPCMoved is a latch shared across tubes. The first tube to break
 * launches its enemies and then sets the flag on every BreakingTube in the scene, so later breaks
 * shatter without releasing anyone.
 */
using UnityEngine;

public class BreakingTube : MonoBehaviour
{
    public int HitCount;
    public int MaxHit = 1;
    public SurfaceMove[] Enemies;
    bool isHit;

    /// <summary>
    /// It stays public so other tubes can set it, and is hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public bool NPCMoved;



    // Use this for initialization
    void Start()
    {

    }

    void OnCollisionEnter(Collision c)
    {
        Debug.Log("Breaking Glass: " + c.gameObject.name);
        // isHit is never set in this class, so every contact from the player or a MoverBullet
        // holder logs its speed.
        if (c.gameObject.CompareTag("Player") || c.gameObject.GetComponent<MoverBullet>())
        {
            if (!isHit)
            {
                Debug.Log("Hit with force : " + c.rigidbody.velocity.magnitude);
            }
        }
    }



    void Reset()
    {
        isHit = false;
    }

    public void Break()
    {
        FindObjectOfType<PointsManager>().updateScoreTagBased(gameObject.tag);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().velocity = Vector3.zero;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        SoundManager.Instance.PlaySound(GameManager.SoundState.BREAKINGGLASS);
        GetComponent<SplitMeshIntoTriangles>().BreakMesh();
        // The collider and renderer are switched off and the rigidbody is removed, so the intact
        // mesh neither blocks nor shows once BreakMesh has run.
        GetComponent<Collider>().enabled = false;

        GetComponent<MeshRenderer>().enabled = false;
        if (GetComponent<Rigidbody>())
        {
            Destroy(GetComponent<Rigidbody>());
        }

        GameObject.FindWithTag("Player").GetComponent<Rigidbody>().ResetInertiaTensor();
        if (NPCMoved)
        {
            return;
        }
        Invoke("crowdPanic", 2f);
        foreach (SurfaceMove s in Enemies)
        {
            // Destroyed entries in Enemies test false and are skipped.
            if (s)
            {
                s.name = "human";
                if (s.GetComponent<Rigidbody>())
                {
                    s.GetComponent<Rigidbody>().isKinematic = false;
                    // The impulse is the raw vector toward the player, so its strength grows with
                    // distance: an enemy 10 units away gets a push of size 10, plus a unit upward
                    // kick. Both branches end with a Rigidbody; the else branch adds one first.
                    s.GetComponent<Rigidbody>().AddForce((GameObject.FindWithTag("Player").transform.position - s.transform.position) * 1f, ForceMode.Impulse);
                    s.GetComponent<Rigidbody>().AddForce(s.transform.up * 1f, ForceMode.Impulse);
                }
                else
                {
                    s.gameObject.AddComponent<Rigidbody>();
                    s.GetComponent<Rigidbody>().isKinematic = false;
                    s.GetComponent<Rigidbody>().AddForce((GameObject.FindWithTag("Player").transform.position - s.transform.position) * 1f, ForceMode.Impulse);
                    s.GetComponent<Rigidbody>().AddForce(s.transform.up * 1f, ForceMode.Impulse);
                }

                if (s.GetComponent<Animator>())
                {
                    s.GetComponent<Animator>().SetTrigger("fastswim");
                }

                s.enabled = true;
                s.isActive = true;
                // Start is run again so the now-active NPC finds its NavCube and picks a random
                // target. With DoRun or isOnBeach set, each call also adds another trigger child.
                s.Start();
                // The temporary rigidbody is removed after 3 seconds, and SurfaceMove's own
                // transform movement takes over.
                Destroy(s.GetComponent<Rigidbody>(), 3f);
            }

        }
        NPCMoved = true;

        // Every tube in the scene, including this one, gets the latch.
        BreakingTube[] tubeArray = (BreakingTube[])GameObject.FindObjectsOfType(typeof(BreakingTube));

        foreach (BreakingTube tube in tubeArray)
        {
            tube.NPCMoved = true;

        }
    }

    public void crowdPanic()
    {

    }

}
