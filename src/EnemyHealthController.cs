using UnityEngine;

public class EnemyHealthController : MonoBehaviour {
    public int health = 5;

    public void ReduceHealthEnemy(int decrement)
    {
        // Health 5 hit for 2 goes 3, 1, -1, reaching the death branch on the third hit. Prey is
        // destroyed, while other tags turn into ragdolls. A dead enemy takes no more hits.
        if (health > 0)
        {
            health -= decrement;
        }
        else
        {
            return;
        }
        if (health <= 0)
        {
            if (transform.tag != "Prey")
            {
                GetComponent<RagdollObjectRefrence>().ActivateRagdoll();
            }
            else
            {
                Destroy(gameObject);
            }
            References.Instance._pointsmanager.updateScoreTagBased(transform.tag);
        }
    }
}
