using UnityEngine;

/// <summary>
/// The robot's clone in the twin attack: it runs at its target, strikes it once as a kill and is
/// gone half a second later, when the follow camera returns to the player.
/// </summary>
public class TwinLionAttack : MonoBehaviour
{
	public Transform target;
	public float speed = 20f;
	public float reach = 2f;

	void Update()
	{
		// A target already destroyed by something else leaves the clone nothing to do.
		if (!target)
		{
			Destroy(gameObject);
			return;
		}
		Vector3 toTarget = target.position - transform.position;
		toTarget.y = 0;
		if (toTarget.magnitude > reach)
		{
			transform.rotation = Quaternion.LookRotation(toTarget);
			transform.position += toTarget.normalized * Mathf.Min(speed * Time.deltaTime, toTarget.magnitude);
			return;
		}
		References.Instance._npcDetectionManager.AttackNPC(target.GetComponent<Collider>(), Constants.AttackType.KILL, transform.forward);
		enabled = false;
		Destroy(gameObject, 0.5f);
	}
}
