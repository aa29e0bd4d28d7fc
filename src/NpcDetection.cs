/*
 * Handles whatever enters the player's bite trigger: the collider's tag picks one of four paths,
 * for creatures (Enemy, fish, SuperVillian), boats, jet skis and wooden boats. Each path disables
 * the victim's collider (for boats, every child collider but its own), plays effects, sounds or
 * camera shake, retags the victim Untagged so no path matches it again, and destroys it after a
 * delay. All but the wooden boat path add score by tag through PointsManager. Creature kills pin
 * the victim to Jaw and call AttackNpc, whose isAttack lock Reset clears 1.5 s later. Delayed
 * steps run through Invoke by method name.
 */
using BehaviorDesigner.Runtime.Tactical;
using UnityEngine;

public class NpcDetection : MonoBehaviour
{
    private Animator ani;
    private PlayerController playerController;
    public Transform Jaw;
    /// <summary>
    /// Lock set by AttackNpc and cleared by Reset, so the attack animation restarts at most once
    /// per 1.5 s window.
    /// </summary>
    private bool isAttack;

    [HideInInspector] public bool isAttacking;
    private float attackTimeDealy;
    private GameObject target;
    /// <summary>
    /// World position of the latest creature victim, taken before it is moved into the jaw.
    /// </summary>
    private Vector3 killpos;

    /// <summary>
    /// Holds the tag of every collider that enters, including ones that no path below handles.
    /// </summary>
    private string killedTag = string.Empty;
    private void Start()
    {
        ani = GetComponentInParent<Animator>();
        playerController = GetComponentInParent<PlayerController>();
    }

    void AttackNpc()
    {
        if (!isAttack)
        {
            ani.SetInteger("attack", 3);
 
            isAttack = true;
            // Reset is looked up by name here, so renaming that method would quietly stop the
            // unlock.
            Invoke("Reset", 1.5f);
        }
    }

