/*
 * Swaps this object for its prepared ragdoll. Each method activates ragdollRefrence and unparents
 * it so it survives this object's destruction, then destroys this object. The overloads differ in
 * the impulse they apply to the first Rigidbody found under the ragdoll and in whether the ragdoll
 * is removed later.
 */
using UnityEngine;
using UnityEngine.UI;

public class RagdollObjectRefrence : MonoBehaviour {

    public GameObject ragdollRefrence;
    public bool        isMenu;
	
    public void ActivateRagdoll()
    {
        ragdollRefrence.SetActive(true);
        ragdollRefrence.transform.parent = null;
        // Three cases: in gameplay outside CAMERAROTATION it is pushed along the player's forward
        // and up (10 and 5). In CAMERAROTATION it gets a strong push backward and upward from this
        // object (50 and 250). In a menu outside that state it gets 15 backward and 150 upward.
        if (!isMenu && GameManager.Instance.GetCurrentGameState() != GameManager.GameState.CAMERAROTATION)
        {
            ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(References.Instance.player.transform.forward * 10f, ForceMode.Impulse);
            ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(References.Instance.player.transform.up * 5f, ForceMode.Impulse);
        }
        else if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION)
        {
            ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(-transform.forward * 50f, ForceMode.Impulse);
            ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(transform.up * 250f, ForceMode.Impulse);
        }
        else
        {
            ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(-transform.forward * 15f, ForceMode.Impulse);
            ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(transform.up * 150f, ForceMode.Impulse);
        }
        if (!isMenu)
            Destroy(ragdollRefrence, 4.0f);

        Destroy(gameObject);
    }

    /// <summary>
    /// Applies no force and sets no timed removal; the caller gets the ragdoll and must clean it
    /// up.
    /// </summary>
    public GameObject JustActivateRagdoll()
    {
        ragdollRefrence.SetActive(true);
        ragdollRefrence.transform.parent = null;
        Destroy(gameObject);
        return ragdollRefrence;
    }

    public void ActivateRagdoll(Vector3 playerPosition, Vector3 humanPosition)
    {
        // Only the z part is kept, so the push is along world z away from the player and grows
        // with distance; player z 10 and human z 4 give an impulse of 360 toward negative z.
        Vector3 dir = playerPosition - humanPosition;
        dir.x = dir.y = 0f;
        ActivateRagdoll(-dir);
    }

    public void ActivateRagdoll(Vector3 direction)
    {
        ragdollRefrence.SetActive(true);
        ragdollRefrence.transform.parent = null;
        // The direction is not normalized, so its length scales the impulse.
        ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(direction * 60f, ForceMode.Impulse);
        ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(References.Instance.player.transform.up * 60f, ForceMode.Impulse);
        Destroy(gameObject);
    }
}
