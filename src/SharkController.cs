using UnityEngine;

/// <summary>
/// The shark's side of the player: its health is the player's HealthController, the Speed button
/// boosts its swimming for a while, and a chosen target is shot at.
/// </summary>
public class SharkController : MonoBehaviour
{
	public float boostFactor = 2f;
	public float boostTime = 3f;

	private float boostedSpeed;

	public float Health
	{
		get { return GetComponent<HealthController>().health; }
	}

	/// <summary>
	/// Stings and bites go through the player's health, so the HUD bar and death follow.
	/// </summary>
	public void DescreaseHealth(float amount)
	{
		GetComponent<HealthController>().ReducePlayerHealth(amount);
	}

	/// <summary>
	/// Multiplies the move speed by boostFactor for boostTime seconds, shorter than the button's
	/// refill, so boosts never overlap.
	/// </summary>
	public void OnBoosterPressed()
	{
		PlayerController player = GetComponent<PlayerController>();
		player.moveSpeed *= boostFactor;
		boostedSpeed = player.moveSpeed;
		Invoke("EndBoost", boostTime);
	}

	void EndBoost()
	{
		PlayerController player = GetComponent<PlayerController>();
		// A change of form or between land and water during the boost has set a new speed of its
		// own, which is then kept.
		if (player.moveSpeed == boostedSpeed)
		{
			player.moveSpeed /= boostFactor;
		}
	}

	/// <summary>
	/// Fires at the tapped target, as the target buttons do; the robot form does not.
	/// </summary>
	public void AutoAttack(GameObject target)
	{
		GetComponent<PlayerController>().TargetButtonPressed(target.transform);
	}
}
