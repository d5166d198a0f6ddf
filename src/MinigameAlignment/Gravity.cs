/*
 * Replaces the global Physics.gravity with a straight-down pull of the given strength, then
 * restores the previous value on destroy.
 */
namespace MinigameAlignment
{
	using BelmeZa;
	using UnityEngine;

public class Gravity : UnityBehaviour
{
	[SerializeField]
	private float gravity;
	private Vector3 startGravity;

	private void Start()
	{
		startGravity = Physics.gravity;
		// Physics.gravity is global, so this affects every rigidbody in the scene while the
		// component lives.
		Physics.gravity = new Vector3(0, -gravity);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		Physics.gravity = startGravity;
	}
}
}
