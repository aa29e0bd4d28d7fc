/*
 * Reacts to solid colliders tagged as enemies, jet skis or boats, and to fish on entry, when they
 * touch this trigger. It reads a Hashtable keyed by instance ID. On enter it skips objects already
 * in the table and logs new candidates. On exit it removes the object's entry and destroys the
 * GameObject stored there, if any. The disable coroutine hides an object's first child after a
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TargetController : MonoBehaviour
{
    bool once = false;

    public GameObject targetSelector;
    public GameObject ControlCanvas;
    public Hashtable targets;
    // Start is called before the first frame update
    void Start()
    {
        ControlCanvas = GameObject.FindGameObjectWithTag("Hud");
        targets = new Hashtable();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        // Trigger colliders on the other object are ignored, so only solid bodies count.
        if (other.isTrigger == true)
        {
            return;
        }

        if (other.CompareTag("Enemy") || other.CompareTag("fish") || other.gameObject.CompareTag("JetSki") ||
            other.gameObject.CompareTag("boat"))
        {
            // Names containing Glass, Beach or Cage are excluded even when the tag matches.
            if (other.name.Contains("Glass") || other.name.Contains("Beach") || other.name.Contains("Cage"))
            {
                return;
            }

            if (other.GetComponent<SurfaceMove>() || other.GetComponent<Swimmer>())
            {
                var instanceID = other.gameObject.GetInstanceID();
                // A Hashtable gives null for a missing key, so a non-null entry means this object
                // is already tracked.
                if (targets[instanceID] != null)
                {
                    return;
                }

                Debug.Log(other.name + ":" + other.tag + ":" + other.GetComponent<SurfaceMove>() + ":" +
                          other.GetComponent<Swimmer>());
            }
        }
    }


    public void OnTriggerExit(Collider other)
    {
        // On level 0, exits are not handled at all.
        if (other.isTrigger == true || UserPrefs.currentLevel.Equals(0))
        {
            return;
        }

        // Unlike the enter check, the fish tag is not included here.
        if (other.CompareTag("Enemy") || other.gameObject.CompareTag("JetSki") || other.gameObject.CompareTag("boat"))
        {
            if (other.name.Contains("Glass") || other.name.Contains("Beach") || other.name.Contains("Cage"))
            {
                return;
            }

            if (other.GetComponent<SurfaceMove>() || other.GetComponent<Swimmer>())
            {
                Debug.Log("Exit:" + other.gameObject.name);
                // The as cast yields null for a missing key, and Remove on a missing key does
                // nothing, so untracked objects pass through both steps and return below.
                var go = targets[other.gameObject.GetInstanceID()] as GameObject;

                targets.Remove(other.gameObject.GetInstanceID());
                if (!go)
                {
                    return;
                }

                Destroy(go);
            }
        }
    }


    /// <summary>
    /// Coroutine that waits five seconds, then deactivates the object's first child, unless the
    /// object was destroyed meanwhile or the current level is 1.
    /// </summary>
    public IEnumerator disable(GameObject obj)
    {
        yield return new WaitForSeconds(5f);

        if (obj && !UserPrefs.currentLevel.Equals(1))
        {
            // GetChild(0) requires the object to have at least one child.
            obj.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
