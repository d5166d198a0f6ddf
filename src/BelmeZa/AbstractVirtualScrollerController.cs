/*
 * Moves the item container in response to drags, mouse-wheel offsets and scroll requests, lets it
 * coast on decaying momentum, and pulls it back inside the viewport. Init must run first: it
 * caches the config's viewport and container, subscribes to their events and attaches the spring
 * used for animated scrolls. OnDrag moves the container directly and builds up m_Momentum. Once
 * the drag ends, LateUpdate applies that momentum each frame and decays it through SpringDampen,
 * then clamps once it settles. Axis subclasses supply the speed mask, the clamping rules and the
 * out-of-bounds decay.
 */
using UnityEngine;

namespace BelmeZa
{
	public abstract class AbstractVirtualScrollerController : UnityBehaviour, IVirtualScrollerController, IVirtualScrollListComponent
	{
		/// <summary>
		/// Compared with the squared momentum magnitude in LateUpdate, and also scales drag deltas
		/// into momentum in OnDrag.
		/// </summary>
		protected const float MAGNITUDE_EPSILLON = 0.01f;

		protected IVirtualScrollListConfig m_Config;
		protected IScrollListViewport m_Viewport;
		protected IVirtualScrollListItemContainer m_ItemContainer;
		protected VirtualScrollSpring m_SpringPosition;
		protected IVirtualScrollbar m_HorizontalScrollbar;
		protected IMouseWheelController m_MouseWheelController;

		protected Vector3 m_ScrollToTarget;
		protected Vector2 m_ScrollSpeedScaler;
		protected Vector2 m_Momentum;
		/// <summary>
		/// Decay rate currently applied to momentum. StopMomentum and settled momentum reset it to
		/// the config value, and subclasses raise it while content is out of bounds.
		/// </summary>
		protected float m_EffectiveMomentumDecay;
		protected bool m_IsDragging;
		protected VirtualScrollListEnum.EScrollDirection m_ScrollDirection;

		/// <summary>
		/// Edge targeted by the last ScrollTo; ClampInBounds does nothing unless this is Custom.
		/// </summary>
		public VirtualScrollListEnum.EScrollTo CurrentScrollAnchor { get; private set; }

		protected virtual bool IsScrolling { get { return false; } }

		/// <summary>
		/// A positive value means a gap between that viewport edge and the content's current edge.
		/// </summary>
		protected virtual float DistanceFromTop { get { return m_Viewport.Top - m_ItemContainer.CurrentTop; } }
		protected virtual float DistanceFromBottom { get { return m_ItemContainer.CurrentBottom - m_Viewport.Bottom; } }
		protected virtual float DistanceFromLeft { get { return m_ItemContainer.CurrentLeft - m_Viewport.Left; } }
		protected virtual float DistanceFromRight { get { return m_Viewport.Right - m_ItemContainer.CurrentRight; } }

		public virtual void Init(IVirtualScrollListConfig aConfig)
		{
			m_Config = aConfig;
			m_Viewport = m_Config.ViewPort<IScrollListViewport>();
			m_ItemContainer = m_Config.ItemContainer<IVirtualScrollListItemContainer>();
			m_EffectiveMomentumDecay = m_Config.MomentumDecay;
			CurrentScrollAnchor = VirtualScrollListEnum.EScrollTo.Custom;

			m_ItemContainer.BoundChanged += ItemContainerOnBoundChanged;
			m_ItemContainer.PositionChanged += ItemContainerOnPositionChanged;

			// While the spring is enabled, ClampInBounds is skipped; OnDrag disables it so a drag
			// overrides an animated scroll.
			m_SpringPosition = m_ItemContainer.gameObject.AddComponentIfMissing<VirtualScrollSpring>();

			// Clamping needs the laid-out viewport rect, so it waits for Ready if the viewport's
			// Start has not run yet.
			if (!m_Viewport.IsReady)
				m_Viewport.Ready += OnViewportReady;
			else
				OnViewportReady();

			if (!m_Config.UseMouseWheel)
				return;

			m_MouseWheelController = m_Config.MouseWheelController<IMouseWheelController>();
			if (m_MouseWheelController != null)
				m_MouseWheelController.Scroll += MouseWheelControllerOnScroll;
		}

		public virtual void OnDrag(Vector2 aDelta)
		{
			if (m_SpringPosition)
				m_SpringPosition.enabled = false;

			// Momentum is reset only on the first drag event of a gesture, so later deltas keep
			// adding to it.
			if (!m_IsDragging)
				StopMomentum(); // Dont Stop if already dragging
			m_IsDragging = true;

			// The zero component of m_ScrollSpeedScaler locks movement to the subclass's axis.
			Vector2 _Delta = Vector2.Scale(aDelta, m_Config.ScrollMultiplier);
			_Delta = Vector2.Scale(_Delta, m_ScrollSpeedScaler);

			ScrollTo(true, m_ItemContainer.LocalPosition + (Vector3)_Delta);

			// Lerp(a, a+b, 0.67) adds two thirds of the increment; e.g. delta (0,20) with
			// MomentumVelocity 10 gives b=(0,2), so momentum grows by (0,1.34).
			m_Momentum = Vector2.Lerp(m_Momentum, m_Momentum + _Delta * (MAGNITUDE_EPSILLON * m_Config.MomentumVelocity), 0.67f);
		}

		public virtual void OnEndDrag()
		{
			m_IsDragging = false;
		}

		/// <summary>
		/// Delegates to the subclass only after a free-form scroll and when no spring animation is
		/// enabled.
		/// </summary>
		public virtual void ClampInBounds(bool aImmediate)
		{
			if (CurrentScrollAnchor != VirtualScrollListEnum.EScrollTo.Custom)
				return;

			if (m_SpringPosition && m_SpringPosition.enabled)
				return;

			OnClampInBounds(aImmediate);
		}

