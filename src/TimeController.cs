/*
 * Holds a speed step between -maxSteps and +maxSteps, changed by the UI's play, pause,
 * fast-forward and rewind events wired in Start, and turns that step into an integer dilatation.
 * The UI polls IsPaused and a dilatation function every frame, and settings decide whether it
 * shows the raw step or the dilatation. While the state is not Enabled, the dilatation is 1, so
 * the controller cannot report a pause.
 */
using FrimaTools.Annotations;
using UnityEngine;

public class TimeController : BelmeZa.UnityBehaviour
{
    [SerializationOptions(RequireNotNull = true)] [SerializeField]
    private TimeControllerSettings settings;

    [SerializeField]
    [SerializationOptions(AutoInject = true, RequireNotNull = true)]
    private TimeControllerUi ui;

    private TimeControllerState state;
    private int step = 1;

    public int TimeDilatation
    {
        get
        {
            if(TimeControllerState == TimeControllerState.Enabled)
            {
                if(step == 0)
                {
                    return 0;
                }
                else if(step > 0)
                {
                    // Example with timeIncrements 2: steps 1, 2 and 3 give 1, 2 and 4, and steps
                    // -1, -2 and -3 give -1, -2 and -4. Step 0 gives 0, the paused value.
                    float power = Mathf.Pow(settings.timeIncrements, step - 1);
                    return Mathf.FloorToInt(power);

                }
                else
                {
                    float power = Mathf.Pow(settings.timeIncrements, Mathf.Abs(step+1));
                    return -Mathf.FloorToInt(power);
                }

            }
            else
            {
                return 1;
            }            
        }
    }

    public int TimeDilatationAsStep
    {
        get { return step; }
    }

    public bool IsPaused
    {
        get { return TimeDilatation == 0; }
    }

    public TimeControllerState TimeControllerState
    {
        get { return state; }
        set
        {
            state = value;
            // Disabling hides the UI; enabling does not show it again.
            if (state == TimeControllerState.Disabled)
            {
                ui.Hide();
            }
        }
    }

    public void Pause()
    {
        step = 0;
        Clamp();
    }

    public void Play()
    {
        step = 1;
        Clamp();
    }

    public void FastForward()
    {
        step++;
        Clamp();
    }

    public void Rewind()
    {
        step--;
        Clamp();
    }

    void Clamp()
    {
        // Pause and Play clamp as well, so with maxSteps 0 every call leaves step at 0.
        step = Mathf.Clamp(step, -settings.maxSteps, settings.maxSteps);
    }

    void Start()
    {
        ui.EventOnPlayPressed += Play;
        ui.EventOnFastForwardPressed += FastForward;
        ui.EventOnRewindPressed += Rewind;
        ui.EventOnPausePressed += Pause;

        ui.IsPaused = () => IsPaused;
        ui.TimeDilatationFunc = () => settings.showDilatationAsSteps ? TimeDilatationAsStep : TimeDilatation;
    }

}
