// Stand-in for Easy Mobile Joystick: the on-screen stick component. Its position is the host's
// Horizontal and Vertical axes.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	/// <summary>
	/// The stick's deflection, -1 to 1 on each axis.
	/// </summary>
	public Vector2 position
	{
		get { return new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")); }
	}
}
