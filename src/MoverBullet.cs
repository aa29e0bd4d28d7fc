/*
 * Moves a projectile straight along its forward axis and, when its trigger touches something,
 * applies a hit reaction chosen by the other object's tag. Start caches the Rigidbody and
 * schedules the bullet's own removal after Lifetime seconds. Update keeps overwriting the velocity
 * while isEnable is true. OnTriggerEnter runs the prop effects first, then handles breakables, jet
 * skis and boats, and then characters, vehicles and fish. It destroys the bullet for those last
 * tags or for objects whose name contains Terrain, and it uses the References, GameManager and
 * SoundManager singletons for scoring, sounds and effects.
 */
using UnityEngine;
using System.Collections.Generic;


public class MoverBullet : MonoBehaviour
{
    /// <summary>
    /// Seconds until Start's delayed Destroy removes the bullet, whether or not it has hit
    /// anything.
    /// </summary>
    public int Lifetime = 5;
    private Rigidbody rig;
    /// <summary>
    /// Units per second along transform.forward; being private and unmarked it is not serialized,
    /// so every bullet uses 50.
    /// </summary>
    float Speed = 50;
    /// <summary>
    /// Chooses 30 damage instead of 5 against SuperVillian, Robot and Prey targets.
    /// </summary>
    public bool missile;
    /// <summary>
    /// While false, Update leaves the velocity alone, so the Rigidbody keeps whatever velocity it
    /// last had.
    /// </summary>
    public bool isEnable;
    // Use this for initialization
    void Start()
    {
        isEnable = true;
        rig = GetComponent<Rigidbody>();
        Destroy(gameObject, Lifetime);
    }

    // Update is called once per frame
    void Update()
    {

        if (!isEnable)
        {
            return;
        }

        // Velocity is reassigned every frame rather than once, so any slowing or deflection from
        // physics is overwritten and a turned transform turns the path; with Speed 50 the bullet
        // covers 50 units per second.
        rig.velocity = transform.forward * Speed;
    }

