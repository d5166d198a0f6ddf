/*
 * Pad for the takeoff mode, selectable while the current state's game mode is TAKEOFF, with
 * MinigameConfig.TakeoffDot as its arrow-culling threshold.
 */
using UnityEngine;
using BelmeZa;

public class TakeoffPad : PadObject
{
    public override bool IsSelectable
    {
        get
        {
            return (MonoSingleton<MinigameSequence>.Instance.CurrentState.GameMode == GameMode.TAKEOFF);
        }
    }

    protected override bool CullWithDot(float dot)
	{
        return dot > MonoSingleton<MinigameConfig>.Instance.TakeoffDot;
	}
}
