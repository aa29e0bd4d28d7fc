/*
 * Drives a speed booster button with a cooldown. A press, from the ETC "Speed" button or a direct
 * call to OnPressOnce, calls OnBoosterPressed on the Player's SharkController and deactivates the
 * button. A coroutine then fills FillImage and fades the button back in before the next press is
 * allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIButtonToggle : MonoBehaviour
{
    private ETCButton Button;
    private Image ButtonImage;

    public Sprite pressedImg;
    public Image FillImage;

    /// <summary>
    /// isPressable stays false for the whole cooldown, so button-downs during that time do nothing.
    /// </summary>
    private bool isPressable;

    void Start()
    {
        isPressable = true;
        Button = GetComponent<ETCButton>();
        ButtonImage = GetComponent<Image>();
        Button.activated = true;
        FillImage.enabled = false;
    }

    void Update()
    {
        if (ETCInput.GetButtonDown("Speed"))
        {
            OnPressOnce();
        }
    }

    public void OnPressOnce()
    {
        if (isPressable)
        {
            FillImage.enabled = true;
            GameObject.FindWithTag("Player").GetComponent<SharkController>().OnBoosterPressed();

            Button.activated = false;
            isPressable = false;
            StartCoroutine(pressed());
        }
    }

    IEnumerator pressed()
    {
        FillImage.fillAmount = 0;

        ButtonImage.CrossFadeAlpha(0.1f, 0.5f, true);

        // The fill grows by 0.01 every 0.05 seconds, which takes about 100 steps, or roughly 5
        // seconds of cooldown.
        while (FillImage.fillAmount < 1)
        {
            FillImage.fillAmount += 0.01f;
            yield return new WaitForSeconds(0.05f);
        }

        ButtonImage.CrossFadeAlpha(1.0f, 0.5f, true);
        // The fill is set to exactly 1 because the float steps can stop just above or below it.
        FillImage.fillAmount = 1;
        isPressable = true;
        Button.activated = true;
        FillImage.enabled = false;
        // The sprite switches to pressedImg after the first cooldown and is never switched back.
        Button.GetComponent<Image>().sprite = pressedImg;
    }
}
