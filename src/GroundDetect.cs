using UnityEngine;

/// <summary>
/// Trigger at the player's feet. isGrounded holds while it touches walkable ground (Road, Ground,
/// SideWalk), e.g. the sea floor or a beach while swimming.
/// </summary>
public class GroundDetect : MonoBehaviour
{
	public static bool isGrounded;

	int groundContacts;

	void OnTriggerEnter(Collider other)
	{
		if (IsGround(other))
		{
			groundContacts++;
			isGrounded = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (IsGround(other))
		{
			groundContacts--;
			isGrounded = groundContacts > 0;
		}
	}

	/// <summary>
	/// The flag is static, so it is cleared here rather than carried into the next scene.
	/// </summary>
	void OnDisable()
	{
		groundContacts = 0;
		isGrounded = false;
	}

	bool IsGround(Collider other)
	{
		return other.CompareTag("Road") || other.CompareTag("Ground") || other.CompareTag("SideWalk");
	}
}
