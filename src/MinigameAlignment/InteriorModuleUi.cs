/*
 * Base for interior widgets, which InteriorLunarModule resets and updates each phase.
 */
namespace MinigameAlignment
{
	using BelmeZa;

public class InteriorModuleUi : UnityBehaviour
{
	public virtual void Reset()
	{

	}

	public virtual void UpdateStartState()
	{ 
	}
	
	public virtual void UpdateGoingDown()
	{ 
	}
}
}
