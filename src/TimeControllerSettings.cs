using UnityEngine;

/// <summary>
/// Time speed settings shared through an asset.
/// </summary>
public class TimeControllerSettings : ScriptableObject 
{
	/// <summary>
	/// Base of the exponential speed curve; 1 makes every non-zero step run at speed 1 or -1.
	/// </summary>
	public int timeIncrements;

    public int maxSteps; 

    public bool showDilatationAsSteps = true;
}
