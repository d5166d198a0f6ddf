namespace MinigameAlignment
{
	using UnityEngine;
using UnityEngine.UI;

public class FuelMeter : InteriorModuleUi
{
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private Image mask;
	[SerializeField]
	private float rotationNoFuel;
	[SerializeField]
	private float rotationFullFuel;
	[SerializeField]
	private float totalDepleteTime;

	/// <summary>
	/// This is the seconds of fuel left. Reset fills it to totalDepleteTime.
	/// </summary>
	private float currentFuelTime;
	
	public override void Reset()
	{
		currentFuelTime = totalDepleteTime;
	}

	public override void UpdateStartState()
	{
		mask.transform.localRotation = Quaternion.Euler(0, 0, rotationFullFuel);
	}

	public override void UpdateGoingDown()
	{
		// The ratio is taken before the decrement and is not clamped. After the fuel runs out it
		// goes negative, and Lerp clamps it to rotationNoFuel.
		var durationRatio = currentFuelTime / totalDepleteTime;
		currentFuelTime -= Time.deltaTime;
		// A ratio of 1 gives rotationFullFuel. As the ratio falls toward 0 the needle heads to
		// rotationNoFuel. A totalDepleteTime of 0 divides by zero.
		var rotation = Mathf.Lerp(rotationNoFuel, rotationFullFuel, durationRatio);
		mask.transform.localRotation = Quaternion.Euler(0, 0, rotation);
	}
}
}
