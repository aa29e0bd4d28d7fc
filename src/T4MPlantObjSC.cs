/*
 * Has no members, so it only marks the objects it is attached to.
 */
using UnityEngine;

public class T4MPlantObjSC : MonoBehaviour {

}
