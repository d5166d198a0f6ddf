/*
 * Shows the same text and colour on two Text fields, left and right. Every SetText call cancels
 * the countdown, and StartTutorialTimer starts a 7.5-second countdown after which Update clears
 * both texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrosshairTooltip : BelmeZa.UnityBehaviour {

    [SerializationOptions(RequireNotNull = true)][SerializeField]
    Text leftText;

    [SerializeField][SerializationOptions(RequireNotNull = true)]
    Text rightText;

    const float tutorialTimer = 7.5f;

    float timer;

    bool timerEnabled;

    public void SetText(string text)
    {
        SetText(text, Color.white);
    }

    public void SetText(string text, Color color)
    {
        // Both fields are enabled again on every set, so the text shows even if they were disabled
        // elsewhere.
        if (!leftText.enabled)
        {
            leftText.enabled = true;
        }

        if (!rightText.enabled)
        {
            rightText.enabled = true;
        }

        leftText.text = text;
        leftText.color = color;
        rightText.text = text;
        rightText.color = color;

        // Called last, so setting text always cancels a running countdown; StartTutorialTimer must
        // follow SetText to time the new text.
        StopTimer();
    }

    public void StartTutorialTimer()
    {
        timer = tutorialTimer;
        timerEnabled = true;
    }

    public void StopTimer()
    {
        timer = 0;
        timerEnabled = false;
    }

    private void Update()
    {
        if (timerEnabled)
        {
            timer -= Time.deltaTime;
        }

        if (timer <= 0 && timerEnabled)
        {
            // SetText also runs StopTimer here, which resets the timer to 0.
            SetText(string.Empty);
            timerEnabled = false;
        }
    }
}
