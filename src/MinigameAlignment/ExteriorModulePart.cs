/*
 * Manages one breakable part of the exterior module. It exposes its renderer, rigidbody and
 * colliders through callbacks, and it breaks its FixedJoint on a hard enough impact. It can also
 * be put back to its starting pose and joint. While an animation records positions, it keeps the
 * last three world positions. On release it turns the older pair of these into a velocity.
 */
namespace MinigameAlignment
{
	using System;
	using System.Collections.Generic;
	using BelmeZa;
	using UnityEngine;

/// <summary>
/// ResetTransform calls this component to rebuild the joint that a collision may have destroyed.
/// </summary>
[RequireComponent(typeof(FixedJointRestore))]
public class ExteriorModulePart : UnityBehaviour
{
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private List<Collider> colliders;
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private MeshRenderer feetModelRenderer;
	[SerializeField]
	private float breakVelocity = 4f;
	[SerializeField]
	private bool addVelocityOnTransfer;
	/// <summary>
	/// Raised for every collision, whether or not the joint breaks.
	/// </summary>
	public event Action<Collision> OnCollision;

	/// <summary>
	/// When false, collisions still raise OnCollision but never destroy the joint.
	/// </summary>
	private bool m_CanBreak = true;
	private Vector3 thirdLastPosition;
	private Vector3 secondLastPosition;
	private Vector3 lastFramePosition;
	private float secondLastDeltaTime;
	private float lastDeltaTime;
	private Vector3 initialPosition;
	private Quaternion initialRotation;

	/// <summary>
	/// Only the feet model renderer is passed in; the call runs once.
	/// </summary>
	public void ForeachRenderers(Action<MeshRenderer> action)
	{
		action.Invoke(feetModelRenderer);
	}

	public void ForeachRigidbody(Action<Rigidbody> action)
	{
		action.Invoke(rigidbody);
	}

	public void ForeachCollider(Action<Collider> action)
	{
		for (int i = 0; i < colliders.Count; ++i)
		{
			action.Invoke(colliders[i]);
		}
	}

	public void ResetTransform()
	{
		transform.localPosition = initialPosition;
		transform.localRotation = initialRotation;
		// Velocities are cleared only on a non-kinematic body.
		if (!rigidbody.isKinematic)
		{
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
		}
		GetComponent<FixedJointRestore>().Restore();
	}

	public void CanBreak(bool aCanBreak)
	{
		m_CanBreak = aCanBreak;
	}

	/// <summary>
	/// The speed comes from the two older recorded positions and the matching frame time. For
	/// example, 0.1 units over 0.02 s gives 5 units per second. Without a prior recording, the
	/// delta time is 0 and the speed is not finite.
	/// </summary>
	public void TransferMovementToVelocity()
	{
		if (addVelocityOnTransfer)
		{
			var direction = (secondLastPosition - thirdLastPosition).normalized;
			var distance = (secondLastPosition - thirdLastPosition).magnitude;
			var speed = distance / secondLastDeltaTime;
			rigidbody.velocity = direction * speed;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
	
	public void UpdateAnimation(ExteriorModuleAnimations animations)
	{
		if (animations.RecordPosition)
		{
			// Shifts the history by one frame, so each position pairs with the delta time of the
			// frame that produced it.
			secondLastDeltaTime = lastDeltaTime;
			lastDeltaTime = Time.deltaTime;
			thirdLastPosition = secondLastPosition;
			secondLastPosition = lastFramePosition;
			lastFramePosition = transform.position;
		}
	}

	private void Awake()
	{
		initialPosition = transform.localPosition;
		initialRotation = transform.localRotation;
	}

	private void OnCollisionEnter(Collision collision)
	{
		FunctionUtil.SafeInvoke(OnCollision, collision);
		var fixedJoint = GetComponent<FixedJoint>();
		if (m_CanBreak && fixedJoint)
		{
			// The comparison is strict, so with the default of 4 an impact at exactly 4 leaves the
			// joint intact.
			if (collision.relativeVelocity.magnitude > breakVelocity)
			{
				Destroy(fixedJoint);
			}
		}
	}
}
}
