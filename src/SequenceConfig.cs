/*
 * Singleton of sequence tuning values; pads read HoverTimeToActivate as their gaze countdown.
 */
using UnityEngine;
using BelmeZa;

public class SequenceConfig : MonoSingleton<SequenceConfig>
{
	public float HoverTimeToActivate = 1.5f;
	public int InputNbInEachSequence = 4;
	public int WinnerSequenceNb = 4;
    public int TryNumber = 3;

    protected override void Init()
    {
    }
}
