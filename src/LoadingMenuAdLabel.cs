/*
 * Shows the ad notice unless UserPrefs.isIgnoreAds is set, in which case the background is hidden
 * and the text emptied.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingMenuAdLabel : MonoBehaviour
{
	public Text AdText;

	public GameObject labelBG;

	// Use this for initialization
	void Start()
	{
		
			if (UserPrefs.isIgnoreAds)
			{
				labelBG.SetActive(false);
				AdText.text = string.Empty;
			}
			else
			{
				labelBG.SetActive(true);
				AdText.text = "Any Purchase will remove ads";
			}



	}


}
