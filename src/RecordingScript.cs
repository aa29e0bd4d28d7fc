/*
 * Tracks a three-step recording toggle: clicks are ignored until OnReadyForRecording(true) arms
 * it, the first accepted click sets recording and the next sets stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordingScript : MonoBehaviour {


    private bool recording;
    private bool stopped;
    private bool canRecord;


	// Use this for initialization
	void Start () {

    }
    /// <summary>
    /// Passing false never clears canRecord, so once armed it stays armed.
    /// </summary>
    public void OnReadyForRecording (bool enabled)
    {
        if(enabled)
            canRecord = true;

    }
    public void recordingClicked()
    {
        if (!recording)
        {
            if (canRecord)
            {
                
                recording = true;

            }
        }
        else
        {
            if (!stopped)
            {

                stopped = true;
            }
            else
            {
            }
        }
    }
	
}
