/*
 * Handles a popup's yes and no buttons: yes first opens a store developer page chosen by the build
 * flag, then either button destroys the popup.
 */
using UnityEngine;

public class MoreGamesListener : MonoBehaviour
{
	void Start ()
	{
	
	}
		
	public void Button_Yes ()
	{
		if (UserPrefs.isAmazonBuild)
			Application.OpenURL("amzn://apps/android?s=com.examplegamestudio");
		else
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Game%20Studio");

		Destroy (GameObject.FindWithTag("Popup"));
	}
	
	public void Button_No ()
	{
		
		Destroy (GameObject.FindWithTag("Popup"));
	}
}
