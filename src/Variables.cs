/// <summary>
/// Values shared by the scripts while the game runs. Nothing here is saved.
/// </summary>
public static class Variables
{
	public enum VideoAdReward
	{
		PLAYER_UNLOCK
	}

	/// <summary>
	/// What the rewarded video that is showing pays out.
	/// </summary>
	public static VideoAdReward videoAdRewardType;

	/// <summary>
	/// Set while an attack or a transformation plays; other attacks wait for it.
	/// </summary>
	public static bool isAttack;
	public static bool isInWater;
	public static bool isOnWaterSurface;

	public static bool isLevelComplete;
	public static bool isLevelFail;

	/// <summary>
	/// The level has ended, won or lost.
	/// </summary>
	public static bool isLevelEnd
	{
		get
		{
			return isLevelComplete || isLevelFail;
		}
	}

	public static bool isUpDownButtonPressed;
	public static bool isUpButtonPressed;

	/// <summary>
	/// Vertical input of the up and down buttons, eased between -1 and 1.
	/// </summary>
	public static float Y_Input;

	/// <summary>
	/// Speed factor of the robot: 1 walking, 2 running.
	/// </summary>
	public static float runToggle = 1.0f;

	/// <summary>
	/// Score of the level being played, counted up to its target.
	/// </summary>
	public static int points;

	/// <summary>
	/// Completed levels since the player was last asked to rate the game.
	/// </summary>
	public static int rateCount;

	/// <summary>
	/// Seconds the menu fade takes to go in or out.
	/// </summary>
	public static float fadding_time = 0.5f;
}
