/// <summary>
/// Fixed game values: level targets, prices and rewards.
/// </summary>
public static class Constants
{
	public enum AttackType
	{
		KILL,
		HIT,
		Grab,
		STOMP
	}

	/// <summary>
	/// Points needed to complete each level, indexed by UserPrefs.currentLevel (0 to 23). The first
	/// four are the tutorial levels.
	/// </summary>
	public static int[] LevelTargetPoints = new int[] {
		50, 70, 90, 110, 130, 150,
		200, 230, 260, 290, 320, 350,
		380, 410, 440, 470, 500, 530,
		560, 600, 640, 680, 750, 900
	};

	/// <summary>
	/// Price of each player as the unlock popup shows it, indexed by player. Player 0 is open from
	/// the start, players 1 and 2 open with a rewarded video, and only player 3 is paid in coins.
	/// </summary>
	public static int[] PLAYER_PRICES = new int[] { 0, 50, 100, 150 };

	/// <summary>
	/// Coins paid for a completed level.
	/// </summary>
	public const int CHALLENGE_REWARD = 50;
}
