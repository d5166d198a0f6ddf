/*
 * Immutable pair of an RData value and an arbitrary data object, both fixed at construction.
 */
namespace BelmeZa
{
	public class VirtualScrollEntry : IVirtualScrollEntry
	{
		private readonly object m_Data;
		private readonly RData m_RData;

		public VirtualScrollEntry(RData aRData, object aData)
		{
			m_RData = aRData;
			m_Data = aData;
		}

		public virtual RData RData { get { return m_RData; } }
		public virtual object Data { get { return m_Data; } }

	}
}
