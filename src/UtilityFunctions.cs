using UnityEngine;

/// <summary>
/// Small helpers shared by the game's scripts.
/// </summary>
public static class UtilityFunctions
{
	/// <summary>
	/// Turns self a step towards target; a higher turnSpeed turns faster, e.g. 2 closes about a
	/// thirtieth of the angle per frame at 60 fps.
	/// </summary>
	public static void lookAtTarget(Transform self, Transform target, float turnSpeed)
	{
		Quaternion look = Quaternion.LookRotation(target.position - self.position);
		self.rotation = Quaternion.Slerp(self.rotation, look, turnSpeed * Time.deltaTime);
	}
}
