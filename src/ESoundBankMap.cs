/*
 * Maps SoundBank values to RDataAndSoundCategory through a mapper asset loaded lazily; GetValue is
 * a static shortcut for indexing Value.
 */
using BelmeZa;

public class ESoundBankMap : EnumMapper<SoundBank, RDataAndSoundCategory>
{
    private static ESoundBankMap m_Mapper = null;
    public static ESoundBankMap Value
    {
        get
        {
            // Loaded on first access and cached; if the target is not an ESoundBankMap, the cast
            // gives null and the next access loads again.
            if (m_Mapper == null)
                m_Mapper = new RData("98ceff3e2f5f03e47b315f94978a1615").target as ESoundBankMap;
            return m_Mapper;
        }
    }

    public static RDataAndSoundCategory GetValue(SoundBank aKey)
    {
        return Value[aKey];
    }
}
