// The alignment minigame's state kinds: where a state plays, how the landing went, how the game ends
// and which way a tilt state pushes.
namespace MinigameAlignment
{
	/// <summary>
	/// Where a game state plays: in the descending module or on the ground.
	/// </summary>
	public enum EnvironnementState
	{
		GoingDown,
		OnMoon
	}

	public enum LandingType
	{
		Good,
		Average,
		Bad
	}

	public enum EndingType
	{
		Good,
		Bad
	}

	public enum StateTiltSide
	{
		AUTOMATIC,
		LEFT,
		RIGHT
	}
}
