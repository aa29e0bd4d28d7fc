using UnityEngine;

/// <summary>
/// Pauses and resumes play for the menus shown over it. It sits on the gameplay manager (tagged
/// Manager) and on the tutorial panel.
/// </summary>
public class PauseResume : MonoBehaviour
{
	/// <summary>
	/// Stops game time, so movement, physics and timed events halt.
	/// </summary>
	public void pauseGame ()
	{
		Time.timeScale = 0;
	}

	public void resumeGame ()
	{
		Time.timeScale = 1;
	}

	/// <summary>
	/// Marks the game as paused for what keeps running with time stopped, such as the car horn.
	/// </summary>
	public void Freeze ()
	{
		HornAlert.gamePaused = true;
	}

	public void UnFreeze ()
	{
		HornAlert.gamePaused = false;
	}
}
