using UnityEngine;

/// <summary>
/// Tips a tree over when the player hits it; leaves and sound play only on the first hit.
/// </summary>
public class treescript : MonoBehaviour {

	//leavesEffect is the particle effect, gets attached to the Inspector
	[SerializeField]
	private GameObject leavesEffect;

	private Transform treeTransform;
	private Rigidbody treeRigidbody;
	private bool isTreeFallen;

	// Use this for initialization
	void Awake () {
		treeTransform = transform;
		treeRigidbody = GetComponent<Rigidbody> ();
		isTreeFallen = false;
	}
	
	// Check for Collisions
	void OnCollisionEnter (Collision collide) {
		if (collide.gameObject.CompareTag ("Player")) {
			// The flag stops a second leaves effect and sound on repeated contacts.
			if(!isTreeFallen) {

				isTreeFallen = true;

				// Instantiate makes an object return with the attributes specified in the parameters, so I Instantiate leaves falling with the tree at the position
				// of the tree, Quaternion.identity is the rotation of the leaves.
				Instantiate (leavesEffect, treeTransform.position, Quaternion.identity);

                if(UserPrefs.isSound)
                {
                    SoundManager.Instance.playOtherSound(8);
                }
			}

		    // Adds a force when the tree gets hit so that it tips over
		    treeRigidbody.AddForce(treeTransform.up * 100f + collide.transform.forward * 150f);
        }
	}
}
