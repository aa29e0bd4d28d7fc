/*
 * On click, logs a tutorial analytics event, resumes the game through the Tutorial-tagged panel's
 * PauseResume, then destroys that panel.
 */
using UnityEngine;

public class CancelTutorial : MonoBehaviour {
    GameObject questPanel;
    void OnClick()
    {
        GAManager.Instance.LogDesignEvent("Tutorial:Controls:Okay");
        GameObject panel = GameObject.FindWithTag("Tutorial");
        panel.GetComponent<PauseResume>().resumeGame();
        Destroy(panel);
    }

    public void setQuestPanel (GameObject panel)
    {
        questPanel = panel;
    }
}
