using UnityEngine;

/// <summary>
/// A person strolling about: walks from one random point to the next, all within wanderRadius of
/// where it started. Attacks and the off-screen switches stop it by disabling this component.
/// </summary>
public class WanderingAI : MonoBehaviour
{
	public float speed = 2f;
	public float wanderRadius = 15f;

	private Vector3 home;
	private Vector3 point;

	void Start()
	{
		home = transform.position;
		point = NextPoint();
	}

	void Update()
	{
		Vector3 toPoint = point - transform.position;
		toPoint.y = 0;
		if (toPoint.magnitude < 0.5f)
		{
			point = NextPoint();
			return;
		}
		transform.rotation = Quaternion.LookRotation(toPoint);
		transform.position += toPoint.normalized * Mathf.Min(speed * Time.deltaTime, toPoint.magnitude);
	}

	/// <summary>
	/// A point on the ground around home, at home's height.
	/// </summary>
	Vector3 NextPoint()
	{
		Vector2 offset = Random.insideUnitCircle * wanderRadius;
		return home + new Vector3(offset.x, 0, offset.y);
	}
}
