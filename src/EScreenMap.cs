/*
 * Lazily loads, on first access, a shared EScreen-to-RDataAndLayer map through an RData reference,
 * then looks entries up by key.
 */
using BelmeZa;

public class EScreenMap : EnumMapper<EScreen, RDataAndLayer>
{
	private static EScreenMap m_Mapper = null;

	public static EScreenMap Value
	{
		get
		{
			if (m_Mapper == null)
			{
				m_Mapper = new RData("6b22a6b87b52ec6478adecca2f606471").target as EScreenMap;
			}

			return m_Mapper;
		}
	}

	public static RDataAndLayer GetValue(EScreen aKey)
	{
		return Value[aKey];
	}
}
