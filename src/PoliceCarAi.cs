/*
 * Sends a NavMeshAgent after the object tagged "Player", retrying the search every second until
 * one exists. Update acts only for the Enemy AI type. Within StopDistance the car halts, turns
 * flat to face the player and releases PoliceMan as an active, unparented object. It also fires if
 * SelfFire is set. Outside that range it keeps chasing, but only while the policeman has not been
 * released. Firing spawns one bullet per fire position at random 2 to 4.5 second intervals, and
 * each bullet is destroyed after 3 seconds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tactical;
using System.Collections;

public class PoliceCarAi : MonoBehaviour {

    public GameObject PoliceMan;
    private NavMeshAgent _agent;
    private Transform _player;

    public NPCAIType AIType;
    public float StopDistance = 5f;

    [Space(8)]
    public Transform[] FirePosition;
    public bool SelfFire;
    public GameObject bullet;
    private float FireTimer;
    private bool isPoliceManActive;
    private Vector3 policeManStartPosition;

    void Start()
    {
        isPoliceManActive = false;
        if (PoliceMan)
        {
            policeManStartPosition = PoliceMan.transform.localPosition;
        }
        
        _agent = GetComponent<NavMeshAgent>();
        SearchForPlayer();
    }

    void SearchForPlayer()
    {
        GameObject result = GameObject.FindWithTag("Player");
        if (result == null)
        {
            // Retries until a player exists; _player stays null meanwhile, so Update's checks skip
            // all behaviour.
            Invoke("SearchForPlayer", 1.0f);
            return;
        }
        
        _player = result.transform;

        // SetDestination needs the agent to be placed on a NavMesh.
        if (_agent.isOnNavMesh)
        {
            if (_player)
            {
                _agent.SetDestination(_player.transform.position);
            }
        }

    }

    void Update()
    {
        if (AIType == NPCAIType.Enemy)
        {
            // Don't move if within stopping distance of the player.
            if (_player && (transform.position - _player.transform.position).sqrMagnitude < (StopDistance * StopDistance))
            {
                if (_agent.isActiveAndEnabled)
                {
                    _agent.Stop();
                }
                // Still face the player if within stopping distance
                Vector3 lookAtDirection = _player.transform.position - transform.position;
                // Zeroing the vertical part keeps the car upright when the player is higher or
                // lower.
                lookAtDirection.y = 0.0f;

                transform.forward = lookAtDirection.normalized;
                if (PoliceMan)
                {
                    isPoliceManActive = true;
                    PoliceMan.SetActive(true);
                    // Unparenting leaves the policeman in place instead of moving with the car;
                    // isPoliceManActive then blocks the chase branch for good.
                    PoliceMan.transform.SetParent(null);
                }
                if (SelfFire)
                    Fire();
            }
            else if ((_player&&_agent) && _agent.isActiveAndEnabled && !isPoliceManActive)
            {
                _agent.SetDestination(_player.position);
                _agent.Resume();
            }

        }
    }

    void Fire()
    {
        // FireTimer starts at 0, so the first shot comes as soon as the player is in range.
        if (Time.timeSinceLevelLoad > FireTimer)
        {
            for (int i = 0; i < FirePosition.Length; i++)
            {
                var firedBullet = (GameObject)Instantiate(bullet, FirePosition[i].position, FirePosition[i].rotation);
                firedBullet.GetComponent<Bullet>().setAngle(FirePosition[i].forward);
                StartCoroutine(disableBullet(firedBullet));
            }
            // The float overload of Random.Range is used here, so the next volley comes 2 to 4.5
            // seconds later.
            FireTimer = Time.timeSinceLevelLoad + Random.Range(2, 4.5f);
        }
    }

    IEnumerator disableBullet(GameObject bullet)
    {
        yield return new WaitForSeconds(3f);
        // The bullet may already be gone, for example after a hit, so Unity's null check guards
        // the destroy.
        if (bullet)
        {
            Destroy(bullet);
        }
        
    }

}
