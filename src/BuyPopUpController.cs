/*
 * Popup for unlocking a player: Start puts the coin price into the text for players 1 to 3, and
 * onBtnClick buys player 3 with coins, asks for a rewarded video for players 1 and 2, or closes
 * the popup for any other button. A coin purchase updates UserPrefs and analytics, then refreshes
 * the selection menu found by its tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPopUpController : MonoBehaviour {
    [HideInInspector]
    public GameObject btnWatchAd, btnBuy;
    private bool isSourcePlayBtn = false;
    public Text buyText;
    public Image coinsSprite;

    private string coinsUnlockText = "Unlock Texture\nfor\n\t    150 Coins?";
    string inAppUnlockText = "Do you want to\npurchase\nall textures\nfor 0.99$?";

    public bool IsSourcePlayBtn {
        get {
            return isSourcePlayBtn;
        }

        set {
            isSourcePlayBtn = value;
        }
    }

	// Use this for initialization
	void Start () {
        // The price is read from Constants.PLAYER_PRICES using the current player as the index; it
        // replaces the initial text before anything is shown.
        coinsUnlockText = "Unlock texture\nfor\n" + Constants.PLAYER_PRICES[UserPrefs.currentPlayer] + " coins?";
        // For any other player number, buyText keeps its previous text and the coin sprite is not
        // enabled.
        if (UserPrefs.currentPlayer == 1) {
            buyText.text = coinsUnlockText;
            coinsSprite.enabled = true;

        } else if (UserPrefs.currentPlayer == 2) {
            buyText.text = coinsUnlockText;
            coinsSprite.enabled = true;

        } else if (UserPrefs.currentPlayer == 3) {
            buyText.text = coinsUnlockText;
            coinsSprite.enabled = true;
        }
    }

    public void onBtnClick(GameObject sender)
    {
        // Yes and Watch take the same path, and which player is current decides what happens; any
        // other sender closes the popup.
        if (sender.name.Equals("btn_Yes") || sender.name.Equals("btn_Watch"))
        {
            if (UserPrefs.currentPlayer == 3)
            {
                // For example, 200 coins against a price of 150 leaves 50. With only 100 coins the
                // game state becomes OUTOFCOINS and the popup stays open.
                if (UserPrefs.totalCoins >= Constants.PLAYER_PRICES[UserPrefs.currentPlayer])
                {
                    // Coins are deducted, logged, the unlock flag set and the player picked before
                    // Save, so the purchase persists. The menu refreshes before the popup is destroyed.
                    UserPrefs.totalCoins -= Constants.PLAYER_PRICES[UserPrefs.currentPlayer];
                    GAManager.Instance.LogResourceEvent(true, "Coin", Constants.PLAYER_PRICES[UserPrefs.currentPlayer], "Coin", "Coin");
                    UserPrefs.playerUnlockArray[UserPrefs.currentPlayer] = true;
                    GAManager.Instance.LogDesignEvent("PlayerSelection:" + UserPrefs.currentPlayer);
                    PlayerBuyController shopMenu = GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerBuyController>();
                    PlayerChoiceHandler choiceHandler = GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerChoiceHandler>();

                    choiceHandler.setPlayBtn();
                    UserPrefs.Save();
                    shopMenu.setButtonsStatus();
                    shopMenu.setBuyPanel();
                    shopMenu.setTotalCoins();
                    destroyBuyMenu();
                } else {
                    GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCOINS);
                }
            }

            if (UserPrefs.currentPlayer == 1 || UserPrefs.currentPlayer == 2)
            {
                // The reward type is set before the video is requested, marking this video as a
                // player unlock.
                Variables.videoAdRewardType = Variables.VideoAdReward.PLAYER_UNLOCK; //player choice panel ui to be turned on
                AdsManager.Instance.ShowRewardedVideo();
            }
        } else {  //back button
            destroyBuyMenu();
        }
    }

    private void destroyBuyMenu()
    {
        // The popup is found by its BuyPopup tag rather than through this component's own
        // gameObject.
        Destroy(GameObject.FindWithTag("BuyPopup"));
    }
}
