/*
 * On Awake, unparents every child to the scene root and then destroys this holder object.
 */
using UnityEngine;

public class RemoveChilds : MonoBehaviour {

    void Awake()
    {
        transform.DetachChildren();
        Destroy(this.gameObject);
    }
   
}
