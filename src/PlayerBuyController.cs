using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buying side of the player selection menu: the lock on each player's button, the unlock popup
/// (BuyPopUpController) of the player shown, and the coin total.
/// </summary>
public class PlayerBuyController : MonoBehaviour
{
	/// <summary>
	/// One lock image per player, shown while that player is locked.
	/// </summary>
	public GameObject[] lockImages;
	/// <summary>
	/// The unlock popup (BuyPopUpController) prefab, opened afresh for the player shown while it is locked.
	/// </summary>
	public GameObject buyPanel;
	public Text totalCoinsText;

	void Start ()
	{
		setButtonsStatus ();
		setBuyPanel ();
		setTotalCoins ();
	}

	public void setButtonsStatus ()
	{
		for (int i = 0; i < lockImages.Length; i++)
			lockImages [i].SetActive (!UserPrefs.playerUnlockArray [i]);
	}

	public void setBuyPanel ()
	{
		Destroy (GameObject.FindWithTag ("BuyPopup"));
		if (!UserPrefs.playerUnlockArray [UserPrefs.currentPlayer])
			Instantiate (buyPanel).transform.SetParent (transform, false);
	}

	public void setTotalCoins ()
	{
		totalCoinsText.text = UserPrefs.totalCoins.ToString ();
	}

	/// <summary>
	/// A rewarded video was watched for the player shown: it is unlocked and saved, the menu is
	/// refreshed and the unlock popup closed.
	/// </summary>
	public void unlockPlayerOnAdSuccess ()
	{
		UserPrefs.playerUnlockArray [UserPrefs.currentPlayer] = true;
		GAManager.Instance.LogDesignEvent ("PlayerSelection:" + UserPrefs.currentPlayer);

		GetComponent<PlayerChoiceHandler> ().setPlayBtn ();
		UserPrefs.Save ();
		setButtonsStatus ();
		setBuyPanel ();
		setTotalCoins ();
		Destroy (GameObject.FindWithTag ("BuyPopup"));
	}
}
