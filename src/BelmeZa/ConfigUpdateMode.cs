namespace BelmeZa
{
    /// <summary>
    /// Influences the behavior of XmlConfigurator.Configure methods
    /// </summary>
    public enum ConfigUpdateMode
    {
        /// <summary>
        /// Used for setting or getting of config update mode.
        /// This value indicates that the calling method shall decide
        /// whether or not to overwrite or merge.
        /// </summary>
        Undefined = -1,

        /// <summary>
        /// Update the existing log4net settings by merging them with 
        /// new data. This merges the whole logging structure, i.e. 
        /// this merges a new appender that has the exact same name 
        /// and type as the old one into the old one. Appenders that don't
        /// exist are added, vice versa.
        /// This is the default mode that is applied if a configuration
        /// call doesn't specify anything different.
        /// </summary>
        Merge = 0,

        /// <summary>
        /// Update the current log4net subsystem instance by throwing
        /// away any old settings and replacing them by the newly provided
        /// ones. This is the mode that is behind the well-known meaning of
        /// "Overwriting" settings.
        /// </summary>
        Overwrite = 1,
    }
}
