/// <summary>
/// bundleVersion is saved with each temporary unlock, so changing it revokes those unlocks on the
/// next launch.
/// </summary>
public static class CurrentBundleVersion {
	/*
	Changes of note by version number:
	* 2014.07.25-a - added soft touch code unlock
	*/



	public static readonly string bundleVersion = "1.2.4";
	public static readonly string shortBundleVersion = "1.2.4";
	public static readonly int bundleVersionCode = 10; // Google Play versions must be different than the previous version for updates
}