    void OnTriggerEnter(Collider c)
    {
        // Runs for every contact before the tag checks; it reacts only to its listed prop tags and
        // never destroys the bullet, so the bullet flies on after a prop unless the prop's name
        // contains Terrain.
        PropHitEvent(c);
        // Only one breaker is called: the tube when present, otherwise the cage; the bullet is not
        // consumed here.
        if (c.CompareTag("Breakable"))
        {
            if (c.gameObject.GetComponent<BreakingTube>())
            {
                c.gameObject.GetComponent<BreakingTube>().Break();
            }
            else if (c.gameObject.GetComponent<BreakingCage>())
            {
                c.gameObject.GetComponent<BreakingCage>().Break();
            }
        }
        if (c.gameObject.CompareTag("JetSki") || c.gameObject.CompareTag("boat"))
        {
            if (c.gameObject.CompareTag("JetSki"))
            {
                // Scoring reads the tag before it is changed below, so this call must stay ahead
                // of the retagging.
                References.Instance._pointsmanager.updateScoreTagBased(c.tag);
                GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                // Scream is invoked on this bullet by name, so it only fires if the bullet still
                // exists a second later, and renaming the method breaks the call.
                Invoke("Scream", 1f);
                // Retagging, renaming and disabling the collider keep later bullets from scoring
                // or hitting this jet ski again.
                c.tag = "Untagged";
                c.name = "human";
                c.GetComponent<Collider>().enabled = false;
                if (c.GetComponentInChildren<SplitMeshIntoTriangles>())
                {
                    c.GetComponentInChildren<SplitMeshIntoTriangles>().BreakMesh();
                }
                if (c.gameObject.GetComponentInChildren<NormalHumanAI>())
                {
                    // Each rider becomes a standalone target: it gets a SurfaceMove copying the
                    // jet ski's nav data, its normal animator, double scale and the Enemy tag, so
                    // a later bullet takes the Enemy branch below; Destroy(ai) removes just the AI
                    // component. The hit jet ski must carry a SurfaceMove and each rider an
                    // Animator.
                    foreach (NormalHumanAI ai in c.gameObject.GetComponentsInChildren<NormalHumanAI>())
                    {
                        ai.gameObject.AddComponent<SurfaceMove>();
                        ai.gameObject.GetComponent<SurfaceMove>().NavAreaParent = c.gameObject.GetComponent<SurfaceMove>().NavAreaParent;
                        ai.gameObject.GetComponent<SurfaceMove>().NavCube = c.gameObject.GetComponent<SurfaceMove>().NavCube;
                        ai.gameObject.GetComponent<SurfaceMove>().movementSpeed = 2f;
                        ai.gameObject.GetComponent<Animator>().runtimeAnimatorController = ai.NormalAnimator;
                        ai.gameObject.transform.SetParent(null);
                        ai.gameObject.transform.localScale = Vector3.one * 2;
                        ai.gameObject.transform.tag = "Enemy";
                        // After SetParent(null) the local position equals the world position, so
                        // this keeps x and z and moves the rider to height 47.6, the same value
                        // given as effectiveHeight.
                        ai.gameObject.transform.localPosition = new Vector3(ai.gameObject.transform.localPosition.x, 47.6f, ai.gameObject.transform.localPosition.z);
                        ai.gameObject.GetComponent<SurfaceMove>().effectiveHeight = 47.6f;
                        Destroy(ai);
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
                // Unlike the checks above, this needs a JetSki component here and, on the next
                // line, a MainCamera-tagged object with ObjectShake.
                c.GetComponent<JetSki>().OnHit();
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ObjectShake>().shakeDuration = 1f;
                Destroy(c.gameObject, 8f);
            }

            if (c.gameObject.CompareTag("boat"))
            {
                // As with the jet ski, the score uses the tag before it is cleared further down.
                References.Instance._pointsmanager.updateScoreTagBased(c.tag);
                SoundManager.Instance.playOtherSound(5);
                Invoke("Scream", 1.5f);
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ObjectShake>().shakeDuration = 1f;
                // A Rigidbody is added only when absent; a new one uses gravity by default, so the
                // boat starts to fall.
                if (!c.GetComponent<Rigidbody>())
                {
                    c.gameObject.AddComponent<Rigidbody>();
                }

                if (c.gameObject.GetComponentInChildren<NormalHumanAI>())
                {
                    foreach (NormalHumanAI ai in c.gameObject.GetComponentsInChildren<NormalHumanAI>())
                    {
                        ai.gameObject.AddComponent<SurfaceMove>();
                        // Unlike jet-ski riders, boat riders get DoRun set; the rest of the
                        // conversion matches the jet-ski branch.
                        ai.gameObject.GetComponent<SurfaceMove>().DoRun = true;
                        ai.gameObject.GetComponent<SurfaceMove>().NavAreaParent = c.gameObject.GetComponent<SurfaceMove>().NavAreaParent;
                        ai.gameObject.GetComponent<SurfaceMove>().NavCube = c.gameObject.GetComponent<SurfaceMove>().NavCube;
                        ai.gameObject.GetComponent<SurfaceMove>().movementSpeed = 2f;
                        ai.gameObject.GetComponent<Animator>().runtimeAnimatorController = ai.NormalAnimator;
                        ai.gameObject.transform.SetParent(null);
                        ai.gameObject.transform.localScale = Vector3.one * 2;
                        ai.gameObject.transform.tag = "Enemy";
                        ai.gameObject.transform.localPosition = new Vector3(ai.gameObject.transform.localPosition.x, 47.6f, ai.gameObject.transform.localPosition.z);
                        ai.gameObject.GetComponent<SurfaceMove>().effectiveHeight = 47.6f;
                        Destroy(ai);
                    }
                }
                if (c.GetComponent<SurfaceMove>())
                {
                    c.gameObject.GetComponent<SurfaceMove>().enabled = false;
                }
                // Both effects load from a Resources Effects path and are parented to the boat and
                // zeroed, so they follow it until it is destroyed 4 seconds later.
                GameObject fireEffect = (GameObject)Instantiate(Resources.Load("Effects/Fire"), c.gameObject.transform.position, Quaternion.identity);
                fireEffect.transform.SetParent(c.transform);
                fireEffect.transform.localPosition = Vector3.zero;
                GameObject fireExplosion = (GameObject)Instantiate(Resources.Load("Effects/FireExplosion"), c.gameObject.transform.position, Quaternion.identity);
                fireExplosion.transform.SetParent(c.transform);
                fireExplosion.transform.localPosition = Vector3.zero;
                // GetComponentsInChildren includes the boat's own colliders, so every collider is
                // switched off, and then the one that was hit is switched back on.
                foreach (Collider col in c.gameObject.GetComponentsInChildren<Collider>())
                {
                    col.enabled = false;
                }
                c.enabled = true;
                c.tag = "Untagged";
                Destroy(c.gameObject, 4f);
            }
        }
        // Any of these tags but a fish with no mover consumes the bullet at the end of this block,
        // even a tag with no branch of its own, such as superEnemy.
        if (c.gameObject.CompareTag("superEnemy") || c.gameObject.CompareTag("Enemy") || c.gameObject.CompareTag("TrafficCar") || c.gameObject.CompareTag("SuperVillian") || c.gameObject.CompareTag("Robot") || c.gameObject.CompareTag("Prey") || c.gameObject.CompareTag("fish"))
        {
            // A super villain is killed and scored only when it has an NPCAnimationController;
            // otherwise it only takes damage and gets the GotHit flag when an Animator exists.
            if (c.gameObject.CompareTag("SuperVillian"))
            {
                if (c.GetComponent<NPCAnimationController>())
                {
                    ShooterHitEvent(c);
                    References.Instance._pointsmanager.updateScoreTagBased(c.gameObject.tag);
                }
                if (c.gameObject.GetComponent<NPCSuperVillian>())
                {
                    if (!missile)
                    {
                        c.gameObject.GetComponent<NPCSuperVillian>().ReduceHeath(5);
                    }
                    else
                    {
                        c.gameObject.GetComponent<NPCSuperVillian>().ReduceHeath(30);
                    }
                }
                if (c.gameObject.GetComponent<Animator>())
                {
                    c.gameObject.GetComponent<Animator>().SetBool("GotHit", true);
                }
                // Random.Range with int bounds excludes the maximum, so with three hit effects the
                // index is 0, 1 or 2; the array must not be empty, and each spawned splash is
                // destroyed after 0.3 seconds.
                int splash = Random.Range(0, References.Instance.hit_effects.Length);
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
            }
            // Robot, like Prey below, requires an EnemyHealthController and follows the same 5 or
            // 30 damage rule.
            if (c.gameObject.CompareTag("Robot"))
            {
                if (!missile)
                {
                    c.gameObject.GetComponent<EnemyHealthController>().ReduceHealthEnemy(5);
                }
                else
                {
                    c.gameObject.GetComponent<EnemyHealthController>().ReduceHealthEnemy(30);
                }
                int splash = Random.Range(0, References.Instance.hit_effects.Length);
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
            }
            if (c.gameObject.CompareTag("fish"))
            {
                References.Instance._pointsmanager.updateScoreTagBased(c.tag);
                // Untagged so the other bullets of the volley cannot score the same fish.
                c.gameObject.tag = "Untagged";

                if (c.GetComponent<Swimmer>())
                {
                    // A Swimmer takes precedence over SurfaceMove; either loses 60 health here,
                    // against 50 under the Enemy tag.
                    c.GetComponent<Swimmer>().DescreaseHealth(60);
                }
                else if (c.GetComponent<SurfaceMove>())
                {
                    c.GetComponent<SurfaceMove>().DescreaseHealth(60);
                }
                else
                {
                    Destroy(c.gameObject, 3f);
                    return;
                }
            }
            if (c.gameObject.CompareTag("Prey"))
            {
                if (!missile)
                {
                    c.gameObject.GetComponent<EnemyHealthController>().ReduceHealthEnemy(5);
                }
                else
                {
                    c.gameObject.GetComponent<EnemyHealthController>().ReduceHealthEnemy(30);
                }
                int splash = Random.Range(0, References.Instance.hit_effects.Length);
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
            }
            // Every Enemy hit scores as human whatever component it carries; the first matching
            // component then picks the reaction, so a shooter never reaches the Swimmer or
            // SurfaceMove damage.
            if (c.gameObject.CompareTag("Enemy"))
            {
                References.Instance._pointsmanager.updateScore("human");

                if (c.gameObject.GetComponent<NPCAnimationController>())
                {
                    ShooterHitEvent(c);
                }
                else if (c.gameObject.GetComponent<WanderingAI>() || c.gameObject.name.Contains("Tutorial Human"))
                {
                    HumanHitEvent(c);
                }
                else if (c.gameObject.GetComponent<Swimmer>())
                {
                    c.gameObject.GetComponent<Swimmer>().DescreaseHealth(50);
                }
                else if (c.gameObject.GetComponent<SurfaceMove>())
                {
                    c.gameObject.GetComponent<SurfaceMove>().DescreaseHealth(50);
                }

                int splash = Random.Range(0, References.Instance.hit_effects.Length);
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                // Clearing the tag means later bullets no longer score or damage this object.
                c.gameObject.tag = "Untagged";
            }
            else if (c.gameObject.CompareTag("TrafficCar"))
            {
                References.Instance._pointsmanager.updateScore("TrafficCar");

                References.Instance.ApplyCollisionEffectVehicle(c, transform.forward, false);

                int splash = Random.Range(0, References.Instance.hit_effects.Length);
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                c.gameObject.tag = "Untagged";
            }


            Destroy(gameObject);
        }
        else if (c.gameObject.name.Contains("Terrain"))
        {
            // An object named with Terrain only gets a splash and stops the bullet; nothing is
            // scored.
            int splash = Random.Range(0, References.Instance.hit_effects.Length);
            Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Picks a female death sound when the object's name contains Female and a male one otherwise,
    /// then starts the ragdoll, if any, with the bullet's and the target's positions.
    /// </summary>
    void HumanHitEvent(Collider collide)
    {
        if (collide.gameObject.name.Contains("Female"))
        {
            SoundManager.Instance.DeathSounds("female");
        }
        else
        {
            SoundManager.Instance.DeathSounds("male");
        }
        if (collide.gameObject.GetComponent<RagdollObjectRefrence>())
        {
            collide.gameObject.GetComponent<RagdollObjectRefrence>().ActivateRagdoll(transform.position, collide.transform.position);
        }
    }

    void ShooterHitEvent(Collider collide)
    {
        // Used by Enemy and SuperVillian hits on objects with an NPCAnimationController, which
        // this method requires.
        GameManager.Instance.ChangeState(GameManager.SoundState.ALIENDEATH1);
        if (collide.GetComponent<Rigidbody>())
        {
            // The body is made non-kinematic first because forces do not move a kinematic
            // Rigidbody; the impulse of 130 points opposite to the bullet's travel, back toward
            // where it came from.
            collide.GetComponent<Rigidbody>().isKinematic = false;
            collide.GetComponent<Rigidbody>().AddForce(-transform.forward * 130, ForceMode.Impulse);
        }
        collide.GetComponent<NPCAnimationController>().disableAI();
        collide.GetComponent<NPCAnimationController>().playDeathAnimation();
        Destroy(collide.gameObject, 4f);
    }

    void PropHitEvent(Collider collide)
    {
        int splash = Random.Range(0, References.Instance.hit_effects.Length);
        // The splash index is drawn before the switch, even for tags that match no case. Each prop
        // tag spawns a splash and calls the prop effect with its own name; Lights and
        // TrafficLights share light, and Hydrant (8 with a water fountain effect) and Tree (8)
        // differ from the rest, which use 9 and sparks.
        switch (collide.gameObject.tag)
        {
            case "Bench":
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                References.Instance.ApplyCollisionEffectProps(collide.GetComponent<Collider>(), "bench", 9, 1, transform, "Effects/Sparks", true);
                break;
            case "Bush":
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                References.Instance.ApplyCollisionEffectProps(collide.GetComponent<Collider>(), "bush", 9, 1, transform, "Effects/Sparks", true);
                break;
            case "Lights":
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                References.Instance.ApplyCollisionEffectProps(collide.GetComponent<Collider>(), "light", 9, 1, transform, "Effects/Sparks", true);
                break;
            case "TrafficLights":
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                References.Instance.ApplyCollisionEffectProps(collide.GetComponent<Collider>(), "light", 9, 1, transform, "Effects/Sparks", true);
                break;
            case "TrashCans":
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                References.Instance.ApplyCollisionEffectProps(collide.GetComponent<Collider>(), "trashCan", 9, 1, transform, "Effects/Sparks", true);
                break;
            case "MailBox":
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                References.Instance.ApplyCollisionEffectProps(collide.GetComponent<Collider>(), "mailBox", 9, 1, transform, "Effects/Sparks", true);
                break;
            case "StreetPhone":
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                References.Instance.ApplyCollisionEffectProps(collide.GetComponent<Collider>(), "phoneBooth", 9, 1, transform, "Effects/Sparks", true);
                break;
            case "Hydrant":
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                References.Instance.ApplyCollisionEffectProps(collide.GetComponent<Collider>(), "hydrant", 8, 1, transform, "Effects/WaterFountain", true);
                break;
            case "Tree":
                Destroy(Instantiate(References.Instance.hit_effects[splash], transform.position, Quaternion.identity), 0.3f);
                References.Instance.ApplyCollisionEffectProps(collide.GetComponent<Collider>(), "tree", 8, 1, transform, "Effects/Sparks", true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Invoked by name 1 second after a jet-ski hit and 1.5 seconds after a boat hit, switching the
    /// sound state to the roar.
    /// </summary>
    void Scream()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.ROARSOUND);
    }
}
