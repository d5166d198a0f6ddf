/*
 * Lays items out in a horizontal row around a mid item and maps index, offset and percent requests
 * onto container positions. PositionFirstItem centres item 0 half its width from the origin and
 * snaps the scroller to the matching edge. UpdateReferenceIndexes picks the item nearest the
 * origin as mid, and the reposition methods walk outward from it, placing each item against its
 * neighbour plus padding.
 */
using UnityEngine;

namespace BelmeZa
{
	public class VirtualScrollListHorizontal : AbstractVirtualScrollList<VirtualScrollItemInfo>
	{
		protected override void PositionFirstItem()
		{
			switch (m_Config.FillDirection)
			{
				case VirtualScrollListEnum.EFillDirection.LeftToRight:
					m_ItemList[0].SetX(m_ItemList[0].HalfWidth);
					m_Scroller.ScrollTo(true, VirtualScrollListEnum.EScrollTo.Left);
					break;

				case VirtualScrollListEnum.EFillDirection.RightToLeft:
					m_ItemList[0].SetX(-m_ItemList[0].HalfWidth);
					m_Scroller.ScrollTo(true, VirtualScrollListEnum.EScrollTo.Right);
					break;

				default:
					Debug.LogWarning(string.Format("VirtualScrollListHorizontal::PositionFirstItem -- Unsupported {0}: {1}", typeof(VirtualScrollListEnum.EFillDirection).Name, m_Config.FillDirection), gameObject);
					break;
			}
		}

		protected override void RepositionBeforeCenter()
		{
			// Descending order is required because each item is placed from the one after it.
			for (int m = m_ScrollIndex.Mid - 1; 0 <= m; m--)
			{
				float _After;
				switch (m_Config.FillDirection)
				{
					case VirtualScrollListEnum.EFillDirection.LeftToRight:
						_After = m < (m_ItemList.Count - 1) ? m_ItemList[m + 1].Left : 0;
						// With the next item's Left at 0, half width 50 and padding 10, the centre
						// becomes -60, leaving a gap of 10.
						m_ItemList[m].SetX(_After - m_ItemList[m].HalfWidth - m_Config.PaddingBetweenItems);
						break;

					case VirtualScrollListEnum.EFillDirection.RightToLeft:
						_After = m < (m_ItemList.Count - 1) ? m_ItemList[m + 1].Right : 0;
						m_ItemList[m].SetX(_After + m_ItemList[m].HalfWidth + m_Config.PaddingBetweenItems);
						break;

					default:
						Debug.LogWarning(string.Format("VirtualScrollListHorizontal::RepositionBeforeCenter -- Unsupported {0}: {1}", typeof(VirtualScrollListEnum.EFillDirection).Name, m_Config.FillDirection), gameObject);
						break;
				}
			}
		}

		protected override void RepositionAfterCenter()
		{
			// Ascending order is required because each item is placed from the one before it.
			for (int k = m_ScrollIndex.Mid + 1; k < m_ItemList.Count; k++)
			{
				float _After;
				switch (m_Config.FillDirection)
				{
					case VirtualScrollListEnum.EFillDirection.LeftToRight:
						_After = 0 < k ? m_ItemList[k - 1].Right : 0;
						m_ItemList[k].SetX(_After + m_ItemList[k].HalfWidth + m_Config.PaddingBetweenItems);
						break;

					case VirtualScrollListEnum.EFillDirection.RightToLeft:
						_After = 0 < k ? m_ItemList[k - 1].Left : 0;
						m_ItemList[k].SetX(_After - m_ItemList[k].HalfWidth - m_Config.PaddingBetweenItems);
						break;

					default:
						Debug.LogWarning(string.Format("VirtualScrollListHorizontal::RepositionAfterCenter -- Unsupported {0}: {1}", typeof(VirtualScrollListEnum.EFillDirection).Name, m_Config.FillDirection), gameObject);
						break;
				}
			}
		}

		protected override void UpdateReferenceIndexes()
		{
			float _MinDistanceFromZero = float.MaxValue;
			int _MidIndex = 0;

			foreach (IVirtualScrollItemInfo _Info in m_ItemList)
			{
				// The first closest item wins ties, because the comparison is strict.
				float _AbsoluteDistanceFromZero = Mathf.Abs(m_ItemContainer.LocalPosition.x + _Info.Position.x);
				if (_AbsoluteDistanceFromZero < _MinDistanceFromZero)
				{
					_MinDistanceFromZero = _AbsoluteDistanceFromZero;
					_MidIndex = _Info.Index;
				}
			}

			m_ScrollIndex.SetMid(_MidIndex);
		}

		public override void ScrollTo(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_ItemList.Count)
				return;

			// Out-of-range indices are ignored. MaxLeft is added here and subtracted again in
			// ScrollTo(float), so the container x ends at minus the item's x.
			float _Position = m_ItemList[aIndex].Position.x + m_ItemContainer.MaxLeft;
			ScrollTo(_Position);
		}

		public override void ScrollTo(float aPosition)
		{
			Vector3 _Position = m_ItemContainer.LocalPosition;
			_Position.x = m_ItemContainer.MaxLeft - aPosition;
			m_Scroller.ScrollTo(true, _Position);
		}

		public override void ScrollToPercent(float aPercent)
		{
			// E.g. 0.5 of a content width of 800 places the container 400 left of MaxLeft.
			aPercent = Mathf.Clamp01(aPercent);
			ScrollTo(m_ItemContainer.MaxWidth * aPercent);
		}
	}
}
