/*
 * Plays the opening movie stage. It is never interactive, turns the plate off, and starts its
 * movie once a 0.2 second delay has passed and the info panel is hidden. If the panel is still
 * open after the delay, UpdateGameState retries every frame through StartVideoAfterInfoPanel. When
 * the transition fades out in MOVIE_PLAYING mode, it unloads the previous state's video, starts
 * its own and stops the music.
 */
using System.Collections;
using UnityEngine;
using BelmeZa;

public class Intro : MinigameSequenceState
{
    [SerializeField][SerializationOptions(RequireNotNull = true)] private Shuttle m_Shuttle;

    private bool isDelayFinished;

    private void Start()
    {
        m_GameMode = GameMode.INTRO;
        m_ModeState = ModeState.IDLE;
        m_Sequence.PlateAdapter.SetPlateState(false);
        IsMovieStarted = false;

        StartCoroutine(StartVideo());
    }

    private IEnumerator StartVideo()
    {
        yield return new WaitForSeconds(0.2f);
        isDelayFinished = true;
        if (!m_InfoPanel.IsShown)
        {
            InitVideo();
        }
    }

    private void StartVideoAfterInfoPanel()
    {
        // IsMovieStarted and Movie.play keep a movie that is already running from being restarted
        // on every frame.
        if (!IsMovieStarted && isDelayFinished && !m_InfoPanel.IsShown && !Movie.play)
        {
            InitVideo();
        }
    }

	public override void OnStart ()
	{
        base.OnStart();
        ChangeModeState(ModeState.MOVIE_PLAYING);
	}

    public override void OnStop()
    {
        base.OnStop();
        isDelayFinished = false;
        IsMovieStarted = false;
    }

    protected override void OnFadeOutFinished(ModeState aModeState)
    {
        base.OnFadeOutFinished(aModeState);

        if (aModeState == ModeState.MOVIE_PLAYING)
        {
            DestroyLastVideo();
            InitVideo();

            StopMusic();
        }
    }

    public override void  UpdateGameState()
    {
        base.UpdateGameState();
        StartVideoAfterInfoPanel();
    }

	public override void  UpdateReticle()
	{
	}

    public override bool IsInterativeState()
    {
        return false;
    }

    protected override IEnumerator SuccessState()
    {
        yield return null;
    }
}