		/// <summary>
		/// Turns an edge anchor into a container position that lines the content's Max edge up with
		/// the matching viewport edge; other anchors give the origin. The anchor stays set, which
		/// blocks ClampInBounds until a Custom scroll.
		/// </summary>
		public virtual void ScrollTo(bool aImmediate, VirtualScrollListEnum.EScrollTo aPosition)
		{
			CurrentScrollAnchor = aPosition;
			Vector3 _Position = Vector2.zero;

			switch (CurrentScrollAnchor)
			{
				case VirtualScrollListEnum.EScrollTo.Top:
					_Position = new Vector3(0, m_Viewport.Top - m_ItemContainer.MaxTop, 0);
					break;

				case VirtualScrollListEnum.EScrollTo.Bottom:
					_Position = new Vector3(0, m_Viewport.Bottom + Mathf.Abs(m_ItemContainer.MaxBottom), 0);
					break;

				case VirtualScrollListEnum.EScrollTo.Left:
					_Position = new Vector3(m_Viewport.Left - m_ItemContainer.MaxLeft, 0, 0);
					break;

				case VirtualScrollListEnum.EScrollTo.Right:
					_Position = new Vector3(m_Viewport.Right - m_ItemContainer.MaxRight, 0, 0);
					break;
			}

			ScrollTo_Internal(aImmediate, _Position);
		}

		/// <summary>
		/// A free-form scroll clears the edge anchor so clamping works again.
		/// </summary>
		public virtual void ScrollTo(bool aImmediate, Vector3 aPosition)
		{
			CurrentScrollAnchor = VirtualScrollListEnum.EScrollTo.Custom;
			ScrollTo_Internal(aImmediate, aPosition);
		}

		protected abstract void OutOfBoundMomentumDecay();
		protected abstract void OnClampInBounds(bool aImmediate);
		protected abstract void ItemContainerOnBoundChanged();
		protected abstract void ItemContainerOnPositionChanged();

		/// <summary>
		/// Unsubscribes itself so the initial clamp runs once, whether called from Init or from
		/// Ready.
		/// </summary>
		protected virtual void OnViewportReady()
		{
			m_Viewport.Ready -= OnViewportReady;
			ClampInBounds(true);
		}

		public virtual void LateUpdate()
		{
			// Unscaled time keeps scrolling working while Time.timeScale is 0.
			float _DeltaTime = Time.unscaledDeltaTime;

			// While dragging, momentum is decayed eight times faster but not applied, so a pointer
			// held still before release leaves little coasting.
			if (m_IsDragging)
			{
				SpringDampen(ref m_Momentum, m_EffectiveMomentumDecay * 8, _DeltaTime);
				return; // Dont Update Position while dragging
			}

			// The squared threshold of 0.01 equals a speed of 0.1; below it decay resets and
			// content is clamped unless the scrollbar is being dragged.
			if (m_Momentum.sqrMagnitude > MAGNITUDE_EPSILLON)
			{
				// After translating, OutOfBoundMomentumDecay may raise the decay so an overshoot
				// stops sooner.
				Vector2 _RealMomentum = Vector2.Scale(Vector2.Scale(m_Momentum, m_ScrollSpeedScaler), m_Config.Scale);
				m_ItemContainer.Translate(_RealMomentum);
				OutOfBoundMomentumDecay();
			}
			else
			{
				m_EffectiveMomentumDecay = m_Config.MomentumDecay;
				if (!IsScrolling)
					ClampInBounds(false);
			}

			SpringDampen(ref m_Momentum, m_EffectiveMomentumDecay, _DeltaTime);
		}

		protected virtual void ScrollTo_Internal(bool aImmediate, Vector3 aPosition)
		{
			// Every scroll request cancels momentum first. It then either jumps the container or
			// springs it toward the target with strength 13.
			StopMomentum();
			m_ScrollToTarget = aPosition;

			if (aImmediate)
				m_ItemContainer.TranslateTo(m_ScrollToTarget);
			else
				m_SpringPosition.Spring(m_ScrollToTarget, 13f);
		}

		/// <summary>
		/// Frame-rate independent decay: velocity is multiplied by (1 - strength/1000) once per
		/// elapsed millisecond, with deltaTime capped at one second; e.g. strength 10 over 16 ms
		/// gives 0.99^16 ≈ 0.851. The return value is the integral of that decay over the ticks,
		/// scaled by 0.06.
		/// </summary>
		protected virtual Vector2 SpringDampen(ref Vector2 aVelocity, float aStrength, float aDeltaTime)
		{
			if (aDeltaTime > 1f)
				aDeltaTime = 1f;

			float _Dampened = 1f - aStrength * 0.001f;
			int _Ticks = Mathf.RoundToInt(aDeltaTime * 1000f);
			float _ThenDampened = Mathf.Pow(_Dampened, _Ticks);
			Vector2 _BeforeAfter = aVelocity * ((_ThenDampened - 1f) / Mathf.Log(_Dampened));

			aVelocity = aVelocity * _ThenDampened;

			return _BeforeAfter * 0.06f;
		}

		protected virtual void StopMomentum()
		{
			m_Momentum = Vector2.zero;
			m_EffectiveMomentumDecay = m_Config.MomentumDecay;
		}

		protected virtual void MouseWheelControllerOnScroll(Vector2 aVector2)
		{
			// Wheel offsets are relative to the current position, animated by the spring, and
			// reset the anchor to Custom.
			ScrollTo(false, m_ItemContainer.LocalPosition + (Vector3)aVector2);
		}
	}
}
