/*
 * Shows the score panel by setting its CanvasGroup alpha to 1 and hides it with alpha 0. It starts
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreEventManager : SingletonForScripts<ScoreEventManager>
{
	const float eventPanelTime=4.0f;
	[SerializeField]private CanvasGroup eventCanvasGroup;
	[SerializeField]private Text eventText;

	// Use this for initialization
	void Start ()
	{
		HideEventPanel ();
	}

    public void ShowScore()
	{
        eventCanvasGroup.alpha = 1;
	}

	void HideEventPanel()
	{
		eventCanvasGroup.alpha = 0;
	}

	public void HideScore()
	{
		// 4.0 / 2.0 gives a 2-second delay before hiding.
		Invoke ("HideEventPanel", eventPanelTime / 2.0f);
	}
}
