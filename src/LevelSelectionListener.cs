using UnityEngine;

/// <summary>
/// Level selection menu. Each level button passes its 0-based index: an open level is played; a
/// locked one offers the coin or video unlock with at least 200 coins, else the out-of-coins popup.
/// </summary>
public class LevelSelectionListener : MonoBehaviour
{
	public void onLevelBtnClick (int level)
	{
		if (level < UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1]) {
			UserPrefs.currentLevel = level;
			MenuManager.Instance.SwitchNextMenu ();
		} else if (UserPrefs.totalCoins >= 200) {
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOCKEDLEVELUNLOCK);
		} else {
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCOINS);
		}
	}
}
