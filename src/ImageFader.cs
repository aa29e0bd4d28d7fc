/*
 * Pulses the assigned UI Image forever, fading its alpha fully in over one second and fully out
 * over one second, from Start onward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ImageFader : MonoBehaviour
{
    public Image img;

    void Start()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        while (true)
        {
            img.CrossFadeAlpha(1.0F, 1.0f, false);
            yield return new WaitForSeconds(1.0f);
            img.CrossFadeAlpha(0.0f, 1.0f, false);
            yield return new WaitForSeconds(1.0f);
        }
    }
}
