/*
 * At start, copies playerShootingDistance from the inspector into the attached BehaviorTree's
 * "PlayerShootingDistance" variable, so the tree uses the value set on this component.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;

public class BehaviorTreeHelper : MonoBehaviour
{
    List<GameObject> human_list; // Human list
    public Object NULL_Check;
    public float playerShootingDistance;

    // Use this for initialization
    void Start()
    {
        NULL_Check = null;
        GetComponent<BehaviorTree>().SetVariableValue("PlayerShootingDistance", playerShootingDistance);
    }
}
