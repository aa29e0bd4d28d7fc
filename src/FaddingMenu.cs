/*
 * Fade overlay: FadeInOutEffect makes FadingImage opaque, holds it, fades it back and hides it,
 * all timed from fadding_time. With 0.5, it is opaque at 0.5 s, fades from 1.0 s and is hidden at
 * 1.6 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaddingMenu : SingletonForScripts<FaddingMenu>
{
    public GameObject FadingImage;

    // Use this for initialization
    void Start()
    {
        FadingImage.GetComponent<Image>().enabled = true;
        // A zero-duration cross-fade sets alpha to 0 at once.
        FadingImage.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.0f, true);
        FadingImage.SetActive(false);
    }

    public void FadeInOutEffect()
    {
        FadeIn();
        Invoke("FadeOut", Variables.fadding_time * 2);
    }

    void FadeIn()
    {
        FadingImage.SetActive(true);
        FadingImage.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.0f, true);
        FadingImage.GetComponent<Image>().CrossFadeAlpha(1f, Variables.fadding_time, true);
    }

    void FadeOut()
    {
        FadingImage.GetComponent<Image>().CrossFadeAlpha(0.0f, Variables.fadding_time, true);
        // The extra 0.1 s lets the fade finish before the image is deactivated.
        Invoke("Disable", Variables.fadding_time + 0.1f);
    }

    void Disable()
    {
        FadingImage.SetActive(false);
    }
}
