/*
 * Exposes the mask RectTransform's rect, shrunk by the configured padding, as the area the
 * scroller clamps against. Init must run before any edge or size is read. Start marks the viewport
 * ready and raises Ready, so a controller initialised earlier can defer its first clamp.
 */
using UnityEngine;

namespace BelmeZa
{
	public class ScrollListViewport : UnityBehaviour, IScrollListViewport, IVirtualScrollListComponent
	{
		public event System.Action Ready;

		protected IVirtualScrollListConfig m_Config;
		protected RectTransform m_RectTransform;

		/// <summary>
		/// Called in <see cref="Start" /> very late during the execution of Start().
		/// (This happens at the end of all Start() calls before rendering)
		/// </summary>
		public virtual bool IsReady { get; private set; }

		public virtual void Init(IVirtualScrollListConfig aConfig)
		{
			m_Config = aConfig;
			m_RectTransform = (RectTransform)m_Config.MaskTransform;
		}

		/// <summary>
		/// Edges are in the mask's local space and padding moves each one inward; e.g. yMax 200
		/// with PaddingTop 10 gives Top 190.
		/// </summary>
		public virtual float Top { get { return m_RectTransform.rect.yMax - m_Config.PaddingTop; } }
		public virtual float Bottom { get { return m_RectTransform.rect.yMin + m_Config.PaddingBottom; } }
		public virtual float Left { get { return m_RectTransform.rect.xMin + m_Config.PaddingLeft; } }
		public virtual float Right { get { return m_RectTransform.rect.xMax - m_Config.PaddingRight; } }
		public virtual float Height { get { return m_RectTransform.rect.height - (m_Config.PaddingTop + m_Config.PaddingBottom); } }
		public virtual float Width { get { return m_RectTransform.rect.width - (m_Config.PaddingLeft + m_Config.PaddingRight); } }
		public virtual Vector2 Center { get { return m_RectTransform.rect.center; } }

		public virtual void Start()
		{
			IsReady = true;
			if (Ready != null)
				Ready();
		}
	}
}
