/*
 * Pad for the engine-start mode. It is selectable whenever the current state's game mode is
 * START_ENGINE and uses MinigameConfig.StartEngineDot as its arrow-culling threshold.
 */
using UnityEngine;
using BelmeZa;

public class StartEnginePad : PadObject
{
    public override bool IsSelectable
    {
        get
        {
            return (MonoSingleton<MinigameSequence>.Instance.CurrentState.GameMode == GameMode.START_ENGINE);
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

    public void Activate()
    {
		StopCoroutine(Flash(0.25f));
        IsOff = true;
		m_Light.color = Color.blue;
		m_Light.enabled = true;
        PlaySound();
    }

    public bool IsWaitingToBeTurnedOff(int aId)
    {
		// A pad qualifies only when its id equals aId; the int overload of IsActivatedByGazing
		// reuses this test and does not read the hover timer.
		return m_PadId == aId;
    }

	public bool IsActivatedByGazing(int aId)
	{
		return IsWaitingToBeTurnedOff(aId);
	}

    protected override bool CullWithDot(float dot)
	{
        return dot > MonoSingleton<MinigameConfig>.Instance.StartEngineDot;
	}
}
