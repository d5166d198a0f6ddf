namespace BelmeZa
{
    /// <summary>
    /// The position of each severity, from the most verbose to the most severe.
    /// </summary>
    public enum LevelIndices
    {
        Debug = 0,
        Info = 1,
        Warn = 2,
        Error = 3,
        Fatal = 4
    }
}
