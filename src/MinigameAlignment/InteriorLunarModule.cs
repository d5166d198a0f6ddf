/*
 * Drives the interior lunar module through its phases. OnStartStateActivated places it at the
 * configured start height, aims the view and resets the UI widgets. UpdateStartState and
 * UpdateGoingDown then run each frame: the module descends at the configured speed, the camera
 * follows, and the widgets and warning light update. For the climb, SetGoinupPosition places it at
 * a marker pose and UpdateGoingup rises after a one-second warm-up. Trigger entries and collisions
 * are forwarded through TriggerEnter. The object starts hidden, and StopGoingDown hides it again.
 */
namespace MinigameAlignment
{
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

public class InteriorLunarModule : UnityBehaviour
{
	/// <summary>
	/// Seconds spent in UpdateGoingup before the climb starts.
	/// </summary>
	private const float GOING_UP_DELAY = 1f;

	/// <summary>
	/// Receives the collider on trigger entry and null on any physical collision.
	/// </summary>
	public event System.Action<Collider> TriggerEnter;
	[SerializationOptions(AutoInject = true, RequireNotNull = true)]
	[SerializeField]
	private InteriorLunarModuleView view;
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private AlignmentMinigameConfig config;
	[SerializeField]
	[SerializationOptions(FindAll = true, RequireNotNull = true)]
	private List<InteriorModuleUi> uis;
	[SerializationOptions(AutoInject = true, RequireNotNull = true)]
	[SerializeField]
	private InteriorModuleWarningLight warningLight;
	[SerializeField]
	private Transform initialGoinupTransform;

	private Vector3 initialPosition;
	private Quaternion initialRotation;
	private float goingUpWarmup;
	
	public bool IsGoingUpCooldownFinished
	{
		get { return goingUpWarmup >= GOING_UP_DELAY; }
	}
	
	/// <summary>
	/// The order matters. The object is shown and reset first, then moved to x = 0, z = 0 at the
	/// start height, and only then does the view move the camera to the new viewer position.
	/// </summary>
	public void OnStartStateActivated()
	{
		gameObject.SetActive(true);
		ResetTransform();
		transform.position = new Vector3(0, config.InteriorModuleConfig.StartHeight);
		view.StartGoingDown(this);
		uis.ForEach(x => x.Reset());
		warningLight.Deactivate();
	}

	public void UpdateStartState()
	{
		uis.ForEach(x => x.UpdateStartState());
	}
	
	public void OnStartGoingDown()
	{
	}

	public void UpdateGoingDown()
	{
		// Translate moves along the module's own up axis, so a rotated module descends along its
		// tilt.
		transform.Translate(0, -config.InteriorModuleConfig.Speed * Time.deltaTime, 0);
		view.UpdateView(this);
		uis.ForEach(x => x.UpdateGoingDown());
		warningLight.UpdateGoingDown();
	}
	
	public void SetGoinupPosition()
	{
		transform.position = initialGoinupTransform.position;
		transform.rotation = initialGoinupTransform.rotation;
	}

	public void UpdateGoingup()
	{
		goingUpWarmup += Time.deltaTime;
		// goingUpWarmup accumulates only here. With 0.02 s frames, the module holds still for
		// about 50 frames and then rises.
		if (IsGoingUpCooldownFinished)
		{
			transform.Translate(0, config.InteriorModuleConfig.Speed * Time.deltaTime, 0);
		}
		view.UpdateView(this);
	}

	public void StopGoingDown()
	{
		gameObject.SetActive(false);
		warningLight.Deactivate();
		warningLight.Deactivate();
	}

	public void ResetTransform()
	{
		transform.position = initialPosition;
		transform.rotation = initialRotation;
	}

	private void OnTriggerEnter(Collider other)
	{
		FunctionUtil.SafeInvoke(TriggerEnter, other);
	}

	private void OnCollisionEnter(Collision collision)
	{
		FunctionUtil.SafeInvoke(TriggerEnter, null);
	}

	/// <summary>
	/// The pose is captured before StopGoingDown hides the object, so ResetTransform can return to
	/// the scene pose.
	/// </summary>
	private void Awake()
	{
		initialPosition = transform.position;
		initialRotation = transform.rotation;
		StopGoingDown();
	}
}
}
