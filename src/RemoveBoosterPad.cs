/*
 * Pad for the booster-removal stage. It is selectable only in that mode before FEEDBACK.
 * Initialize resets it to an unlit yellow light, and Activate turns it off as a target and lights
 * it blue with a sound.
 */
using UnityEngine;
using BelmeZa;

public class RemoveBoosterPad : PadObject
{
    public override bool IsSelectable
    {
        get
        {
            return (MonoSingleton<MinigameSequence>.Instance.CurrentState.GameMode == GameMode.REMOVE_BOOSTER &&
                MonoSingleton<MinigameSequence>.Instance.CurrentState.ModeState < ModeState.FEEDBACK);
        }
    }

	public override void Initialize(int aId)
	{
        m_PadId = aId;
        light.color = Color.yellow;
		light.enabled = false;
		IsOff = false;
        Sound = ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase1_ButtonActivation;
	}

	public void TurnOff()
	{
		IsOff = true;
		m_Light.enabled = false;
	}

	public bool IsWaitingToBeTurnedOff(int aWaitingId, int aMax)
	{
		// Before the first activation, when aWaitingId is 0, only the unlit pad with id 0
		// qualifies. After that, any unlit pad whose id is below aMax qualifies, in any order.
		if(aWaitingId > 0)
		{
			return (!IsOff && m_PadId < aMax);
		}
		else
		{
			return (!IsOff && PadId == 0);
		}
	}

	public void Activate()
	{
		IsOff = true;
		m_Light.color = Color.blue;
		m_Light.enabled = true;
        PlaySound();
	}

	protected override bool ShowArrow()
	{
		return (!m_IsOff);
	}

	protected override bool CullWithDot(float dot)
	{
		return dot > MonoSingleton<MinigameConfig>.Instance.RemoveBoosterDot;
	}
}
