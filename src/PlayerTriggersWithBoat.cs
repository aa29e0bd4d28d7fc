/*
 * When the Player collides with this prop, the prop is removed and a wood effect is spawned at the
 * Player's position for two seconds.
 */
using UnityEngine;

public class PlayerTriggersWithBoat : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}

    void OnCollisionEnter(Collision collide)
    {
        if(collide.gameObject.CompareTag("Player"))
        {
            Destroy(this.gameObject, 0);
            GameObject g = (GameObject)Instantiate(Resources.Load("Props/wood_animation_for_boat_ 1"), collide.transform.position, Quaternion.identity);
            Destroy(g,2);
        }
    }
}
