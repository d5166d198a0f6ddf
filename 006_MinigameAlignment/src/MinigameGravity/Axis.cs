// A vector component picked by name, for GravityMath and the rotation bindings.
namespace MinigameGravity
{
	public enum Axis
	{
		X,
		Y,
		Z
	}
}
