/*
 * Pulses the CanvasGroup alpha between about 0.2 and 0.8 while startFade is true, and holds it at
 * 0 otherwise.
 */
using UnityEngine;

public class FeedPlayerController : MonoBehaviour {

    private CanvasGroup canvas_group;
    private bool fadein, fadeout;
    private float fadeFactor = 0.8f;
    public bool startFade;
	// Use this for initialization
	void Start () {
        canvas_group = GetComponent<CanvasGroup>();
        fadein = true;
	}
	
	// Update is called once per frame
	void Update () {
	    if(startFade)
        {
            if(fadeout)
            {
                // At 0.8 per second, a sweep from 0.8 to 0.2 takes about 0.75 s. Direction flips
                // only after a threshold is crossed, so alpha can overshoot by one frame's step.
                canvas_group.alpha -= Time.deltaTime * fadeFactor;
                fadein = false;
                if (canvas_group.alpha < 0.2f)
                {
                    fadein = true;
                    fadeout = false;
                }
            }
            else //fade in
            {
                canvas_group.alpha += Time.deltaTime * fadeFactor;
                fadeout = false;
                if (canvas_group.alpha > 0.8f)
                {
                    fadeout = true;
                    fadein = false;
                }
            }
        } else {
            canvas_group.alpha = 0f;
        }
    }
}
