/*
 * Declares an empty component with no fields or methods of its own.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class InvokeBehaviorTree : MonoBehaviour {




	
}
