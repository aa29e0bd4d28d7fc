using UnityEngine;

/// <summary>
/// An enemy robot's walk: once the player comes within sightRange it turns and walks at the
/// player, halting stopDistance away. Attacks stop it by disabling this component.
/// </summary>
public class NPCRobotMovement : MonoBehaviour
{
	public float speed = 3f;
	public float sightRange = 60f;
	public float stopDistance = 5f;

	void Update()
	{
		Vector3 toPlayer = References.Instance.player.position - transform.position;
		toPlayer.y = 0;
		if (toPlayer.magnitude > sightRange || toPlayer.magnitude <= stopDistance)
		{
			return;
		}
		transform.rotation = Quaternion.LookRotation(toPlayer);
		transform.position += toPlayer.normalized * Mathf.Min(speed * Time.deltaTime, toPlayer.magnitude - stopDistance);
	}
}
