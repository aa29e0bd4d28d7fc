// Stand-in for Easy Touch Controls: the static input class. The on-screen controls are the host's
// input, so the axes and buttons are read from UnityEngine.Input.
using UnityEngine;

public static class ETCInput
{
	public static float GetAxis(string axisName)
	{
		return Input.GetAxis(axisName);
	}

	public static bool GetButtonDown(string buttonName)
	{
		return Input.GetButtonDown(buttonName);
	}
}
