using UnityEngine;

/// <summary>
/// Choice side of the player selection menu: whether the player shown can be played. The shown
/// player becomes the played one as soon as it is unlocked.
/// </summary>
public class PlayerChoiceHandler : MonoBehaviour
{
	[HideInInspector]
	public PlayerBuyController buyController;
	/// <summary>
	/// Goes on to the next menu; shown only for an unlocked player.
	/// </summary>
	public GameObject playBtn;

	void Awake ()
	{
		buyController = GetComponent<PlayerBuyController> ();
	}

	void Start ()
	{
		setPlayBtn ();
	}

	/// <summary>
	/// A player's button: that player is shown and saved, with its Play button, locks and unlock popup.
	/// </summary>
	public void onPlayerBtnClick (int player)
	{
		UserPrefs.currentPlayer = player;
		setPlayBtn ();
		buyController.setButtonsStatus ();
		buyController.setBuyPanel ();
		UserPrefs.Save ();
	}

	public void setPlayBtn ()
	{
		bool isUnlocked = UserPrefs.playerUnlockArray [UserPrefs.currentPlayer];
		playBtn.SetActive (isUnlocked);
		if (isUnlocked)
			UserPrefs.playerID = UserPrefs.currentPlayer;
	}
}
