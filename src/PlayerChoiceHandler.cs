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

	public void setPlayBtn ()
	{
		bool isUnlocked = UserPrefs.playerUnlockArray [UserPrefs.currentPlayer];
		playBtn.SetActive (isUnlocked);
		if (isUnlocked)
			UserPrefs.playerID = UserPrefs.currentPlayer;
	}
}
