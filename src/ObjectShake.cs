using UnityEngine;

/// <summary>
/// Shakes its object while shakeDuration is above 0, counting it down in seconds; the main camera
/// shakes on stomps and blasts. On a building it also keeps the building's health, which the
/// player wears down by pushing against it until the building blows up.
/// </summary>
public class ObjectShake : MonoBehaviour
{
	public float shakeDuration;
	public float shakeAmount = 0.3f;

	public float buildingsHealth = 10f;
	/// <summary>
	/// Health lost for each physics step of contact, so 0.1 at 50 steps a second is 5 a second.
	/// </summary>
	public float contactDamage = 0.1f;

	private Vector3 offset;
	private bool exploded;

	/// <summary>
	/// Runs in LateUpdate, the step in which the follow camera places the camera.
	/// </summary>
	void LateUpdate()
	{
		// Last frame's offset comes off first, so the object shakes about where it stands now.
		transform.localPosition -= offset;
		offset = Vector3.zero;
		if (shakeDuration > 0)
		{
			offset = Random.insideUnitSphere * shakeAmount;
			transform.localPosition += offset;
			shakeDuration -= Time.deltaTime;
		}
	}

	public void descreseHealth()
	{
		buildingsHealth -= contactDamage;
	}

	/// <summary>
	/// Called on every contact step once health is below 8; the explosion is only shown the first
	/// time.
	/// </summary>
	public void ParticleExplosion()
	{
		if (exploded)
		{
			return;
		}
		exploded = true;
		SoundManager.Instance.playOtherSound(5);
		Destroy(Instantiate(Resources.Load("Effects/Explosion"), transform.position, Quaternion.identity), 3f);
	}

	/// <summary>
	/// Scores the building by its tag, then untags it so further contact neither scores nor
	/// damages it; it shakes in flames for 2 seconds and is gone.
	/// </summary>
	public void OnDeath()
	{
		References.Instance._pointsmanager.updateScoreTagBased(tag);
		tag = "Untagged";
		Destroy(Instantiate(Resources.Load("Effects/FireExplosion"), transform.position, Quaternion.identity), 3f);
		shakeDuration = 2f;
		Destroy(gameObject, 2f);
	}
}
