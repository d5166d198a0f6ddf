namespace BelmeZa
{
    /// <summary>
    /// Enumeration class for Debug Levels.
    /// </summary>
    public enum LevelValues
    {
        /// <summary>
        /// All and Off sit at the int extremes and Undefined is -1, so Undefined compares below
        /// Debug and above All.
        /// </summary>
        Undefined = -1,

        /// <summary>
        /// Lowest level of debugging.
        /// </summary>
        All = int.MinValue,

        /// <summary>
        /// Fine grained debug level.
        /// </summary>
        Debug = 0x7530,

        /// <summary>
        /// General Information
        /// </summary>
        Info = 0x9c40,

        /// <summary>
        /// Warning
        /// </summary>
        Warn = 0xea60,

        /// <summary>
        /// Error
        /// </summary>
        Error = 0x11170,

        /// <summary>
        /// Critical Failure
        /// </summary>
        Fatal = 0x1adb0,

        /// <summary>
        /// Least debug level
        /// </summary>
        Off = int.MaxValue
    }
}
