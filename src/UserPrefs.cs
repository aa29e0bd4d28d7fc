using UnityEngine;

/// <summary>
/// The player's saved progress and settings. Everything is read from PlayerPrefs the first time the
/// class is used and written back by Save.
/// </summary>
public static class UserPrefs
{
	/// <summary>
	/// 0-based level of the current episode, 0 to 23.
	/// </summary>
	public static int currentLevel;
	/// <summary>
	/// 1-based episode, 1 to 3.
	/// </summary>
	public static int currentEpisode;
	/// <summary>
	/// The player shown on the selection screen, 0 to 3.
	/// </summary>
	public static int currentPlayer;
	/// <summary>
	/// The player that is played, 0 to 3.
	/// </summary>
	public static int playerID;
	public static int totalCoins;

	public static bool isSound;
	public static bool isMusic;
	public static bool isRobo;
	public static bool isTutorialFinished;
	public static bool isRatesUS;
	public static bool isIgnoreAds;

	/// <summary>
	/// Set for the Amazon Appstore build; it is not saved.
	/// </summary>
	public static bool isAmazonBuild = false;

	/// <summary>
	/// How many levels are open, one count per episode.
	/// </summary>
	public static int[] unlockLevelsArrays = new int[3];
	public static bool[] episodeUnlockArray = new bool[3];
	public static bool[] playerUnlockArray = new bool[4];

	static UserPrefs ()
	{
		Load ();
	}

	/// <summary>
	/// A first run starts on level 0 of episode 1 with the robot, sound and music on, one level open
	/// and only the first episode and the first player unlocked.
	/// </summary>
	static void Load ()
	{
		currentLevel = PlayerPrefs.GetInt ("currentLevel", 0);
		currentEpisode = PlayerPrefs.GetInt ("currentEpisode", 1);
		currentPlayer = PlayerPrefs.GetInt ("currentPlayer", 0);
		playerID = PlayerPrefs.GetInt ("playerID", 0);
		totalCoins = PlayerPrefs.GetInt ("totalCoins", 0);

		isSound = PlayerPrefs.GetInt ("isSound", 1) == 1;
		isMusic = PlayerPrefs.GetInt ("isMusic", 1) == 1;
		isRobo = PlayerPrefs.GetInt ("isRobo", 1) == 1;
		isTutorialFinished = PlayerPrefs.GetInt ("isTutorialFinished", 0) == 1;
		isRatesUS = PlayerPrefs.GetInt ("isRatesUS", 0) == 1;
		isIgnoreAds = PlayerPrefs.GetInt ("isIgnoreAds", 0) == 1;

		for (int i = 0; i < unlockLevelsArrays.Length; i++)
			unlockLevelsArrays [i] = PlayerPrefs.GetInt ("unlockLevels" + i, i == 0 ? 1 : 0);

		for (int i = 0; i < episodeUnlockArray.Length; i++)
			episodeUnlockArray [i] = PlayerPrefs.GetInt ("episodeUnlock" + i, i == 0 ? 1 : 0) == 1;

		for (int i = 0; i < playerUnlockArray.Length; i++)
			playerUnlockArray [i] = PlayerPrefs.GetInt ("playerUnlock" + i, i == 0 ? 1 : 0) == 1;
	}

	public static void Save ()
	{
		PlayerPrefs.SetInt ("currentLevel", currentLevel);
		PlayerPrefs.SetInt ("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt ("currentPlayer", currentPlayer);
		PlayerPrefs.SetInt ("playerID", playerID);
		PlayerPrefs.SetInt ("totalCoins", totalCoins);

		PlayerPrefs.SetInt ("isSound", isSound ? 1 : 0);
		PlayerPrefs.SetInt ("isMusic", isMusic ? 1 : 0);
		PlayerPrefs.SetInt ("isRobo", isRobo ? 1 : 0);
		PlayerPrefs.SetInt ("isTutorialFinished", isTutorialFinished ? 1 : 0);
		PlayerPrefs.SetInt ("isRatesUS", isRatesUS ? 1 : 0);
		PlayerPrefs.SetInt ("isIgnoreAds", isIgnoreAds ? 1 : 0);

		for (int i = 0; i < unlockLevelsArrays.Length; i++)
			PlayerPrefs.SetInt ("unlockLevels" + i, unlockLevelsArrays [i]);

		for (int i = 0; i < episodeUnlockArray.Length; i++)
			PlayerPrefs.SetInt ("episodeUnlock" + i, episodeUnlockArray [i] ? 1 : 0);

		for (int i = 0; i < playerUnlockArray.Length; i++)
			PlayerPrefs.SetInt ("playerUnlock" + i, playerUnlockArray [i] ? 1 : 0);

		PlayerPrefs.Save ();
	}
}
