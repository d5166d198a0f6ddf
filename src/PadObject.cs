/*
 * Shared base for gaze-selectable pads. Each pad is a Selectable, a target for the alignment arrow
 * and an InputOverrider that refuses Cardboard input. Gaze selection counts m_SelectTimer down
 * from SequenceConfig.HoverTimeToActivate while the pad is hovered during an interactive state,
 * and resets it when the gaze leaves. A pad counts as gaze-activated once the timer falls below
 * zero. Subclasses decide selectability, initialization and the dot threshold used for arrow
 * culling.
 */
using UnityEngine;
using System.Collections;
using BelmeZa;

public abstract class PadObject : UnityBehaviour, MinigameAlignment.ArrowTarget, InputOverrider, Selectable
{
	[SerializationOptions ( RequireNotNull = true)][SerializeField] protected Light m_Light;
	protected int m_PadId;
	protected bool m_IsOff;
	protected float m_SelectTimer;

	public abstract bool IsSelectable {get;}

    bool InputOverrider.AllowCardboardInput
    {
        get
        {
            return false;
        }
    }

    bool MinigameAlignment.ArrowTarget.ShowArrow
    {
        get
        {
            return ShowArrow();
        }
    }

    bool MinigameAlignment.ArrowTarget.CullWithDot(float dot)
    {
        return CullWithDot(dot);
    }

    GameObject MinigameAlignment.ArrowTarget.ArrowFollowObject
    {
        get
        {
            return gameObject;
        }
    }

    public bool IsOff{get{return m_IsOff;} set{m_IsOff = value;}}
    public float SelectTimer{get{return m_SelectTimer;} set{m_SelectTimer = value;}}
	public int PadId {get {return m_PadId;}}
    public ESoundsLaunchSequence Sound { get; set; }

    public virtual void Initialize(int aId){ }

	// Use this for initialization
	void Start()
	{
		ResetSelectTimer();
	}
	
	/// <summary>
	/// One blink, on for aDelay seconds and off for aDelay seconds. IsOff is checked again after
	/// the first wait so that a pad turned off in the meantime keeps its light, for example the
	/// light Activate switched on. A pad that is already off yields nothing.
	/// </summary>
	public IEnumerator Flash(float aDelay)
	{
		if(!IsOff)
		{
			m_Light.enabled = true;
			yield return new WaitForSeconds(aDelay);
			if(!IsOff)
			{
				m_Light.enabled = false;
			}
			yield return new WaitForSeconds(aDelay);
		}
	}

	public Vector3 Position
    {
        get
        {
            return transform.position;
        }
    }

	public Optional<InputOverrider> OnInput (InteractionInfo interactionInfo)
    {
        return default(Optional<InputOverrider>);
    }

    public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
    {
        return default(Optional<InputOverrider>);
    }

    public void OnHover(InteractionInfo interactionInfo)
    {
        if (MonoSingleton<MinigameSequence>.Instance.CurrentState.IsInterativeState())
        {
            // For example, with HoverTimeToActivate at 1.5 and 60 frames per second, about 90
            // hovered frames bring the timer below zero.
            m_SelectTimer -= Time.deltaTime;
        }
    }

    public void OnHoverLost(InteractionInfo interactionInfo)
    {
        if (MonoSingleton<MinigameSequence>.Instance.CurrentState.IsInterativeState())
        {
            ResetSelectTimer();
        }
    }
		
	public bool IsActivatedByGazing()
	{
		return m_SelectTimer < 0f;
	}

    public void PlaySound()
    {
        MonoSingleton<AudioManager>.Instance.PlaySound(this.Sound.ToString(), 1.0f, 0.0f, 0.0f);
    }

	public void ResetSelectTimer()
	{
		m_SelectTimer = MonoSingleton<SequenceConfig>.Instance.HoverTimeToActivate;
	}

	protected virtual bool ShowArrow()
	{
		// The arrow shows while the current state's mode comes before FEEDBACK in the ModeState
		// enum order.
		return (MonoSingleton<MinigameSequence>.Instance.CurrentState.ModeState < ModeState.FEEDBACK );
	}

	protected virtual bool CullWithDot(float dot)
	{
		return dot > 0.8;
	}
}
