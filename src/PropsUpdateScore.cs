/*
 * Reacts to this object's CharacterController running into colliders, choosing the response by the
 * other object's tag. A TrafficCar starts a grab attack when UserPrefs.isRobo is set, and
 * otherwise sets the shark attack. An Enemy hit while the player controller's y is above 0.8 makes
 * the robot face it and attack, then deals 50 damage. All shared objects come through
 * References.Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropsUpdateScore : MonoBehaviour {

    private float timer;
    private Collider[] allColliders;
    private static Dictionary<string, int> el;

    void Awake()
    {
    }

    void Start()
    {
        timer = 3f;
    }

    /// <summary>
    /// Unity calls this only when a CharacterController on this object hits a collider while moving
    /// with Move.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit collide)
    {
        switch (collide.gameObject.tag )
        {
            case "TrafficCar":
                if(UserPrefs.isRobo)
                {
                    // Marks the player busy and hands the car to the attack controller; the car's
                    // TrafficAI is switched off so it stops driving while held.
                    References.Instance._playerController.isBusy = true;
                    References.Instance._RoboAttackController.car = collide.gameObject;
                    if(collide.gameObject.GetComponent<TrafficAI>())
                    {
                        collide.gameObject.GetComponent<TrafficAI>().active = false;
                        collide.gameObject.GetComponent<TrafficAI>().enabled = false;
                    }
                        
                    GetComponent<PlayerController>().InitializeJoystick();
                    References.Instance.RoboAnimator.SetFloat("motion", 0);
                    References.Instance.RoboAnimator.SetInteger("attack", 6);
                }
                else
                {
                    References.Instance.SharkAnimator.SetInteger("attack", 5);
                }
                break;
            case "Building":
                
                break;
            case "Enemy":
                if(References.Instance._playerController.y > 0.8f)
                {
                    transform.LookAt(collide.gameObject.transform);
                    // Keeps only the yaw from LookAt so the robot does not tilt toward a lower or
                    // higher enemy.
                    transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
                    References.Instance.RoboAnimator.SetFloat("motion", 0);
                    References.Instance.RoboAnimator.SetInteger("attack", 3);
                    References.Instance.ApplyCollisionEffectEnemy(collide.collider, transform.forward, true);
                    // SurfaceMove is checked before Swimmer; an enemy with neither still gets the
                    // animation and effect but loses no health.
                    if (collide.gameObject.GetComponent<SurfaceMove>())
                    {
                        collide.gameObject.GetComponent<SurfaceMove>().DescreaseHealth(50);
                    }
                    else if (collide.gameObject.GetComponent<Swimmer>())
                    {
                        collide.gameObject.GetComponent<Swimmer>().DescreaseHealth(50);
                    }
                }
                break;
            default:
                break;
        }
    }
}
