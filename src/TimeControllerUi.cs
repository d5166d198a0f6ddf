/*
 * Displays the current time dilatation and a play or pause button, and forwards button presses as
 * events. The owner supplies two functions, TimeDilatationFunc and IsPaused, which Update polls
 * every frame. Show and Hide switch the whole GameObject on or off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeControllerUi : BelmeZa.UnityBehaviour
{
    [SerializationOptions(RequireNotNull = true)]
    [SerializeField]
    private Text timeText;

    [SerializationOptions(RequireNotNull = true)]
    [SerializeField]
    private GameObject playButton;

    [SerializationOptions(RequireNotNull = true)]
    [SerializeField]
    private GameObject pausedButton;

    /// <summary>
    /// Starting at int.MinValue makes the first comparison in UpdateTimeText differ from any normal
    /// value.
    /// </summary>
    private int currentDilatation = int.MinValue;

    #region events
    public event Action EventOnFastForwardPressed;
    public event Action EventOnPlayPressed;
    public event Action EventOnRewindPressed;
    public event Action EventOnPausePressed;
    #endregion

    #region interface
    /// <summary>
    /// The getter is private, so outside code can only inject the value source.
    /// </summary>
    public Func<int> TimeDilatationFunc { private get; set; }

    public Func<bool> IsPaused { private get; set; }

    #region button callbacks
    public void OnPlayPressed()
    {
        EventOnPlayPressed.SafeInvoke();
    }

    public void OnFastForwardPressed()
    {
        EventOnFastForwardPressed.SafeInvoke();
    }

    public void OnRewindPressed()
    {
        this.EventOnRewindPressed.SafeInvoke();
    }

    public void OnPausePressed()
    {
        EventOnPausePressed.SafeInvoke();
    }
    #endregion
    #endregion

    public void Toggle()
    {
        // isActiveAndEnabled is false while the GameObject is inactive, so Toggle shows a hidden
        // UI and hides a shown one.
        SetEnabled(!isActiveAndEnabled);
    }

    public void SetEnabled(bool state)
    {
        if (state)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        UpdateTimeText();
        // IsPaused is called without a null check, so it must be set before the first Update.
        SetPlayPauseState(IsPaused());
    }

    void UpdateTimeText()
    {
        if (this.TimeDilatationFunc != null)
        {
            int newTimeDilatation = TimeDilatationFunc();

            if(newTimeDilatation != currentDilatation)
            {
                timeText.text = newTimeDilatation.ToString();
            }
        }
    }

    void SetPlayPauseState(bool state)
    {
        // When paused, the play button shows and the pause button hides; while playing, the
        // reverse holds.
        playButton.gameObject.SetActive(state);
        pausedButton.gameObject.SetActive(!state);
    }
    
    void Start ()
	{
	}
	
	
}
