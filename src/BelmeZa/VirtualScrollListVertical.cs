/*
 * Lays items out in a vertical column around a mid item and maps index, offset and percent
 * requests onto container positions. PositionFirstItem places item 0 and snaps the scroller to the
 * top or bottom. UpdateReferenceIndexes picks the item nearest the origin as mid, and the
 * reposition methods walk outward from it, placing each item against its neighbour plus padding.
 */
using UnityEngine;

namespace BelmeZa
{
	public class VirtualScrollListVertical : AbstractVirtualScrollList<VirtualScrollItemInfo>
	{
		protected override void PositionFirstItem()
		{
			switch (m_Config.FillDirection)
			{
				case VirtualScrollListEnum.EFillDirection.TopToBottom:
					// Both fill directions centre item 0 at minus half its height; they differ
					// only in the edge the scroller snaps to.
					m_ItemList[0].SetY(-m_ItemList[0].HalfHeight);
					m_Scroller.ScrollTo(true, VirtualScrollListEnum.EScrollTo.Top);
					break;

				case VirtualScrollListEnum.EFillDirection.BottomToTop:
					m_ItemList[0].SetY(-m_ItemList[0].HalfHeight);
					m_Scroller.ScrollTo(true, VirtualScrollListEnum.EScrollTo.Bottom);
					break;

				default:
					Debug.LogWarning(string.Format("VirtualScrollListVertical::PositionFirstItem -- Unsupported {0}: {1}", typeof(VirtualScrollListEnum.EFillDirection).Name, m_Config.FillDirection), gameObject);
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
					case VirtualScrollListEnum.EFillDirection.TopToBottom:
						_After = m < (m_ItemList.Count - 1) ? m_ItemList[m + 1].Top : 0;
						// With the next item's Top at 0, half height 40 and padding 5, the centre
						// becomes 45, leaving a gap of 5 above it.
						m_ItemList[m].SetY(_After + m_ItemList[m].HalfHeight + m_Config.PaddingBetweenItems);
						break;

					case VirtualScrollListEnum.EFillDirection.BottomToTop:
						_After = m < (m_ItemList.Count - 1) ? m_ItemList[m + 1].Bottom : 0;
						m_ItemList[m].SetY(_After - m_ItemList[m].HalfHeight - m_Config.PaddingBetweenItems);
						break;

					default:
						Debug.LogWarning(string.Format("VirtualScrollListVertical::RepositionBeforeCenter -- Unsupported {0}: {1}", typeof(VirtualScrollListEnum.EFillDirection).Name, m_Config.FillDirection), gameObject);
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
					case VirtualScrollListEnum.EFillDirection.TopToBottom:
						_After = 0 < k ? m_ItemList[k - 1].Bottom : 0;
						m_ItemList[k].SetY(_After - m_ItemList[k].HalfHeight - m_Config.PaddingBetweenItems);
						break;

					case VirtualScrollListEnum.EFillDirection.BottomToTop:
						_After = 0 < k ? m_ItemList[k - 1].Top : 0;
						m_ItemList[k].SetY(_After + m_ItemList[k].HalfHeight + m_Config.PaddingBetweenItems);
						break;

					default:
						Debug.LogWarning(string.Format("VirtualScrollListVertical::RepositionAfterCenter -- Unsupported {0}: {1}", typeof(VirtualScrollListEnum.EFillDirection).Name, m_Config.FillDirection), gameObject);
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
				float _AbsoluteDistanceFromZero = Mathf.Abs(m_ItemContainer.LocalPosition.y + _Info.Position.y);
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

			// Out-of-range indices are ignored. MaxTop is added here and subtracted in
			// ScrollTo(float), so the container y ends at minus the item's y.
			float _Position = m_ItemList[aIndex].Position.y + m_ItemContainer.MaxTop;
			ScrollTo(_Position);
		}

		public override void ScrollTo(float aPosition)
		{
			Vector3 _Position = m_ItemContainer.LocalPosition;
			_Position.y = m_ItemContainer.MaxTop - aPosition;
			m_Scroller.ScrollTo(true, _Position);
		}

		public override void ScrollToPercent(float aPercent)
		{
			aPercent = Mathf.Clamp01(aPercent);
			// The percent is negated, so the container y becomes MaxTop plus MaxHeight × percent;
			// e.g. 0.25 of 1000 gives MaxTop + 250.
			ScrollTo(m_ItemContainer.MaxHeight * -aPercent);
		}
	}
}