    private void OnTriggerEnter(Collider c)
    {
        killedTag = c.tag;

        if (c.gameObject.CompareTag("Enemy") || c.gameObject.CompareTag("fish") || c.gameObject.CompareTag("SuperVillian"))
        {
            // Score is looked up with the original tag, before it is rewritten to Enemy or
            // Untagged further down.
            FindObjectOfType<PointsManager>().updateScoreTagBased(c.tag);

            // Disabling the hit collider first keeps this victim from entering the trigger again
            // while it dies.
            c.GetComponent<Collider>().enabled = false;
                
            if (c.gameObject.GetComponent<Animator>())
            {
                c.gameObject.GetComponent<Animator>().SetTrigger("death");
            }

            if (c.GetComponent<Swimmer>())
            {
                c.GetComponent<Swimmer>().enabled = false;
            }

            if (c.GetComponent<SurfaceMove>())
            {
                c.GetComponent<SurfaceMove>().enabled = false;
            }

            if (c.GetComponent<WanderingAI>())
            {
                c.GetComponent<WanderingAI>().enabled = false;
                // A victim with WanderingAI must also carry RagdollObjectRefrence, which is called
                // here without a check.
                c.GetComponent<RagdollObjectRefrence>().ActivateRagdoll();
            }

            if (c.GetComponent<NPCSuperVillian>())
            {
                c.GetComponent<NPCSuperVillian>().enabled = false;
            }

            // The agent is stopped only while it is enabled, then switched off so it no longer
            // moves the dying body.
            if (c.GetComponent<NavMeshAgent>() && c.GetComponent<NavMeshAgent>().enabled)
            {
                c.GetComponent<NavMeshAgent>().Stop();
                c.GetComponent<NavMeshAgent>().enabled = false;
            }

            if(c.CompareTag("SuperVillian") || c.CompareTag("Robot"))
            {
                // Retagging a SuperVillian as Enemy lets the Enemy checks below play its death
                // sound and schedule initMale.
                c.tag = "Enemy";
            }

            if (c.GetComponent<Shootable>())
            {
                c.GetComponent<Shootable>().enabled = false;
            }

            if (c.GetComponent<NPCAnimationController>())
            {
                c.GetComponent<NPCAnimationController>().enabled = false;
            }

            // A Swimmer is carried in the jaw only when its DoAttack is false; otherwise it dies
            // in place with no blood effect or sound.
            if (c.GetComponent<Swimmer>())
            {
                if (!c.GetComponent<Swimmer>().DoAttack)
                {
                    killpos = c.transform.position;
                    c.enabled = false;
                    c.transform.SetParent(Jaw);
                    // These offsets are in Jaw's local space, so the victim follows the jaw until
                    // it is destroyed.
                    c.transform.localPosition = new Vector3(-0.5f, -0.5f, 0f);
                    c.transform.localEulerAngles = Vector3.zero;

                    // The effect is spawned at the origin and then zeroed under Jaw, which places
                    // it at the jaw.
                    GameObject go = Instantiate(Resources.Load("Effects/BloodExplosion"), Vector3.zero, Quaternion.identity) as GameObject;
                    go.transform.SetParent(Jaw);
                    go.transform.localPosition = Vector3.zero;

                    if (c.gameObject.CompareTag("Enemy"))
                    {
                        // Enemy victims need an Animator with an avatar; an avatar name containing
                        // "female" picks NPC sound 1, and any other name picks sound 0.
                        if (c.gameObject.GetComponent<Animator>().avatar.name.Contains("female"))
                        {
                            SoundManager.Instance.playNPCSound(1);
                        }
                        else
                        {
                            SoundManager.Instance.playNPCSound(0);
                        }

                        // initMale fires after 2.5 s, the same delay as the victim's destruction
                        // below.
                        Invoke("initMale", 2.5f);
                    }
                }

            }
            else
            {
                // Non-Swimmer victims use a different jaw offset and a fixed rotation instead of
                // the zero rotation above.
                killpos = c.transform.position;
                c.enabled = false;
                c.transform.SetParent(Jaw);
                c.transform.localPosition = new Vector3(-0.3f, -0.6f, 0f);
                c.transform.localEulerAngles = new Vector3(348.800f, 255.100f, 92.26f);

                GameObject go = Instantiate(Resources.Load("Effects/BloodExplosion"), Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.SetParent(Jaw);
                go.transform.localPosition = Vector3.zero;

                if (c.gameObject.CompareTag("Enemy"))
                {
                    if (c.gameObject.GetComponent<Animator>().avatar.name.Contains("female"))
                    {
                        SoundManager.Instance.playNPCSound(1);
                    }
                    else
                    {
                        SoundManager.Instance.playNPCSound(0);
                    }

                    Invoke("initMale", 2.5f);
                }
            }

            // AttackNpc ignores calls within 1.5 s of a previous attack, so kills in quick
            // succession share one animation.
            AttackNpc();

            if (GetComponent<Rigidbody>())
            {
                // This object's Rigidbody is removed at the first creature kill; later kills find
                // none and skip this step.
                Destroy(GetComponent<Rigidbody>());
            }

            // Untagged keeps this victim out of every branch if another trigger event arrives
            // before it is destroyed.
            c.tag = "Untagged";
            Destroy(c.gameObject, 2.5f);
            
        }

		// These tag checks are separate ifs, not else-ifs; the retagging above keeps one collider
		// from running two branches.
		if(c.gameObject.CompareTag("boat"))
        {
            SoundManager.Instance.playOtherSound(5);
            Invoke("Scream", 1.5f);
            // Shaking needs a MainCamera-tagged object with ObjectShake; setting shakeDuration
            // starts the shake.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ObjectShake>().shakeDuration = 1.0f;

            FindObjectOfType<PointsManager>().updateScoreTagBased(c.tag);
            
            if (!c.GetComponent<Rigidbody>())
            {
                // A Rigidbody is added only when missing, which brings the burning boat under
                // physics.
                c.gameObject.AddComponent<Rigidbody>();
            }

            if (c.gameObject.GetComponentInChildren<NormalHumanAI>())
            {
                // Each NormalHumanAI passenger becomes a separate running Enemy with a SurfaceMove
                // that shares the boat's NavAreaParent and NavCube, so the boat must carry a
                // SurfaceMove too.
                foreach (NormalHumanAI n in c.gameObject.GetComponentsInChildren<NormalHumanAI>())
                {
                    n.gameObject.AddComponent<SurfaceMove>();
                    n.gameObject.GetComponent<SurfaceMove>().DoRun = true;
                    n.gameObject.GetComponent<SurfaceMove>().NavAreaParent = c.gameObject.GetComponent<SurfaceMove>().NavAreaParent;
                    n.gameObject.GetComponent<SurfaceMove>().NavCube = c.gameObject.GetComponent<SurfaceMove>().NavCube;
                    n.gameObject.GetComponent<SurfaceMove>().movementSpeed = 2.0f;
                    n.gameObject.GetComponent<Animator>().runtimeAnimatorController = n.NormalAnimator;
                    // Unparenting first makes the localPosition and scale set below act as world
                    // values; the fixed height of 47.6 is copied into effectiveHeight.
                    n.gameObject.transform.SetParent(null);
                    n.gameObject.transform.localScale = Vector3.one * 2.0f;
                    n.gameObject.transform.tag = "Enemy";
                    n.gameObject.transform.localPosition = new Vector3(n.gameObject.transform.localPosition.x, 47.6f, n.gameObject.transform.localPosition.z);
                    n.gameObject.GetComponent<SurfaceMove>().effectiveHeight = 47.6f;
                    // Only the NormalHumanAI component is destroyed; the passenger object stays.
                    Destroy(n);
                }

            }

            c.gameObject.GetComponent<SurfaceMove>().enabled = false;
            GameObject fire = (GameObject)Instantiate(Resources.Load("Effects/Fire"), c.gameObject.transform.position, Quaternion.identity);
            fire.transform.SetParent(c.transform);
            fire.transform.localPosition = Vector3.zero;

            GameObject fireExplosion = (GameObject)Instantiate(Resources.Load("Effects/FireExplosion"), c.gameObject.transform.position, Quaternion.identity);
            fireExplosion.transform.SetParent(c.transform);
            fireExplosion.transform.localPosition = Vector3.zero;

            // The passengers were unparented above, so this loop disables only the colliders still
            // under the boat, the boat's own included.
            foreach(Collider col in c.gameObject.GetComponentsInChildren<Collider>())
            {
                col.enabled = false;
            }
            // The boat's own collider is turned back on after the loop; its Untagged tag keeps it
            // out of every branch.
            c.enabled = true;
            c.tag = "Untagged";

            // The passengers outlive this 4 s destroy because they are no longer children of the
            // boat.
            Destroy(c.gameObject, 4f);
        }

        // Jet skis follow the boat pattern, but their passengers get no DoRun flag, the mesh is
        // broken apart, and the hull lasts 8 s.
        if(c.gameObject.CompareTag("JetSki"))
        {
            FindObjectOfType<PointsManager>().updateScoreTagBased(c.tag);
            GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
            Invoke("Scream", 1f);
            c.tag = "Untagged";

            c.GetComponent<Collider>().enabled = false;

            if (c.GetComponentInChildren<SplitMeshIntoTriangles>())
            {
                c.GetComponentInChildren<SplitMeshIntoTriangles>().BreakMesh();
            }

            if (c.gameObject.GetComponentInChildren<NormalHumanAI>())
            {
                foreach (NormalHumanAI n in c.gameObject.GetComponentsInChildren<NormalHumanAI>())
                {
                    n.gameObject.AddComponent<SurfaceMove>();
                    n.gameObject.GetComponent<SurfaceMove>().NavAreaParent = c.gameObject.GetComponent<SurfaceMove>().NavAreaParent;
                    n.gameObject.GetComponent<SurfaceMove>().NavCube = c.gameObject.GetComponent<SurfaceMove>().NavCube;
                    n.gameObject.GetComponent<SurfaceMove>().movementSpeed = 2.0f;
                    n.gameObject.GetComponent<Animator>().runtimeAnimatorController = n.NormalAnimator;
                    n.gameObject.transform.SetParent(null);
                    n.gameObject.transform.localScale = Vector3.one * 2.0f;
                    n.gameObject.transform.tag = "Enemy";
                    n.gameObject.transform.localPosition = new Vector3(n.gameObject.transform.localPosition.x, 47.6f, n.gameObject.transform.localPosition.z);
                    n.gameObject.GetComponent<SurfaceMove>().effectiveHeight = 47.6f;
                    Destroy(n);
                }
            }

            if (c.gameObject.GetComponent<Animator>())
            {
                c.gameObject.GetComponent<Animator>().SetTrigger("death");
            }

            if (c.GetComponent<Swimmer>())
            {
                c.GetComponent<Swimmer>().enabled = false;
            }

            if (c.GetComponent<SurfaceMove>())
            {
                c.GetComponent<SurfaceMove>().enabled = false;
            }

            // JetSki.OnHit is called without a check, so anything tagged JetSki must carry that
            // component.
            c.GetComponent<JetSki>().OnHit();
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ObjectShake>().shakeDuration = 1.0f;
            Destroy(c.gameObject, 8f);
        }

        // Wooden boats add no score: the first child gets a rotation-locked Rigidbody and is
        // detached, then the hull gets its own Rigidbody.
        if (c.gameObject.CompareTag("woodenboat"))
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
            c.tag = "Untagged";
            c.GetComponent<Collider>().enabled = false;
            c.gameObject.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();
            c.gameObject.transform.GetChild(0).GetComponent<Rigidbody>().freezeRotation = true;
            // Every GetChild(0) call has to come before this detach; afterwards, index 0 would
            // name a different child or none.
            c.gameObject.transform.GetChild(0).transform.SetParent(null);
            c.gameObject.AddComponent<Rigidbody>();

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ObjectShake>().shakeDuration = 1.0f;
            // Only the hull is destroyed here; nothing schedules the detached child for removal.
            Destroy(c.gameObject, 4f);
        }
    }

    private void OnTriggerExit(Collider c)
	{
	
	}

	/// <summary>
	/// Invoked 1.5 s after AttackNpc; clears both the local lock and the player's isBusy flag.
	/// </summary>
	void Reset()
	{
		playerController.isBusy = false;
		isAttack = false;
	}

	void canAttack(){
		isAttacking = true;
	}

    /// <summary>
    /// The MaleParts effect is placed at the jaw and then detached, so it stays where the bite
    /// happened instead of moving with the jaw, and it is removed after 3 s.
    /// </summary>
    void initMale()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.PLAYEREATSOUND);
        GameObject go = (GameObject)Instantiate(Resources.Load("Effects/MaleParts"), Vector3.zero, Quaternion.identity);
        go.transform.SetParent(Jaw);
        go.transform.localPosition = Vector3.zero;
        go.transform.SetParent(null);
        Destroy(go, 3f);
    }

    /// <summary>
    /// Invoked by name 1.5 s after a boat hit and 1 s after a jet ski hit.
    /// </summary>
    public void Scream()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.ROARSOUND);
    }
}
