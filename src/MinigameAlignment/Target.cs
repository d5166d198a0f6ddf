/*
 * Scene marker the player looks at or triggers, whose behaviour comes from a pluggable
 * TargetActivity. Each LateUpdate runs the activity first, then turns the marker to face the head
 * and applies the interpolated colour to its image. Positions are projected onto a sphere of
 * radius sphereSize around the head, and helpers convert to and from the interior module's local
 * space. The marker registers with the alignment arrow on Start and unregisters on destroy; the
 * arrow shows it only while it is active and not fully transparent.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

namespace MinigameAlignment
{
	public class Target : UnityBehaviour, ArrowTarget
	{
		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private InteriorLunarModule interiorModule;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private AlignmentArrow arrow;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Image image;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Sprite lookSprite;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private CardboardHead head;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Sprite triggerSprite;

		[SerializeField]
		[SerializationOptions(FindAll = true, RequireNotNull = true)]
		private List<RandomStartPosition> startPositions;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Transform moduleViewerPosition;

		/// <summary>
		/// CullWithDot returns true only for dot values above this threshold; with 0.25, a dot of
		/// 0.3 passes and 0.25 does not.
		/// </summary>
		[SerializeField]
		private float arrowDot = 0.25f;

		[SerializeField]
		private TargetColors colors;

		[SerializeField]
		private float sphereSize;

		[SerializeField]
		private float defaultColorLerpTime;

		/// <summary>
		/// IsBeingLookedAt needs the head-to-image dot to exceed this value.
		/// </summary>
		[SerializeField]
		private float dotForBeingLookedAt;

		/// <summary>
		/// Replaced by each LerpToColor call and advanced once per LateUpdate; its Lerp value is
		/// both the image colour and the source of IsTransparent.
		/// </summary>
		private LerpColor colorTarget;
		/// <summary>
		/// May be null until SetActivity; the objective and type getters handle that, but IsDone
		/// does not.
		/// </summary>
		private TargetActivity activity;

		bool ArrowTarget.ShowArrow
		{
			get
			{
				return IsTransparent == false && gameObject.activeSelf;
			}
		}

		bool ArrowTarget.CullWithDot(float dot)
		{
			return dot > arrowDot;
		}

		GameObject ArrowTarget.ArrowFollowObject
		{
			get
			{
				return gameObject;
			}
		}

		public bool ShouldDestroy { get; set; }

		public Optional<TriggerObjective> TriggerObjective
		{
			get
			{
				if (activity == null)
				{
					return new Optional<TriggerObjective>();
				}
				return activity.TriggerObjective;
			}
		}

		public Optional<LookObjective> LookObjective
		{
			get
			{
				if (activity == null)
				{
					return new Optional<LookObjective>();
				}
				return activity.LookObjective;
			}
		}

		public bool IsDone
		{
			get
			{
				// Requires an activity; call SetActivity before anything reads IsDone.
				return activity.IsDone(this);
			}
		}

		public bool IsTransparent
		{
			get
			{
				// True only once the interpolated alpha reaches zero, so a fade must finish, not
				// merely start.
				return colorTarget.Lerp.a <= 0f;
			}
		}

		public bool IsBeingLookedAt
		{
			get
			{
				return TransformUtil.TransformPositionDot(head.transform, image.transform.position) > dotForBeingLookedAt;
			}
		}

		public ActivityType CurrentActivityType
		{
			get
			{
				if (activity == null)
				{
					return ActivityType.None;
				}
				return activity.ActivityType;
			}
		}

		public event Action<Target> OnBlowUp;

		public void SetActivity(TargetActivity activity)
		{
			this.activity = activity;
		}

		public void MoveTo(Vector3 localPosition)
		{
			// The local position is added to the module's world position as a plain offset,
			// without the module's rotation or scale.
			Vector3 position = interiorModule.transform.position + localPosition;
			Vector3 direction = (position - head.transform.position).normalized;

			//	Place the target on the sphere of constant distance around the viewer
			transform.position = head.transform.position + direction * sphereSize;
		}

		public Vector3 ToLocalPosition(Vector3 position)
		{
			return interiorModule.transform.InverseTransformPoint(position);
		}

		public void LerpToColor(float? lerpTime, TargetColorType colorType, TargetAlphaType alphaType)
		{
			// A null lerp time falls back to defaultColorLerpTime; zero is kept as given.
			lerpTime = lerpTime ?? defaultColorLerpTime;
			Color color = colors.CreateColor(colorType, alphaType);
			colorTarget = LerpColor.LerpColorFromOld(colorTarget, color, (float)lerpTime);
		}

		public void ChangeToLookSprite()
		{
			image.sprite = lookSprite;
		}

		public void ChangeToTriggerSprite()
		{
			image.sprite = triggerSprite;
		}

		private void LateUpdate()
		{
			if (activity != null)
			{
				activity.Update(this);
			}
			// Runs after the activity, so the facing uses any position the activity set this
			// frame.
			transform.LookAt(head.transform);
			colorTarget.Update();
			// Copied every frame, so the image shows each step of the lerp.
			image.color = colorTarget.Lerp;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			arrow.RemoveTarget(this);
		}

		private void Start()
		{
			// Paired with RemoveTarget in OnDestroy so the arrow stops tracking the target once it
			// is destroyed.
			arrow.AddTarget(this, -1f);
		}

		private void OnDrawGizmosSelected()
		{
			Gizmos.color = new Color(0f, 0f, 1f, 0.15f);
			// Draws the placement sphere around moduleViewerPosition, which stands in for the head
			// position used by MoveTo.
			Gizmos.DrawSphere(moduleViewerPosition.position, sphereSize);
		}
	}
}
