/*
 * Applies rewards after an ad or a coin purchase. Both unlock paths raise the current episode's
 * unlocked-level count, save it, rebuild the level selection menu and remove the locked-level
 * popup. The coin reward credits 200 coins and rebuilds the player selection menu. Ad-based player
 * unlocks are passed to the PlayerBuyController on the open player selection menu.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tactical;
using BehaviorDesigner.Runtime.Tasks;

public class RewardManager : SingletonForScripts<RewardManager>
{

    public RewardManager()
    {
    }

    public void AdBasedUnlockLevel()
    {
        // currentEpisode is 1-based, so episode 1 writes index 0 of unlockLevelsArrays.
        UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1]++;
        UserPrefs.Save();
        if (GameObject.FindWithTag("LevelSelectionMenu"))
        {
            MonoBehaviour.Destroy(GameObject.FindWithTag("LevelSelectionMenu"));
        }
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);

      
        MonoBehaviour.Destroy(GameObject.FindGameObjectWithTag("LockedLevelScriptCoinVideo"));
        MenuManager.Instance.StartMenu();
    }
    public void CurrencyBasedUnlockLevel()
    {
        UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1]++;
        // Save runs after both the unlock and the 200-coin deduction.
        GameManager.Instance.SubtractCoins(200);
        UserPrefs.Save(); 
        if (GameObject.FindWithTag("LevelSelectionMenu"))
        {
            MonoBehaviour.Destroy(GameObject.FindWithTag("LevelSelectionMenu"));
        }
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);
        MonoBehaviour.Destroy(GameObject.FindGameObjectWithTag("LockedLevelScriptCoinVideo"));
        MenuManager.Instance.StartMenu();

    }
	
    public void CoinsRewardOnAd()
    {
        GAManager.Instance.LogResourceEvent(false,"Coin", 200, "Coin","Coin");
        GameManager.Instance.AddCoins(200);
        UserPrefs.Save();

        // currentGameState is set only when the player selection menu was open; otherwise
        // StartMenu runs with whatever state is current.
        if (GameObject.FindWithTag("PlayerSelectionMenu"))
        {
            MonoBehaviour.Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
            GameManager.Instance.currentGameState = GameManager.GameState.PLAYERSELECTIONMENU;
        }
        MenuManager.Instance.StartMenu();

        Debug.Log("Command for Coin is rewarding");
    }
	
    public void PlayerUnlockAd()
    {
        if(GameObject.FindWithTag("PlayerSelectionMenu"))
            GameObject.FindWithTag("PlayerSelectionMenu").GetComponent<PlayerBuyController>().unlockPlayerOnAdSuccess();
    }
}
