/// <summary>
/// Touchcode unlock states, stored as integers in the saved record.
/// </summary>
public enum TouchCodeUnlockStates{
	None=0,
	Permanent=1,
	Temporary=2
}
