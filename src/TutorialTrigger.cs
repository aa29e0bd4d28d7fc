/*
 * Hides the joystick popup outside level 0 and the chase popup outside level 1. On level 1 the
 * chase popup stays active but blank, and the first Enemy entering this trigger fills it in and
 * logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTrigger : MonoBehaviour 
{

    bool check;
    GameObject ChasePopup;

	/// <summary>
	/// GameObject.Find returns only active objects, so both popups must start active in the scene.
	/// </summary>
	void Awake () 
    {
        if (UserPrefs.currentLevel != 0)
        {
            GameObject.Find("JoystickPopup").SetActive(false);
        }
        if (UserPrefs.currentLevel != 1)
        {
            GameObject.Find("ChaseToKill").SetActive(false);
        }
        if (UserPrefs.currentLevel == 1)
        {
            ChasePopup = GameObject.Find("ChaseToKill");
            ChasePopup.GetComponent<Image>().enabled = false;
            ChasePopup.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        }
	}
	
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Enemy") && UserPrefs.currentLevel == 1 && !check)
        {
            // check makes the popup appear only once per trigger.
            check = true;
            ChasePopup.GetComponent<Image>().enabled = true;
            ChasePopup.transform.GetChild(0).GetComponent<Text>().text = "Chase To Kill";

            GAManager.Instance.LogDesignEvent("Tutorial:ChaseEnabled");
        }
    }
}
