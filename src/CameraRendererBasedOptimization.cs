/*
 * Pauses movement and animation on this object and its parents while its renderer is off-screen,
 * and resumes them once the renderer becomes visible. Start looks up each supported component
 * once, stores it and disables it. Update then switches all stored components together, and only
 * when visibility changes, as tracked by active. Objects whose parent is the jet ski, or whose
 * parent's name contains Glass_, are skipped in both methods, so their components keep running.
 */
using UnityEngine;

public class CameraRendererBasedOptimization : MonoBehaviour
{
    Renderer rend;
    Swimmer swimmer;
    SurfaceMove surfaceMove;
    Animator anim;
    NavMeshAgent agent;
    /// <summary>
    /// Active starts false to match the components that Start disables, so the first frame with the
    /// renderer visible turns them back on.
    /// </summary>
    bool active;
    WanderingAI wander;
    iTween itween;    

    // Use this for initialization
    void Start()
    {
        rend = GetComponent<Renderer>();       
        // Jet ski and glass parents are never paused, so their components are left running.
        if (transform.parent.name == "Jet_Ski_Boat_Animation_final" || transform.parent.name.Contains("Glass_"))
        {
            return;
        }

        // GetComponentInParent checks this object first and then its ancestors. Only components
        // found here are toggled later, and a field stays null when its component is not found.
        if (GetComponentInParent<Swimmer>())
        {
            swimmer = GetComponentInParent<Swimmer>();
            swimmer.enabled = false;
        }
        if (GetComponentInParent<SurfaceMove>())
        {
            surfaceMove = GetComponentInParent<SurfaceMove>();
            surfaceMove.enabled = false;
        }
        if (GetComponentInParent<WanderingAI>())
        {
            wander = GetComponentInParent<WanderingAI>();
            wander.enabled = false;
        }
        if (GetComponentInParent<Animator>())
        {
            anim = GetComponentInParent<Animator>();
            anim.enabled = false;
        }
        if (GetComponentInParent<NavMeshAgent>())
        {
            agent = GetComponentInParent<NavMeshAgent>();
            agent.enabled = false;
        }
        if (GetComponentInParent<iTween>())
        {
            itween = GetComponentInParent<iTween>();
            itween.enabled = false;
        }
    }

    void Update()
    {
        // These parents are never paused (see Start).
        if (transform.parent.name == "Jet_Ski_Boat_Animation_final" || transform.parent.name.Contains("Glass_"))
        {
            return;
        }

        // Both branches test active, so the enable and disable calls run only on a change. For
        // example, ten visible frames in a row cause one enable, not ten.
        if (rend.isVisible && !active)
        {
            active = true;
            // The Unity object bool test skips fields that were never found or whose component has
            // since been destroyed.
            if (swimmer)
            {
                swimmer.enabled = true;
            }
            if (surfaceMove)
            {
                surfaceMove.enabled = true;
            }
            if (wander)
            {
                wander.enabled = true;
            }
            if (anim)
            {
                anim.enabled = true;
            }
            if (agent)
            {
                agent.enabled = true;
            }
            if (itween)
            {
                itween.enabled = true;
            }
        }
        else if(!rend.isVisible && active)
        {
            active = false;
            if (swimmer)
            {
                swimmer.enabled = false;
            }
            if (surfaceMove)
            {
                surfaceMove.enabled = false;
            }
            if (wander)
            {
                wander.enabled = false;
            }
            if (anim)
            {
                anim.enabled = false;
            }
            if (agent)
            {
                agent.enabled = false;
            }

            if (itween)
            {
                itween.enabled = false;
            }
        }
    }
}
