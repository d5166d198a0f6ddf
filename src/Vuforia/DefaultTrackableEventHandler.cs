/*
 * Shows or hides a target's content as its tracking status changes. Start registers this object
 * with the TrackableBehaviour on the same GameObject. Each status change then enables or disables
 * every Renderer, Collider and Canvas on this object and its children, including inactive ones.
 * The public tracking flag mirrors that result.
 */
using UnityEngine;

namespace Vuforia
{
	/// <summary>
	/// A custom handler that implements the ITrackableEventHandler interface.
	/// </summary>
	public class DefaultTrackableEventHandler : MonoBehaviour,
	                                                    ITrackableEventHandler
	{
		#region PRIVATE_MEMBER_VARIABLES
		TrackableBehaviour mTrackableBehaviour;
		#endregion // PRIVATE_MEMBER_VARIABLES
		/// <summary>
		/// Set on every status change: true for a found status, false for any other.
		/// </summary>
		public bool tracking;
		#region UNTIY_MONOBEHAVIOUR_METHODS
	
		void Start()
		{
			mTrackableBehaviour = GetComponent<TrackableBehaviour>();
			// Without a TrackableBehaviour this handler is never registered, so the content keeps
			// its state from the scene.
			if (mTrackableBehaviour)
			{
				mTrackableBehaviour.RegisterTrackableEventHandler(this);
			}
		}
		#endregion // UNTIY_MONOBEHAVIOUR_METHODS
	
		#region PUBLIC_METHODS
		/// <summary>
		/// Implementation of the ITrackableEventHandler function called when the
		/// tracking state changes.
		/// </summary>
		public void OnTrackableStateChanged(
			TrackableBehaviour.Status previousStatus,
			TrackableBehaviour.Status newStatus)
		{
			// Only these three statuses count as found, and every other status hides the content.
			if (newStatus == TrackableBehaviour.Status.DETECTED ||
				newStatus == TrackableBehaviour.Status.TRACKED ||
				newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
			{
				OnTrackingFound();
			}
			else
			{
				OnTrackingLost();
			}
		}
		#endregion // PUBLIC_METHODS
		#region PRIVATE_METHODS
	
		private void OnTrackingFound()
		{
			// Passing true also collects components on inactive children, so they are already
			// switched when those children are activated later.
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			Canvas[] canvasComponents = GetComponentsInChildren<Canvas>(true);

			// Enable tracking
			tracking = true;

			// Enable rendering:
			foreach (Renderer component in rendererComponents)
				component.enabled = true;
		
			// Enable colliders:
			foreach (Collider component in colliderComponents)
				component.enabled = true;

			// Enable canvas':
			foreach (Canvas component in canvasComponents)
				component.enabled = true;

			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
		}
	
	
		private void OnTrackingLost()
		{
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            Canvas[] canvasComponents = GetComponentsInChildren<Canvas>(true);

			// Disable tracking
			tracking = false;

			// Disable rendering:
			foreach (Renderer component in rendererComponents)
				component.enabled = false;
		
			// Disable colliders:
			foreach (Collider component in colliderComponents)
				component.enabled = false;

			// Disable canvas':
			foreach (Canvas component in canvasComponents)
				component.enabled = false;

			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
		}
		#endregion // PRIVATE_METHODS
	}
}
