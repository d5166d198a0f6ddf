/*
 * Singleton hub that owns the ordered list of sequence states and the shared scene objects the
 * states reach through it: selector, transition, reticle, arrow, tooltip, counter text, movie,
 * help and plate. Start makes the first entry of m_States current. Each frame, Update forwards
 * reticle, game-state, movie-cut and timer updates to the current state, then passes that state's
 * mode to the transition. ChangeState is the one place where states switch: it records the
 * previous state, stops the old one and starts the new one.
 */
using UnityEngine;
using UnityEngine.UI;
using BelmeZa;

public class MinigameSequence : MonoSingleton<MinigameSequence>
{
    [SerializeField][SerializationOptions(RequireNotNull = true)] private SequenceSelector m_Selector;
    [SerializeField][SerializationOptions(RequireNotNull = true)] private SequenceTransition m_Transition;
    [SerializationOptions(RequireNotNull = true)][SerializeField]private GameObject m_Head;
    [SerializationOptions(RequireNotNull = true, AutoInject = true)][SerializeField]private Crosshair.CrosshairAdapter m_Recticle;
	[SerializeField][SerializationOptions(AutoInject = true, RequireNotNull = true)] private MinigameAlignment.AlignmentArrow m_Arrow;
    [SerializeField][SerializationOptions(RequireNotNull = true)] private CrosshairTooltip mCrosshairTooltip;
    [SerializationOptions(RequireNotNull = true)][SerializeField]public Text m_CounterText;
    [SerializeField][SerializationOptions(RequireNotNull = true)] private SequenceMovie m_Movie;
    [SerializeField][SerializationOptions(RequireNotNull = true)] private TogglableHelpSource m_Help;
    /// <summary>
    /// Order matters here. Index 0 is the state taken at start and by ResetGame, and index 1 is the
    /// one RestartGame jumps to, so RestartGame needs at least two entries.
    /// </summary>
    [SerializeField][SerializationOptions(RequireNotNull = true)] private MinigameSequenceState[] m_States;

    [SerializationOptions(RequireNotNull = true, AutoInject = true)]
    [SerializeField]
    private Plate.PlateAdapter plateAdapter;

    private MinigameSequenceState m_CurrentState;

    protected override void Init()
    {
    }

    public MinigameSequenceState CurrentState { get { return m_CurrentState; } }
    public SequenceSelector Selector { get { return m_Selector; } }
    public SequenceTransition Transition { get { return m_Transition; } }
    public GameObject Head { get { return m_Head; } }
    public Crosshair.CrosshairAdapter Recticle { get { return m_Recticle; } }
    public CrosshairTooltip CrosshairTooltip { get { return mCrosshairTooltip; } }
	public MinigameAlignment.AlignmentArrow Arrow{ get { return m_Arrow; } }
    public SequenceMovie Movie { get { return m_Movie; } set { m_Movie = value; } }
    public TogglableHelpSource SequenceHelp { get { return m_Help; } set { m_Help = value; } }
    public MinigameSequenceState[] States { get { return m_States; } }
	public Plate.PlateAdapter PlateAdapter { get { return plateAdapter; } }

    // Use this for initialization
    private void Start()
    {
        // Index 0 becomes current without its OnStart being called, so that state sets itself up
        // in its own Start.
        m_CurrentState = m_States[0];
        m_Help.IsHelpUsable = true;
	}

    public void ChangeState(MinigameSequenceState aToState)
    {
        // PrevState is set before OnStart so the new state's DestroyLastVideo can unload the video
        // of the state being left. OnStop runs before the swap so the old state unsubscribes from
        // the transition events before the new one subscribes.
        aToState.PrevState = m_CurrentState;
        m_CurrentState.OnStop();
        m_CurrentState = aToState;
        aToState.OnStart();
    }

    // Update is called once per frame
    public void Update()
    {
        CurrentState.UpdateReticle();
		CurrentState.UpdateGameState();
		CurrentState.UpdateFakeMovie();
		CurrentState.UpdateTimerText();
        Transition.UpdateTransition(CurrentState.ModeState);
    }

    public void ResetGame()
    {
        ChangeState(m_States[0]);
    }

    public void RestartGame()
    {
        ChangeState(m_States[1]);
    }

    public bool ShouldShowReticleEye()
    {
        return m_CurrentState.ShouldShowReticleEye();
    }
}
