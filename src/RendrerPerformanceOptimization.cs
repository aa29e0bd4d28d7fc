/*
 * Pauses the parent Animator and this object's WanderingAI while its renderer is off-screen, and
 * resumes them when it becomes visible.
 */
using UnityEngine;

public class RendrerPerformanceOptimization : MonoBehaviour {

    MeshRenderer meshRendrer;
    SkinnedMeshRenderer skinMeshRendrer;
    Animator anim;
    WanderingAI ai;

    void Awake()
    {

        if(GetComponent<MeshRenderer>())
            meshRendrer = this.GetComponent<MeshRenderer>();
        else if(GetComponent<SkinnedMeshRenderer>())
            skinMeshRendrer = this.GetComponent<SkinnedMeshRenderer>();
        // GetComponentInParent also checks this object itself before its ancestors.
        if (GetComponentInParent<Animator>())
            anim = this.GetComponentInParent<Animator>();
        ai = this.GetComponent<WanderingAI>();

        // Calling the handler directly starts everything disabled until Unity reports the renderer
        // visible.
        OnBecameInvisible();
    }

    void OnBecameVisible()
    {
        if(anim)
            anim.enabled = true; 
        if(ai)
        ai.enabled = true;
    }
    void OnBecameInvisible()
    {
        if(anim)
        anim.enabled = false;
        if(ai)
        ai.enabled = false;
    }
   
}
