/*
 * Asset-backed settings that decide when content unlocks: named trackables unlock, one trackable
 * counts as the demo reel, and scans roll dice against configured chances. The Instance accessor
 * loads the asset by name from Resources on first use. If none is found, it falls back to a fresh
 * instance with default values.
 */
using UnityEngine;

public class SoftUnlockSettings : ScriptableObject
{
	public const string AssetName = "SoftUnlockSettings";
    public const string AssetPath = "View-master/Resources";
    public const string AssetExtension = ".asset";

    [SerializeField]
	[Range(0.0f, 1.0f)]
	private float TCFailUnlockChance;
    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float ARScanUnlockChance;

	[SerializeField]
	private int TCMinScanCount = 2;
	[SerializeField]
	private int TCMaxScanCount = 8;

    [SerializeField]
    private string[] unlockingTrackableNames;

    [SerializeField]
    private string demoReelTrackableName;

    public bool DoesTrackableUnlock(string trackableName)
    {
        return System.Array.IndexOf(unlockingTrackableNames, trackableName) > -1;
    }

    public bool IsTrackableDemoReel(string trackableName)
    {
        return (trackableName == demoReelTrackableName);
    }

    public bool TCScanFailDiceroll(int scanCount)
    {
        // The max check comes first, so it wins if the limits overlap. E.g. with 2 and 8, counts 0
        // to 2 never unlock, 8 and up always do, and 3 to 7 roll.
        if (scanCount >= TCMaxScanCount)
        {
            return true;
        }

        if (scanCount <= TCMinScanCount)
        {
            return false;
        }

        return Random.value <= TCFailUnlockChance;
    }
    public bool ARScanDiceRoll()
    {
        return Random.value <= ARScanUnlockChance;
    }

    private static SoftUnlockSettings instance = null;
	public static SoftUnlockSettings Instance
	{
        get
        {
            if (instance == null)
            {
                instance = Resources.Load<SoftUnlockSettings>(AssetName);

                if (instance == null)
                {
                    instance = ScriptableObject.CreateInstance<SoftUnlockSettings>();
                }
            }
            return instance;
        }
	}
}
